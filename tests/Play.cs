using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

// Starts the game as the host does, with its scenes, and drives it with the host's commands.
public sealed class Play : IDisposable
{
	/// <summary>
	/// Snapshot of every static field in the game assembly that can be reassigned, taken once. Each
	/// Play puts these values back, so one test's statics never reach the next. Open generic types
	/// are skipped because their static fields cannot be read.
	/// </summary>
	static readonly Dictionary<FieldInfo, object> initialStatics = typeof(MainController).Assembly.GetTypes()
		.Where(t => !t.IsGenericTypeDefinition)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.ToDictionary(f => f, f => f.GetValue(null));

	public readonly StringBuilder Output = new StringBuilder();
	public readonly string PrefsFile = Path.GetTempFileName();

	public const string Confirmed = "TARITA-EMAIL-FIRST-CHECK=1";

	/// <summary>
	/// Stats go to port 9 on the loopback, the discard port.
	/// </summary>
	public Play(params string[] prefs) : this(prefs, "http://127.0.0.1:9/FC-Correo/Tarita_send.php") { }

	public static Play Served(string statsUrl, params string[] prefs) => new Play(prefs, statsUrl);

	Play(string[] prefs, string statsUrl)
	{
		foreach (KeyValuePair<FieldInfo, object> f in initialStatics) f.Key.SetValue(null, f.Value);
		// A fixed seed makes random choices repeat from run to run.
		UnityEngine.Random.seed = 7;
		File.WriteAllLines(PrefsFile, prefs);
		Engine.Output = line => { lock (Output) Output.AppendLine(line); };
		// Starts last, once the statics, the seed and the prefs file are in place.
		Game.Start(PrefsFile, statsUrl);
	}

	/// <summary>
	/// Stops at the first command that fails and returns false.
	/// </summary>
	public bool Do(params string[] commands) => commands.All(Game.Run);

	// MainController's state, read where it keeps it.
	public static int State => (int)typeof(MainController).GetField("gameState", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

	public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

	public static bool Shown(string name) => Find(name) != null;

	public static T Get<T>(string name) => Find(name).GetComponent<T>();

	/// <summary>
	/// Unlike Find, this also matches inactive objects, and it throws when there is none.
	/// </summary>
	public static GameObject Any(string name) => Engine.Objects.First(o => o.name == name);

	/// <summary>
	/// Reads only fields declared on the target's own runtime type, not private fields of its base
	/// types.
	/// </summary>
	public static T Private<T>(object target, string field) =>
		(T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

	public static string Pref(string key) => PlayerPrefs.GetString(key);

	// From the start, through the menus and the comic, to the level running.
	public void ToLevel() => Do("run 3", "tap Play", "run 1", "tap Stage00", "run 1", "tap Level01", "run 2.6", "touch 0.1", "run 2", "tap Continue", "run 0.1");

	// Over the pit and the rock to the end of the track: the spelling board opens.
	public void ToBoard() => Do("run 2.8", "touch 0.3", "run 5.3", "touch 0.3", "run 4");

	public void Spell(params string[] letters)
	{
		// Starts at Slot3, the first slot of a four-letter word.
		for (int i = 0; i < letters.Length; i++) Do("drag " + letters[i] + " Slot" + (i + 3));
		Do("tap Next", "run 4");
	}

	/// <summary>
	/// Deletes only the prefs file. The statics are reset by the next Play.
	/// </summary>
	public void Dispose() => File.Delete(PrefsFile);
}
