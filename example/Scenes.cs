using UnityEngine;

/// <summary>
/// The build's scenes, by index and name, as the engine's build settings would list them.
/// </summary>
static class Scenes {

	public static void Register() {
		Host.Scene(0, MenuScene.Name, MenuScene.Build);
	}
}
