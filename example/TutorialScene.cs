using UnityEngine;

/// <summary>
/// The tutorials (build indices 26 to 29): SGCtut, the StarSmartTut prefab and TargetTut targets.
/// </summary>
static class TutorialScene {

	public static void Build(int tut) {
		Make.Camera(Vector3.zero);
	}
}
