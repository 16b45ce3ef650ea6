// The start: does Unity's part for the game's scripts (scenes built in code, the frame loop, typed input).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Loads the scene named by the first argument, or FirstScreen, then runs each stdin line as a
	/// command until input ends or a line reads "quit".
	/// </summary>
	public static void Main(string[] args)
	{
		Scenes.Register();
		Engine.LoadScene(args.Length > 0 ? args[0] : "FirstScreen", false);
		string line;
		while ((line = Console.In.ReadLine()) != null && line.Trim() != "quit")
			Command(line.Trim(), Console.Out);
		Engine.Quit();
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same on any system locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	/// <summary>
	/// Counts frames at 60 per second, rounded: "wait 0.5" runs 30 frames, "wait 0.005" runs none.
	/// </summary>
	static void Frames(float seconds) { for (int i = 0, n = Mathf.RoundToInt(seconds * 60f); i < n; i++) Engine.Frame(); }

	/// <summary>Runs one typed command; what it prints goes to output.</summary>
	public static void Command(string line, TextWriter output)
	{
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with "#" are skipped. A command missing its numbers
		// throws from the index lookup.
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		switch (words[0])
		{
			case "wait": Frames(Number(words[1])); break;
			case "click":
				// The rest of the words are joined back with spaces, so names holding spaces still
				// match. A frame runs even when nothing is found.
				GameObject target = Find(string.Join(" ", words.Skip(1)), output);
				if (target != null) target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				Engine.Frame();
				break;
			case "key":
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
				// Press and release each get their own frame, so scripts see the key down in one
				// frame and up in the next.
				Input.Press(key); Engine.Frame();
				Input.Release(key); Engine.Frame();
				break;
			case "mouse": Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0f); Engine.Frame(); break;
			case "down": Input.Press(KeyCode.Mouse0); Engine.Frame(); break;
			case "up": Input.Release(KeyCode.Mouse0); Engine.Frame(); break;
			// The words are yaw then pitch, and pitch is negated: "look 30 10" gives Euler(-10,
			// 30, 0).
			case "look": Look(Quaternion.Euler(-Number(words[2]), Number(words[1]), 0f)); Engine.Frame(); break;
			case "show": Show(output); break;
			default: output.WriteLine("unknown command: " + words[0]); break;
		}
	}

	/// <summary>The headset's turn: the rig's eye anchors, or the plain main camera where there is no rig.</summary>
	static void Look(Quaternion head)
	{
		foreach (OVRCameraRig rig in UnityEngine.Object.FindObjectsOfType<OVRCameraRig>())
			if (rig.rightEyeAnchor != null) rig.rightEyeAnchor.localRotation = head;
		if (UnityEngine.Object.FindObjectsOfType<OVRCameraRig>().Length == 0 && Camera.main != null) Camera.main.transform.localRotation = head;
	}

	static IEnumerable<Transform> Active()
	{
		return Engine.ActiveObjects().Select(g => g.transform);
	}
	static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

	/// <summary>The active object whose path ends with the given names (a unique name alone will do).</summary>
	static GameObject Find(string path, TextWriter output)
	{
		// A leading "/" is added on both sides, so a match must start at a whole name: "ack" never
		// matches "Back", while "Options/Back" picks that one panel's Back.
		List<Transform> found = Active().Where(t => ("/" + PathOf(t)).EndsWith("/" + path)).ToList();
		if (found.Count == 1) return found[0].gameObject;
		output.WriteLine(found.Count == 0 ? "no active object: " + path : "ambiguous: " + string.Join(", ", found.Select(PathOf)));
		return null;
	}

	static void Show(TextWriter output)
	{
		output.WriteLine("scene: " + Application.loadedLevelName);
		foreach (Transform t in Active())
		{
			UILabel label = t.GetComponent<UILabel>();
			// Newlines are escaped so each label prints on a single line.
			if (label != null && label.enabled) output.WriteLine("  " + t.name + ": " + label.text.Replace("\n", "\\n"));
			UISprite sprite = t.GetComponent<UISprite>();
			if (sprite != null && sprite.enabled) output.WriteLine("  " + t.name + " [" + sprite.spriteName + "]");
		}
	}
}
