// The host example's commands: frames, keys, touches, GUI clicks, typing, and what is shown.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Game
{
	public static string StatsUrl;

	public static void Start(string prefsFile, string statsUrl)
	{
		// Engine state is reset before prefs and scene builders are set up, and scene 0 is loaded
		// last, once its builder has been registered.
		Engine.Reset();
		StatsUrl = statsUrl;
		PlayerPrefs.Use(prefsFile);
		Scenes.Register();
		Engine.Load(0, false);
	}

	// Runs one command; false once the game has quit.
	public static bool Run(string line)
	{
		// Only the first space splits here: words[0] is the command and rest is everything after
		// it, trimmed; args splits rest again on any run of spaces, so hold takes a key name and
		// then a number of seconds.
		string[] words = line.Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
		string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
			case "run":
				return Frames(Count(rest));
			case "key":
				return Hold(Key(rest), 1);
			case "hold":
				return Hold(Key(args[0]), Count(args[1]));
			case "touch":
				return Touch(new Vector2(Screen.width / 2f, Screen.height / 2f), new Vector2(Screen.width / 2f, Screen.height / 2f), Count(rest));
			case "tap":
				// When Seen finds nothing it returns null, the pattern fails, and the command
				// returns true without touching, so the session carries on after the message.
				return Seen(rest) is not Vector2 at || Touch(at, at, 2);
			case "drag":
				return Seen(args[0]) is not Vector2 from || Seen(args[1]) is not Vector2 to || Touch(from, to, 12);
			case "click":
				// The name stays pending for one frame; if it is still set afterwards, no shown
				// button or toggle took it.
				Engine.PendingClick = rest;
				if (!Frames(1)) return false;
				if (Engine.PendingClick != null) Engine.Output("[host] no button or toggle \"" + rest + "\" is shown");
				Engine.PendingClick = null;
				return true;
			case "type":
				if (Engine.Keyboard != null && Engine.Keyboard.active)
					Engine.Keyboard.Type(rest);
				else
				{
					// With no active keyboard the text waits in PendingText, and a click is queued
					// on FirstWindowButton.
					Engine.PendingText = rest;
					Engine.PendingClick = Engine.FirstWindowButton;
				}
				return Frames(3);
			case "show":
				Show();
				return true;
			default:
				Engine.Output("[host] unknown command: " + line);
				return true;
		}
	}

	/// <summary>
	/// Converts seconds to frames, rounded, with a minimum of one: with a step of 0.02, "0.5" gives
	/// 25 frames and "0" gives 1. The number is parsed with a dot as the decimal separator.
	/// </summary>
	static int Count(string seconds) => Math.Max(1, (int)Math.Round(float.Parse(seconds, CultureInfo.InvariantCulture) / Time.Step));

	static KeyCode Key(string name) => Enum.Parse<KeyCode>(name, true);

	/// <summary>
	/// Stops at the first frame after which a quit is requested, prints quit and returns false; Run
	/// passes that up, so the command loop ends.
	/// </summary>
	static bool Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Step();
			if (Engine.QuitRequested)
			{
				Engine.Output("quit");
				return false;
			}
		}
		return true;
	}

	static bool Hold(KeyCode key, int frames)
	{
		Engine.KeysDown.Add(key);
		Engine.KeysHeld.Add(key);
		bool going = Frames(frames);
		Engine.KeysHeld.Remove(key);
		return going;
	}

	// One finger: down at from, moving to to over the frames, up at to.
	static bool Touch(Vector2 from, Vector2 to, int frames)
	{
		// At least two frames, so every touch has a Began frame and an Ended frame.
		frames = Math.Max(frames, 2);
		Vector2 at = from;
		for (int i = 0; i < frames; i++)
		{
			// The finger moves in linear steps, and the last frame lands exactly on to: over 3
			// frames from (0,0) to (10,0) it is at (0,0) Began, (5,0) Moved, then (10,0) Ended.
			Vector2 next = i == frames - 1 ? to : from + (to - from) * (i / (frames - 1f));
			TouchPhase phase = i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended : next != at ? TouchPhase.Moved : TouchPhase.Stationary;
			Engine.Touches.Clear();
			Engine.Touches.Add(new UnityEngine.Touch { position = next, deltaPosition = next - at, phase = phase });
			at = next;
			if (!Frames(1)) return false;
		}
		// One more frame with no touch at all follows the Ended one.
		Engine.Touches.Clear();
		return Frames(1);
	}

	static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

	// Where the active object is seen by the main camera, in screen pixels.
	static Vector2? Seen(string name)
	{
		GameObject target = Find(name);
		if (target == null || Camera.main == null)
		{
			Engine.Output("[host] no active object \"" + name + "\" is seen");
			return null;
		}
		return Camera.main.WorldToScreenPoint(target.transform.position);
	}

	static void Show()
	{
		Camera camera = Camera.main;
		foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy).ToList())
		{
			SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
			string text = o.GetComponent<GUIText>()?.text ?? o.GetComponent<TextMesh>()?.text;
			if (string.IsNullOrEmpty(text) && (sprite == null || !sprite.enabled || sprite.color.a == 0)) continue;
			string line = o.name;
			if (o.GetComponent<GUIText>() == null && camera != null)
			{
				Vector3 p = camera.WorldToScreenPoint(o.transform.position);
				line += $" ({p.x:0}, {p.y:0})";
			}
			if (sprite != null && sprite.sprite != null) line += " sprite=" + sprite.sprite.name;
			if (text != null) line += " \"" + text + "\"";
			Engine.Output("[show] " + line);
		}
	}
}
