using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each test plays in a fresh data folder with the scripts' static state reset, loads its
/// scenes with the player stand-in's scene builder, and fails when a script threw inside the engine's calls.
/// </summary>
public abstract class PlayTest : IDisposable
{
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "play-" + Guid.NewGuid().ToString("N"));
	readonly StringWriter log = new StringWriter();
	readonly TextWriter stderr = Console.Error;

	protected PlayTest()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
		Console.SetError(log);
		Engine.Reset();
		foreach (Type t in typeof(Manager).Assembly.GetTypes().Concat(new[] { typeof(iTween), typeof(GameServer), typeof(AppLovin) })) {
			if (t.ContainsGenericParameters) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer != null) t.TypeInitializer.Invoke(null, null);
		}
		SceneManager.sceneBuilder = Scenes.Build;
	}

	/// <summary>What the scripts logged (Debug.Log / LogError) so far.</summary>
	protected string Log { get { return log.ToString(); } }

	/// <summary>Loads a scene as the engine does and runs its first second.</summary>
	protected void Load(string scene)
	{
		Engine.LoadScene(scene);
		Engine.Run(1f);
	}

	protected static void Wait(float seconds) { Engine.Run(seconds); }

	/// <summary>The scene's component of that type, as a button wired to it would reach it (active first).</summary>
	protected static T Get<T>(string objectName = null) where T : Component
	{
		return (T)Scenes.FindComp(typeof(T), objectName);
	}

	/// <summary>The active object of that name, or null.</summary>
	protected static GameObject Find(string name) { return GameObject.Find(name); }

	/// <summary>The text shown on the active object of that name (Text or InputField), or null when none shows.</summary>
	protected static string Text(string name)
	{
		GameObject go = Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && (g.GetComponent<Text>() != null || g.GetComponent<InputField>() != null));
		if (go == null) return null;
		return go.GetComponent<Text>() != null ? go.GetComponent<Text>().text : go.GetComponent<InputField>().text;
	}

	/// <summary>The message window's close button.</summary>
	protected static void CloseMessage() { Get<MessageController>().closeWindow(); }

	/// <summary>True when the object of that name is active in the scene.</summary>
	protected static bool Shown(string name) { return Engine.objects.Any(g => g.name == name && g.activeInHierarchy); }

	public void Dispose()
	{
		Engine.Reset();
		Console.SetError(stderr);
		try { Directory.Delete(dataPath, true); } catch (IOException) { }
		string crash = log.ToString().Split('\n').FirstOrDefault(l => l.StartsWith("ERROR:") && l.Contains("Exception"));
		Assert.True(crash == null, crash);
	}
}
