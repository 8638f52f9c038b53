using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in an empty scene, with no sound controller kept, a fresh data folder and the printed lines caught.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Program.Register();
		Engine.FrameTime = 1f / 30;
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Application.LoadLevel(-1);
		if (SoundController.SharedController()) UnityEngine.Object.Destroy(SoundController.SharedController().gameObject);
		Engine.Frame();
		Console.SetOut(output);
	}

	public void Dispose() => Directory.Delete(Application.persistentDataPath, true);

	protected string Printed() => output.ToString();

	/// <summary>
	/// Plays commands through the start's command loop.
	/// </summary>
	protected static void Play(params string[] commands)
	{
		foreach (string command in commands) Program.Command(command);
	}

	protected static GameObject Find(string name) => GameObject.Find(name);

	/// <summary>
	/// The names of the canvas's children, the one in front last.
	/// </summary>
	protected static string[] Siblings() =>
		GameObject.FindGameObjectWithTag("Canvas").transform.Cast<Transform>().Select(t => t.gameObject.name).ToArray();
}
