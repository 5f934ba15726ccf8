/*
 * Builds the scene, then reads standard input one line at a time and dispatches each line on its
 * first word: run frames, switch image tracking, queue a click, type into a field or slider, call
 * a public script method, or print an object's subtree. Names are looked up across all of
 * Scene.roots, inactive objects included. A line matching no command, or whose name or arguments
 * do not resolve, is echoed back as unknown; an empty line is ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// The host's part: loads the scene, then takes the camera, clicks, typing and button presses as
/// commands from standard input, one a line.
/// </summary>
public static class Program {

	public static void Main () {
		Scene.Load();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Run(line);
		}
	}

	public static void Run (string line) {

		string[] words = line.Split(' ');
		// rest is everything after the first space, with inner spaces kept: "type Theta 45" gives
		// words [type, Theta, 45] and rest "Theta 45".
		string rest = words.Length > 1 ? line.Substring(words[0].Length + 1) : string.Empty;

		// A count that does not parse falls through to the unknown message; a zero or negative
		// count runs no frame.
		if (words[0] == "frames" && int.TryParse(rest, out int frames)) {
			for (int i = 0; i < frames; i++) {
				Engine.Frame();
			}
		} else if (words[0] == "track" && (rest == "on" || rest == "off")) {
			foreach (DefaultTrackableEventHandler image in Scripts().OfType<DefaultTrackableEventHandler>()) {
				image.tracking = rest == "on";
			}
		} else if (line == "click") {
			Engine.Click();
		} else if (words[0] == "type" && words.Length > 1 && Find(words[1]) is GameObject target) {
			// In the example, rest.Substring(6) drops "Theta " and leaves "45".
			string text = words.Length > 2 ? rest.Substring(words[1].Length + 1) : string.Empty;
			TMP_InputField field = target.GetComponent<TMP_InputField>();
			Slider slider = target.GetComponent<Slider>();
			// An interactable input field takes precedence; a slider only accepts text that parses
			// as a float.
			if (field && field.interactable) {
				field.text = text;
			} else if (slider && float.TryParse(text, out float value)) {
				slider.value = value;
			} else {
				Console.WriteLine("cannot type into " + words[1] + ": " + text);
			}
		} else if (words[0] == "press" && words.Length > 1 && words[1].Contains('.')) {
			Press(words[1].Split('.'), words.Skip(2).ToArray());
		} else if (words[0] == "print" && Find(rest) is GameObject shown) {
			Print(shown.transform, 0);
		} else if (line.Length > 0) {
			Console.WriteLine("unknown command or name: " + line);
		}

	}

	public static GameObject Find (string name) {
		return Scene.roots.SelectMany(root => root.GetComponentsInChildren<Transform>(true)).Select(t => t.gameObject).FirstOrDefault(o => o.name == name);
	}

	private static IEnumerable<MonoBehaviour> Scripts () {
		return Scene.roots.SelectMany(root => root.GetComponentsInChildren<MonoBehaviour>(true));
	}

	/// <summary>
	/// A UI button: calls the public method of the scene's script of that type, with the whole
	/// number where it takes one.
	/// </summary>
	private static void Press (string[] names, string[] numbers) {
		// The first script, in root order and inactive ones included, whose class name equals the
		// part before the dot; anything after a second dot is ignored.
		MonoBehaviour script = Scripts().FirstOrDefault(s => s.GetType().Name == names[0]);
		MethodInfo method = script?.GetType().GetMethod(names[1], BindingFlags.Instance | BindingFlags.Public);
		// Exactly one integer word becomes the single argument, and anything else gives none, so
		// the method is matched on its parameter count alone.
		object[] args = numbers.Length == 1 && int.TryParse(numbers[0], out int n) ? new object[] {n} : new object[0];
		if (method == null || method.GetParameters().Length != args.Length) {
			Console.WriteLine("unknown command or name: press " + string.Join(".", names) + " " + string.Join(" ", numbers));
			return;
		}
		try {
			// DoNotWrapExceptions lets the method's own exception reach the catch, so Log prints
			// its real type rather than a TargetInvocationException.
			method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
		} catch (Exception e) {
			Engine.Log(e);
		}
	}

	private static void Print (Transform t, int depth) {
		GameObject o = t.gameObject;
		// Two spaces of indent per level; "inactive" reflects only the object's own flag, not its
		// parents'.
		string line = new string(' ', 2 * depth) + o.name + (o.activeSelf ? "" : " inactive") + " pos " + t.localPosition + " rot " + t.localEulerAngles + " scale " + t.localScale;
		Renderer renderer = o.GetComponent<Renderer>();
		Image image = o.GetComponent<Image>();
		TextMeshProUGUI label = o.GetComponent<TextMeshProUGUI>();
		TMP_InputField field = o.GetComponent<TMP_InputField>();
		AudioSource audio = o.GetComponent<AudioSource>();
		VideoPlayer video = o.GetComponent<VideoPlayer>();
		if (renderer) {
			line += " color " + renderer.material.color + (renderer.enabled ? " shown" : " hidden");
		}
		if (image) {
			line += " color " + image.color;
		}
		if (label) {
			line += " color " + label.color + " text \"" + label.text.Replace("\n", "\\n") + "\"";
		}
		if (field) {
			line += " text \"" + field.text + "\"";
		}
		if (audio) {
			line += audio.isPlaying ? " audio playing" : " audio stopped";
		}
		if (video) {
			line += video.isPlaying ? " video playing" : " video stopped";
		}
		Console.WriteLine(line);
		foreach (Transform child in t) {
			Print(child, depth + 1);
		}
	}
}
