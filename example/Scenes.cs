/*
 * Builds each scene's objects in code and wires up the references the game's scripts read. Begin
 * registers Build as Engine.build and loads the title. Engine calls Build again with each later
 * level name. The title gets the sound sources and the whiteboard to fade. The temple gets a chain
 * of five locked doors with their fills, the camera path with its progression, the ending and the
 * HUD.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the game's two scenes as the editor would have.
/// </summary>
public static class Scenes {

	/// <summary>
	/// This order is the chain order: lock i opens with key i and follows lock i − 1.
	/// </summary>
	public static readonly KeyCode[] lockKeys = { KeyCode.Alpha1, KeyCode.W, KeyCode.D, KeyCode.Z, KeyCode.LeftControl };

	public static void Begin () {
		// build has to be set before Load, because Load calls it.
		Engine.build = Build;
		Engine.Load("Title");
	}

	/// <summary>
	/// Any other name builds nothing, which leaves the new scene empty.
	/// </summary>
	static void Build (string level) {
		if(level == "Title")
			Title();
		else if(level == "Temple")
			Temple();
	}

	static void Title () {
		GameObject soundsObject = new GameObject("Sounds");
		soundsObject.AddComponent<AudioSource>();
		// Status reads the first source as ambient and the second as effects.
		soundsObject.AddComponent<AudioSource>();
		Sounds sounds = soundsObject.AddComponent<Sounds>();
		// Blank placeholder clips, each ten seconds long.
		foreach(var field in typeof(Sounds).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
		{
			// Each public AudioClip field of Sounds gets a clip named after the field, which is
			// how the tests find a play by name.
			field.SetValue(sounds, new AudioClip { name = field.Name, length = 10 });
		}

		PressAnyKeyStuff press = new GameObject("PressAnyKey").AddComponent<PressAnyKeyStuff>();
		press.whiteboard = new GameObject("Whiteboard").AddComponent<Image>();
		press.whiteboard.color = new Color(1, 1, 1, 1);
	}

	static void Temple () {
		GameObject camera = new GameObject("Camera");
		Ending ending = new GameObject("Ending").AddComponent<Ending>();
		LockWatcher watcher = new GameObject("LockWatcher").AddComponent<LockWatcher>();
		// Both arrays are indexed like lockKeys.
		watcher.locks = new Lock[lockKeys.Length];
		watcher.doors = new Door[lockKeys.Length];

		for(int i = 0; i < lockKeys.Length; i++)
		{
			GameObject door = new GameObject("Door " + (i + 1));
			Animator animator = door.AddComponent<Animator>();
			animator.state = "DoorIsClosed";
			animator.transitions["Open"] = "DoorIsOpen";
			animator.transitions["Close"] = "DoorIsClosed";

			Lock l = door.AddComponent<Lock>();
			l.tecla = lockKeys[i];
			// Every lock after the first is linked both ways to the one before it.
			if(i > 0)
			{
				l.previous = watcher.locks[i - 1];
				l.previous.next = l;
			}
			watcher.locks[i] = l;
			watcher.doors[i] = door.AddComponent<Door>();

			FillingBehavior fill = new GameObject("Fill " + (i + 1)).AddComponent<FillingBehavior>();
			fill.fillObjects = Enumerable.Range(0, 6).Select(n => new GameObject("Fill object")).ToArray();
			fill.letra = new GameObject("Letter");
			// Each fill follows the lock it was built beside.
			fill.currentClock = l;
		}
		// Only the last lock knows the ending.
		watcher.locks[lockKeys.Length - 1].ending = ending;

		CameraPathAnimator path = camera.AddComponent<CameraPathAnimator>();
		// With this path component, percentage grows by 10 × dt / 100, which is 10% of the path
		// per second while it plays.
		path.pathLength = 100;
		path.pathSpeed = 10;
		ProgressionController progression = camera.AddComponent<ProgressionController>();
		progression.animator = path;
		progression.watcher = watcher;

		ending.watcher = watcher;
		ending.animator = camera;
		ending.accepting = new GameObject("Accepting");
		ending.message = new GameObject("Message");

		GameObject hud = new GameObject("HUD");
		// The HUD object holds both the KeyPressBehavior and the Text it writes to.
		watcher.timer = hud.AddComponent<KeyPressBehavior>();
		watcher.timer.text = hud.AddComponent<Text>();
	}
}
