// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass): records the calls made on
// each object; a static field reads as its own name, and startActivity prints the intent it receives.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string description;
		readonly List<string> calls = new List<string>();

		public AndroidJavaObject(string className, params object[] args) { description = className + Arguments(args); }

		static string Arguments(object[] args) => "(" + string.Join(", ", args) + ")";

		public override string ToString() => description;

		public void Call(string methodName, params object[] args)
		{
			calls.Add(methodName + Arguments(args));
			if (methodName == "startActivity") Console.WriteLine("startActivity " + string.Join(" ", ((AndroidJavaObject)args[0]).calls));
		}

		public T Call<T>(string methodName, params object[] args)
		{
			calls.Add(methodName + Arguments(args));
			return default;
		}

		public T GetStatic<T>(string fieldName) => (T)(typeof(T) == typeof(string) ? fieldName : (object)new AndroidJavaObject(fieldName));

		public T CallStatic<T>(string methodName, params object[] args) => (T)(object)new AndroidJavaObject(methodName, args);
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
