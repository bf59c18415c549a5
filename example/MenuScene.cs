/*
 * Builds scene 0 in code. Resources first registers three prefabs, then the camera takes
 * MenuController, whose sprite fields, canvases and button arrays are filled here. Inventory goes
 * on the shop canvas and shares the coin text, and a music object sits at the root. Of the
 * canvases made for MenuController, only Coins and FirstMenu start active.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 0, the main menu: MenuController on the camera, its canvases and buttons, the shop with
/// Inventory, the music object, and the prefabs that Resources.Load finds by name.
/// </summary>
static class MenuScene {

	/// <summary>
	/// Scenes registers scene 0 under this name, and TutorialScene hands it to SGCtut as menuLevel.
	/// </summary>
	public const string Name = "MainMenu";
	public static readonly string[] Tutorials = { "VillageTut_2touch1", "VillageTut_2touch2", "VillageTut_Swipe1", "VillageTut_Swipe2" };

	public static void Build() {
		Resources();

		GameObject cam = Make.Camera(Vector3.zero);
		MenuController menu = cam.AddComponent<MenuController>();
		// Renamed so press lines can name it; Session.Press also falls back to the scripts of the
		// object tagged MainCamera.
		cam.name = "MenuController";
		menu.ButtonClick = Make.Clip("click");
		// Each name must be a public field of MenuController, since GetField's null result is not
		// checked. This loop must run before the stage loop, which reads Open and Locked.
		foreach (string s in new[] { "Chosen", "nonChosen", "MusicOn", "MusicOff", "GreenTick", "Locked", "Open", "zeroStars", "oneStar", "twoStars", "threeStars" })
			typeof(MenuController).GetField(s).SetValue(menu, Make.Sprite(s));

		// One coin display over the menu's canvases, which MenuController and Inventory both write.
		menu.coinTXT = Make.Text("coinTXT", Make.Canvas("Coins", true).transform);
		Make.Text("coinShadow", menu.coinTXT.transform).gameObject.AddComponent<TXTRepeater>();

		menu.FirstMenu = Make.Canvas("FirstMenu", true);
		menu.FirstMenu.gameObject.AddComponent<FirstMenu>();
		menu.GStarTxt = Make.Text("GStarTxt", menu.FirstMenu.transform);
		menu.musTogg = Make.Button("musTogg", menu.FirstMenu.transform);

		menu.PlayCanvas = Make.Canvas("PlayCanvas", false);
		// World1 keeps an active New badge while timeAttack's starts hidden, and Session.Look
		// lists only active child images.
		Make.Image("New", Make.Button("World1", menu.PlayCanvas.transform, Make.Sprite("World1")).transform).sprite = Make.Sprite("New");
		menu.timeAttack = Make.Button("timeAttack", menu.PlayCanvas.transform, Make.Sprite("TimeAttack"));
		Make.Image("New", menu.timeAttack.transform, false).sprite = Make.Sprite("New");

		menu.Level1 = Make.Canvas("Level1", false);
		// There are 25 slots so that stage k sits at index k; index 0 stays null.
		menu.level = new Button[25];
		// Stage 1 is always playable, so its button starts open.
		for (int k = 1; k <= 24; k++) {
			menu.level[k] = Make.Button("Village" + k, menu.Level1.transform, k == 1 ? menu.Open : menu.Locked);
			// Hidden and without a sprite, so Session.Look skips it.
			Make.Image("Stars", menu.level[k].transform, false);
		}

		menu.TutorialCanvas = Make.Canvas("TutorialCanvas", false);
		// One button per entry of Tutorials, in that order, each starting with the Locked sprite.
		menu.TutLevels = new Button[4];
		for (int i = 0; i < 4; i++)
			menu.TutLevels[i] = Make.Button(Tutorials[i], menu.TutorialCanvas.transform, menu.Locked);

		menu.Settings = Make.Canvas("Settings", false);
		menu.crrntRes = Make.Text("crrntRes", menu.Settings.transform);
		menu.TxtureLmt = new[] { Make.Button("FullTextures", menu.Settings.transform), Make.Button("HalfTextures", menu.Settings.transform) };
		menu.ControlButtons = new[] { Make.Button("TwoTouch", menu.Settings.transform), Make.Button("Swipe", menu.Settings.transform) };
		menu.SCCover = Make.Obj("SCCover", menu.Settings.transform, false);
		GameObject toggle = Make.Obj("SCToggle", menu.Settings.transform);
		menu.SCToggle = toggle.AddComponent<Toggle>();
		// Session.Press flips this toggle's isOn before it calls the pressed method.
		menu.SCToggle.image = toggle.AddComponent<Image>();

		menu.inventory = Make.Canvas("Inventory", false);
		Inventory inv = menu.inventory.gameObject.AddComponent<Inventory>();
		// This is the same Text instance as menu.coinTXT.
		inv.coinTXT = menu.coinTXT;
		Shop(inv, menu.inventory.transform);

		menu.Loading = Make.Canvas("Loading", false);
		menu.Resetter = Make.Canvas("Resetter", false);
		menu.Exitter = Make.Canvas("Exitter", false);

		GameObject music = Make.Obj("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<MUS>();
	}

	static void Shop(Inventory inv, Transform canvas) {
		inv.ButtonClick = Make.Clip("click");
		inv.ShuButtons = new Button[6];
		inv.ShuImages = new Sprite[6];
		for (int i = 0; i < 6; i++) {
			inv.ShuImages[i] = Make.Sprite("Shu" + i);
			// Button i shows ShuImages[i], so the two arrays stay index-aligned over the six
			// characters.
			inv.ShuButtons[i] = Make.Button("Shu" + i, canvas, inv.ShuImages[i]);
		}
		inv.Chosen = Make.Image("Chosen", canvas);
		inv.purConf = Make.Canvas("purConf", false);
		inv.purCost = Make.Text("purCost", inv.purConf.transform);
		inv.purDisp = Make.Image("purDisp", inv.purConf.transform);
		// Both come from Make.Popup, so they start inactive and carry a NotifCloser.
		inv.noMoney = Make.Popup("noMoney");
		inv.SpMsgCanv = Make.Popup("SpMsgCanv");
		inv.SpMsg = Make.Text("SpMsg", inv.SpMsgCanv.transform);
	}

	/// <summary>
	/// Level1 (the stage buttons a1 to a3), mainMenu (the start menu) and ShuUnlocked (the popup
	/// whose child 1 or 2 tells which character was unlocked).
	/// </summary>
	static void Resources() {
		Canvas level1 = Make.Canvas("Level1", true);
		level1.gameObject.AddComponent<LevelOne>();
		Host.Resource("Level1", level1.gameObject);

		Canvas start = Make.Canvas("mainMenu", true);
		start.gameObject.AddComponent<FirstMenu>();
		Host.Resource("mainMenu", start.gameObject);

		Canvas unlocked = Make.Popup("ShuUnlocked");
		// Make.Popup leaves the canvas inactive, so the prefab is switched on here.
		unlocked.gameObject.SetActive(true);
		Make.Text("Unlocked", unlocked.transform).text = "New character";
		Make.Text("Character2", unlocked.transform).text = "Character 2";
		Make.Text("Character5", unlocked.transform).text = "Character 5";
		// Child indices follow creation order: 0 is Unlocked, 1 is Character2 and 2 is Character5.
		// The two character names start hidden.
		unlocked.transform.GetChild(1).gameObject.SetActive(false);
		unlocked.transform.GetChild(2).gameObject.SetActive(false);
		Host.Resource("ShuUnlocked", unlocked.gameObject);
	}
}
