using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's side: one action a line, each followed by what the screen shows.
///   press OBJECT METHOD [ARG]      a button (or toggle) that calls METHOD on a script of OBJECT or the camera
///   swipe X Y [X Y ...]            one finger through the given screen points (one point: a tap)
///   aim X1 Y1 X2 Y2 [SX1 SY1 SX2 SY2]  the aiming finger dragged, a second finger's spin, release
///   escape                         the Escape key
///   contact A B                    physics reports that the colliders of A and B met
///   wait SECONDS                   time passes
/// OBJECT, A and B are object names, or paths such as Target2/zoneOne.
/// </summary>
public static class Session {

	/// <summary>timeAttack picks the star that scene 1 holds: StarSmartSurv, StarSurv or Frenzy.</summary>
	public static void Start(string prefsFile, string timeAttack = "StarSmartSurv") {
		Host.Reset();
		TimeAttackScene.Variant = timeAttack;
		Host.PrefsFile = prefsFile;
		Scenes.Register();
		Host.Load(0);
		Host.Frame();
	}

	/// <summary>Runs one action and returns what the screen shows after it.</summary>
	public static string Do(string line) {
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		int loads = Host.Loads;
		float[] n = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0).ToArray();
		switch (w[0]) {
		case "press":
			Press(Find(w[1]), w[2], w.Length > 3 ? w[3] : null);
			Host.Frame();
			break;
		case "swipe":
			Swipe(n);
			break;
		case "aim":
			Aim(n);
			break;
		case "escape":
			Host.KeyUp(KeyCode.Escape);
			Host.Frame();
			break;
		case "contact":
			Host.Contact(Find(w[1]).GetComponent<Collider>(), Find(w[2]).GetComponent<Collider>());
			Host.Frame();
			break;
		case "wait":
			Host.Wait(n[0]);
			break;
		default:
			throw new ArgumentException("unknown action: " + w[0]);
		}
		// A scene loaded at the end of the frame shows once it has started.
		if (Host.Loads != loads)
			Host.Frame();
		return Screen();
	}

	/// <summary>The newest live object with that name, or whose parents' names match the path's
	/// earlier parts.</summary>
	public static GameObject Find(string path) {
		string[] parts = path.Split('/');
		GameObject found = Host.Objects.LastOrDefault(g => g.name == parts[parts.Length - 1] && Under(g.transform.parent, parts, parts.Length - 2));
		if (found == null)
			throw new ArgumentException("no object " + path);
		return found;
	}

	static bool Under(Transform t, string[] parts, int i) {
		for (; i >= 0 && t != null; t = t.parent)
			if (t.name == parts[i])
				i--;
		return i < 0;
	}

	/// <summary>A press on a toggle flips it, as a click does; the method is found on the pressed
	/// object's scripts, then on the camera's, where the scenes' buttons send their calls.</summary>
	static void Press(GameObject go, string method, string arg) {
		Toggle toggle = go.GetComponent<Toggle>();
		if (toggle != null)
			toggle.isOn = !toggle.isOn;
		foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>().Concat(GameObject.FindWithTag("MainCamera").GetComponents<MonoBehaviour>())) {
			MethodInfo m = b.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
			if (m == null)
				continue;
			object[] args = arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
			m.Invoke(b, args);
			return;
		}
		throw new ArgumentException("no " + method + " on " + go.name);
	}

	static Touch Finger(float x, float y, TouchPhase phase) {
		return new Touch { position = new Vector2(x, y), phase = phase };
	}

	/// <summary>Four finger samples between each two given points.</summary>
	static void Swipe(float[] p) {
		List<Vector2> at = new List<Vector2> { new Vector2(p[0], p[1]) };
		for (int i = 2; i + 1 < p.Length; i += 2)
			for (int s = 1; s <= 4; s++)
				at.Add(new Vector2(p[i - 2] + (p[i] - p[i - 2]) * s / 4, p[i - 1] + (p[i + 1] - p[i - 1]) * s / 4));
		for (int i = 0; i < at.Count; i++) {
			TouchPhase phase = i == 0 ? TouchPhase.Began : i == at.Count - 1 ? TouchPhase.Ended : TouchPhase.Moved;
			Host.Touches(Finger(at[i].x, at[i].y, phase));
			Host.Frame();
		}
		if (at.Count == 1) {
			Host.Touches(Finger(at[0].x, at[0].y, TouchPhase.Ended));
			Host.Frame();
		}
	}

	static void Aim(float[] p) {
		Host.Touches(Finger(p[0], p[1], TouchPhase.Began));
		Host.Frame();
		Host.Touches(Finger(p[2], p[3], TouchPhase.Moved));
		Host.Frame();
		if (p.Length >= 8) {
			Host.Touches(Finger(p[2], p[3], TouchPhase.Stationary), Finger(p[4], p[5], TouchPhase.Began));
			Host.Frame();
			Host.Touches(Finger(p[2], p[3], TouchPhase.Stationary), Finger(p[6], p[7], TouchPhase.Moved));
			Host.Frame();
		}
		Host.Touches(Finger(p[2], p[3], TouchPhase.Ended));
		Host.Frame();
	}

	/// <summary>The scene, the canvases on screen, the texts and images shown and the buttons' looks.</summary>
	public static string Screen() {
		if (Host.Quitting)
			return "quit";
		List<GameObject> shown = Host.Objects.Where(g => g.activeInHierarchy).ToList();
		IEnumerable<string> canvases = shown.Where(g => g.GetComponent<Canvas>() != null).Select(g => g.name);
		IEnumerable<string> texts = shown.Select(g => g.GetComponent<Text>()).Where(t => t != null && t.enabled && t.text != "").Select(t => t.name + "=" + t.text.Replace("\n", " "));
		IEnumerable<string> buttons = shown.Select(g => g.GetComponent<Button>()).Where(b => b != null && b.image.sprite != null).Select(Look);
		IEnumerable<string> images = shown.Where(g => g.GetComponent<Button>() == null && g.transform.parent?.GetComponent<Button>() == null)
			.Select(g => g.GetComponent<Image>()).Where(i => i != null && i.enabled && i.sprite != null).Select(i => i.name + "=" + i.sprite.name);
		return "scene " + Application.loadedLevelName + " | canvases: " + string.Join(", ", canvases)
			+ "\n  texts: " + string.Join(", ", texts) + "\n  images: " + string.Join(", ", images) + "\n  buttons: " + string.Join(" ", buttons);
	}

	static string Look(Button b) {
		string look = b.name + "(" + b.image.sprite.name + (b.image.color == Color.white ? "" : "," + b.image.color);
		foreach (Transform child in b.transform) {
			Image i = child.GetComponent<Image>();
			if (i != null && i.isActiveAndEnabled && i.sprite != null)
				look += "," + i.sprite.name;
		}
		return look + ")";
	}
}
