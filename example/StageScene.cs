using UnityEngine;

/// <summary>
/// The campaign stages Village1 to Village24 (SwipeGameController, StarSmart) and a1 to a3 (Star4).
/// </summary>
static class StageScene {

	public static void Build(int stage) {
		Make.Camera(Vector3.zero);
	}

	public static void BuildA(int stage) {
		Make.Camera(Vector3.zero);
	}
}
