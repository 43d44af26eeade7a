// Stand-in for Unity's runtime services (Time, Application, Debug, Screen, GUI, Gizmos, attributes) and its
// animation and particle components: they keep what the scripts set, for the host to show.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Application
	{
		public static string persistentDataPath { get; set; } = ".";
		public static string loadedLevelName { get; internal set; }

		/// <summary>Happens at the end of the frame; the host builds the scene.</summary>
		public static void LoadLevel(string name) { World.pendingLevel = name; }

		public static void Quit() { World.quit = true; }
	}

	/// <summary>Prints to the console; a run of identical messages is printed once, as Collapse shows it.</summary>
	public static class Debug
	{
		internal static string lastLog, lastError;

		public static void Log(object message) { Print(Console.Out, message, ref lastLog); }

		public static void LogError(object message) { Print(Console.Error, message, ref lastError); }

		public static void LogException(Exception exception) { LogError(exception.GetType().Name + ": " + exception.Message + exception.StackTrace); }

		static void Print(System.IO.TextWriter writer, object message, ref string last)
		{
			string text = message == null ? "Null" : message.ToString();
			if (text != last) writer.WriteLine(text);
			last = text;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 480;
	}

	public enum TextAnchor { MiddleCenter }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		/// <summary>Kept for the host, as drawn by the object whose OnGUI runs.</summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
			EngineHost.Labels.Add(new KeyValuePair<GameObject, string>(World.drawing, string.Format(CultureInfo.InvariantCulture,
				"{0} at ({1}, {2}) {3}x{4}, size {5}", text, position.x, position.y, position.width, position.height, style.fontSize)));
		}
	}

	public static class Gizmos
	{
		public static Color color = Color.white;

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
			EngineHost.Gizmos.Add("wire cube " + color + " at " + center + " size " + size);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	public class Animator : Behaviour
	{
		public readonly SortedDictionary<string, int> parameters = new SortedDictionary<string, int>();

		public void SetInteger(string name, int value) { parameters[name] = value; }

		public int GetInteger(string name) { return parameters.TryGetValue(name, out int value) ? value : 0; }
	}

	public class Animation : Behaviour
	{
		public string playing;

		public bool Play(string animation) { playing = animation; return true; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play() { isPlaying = true; }
	}
}
