using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's and the game's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a new run of the app through the example host, with the PlayerPrefs it names.
public abstract class GameTest : IDisposable
{
	// The game's static fields as a new process has them.
	static readonly (FieldInfo field, object value)[] firstValues = typeof(ScoreManager).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsInitOnly)
		.Select(f => (f, f.GetValue(null))).ToArray();
	readonly StringWriter output = new StringWriter();
	readonly string prefsFile = Path.GetTempFileName();

	protected GameTest()
	{
		Console.SetOut(output);
	}

	// The game's static fields start as in a new process, then the app launches at level 0 (and goes to another), where one frame runs.
	protected void Launch(int level = 0, params string[] prefs)
	{
		// Clears what an earlier run printed, so Said covers this run only.
		output.GetStringBuilder().Clear();
		// Readonly statics are not reset, so anything in them carries over between tests.
		foreach (var (field, value) in firstValues)
			field.SetValue(null, value);
		// No prefs write an empty file, which loads as no keys.
		File.WriteAllLines(prefsFile, prefs);
		Host.Launch(prefsFile);
		// Level 0 is already built. Another level loads at the end of one frame, and the frame
		// after runs its first Update.
		if (level != 0)
		{
			Application.LoadLevel(level);
			Engine.Frame();
		}
		Engine.Frame();
	}

	// What the game printed since it launched.
	protected string Said { get { return output.ToString(); } }

	// Runs the commands and returns what the game printed meanwhile.
	protected string Run(params string[] commands)
	{
		var start = output.GetStringBuilder().Length;
		foreach (var command in commands)
			Host.Command(command);
		// Only what the commands printed. Earlier output is cut off.
		return output.ToString().Substring(start);
	}

	protected static GameObject Find(string name)
	{
		// Active objects come first, so a live object wins over an inactive one of the same name.
		// First throws when none has the name.
		return Engine.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).First();
	}

	protected static string TextOf(string name)
	{
		return Find(name).GetComponent<UnityEngine.UI.Text>().text;
	}

	protected static int Pref(string key)
	{
		// -1 marks a key that was never set.
		return PlayerPrefs.GetInt(key, -1);
	}

	public void Dispose()
	{
		File.Delete(prefsFile);
	}
}
