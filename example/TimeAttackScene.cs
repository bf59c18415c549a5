using UnityEngine;

/// <summary>
/// Time attack (build index 1): SurvGameController and its star and target prefabs.
/// </summary>
static class TimeAttackScene {

	public const string Name = "TimeAttack";

	public static void Build() {
		Make.Camera(Vector3.zero);
	}
}
