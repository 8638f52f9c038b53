using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in an empty scene with a fresh data folder, the sound on and the printed lines caught.
/// </summary>
public abstract class GameTest
{
	protected readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Application.LoadLevel(-1);
		if (SoundController.SharedController()) SoundController.toggleSound(true);
		Console.SetOut(output);
	}

	protected string Printed() => output.ToString();
}
