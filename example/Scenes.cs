using UnityEngine;

/// <summary>
/// The build's scenes, by index and name, as the engine's build settings would list them: the
/// menu, time attack, the 24 Village stages, the four tutorials in the order of the menu's
/// TutLevels, and the stages a1 to a3 of LevelOne.
/// </summary>
static class Scenes {

	public static void Register() {
		Host.Scene(0, MenuScene.Name, MenuScene.Build);
		Host.Scene(1, TimeAttackScene.Name, TimeAttackScene.Build);
		for (int k = 1; k <= 24; k++) {
			int stage = k;
			Host.Scene(1 + k, "Village" + k, () => StageScene.Build(stage));
		}
		for (int i = 0; i < 4; i++) {
			int tut = i;
			Host.Scene(26 + i, MenuScene.Tutorials[i], () => TutorialScene.Build(tut));
		}
		for (int n = 1; n <= 3; n++) {
			int stage = n;
			Host.Scene(29 + n, "a" + n, () => StageScene.BuildA(stage));
		}
	}
}
