/*
 * Plays the game headless from text commands. Main builds one Host, which resets EngineHost's
 * world, sends saves to a folder and loads the intro scene, then gets standard input a line at a
 * time. Each command finds live objects by name and then acts on them as a player or physics
 * would, inspects them, or advances time in fixed frames. Results and errors go to one writer.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The example host: it does Unity's part for the scripts. It starts the first scene, then runs one
/// command a line from standard input until the input ends or the game quits.
/// Usage: dotnet run --project example [save folder] &lt; input
/// </summary>
public static class Program {

	public static void Main(string[] args){
		var host = new Host(args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "saves"), Console.Out);
		string line;
		// The quit flag is checked before each read, so once a command makes the game quit, no
		// further input is consumed.
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null) {
			host.Run(line);
		}
	}
}

public class Host {

	public const float Step = 0.02f;

	readonly TextWriter output;

	/// <summary>Empties the world, points the saves at saveFolder and loads the first scene.</summary>
	public Host(string saveFolder, TextWriter output){
		this.output = output;
		Directory.CreateDirectory(saveFolder);
		EngineHost.Reset();
		Application.persistentDataPath = saveFolder;
		EngineHost.BuildScene = Scenes.Build;
		EngineHost.LoadScene(Scenes.Intro);
	}

	/// <summary>Runs one command after the Starts that are due; a line it cannot run is reported and skipped.</summary>
	public void Run(string line){
		string[] word = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with "#" return before anything runs, so they neither
		// start scripts nor print sounds.
		if (word.Length == 0 || word[0].StartsWith("#")) return;
		try {
			// Due Starts run before every command, so objects made by the previous command are
			// started before they are acted on.
			EngineHost.StartDue();
			switch (word[0]) {
			case "wait":
				// The frame count is rounded from seconds, so "wait 1" gives 1 / 0.02 = 50 frames;
				// it stops early once the game asks to quit.
				for (int i = (int)Math.Round(Number(word[1]) / Step); i > 0 && !EngineHost.QuitRequested; i--) EngineHost.Frame(Step);
				break;
			case "click": Find(word[1]).SendMessage("OnMouseDown"); break;
			case "press":
				Button button = Get<Button>(word[1]);
				// A button that is not interactable ignores the press.
				if (button.interactable) button.onClick.Invoke();
				break;
			case "hold": Get<Hold>(word[1]).down.Invoke(); break;
			case "release":
				Joystick stick = Find(word[1]).GetComponent<Joystick>();
				// A joystick is released by zeroing its axes; any other name must carry a Hold,
				// whose up event runs.
				if (stick != null) stick.OnPointerUp();
				else Get<Hold>(word[1]).up.Invoke();
				break;
			case "drag": Get<Joystick>(word[1]).OnDrag(Number(word[2]), Number(word[3])); break;
			case "set":
				Slider slider = Find(word[1]).GetComponent<Slider>();
				if (slider != null) slider.value = Number(word[2]);
				else Get<Toggle>(word[1]).isOn = word[2] == "on";
				break;
			case "touch": Contact(Find(word[1]), Find(word[2]), true); break;
			case "leave": Contact(Find(word[1]), Find(word[2]), false); break;
			case "land": GameObject.FindGameObjectWithTag("Player").GetComponent<RaycastCharacterController>().HitFromAbove(Get<Platform>(word[1])); break;
			case "place":
				Transform moved = Find(word[1]).transform;
				moved.position = new Vector3(Number(word[2]), Number(word[3]), moved.position.z);
				break;
			case "show": output.WriteLine(Show(word[1])); break;
			case "list": output.WriteLine(string.Join(" ", EngineHost.Objects.Where(go => go.activeInHierarchy).Select(go => go.name))); break;
			default: throw new ArgumentException("unknown command");
			}
		} catch (Exception e) {
			// Every failure is reported with its line, and the next line still runs. This includes
			// a missing argument word, a number that does not parse, or an exception from a game
			// script.
			output.WriteLine("cannot run '" + line + "': " + e.Message);
		}
		EngineHost.PrintSounds();
	}

	/// <summary>Trigger messages when either collider is a trigger, else collision messages, to both objects.</summary>
	static void Contact(GameObject a, GameObject b, bool enter){
		Collider first = a.GetComponent<Collider>(), second = b.GetComponent<Collider>();
		if (first == null || second == null) throw new ArgumentException("both need a collider");
		bool trigger = first.isTrigger || second.isTrigger;
		string message = (trigger ? "OnTrigger" : "OnCollision") + (enter ? "Enter" : "Exit");
		// Each side gets the other's collider: a trigger message passes the Collider itself, and a
		// collision message wraps it in a Collision. Object a receives its message before b.
		a.SendMessage(message, trigger ? (object)second : new Collision(second));
		b.SendMessage(message, trigger ? (object)first : new Collision(first));
	}

	static string Show(string name){
		// An active object of that name wins; an inactive one is shown only if no active one
		// exists, so hidden panels can still be inspected.
		GameObject go = EngineHost.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy)
			?? EngineHost.Objects.FirstOrDefault(o => o.name == name);
		if (go == null) throw new ArgumentException("no object " + name);
		var text = new StringBuilder(name + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.position);
		foreach (Component c in go.GetComponents<Component>()) {
			if (c is Text t) text.Append(" text \"" + t.text + "\"");
			if (c is Slider s) text.Append(" value " + s.value);
			if (c is Toggle g) text.Append(" isOn " + g.isOn);
			if (c is Selectable b) text.Append(" interactable " + b.interactable);
			if (c is Image i) text.Append(" fill " + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
			if (c is Animator a) text.Append(" " + string.Join(" ", a.parameters.Select(p => p.Key + "=" + p.Value)));
			if (c is Animation n) text.Append(" playing " + n.playing);
			if (c is ParticleSystem p) text.Append(p.isPlaying ? " playing" : " stopped");
			if (c is SimpleHealth h) text.Append(" health " + h.health);
		}
		foreach (var label in EngineHost.Labels.Where(l => l.Key == go)) text.Append("\n  label " + label.Value);
		foreach (AudioSource sound in go.GetComponentsInChildren<AudioSource>().Where(a => a.isPlaying)) {
			text.Append("\n  sound " + sound.clip.name + " volume " + sound.volume + (sound.mute ? " muted" : ""));
		}
		return text.ToString();
	}

	static GameObject Find(string name){
		GameObject go = GameObject.Find(name);
		// GameObject.Find skips inactive and destroyed objects, so only "show" can reach a hidden
		// panel.
		if (go == null) throw new ArgumentException("no active object " + name);
		return go;
	}

	static T Get<T>(string name) where T : class {
		T component = Find(name).GetComponent<T>();
		if (component == null) throw new ArgumentException(name + " has no " + typeof(T).Name);
		return component;
	}

	static float Number(string word){
		// The invariant culture makes "0.5" parse the same under any locale; a bad word throws,
		// and Run reports it.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}
