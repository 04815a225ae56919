/*
 * Reads commands from standard input, one per line, and turns each into frames of the simulated
 * engine. Scenes.Begin first loads the title scene. Each valid line then runs a whole number of 50
 * Hz frames through Engine.Frame, with the same keys held the whole time. It then prints one
 * status line, built from components found in the current scene. A line it cannot use is reported
 * on standard error and runs no frames.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: reads lines of "SECONDS [KEY...] [mouse]", runs that many seconds of frames with
/// those keys held and, with mouse, the mouse moving, then prints what the player would see.
/// </summary>
public static class Program {

	/// <summary>
	/// Each frame advances time by 0.02 s, so one second is 50 frames.
	/// </summary>
	const float frameTime = 1f / 50;

	static void Main () {
		Scenes.Begin();
		string line;
		while((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float seconds;
			// The seconds are parsed with the invariant culture, so "1.5" reads the same on any
			// locale.
			if(words.Length == 0 || !float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			{
				Console.Error.WriteLine("skipped, no seconds first: " + line);
				continue;
			}
			List<KeyCode> keys = new List<KeyCode>();
			foreach(string word in words.Skip(1).Where(w => w != "mouse"))
			{
				KeyCode key;
				// Enum.TryParse also accepts a number that names no key, and IsDefined rejects it;
				// the match is case-sensitive.
				if(Enum.TryParse(word, out key) && Enum.IsDefined(key))
					keys.Add(key);
				else
					Console.Error.WriteLine("skipped, unknown key: " + word);
			}
			// One unknown key drops the whole line, so no frames run and no status is printed.
			if(keys.Count < words.Skip(1).Count(w => w != "mouse"))
				continue;
			// The count is rounded: 1.5 s gives 75 frames, and zero or negative seconds give none
			// but still print the status.
			for(int frame = 0; frame < Math.Round(seconds / frameTime); frame++)
			{
				Engine.Frame(frameTime, keys, words.Contains("mouse"));
			}
			Console.WriteLine(Status());
		}
	}

	static string Status () {
		// Any level other than the title is read as the temple.
		if(Engine.level == "Title")
		{
			PressAnyKeyStuff press = UnityEngine.Object.FindObjectOfType<PressAnyKeyStuff>();
			AudioSource[] sources = UnityEngine.Object.FindObjectOfType<Sounds>().GetComponents<AudioSource>();
			Color c = press.whiteboard.color;
			return F("Title | whiteboard {0:0.00} {1:0.00} {2:0.00} | volumes ambient {3:0.00} effects {4:0.00}", c.r, c.g, c.b, sources[0].volume, sources[1].volume);
		}
		Ending ending = UnityEngine.Object.FindObjectOfType<Ending>();
		CameraPathAnimator path = ending.animator.GetComponent<CameraPathAnimator>();
		// Each lock shows its key, its time, whether it is active and its door animator's state.
		string locks = string.Join(", ", ending.watcher.locks.Select(l => F("{0} {1:0.00}{2} {3}", l.tecla, l.time, l.active ? " active" : "", l.GetComponent<Animator>().state)));
		// For each FillingBehavior in scene order, this counts its active fill objects and adds
		// "letter" while its letter object is active.
		string fills = string.Join(", ", Engine.scene.Select(o => o.GetComponent<FillingBehavior>()).Where(f => f != null)
			.Select(f => f.fillObjects.Count(o => o.activeSelf) + (f.letra.activeSelf ? " letter" : "")));
		return F("{0} | stage {1} | camera {2:0%} {3} | locks {4} | fills {5} | ending{6}{7}{8}{9} | HUD \"{10}\"", Engine.level, ending.watcher.currentStage,
			path.percentage, path.isPlaying && ending.animator.activeSelf ? "moving" : "stopped", locks, fills, ending.active ? " active" : "", ending.accepting.activeSelf ? " accepting" : "",
			ending.complete ? " complete" : "", ending.message.activeSelf ? ", message shown" : "", ending.watcher.timer.text.text);
	}

	/// <summary>
	/// The invariant culture keeps "0.00" and "0%" output the same on every locale.
	/// </summary>
	static string F (string format, params object[] args) {
		return string.Format(CultureInfo.InvariantCulture, format, args);
	}
}
