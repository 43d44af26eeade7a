/*
 * Base for every test class: xUnit builds a new instance per test, so each test gets its own
 * temporary save folder, console output captured in a buffer, a fixed random seed and no
 * PLAY_GAMES_ACCOUNT. Start creates the Host on that folder and loads scenes. Run feeds it the
 * input lines and checks the captured log for "cannot run". Dispose restores the console, calls
 * EngineHost.Reset and deletes the folder. Parallel runs are switched off because the console, the
 * environment variable and the random seed belong to the whole process, so two tests at once would
 * mix them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example host on a temporary save folder and drives it with its own input lines.</summary>
public abstract class GameTest : IDisposable {
	/// <summary>
	/// The folder lives only as long as this test, so save files from one test never reach another.
	/// </summary>
	protected readonly string saves = Directory.CreateTempSubdirectory("game").FullName;
	protected readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	Host host;

	protected GameTest(){
		// A fixed seed makes spawns and the guard's gag timing repeat from run to run.
		UnityEngine.Random.seed = 3;
		// Tests that need a signed-in user set this after the constructor and before Start.
		Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", null);
		Console.SetOut(output);
	}

	public void Dispose(){
		Console.SetOut(console);
		EngineHost.Reset();
		Directory.Delete(saves, true);
	}

	/// <summary>Starts at the intro, then loads scene (through the menu for the game); the hint is watched unless showHint.</summary>
	protected void Start(string scene = null, bool showHint = false){
		// The settings file is written only when none exists, so settings a test wrote beforehand
		// are kept. The default marks the hint as watched so it doesn't pause the game.
		if (!showHint && !File.Exists(Saved("gamesettings.dat"))) WriteSettings(0, false, true);
		host = new Host(saves, output);
		if (scene == Scenes.Game) EngineHost.LoadScene(Scenes.MainMenu);
		if (scene != null) EngineHost.LoadScene(scene);
		Run("wait 0.02");
	}

	protected void Run(params string[] lines){
		foreach (string line in lines) host.Run(line);
		// The whole log is checked, so a "cannot run" from an earlier call also fails every later
		// call.
		Assert.DoesNotContain("cannot run", output.ToString());
	}

	protected string Saved(string file){ return Path.Combine(saves, file); }

	protected void WriteSettings(int input, bool muted, bool hintWatched){
		using var writer = new BinaryWriter(File.Create(Saved("gamesettings.dat")));
		// The layout is two volumes of 0.8, the mute flag, the input type as an int and the hint
		// flag: 4+4+1+4+1 = 14 bytes, the size the defaults test expects.
		writer.Write(0.8f); writer.Write(0.8f); writer.Write(muted); writer.Write(input); writer.Write(hintWatched);
	}

	protected float[] Records(){
		using var reader = new BinaryReader(File.OpenRead(Saved("playservices.dat")));
		// Seven floats, 28 bytes. WriteRecords puts the max score in slot 1, the total duration in
		// slot 3 and the total coins in slot 4.
		return Enumerable.Range(0, 7).Select(i => reader.ReadSingle()).ToArray();
	}

	protected void WriteRecords(float maxScore = 0, float totalDurration = 0, float totalCoins = 0){
		using var writer = new BinaryWriter(File.Create(Saved("playservices.dat")));
		foreach (float value in new[] { 0, maxScore, 0, totalDurration, totalCoins, 0, 0 }) writer.Write(value);
	}

	protected static GameObject Go(string name){ return GameObject.Find(name); }

	protected static T Get<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }

	protected static bool Sound(string name){ return AudioManager.instance.DoesSoundExist(name); }

	protected static GameObject Clone(GameObject prefab, string name, float x = 0, float y = 30){
		var copy = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
		copy.name = name;
		return copy;
	}

	/// <summary>Runs frames for seconds and returns the names of the objects spawned meanwhile.</summary>
	protected List<string> Spawned(float seconds){
		var seen = new HashSet<GameObject>(EngineHost.Objects);
		var names = new List<string>();
		// The frame count is seconds divided by Host.Step, rounded to the nearest whole frame.
		for (int frame = (int)Math.Round(seconds / Host.Step); frame > 0; frame--) {
			Run("wait 0.02");
			foreach (GameObject go in EngineHost.Objects)
				if (go.transform.parent == null && seen.Add(go) && go.name.EndsWith("(Clone)")) names.Add(go.name);
		}
		return names;
	}
}
