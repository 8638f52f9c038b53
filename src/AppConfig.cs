/// <summary>
/// App config.
/// The ad unit ids, package name and addresses of the app. These are placeholders: replace them with the app's own.
/// </summary>
public static class AppConfig
{
	public const string Ad_banner = "your-banner-ad-unit-id";
	public const string Ad_interstitial = "your-interstitial-ad-unit-id";
	public const string AppPackageName = "com.example.yourapp";
	public const string MoreAppURL = "https://example.com/more-apps";
	public const string PrivacyURL = "https://example.com/privacy-policy";
}
