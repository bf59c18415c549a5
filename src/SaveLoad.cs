using UnityEngine;

/// <summary>
/// Saved progress and settings, kept in PlayerPrefs: coins, characters, stage results, controls,
/// texture limit, music and the codes that carry the menu's state across scene loads.
/// </summary>
public static class SaveLoad {

	public static int getCoins() {
		return PlayerPrefs.GetInt("Coins");
	}

	public static void addCoins(int c) {
		PlayerPrefs.SetInt("Coins", getCoins() + c);
	}

	public static int getShuChoice() {
		return PlayerPrefs.GetInt("ShuChoice");
	}

	public static void setShuChoice(int i) {
		PlayerPrefs.SetInt("ShuChoice", i);
	}

	public static bool getUnlockedShu(int i) {
		return PlayerPrefs.GetInt("Shu" + i) == 1;
	}

	public static void UnlockShu(int i) {
		PlayerPrefs.SetInt("Shu" + i, 1);
	}

	public static bool GetPassed(string level) {
		return PlayerPrefs.GetInt(level + "Passed") == 1;
	}

	public static void SetPassed(string level) {
		PlayerPrefs.SetInt(level + "Passed", 1);
	}

	public static int GetStars(string level) {
		return PlayerPrefs.GetInt(level + "Stars");
	}

	/// <summary>
	/// Keeps the best golden star count of a stage.
	/// </summary>
	public static void SetStars(string level, int stars) {
		if (stars > GetStars(level))
			PlayerPrefs.SetInt(level + "Stars", stars);
	}

	/// <summary>
	/// The number of Village stages won with all 3 golden stars.
	/// </summary>
	public static int getVillageGStars() {
		int n = 0;
		for (int k = 1; k <= 24; k++) {
			if (GetStars("Village" + k) == 3)
				n++;
		}
		return n;
	}

	public static bool isResolSet() {
		return PlayerPrefs.GetInt("ResolSet") == 1;
	}

	public static void SetRes() {
		PlayerPrefs.SetInt("ResolSet", 1);
	}

	public static int getTxtureLmt() {
		return PlayerPrefs.GetInt("TxtureLmt");
	}

	public static void setTxtureLmt(int i) {
		PlayerPrefs.SetInt("TxtureLmt", i);
	}

	public static bool isALenabled() {
		return PlayerPrefs.GetInt("AL") == 1;
	}

	public static void ALcontrol(bool on) {
		PlayerPrefs.SetInt("AL", on ? 1 : 0);
	}

	public static bool isSCenabled() {
		return PlayerPrefs.GetInt("SC") == 1;
	}

	public static void SmartControl(bool on) {
		PlayerPrefs.SetInt("SC", on ? 1 : 0);
	}

	/// <summary>
	/// Music is on until it is turned off.
	/// </summary>
	public static bool getMusicTogg() {
		return PlayerPrefs.GetInt("Music", 1) == 1;
	}

	public static void setMusicTogg(bool on) {
		PlayerPrefs.SetInt("Music", on ? 1 : 0);
	}

	/// <summary>
	/// True once the "new" badge of world i has been seen.
	/// </summary>
	public static bool getWorlNew(int i) {
		return PlayerPrefs.GetInt("World" + i + "Seen") == 1;
	}

	public static void worldNew(int i) {
		PlayerPrefs.SetInt("World" + i + "Seen", 1);
	}

	public static int getReturn() {
		return PlayerPrefs.GetInt("Return");
	}

	public static void setReturn(int code) {
		PlayerPrefs.SetInt("Return", code);
	}

	public static string getLevelName() {
		return PlayerPrefs.GetString("LevelName");
	}

	public static void setLevelName(string level) {
		PlayerPrefs.SetString("LevelName", level);
	}
}
