using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example afresh (saved progress in memory) and plays actions on it as the player would.
/// </summary>
public abstract class Play {

	/// <summary>A straight swipe up of 301 samples: the 300th throws at once.</summary>
	protected static readonly string LongSwipe = "swipe " + string.Join(" ", Enumerable.Range(0, 76).Select(i => "640 " + (100 + 2 * i)));

	protected Play() {
		Session.Start(null);
	}

	protected string Do(params string[] actions) {
		string screen = "";
		foreach (string a in actions)
			screen = Session.Do(a);
		return screen;
	}

	protected static GameObject Obj(string path) {
		return Session.Find(path);
	}

	protected static T Get<T>(string path) {
		return Obj(path).GetComponent<T>();
	}

	protected static string Text(string path) {
		return Get<Text>(path).text;
	}

	protected static bool Shown(string path) {
		return Host.Objects.Any(g => g.name == path && g.activeInHierarchy);
	}

	/// <summary>Reloads scene 0, as coming back to the menu does.</summary>
	protected static void Reload() {
		Application.LoadLevel(0);
		Host.Frame();
		Host.Frame();
	}
}
