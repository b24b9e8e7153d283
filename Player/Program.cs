using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The player stand-in: starts the game at Main, runs its frames and reads typed commands, one a line:
/// <c>call Comp[@object] method [args]</c>, <c>wait seconds</c>, <c>screen</c>, <c>load scene</c>,
/// <c>tap</c>, <c>pause</c>, <c>resume</c>, <c>quit</c>.
/// </summary>
static class Program {
	static void Main() {
		Console.InputEncoding = Console.OutputEncoding = new System.Text.UTF8Encoding(false);
		SceneManager.sceneBuilder = Scenes.Build;
		Engine.LoadScene("Main");
		Engine.Run(1f);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0 || a[0].StartsWith("#")) continue;
			if (a[0] == "quit") break;
			try {
				switch (a[0]) {
					case "call": Call(a); Engine.Frame(); break;
					case "wait": Engine.Run(float.Parse(a[1], CultureInfo.InvariantCulture)); break;
					case "screen": Screen(); break;
					case "load": Engine.LoadScene(a[1]); Engine.Frame(); break;
					case "tap": Engine.Tap(); Engine.Frame(); break;
					case "pause": case "resume": Engine.Pause(a[0] == "pause"); break;
					default: Console.WriteLine("unknown command: " + a[0]); break;
				}
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
		Engine.Pause(true);
		PlayerPrefs.Save();
		Engine.Reset();
	}

	/// <summary>
	/// What a button wired to that public method does: finds the component, converts the arguments to the
	/// parameter types (a GameObject parameter names the object) and invokes it; a last string parameter
	/// takes the rest of the line. A public field or property name sets it instead (typing, ticking, sliding).
	/// </summary>
	static void Call(string[] a) {
		string[] co = a[1].Split('@');
		Type t = Scenes.FindType(co[0]);
		Component comp = Scenes.FindComp(t, co.Length > 1 ? co[1] : null);
		if (comp == null) { Console.WriteLine("no component " + a[1]); return; }
		string[] args = a.Skip(3).ToArray();
		foreach (MethodInfo m in comp.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)) {
			ParameterInfo[] ps = m.GetParameters();
			bool rest = ps.Length > 0 && ps.Length < args.Length && ps[ps.Length - 1].ParameterType == typeof(string);
			if (m.Name != a[2] || !(ps.Length == args.Length || rest)) continue;
			object[] values;
			try {
				values = ps.Select((p, i) => Arg(rest && i == ps.Length - 1 ? string.Join(" ", args.Skip(i)) : args[i], p.ParameterType)).ToArray();
			} catch (Exception) { continue; }
			try {
				m.Invoke(m.IsStatic ? null : comp, values);
			} catch (TargetInvocationException e) {
				Console.WriteLine("exception: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
				Debug.LogError(e.InnerException);
			}
			return;
		}
		FieldInfo f = comp.GetType().GetField(a[2]);
		PropertyInfo pr = comp.GetType().GetProperty(a[2]);
		if (f != null) f.SetValue(comp, Arg(string.Join(" ", args), f.FieldType));
		else if (pr != null && pr.CanWrite) pr.SetValue(comp, Arg(string.Join(" ", args), pr.PropertyType), null);
		else Console.WriteLine("no method " + a[2] + " with " + args.Length + " arguments on " + comp.GetType().Name);
	}

	static object Arg(string s, Type t) {
		if (t == typeof(GameObject)) return Named(s);
		if (typeof(Component).IsAssignableFrom(t)) return Scenes.FindComp(t, s);
		if (t.IsEnum) return Enum.Parse(t, s);
		return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
	}

	/// <summary>The object of that name, an active one first.</summary>
	static GameObject Named(string name) {
		var all = Engine.objects.Where(go => go.name == name).ToList();
		return all.FirstOrDefault(go => go.activeInHierarchy) ?? all.FirstOrDefault();
	}

	/// <summary>The scene's name, the active texts, input fields and images with a sprite, and the music playing.</summary>
	static void Screen() {
		Console.WriteLine("scene: " + Engine.sceneName);
		foreach (GameObject go in Engine.objects.ToList().Where(go => go.activeInHierarchy)) {
			Text text = go.GetComponent<Text>();
			if (text != null && !string.IsNullOrEmpty(text.text)) Console.WriteLine(go.name + ": " + Flat(text.text));
			InputField input = go.GetComponent<InputField>();
			if (input != null) Console.WriteLine(go.name + ": " + Flat(input.text));
			Image image = go.GetComponent<Image>();
			if (image != null && image.sprite != null) Console.WriteLine(go.name + " [" + image.sprite.name + "]");
		}
		Console.WriteLine("music: " + AudioManager.Instance.nowBgm);
	}

	static string Flat(string s) {
		return (s ?? "").Replace("\r", "").Replace("\n", " / ");
	}
}
