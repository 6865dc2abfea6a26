using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine and game with its own save folder, plays the example's
/// scenes and input commands, and fails when a script threw.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected StringWriter log = new StringWriter();

	private string saveFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());

	protected GameTest()
	{
		Launch();
	}

	/// <summary>The value each static field of the engine stand-in and the game had before any test.</summary>
	private static Dictionary<FieldInfo, object> firstValues;

	/// <summary>Puts every static field back to its first value, with new empty collections.</summary>
	private void Launch()
	{
		if (firstValues == null)
		{
			Type[] types = typeof(GameManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).ToArray();
			firstValues = types.Concat(types.Select(t => t.BaseType).Where(t => t != null && t.IsConstructedGenericType)).Distinct()
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
		}
		foreach (KeyValuePair<FieldInfo, object> field in firstValues)
		{
			field.Key.SetValue(null, field.Value is IEnumerable && !(field.Value is string) ? Activator.CreateInstance(field.Value.GetType()) : field.Value);
		}
		Application.persistentDataPath = saveFolder;
		Console.SetOut(log);
		Scenes.Register();
	}

	/// <summary>Quits the running game, then starts the engine again on the same save folder.</summary>
	protected void Relaunch()
	{
		Host.Quit();
		Launch();
	}

	protected static void Play(params string[] lines)
	{
		foreach (string line in lines)
		{
			Program.Play(line);
		}
	}

	protected static GameManager Boot()
	{
		return Scenes.Boot();
	}

	protected static void Title()
	{
		Boot();
		Play("wait 1");
	}

	/// <summary>Starts level 1 through the level select pages, after the move tutorial was seen.</summary>
	protected static void StartLevel()
	{
		PlayerPrefs.SetInt("FirstMoveGuide", 1);
		Title();
		Play("Return", "Return", "Return", "Return", "wait 1.5");
	}

	protected static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}

	public void Dispose()
	{
		Assert.Equal(0, Host.errors);
		if (Directory.Exists(saveFolder))
		{
			Directory.Delete(saveFolder, true);
		}
	}
}
