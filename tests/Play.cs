using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the start program does, with its own saved-data file, and runs typed commands.
public abstract class Play : IDisposable {
	/// <summary>
	/// One save file for each test instance keeps saved data from reaching other tests.
	/// </summary>
	protected string prefs = Path.Combine(Path.GetTempPath(), "mona_test_" + Guid.NewGuid().ToString("N") + ".txt");

	protected string Boot(bool touch = false){ return Host.Boot(prefs, touch); }

	protected string Run(params string[] lines){
		string s = "";
		foreach(string l in lines) s += Host.Run(l);
		return s;
	}

	// No script failed on the way
	public void Dispose(){ Assert.Empty(Engine.errors); }

	// Goes straight to a scene, as Application.LoadLevel does
	protected string Goto(string scene){
		Boot();
		// Booting first makes the loaded scene use this test's save file.
		Application.LoadLevel(scene);
		return Run("frames 1");
	}
}
