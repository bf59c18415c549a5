/*
 * Drives the main menu scene. On start it applies the saved texture limit, paints level buttons
 * from saved progress and stars, totals the golden stars, grants reward unlocks and reopens the
 * submenu stored as a return code. Menu panels are Canvas objects switched on and off. Most
 * handlers first call CheckNotifs, which closes any open confirmation or notice, including those
 * held by the Inventory, and makes that click do nothing else. LateUpdate maps Escape to closing
 * the topmost panel in a fixed priority order.
 */
using UnityEngine;
using UnityEngine.UI;


public class MenuController : MonoBehaviour {

	private Inventory inv ;

	public Canvas FirstMenu ;
	public Canvas PlayCanvas ;
	public Canvas TutorialCanvas ;
	public Canvas Level1 ;
	public Canvas Settings ;
	public Canvas inventory ;
	public Canvas Loading ;
	public Canvas Resetter ;
	public Canvas Exitter ;
	public Sprite Chosen;
	public Sprite nonChosen;
	public Sprite MusicOn;
	public Sprite MusicOff;
	public GameObject SCCover;
	public Button[] TxtureLmt ;
	public Button[] ControlButtons ;
	public Toggle SCToggle ;
	public Text crrntRes ;
	public Text coinTXT ;
	public Text GStarTxt ;
	public Button[] level ;
	public Button[] TutLevels ;
	public Sprite GreenTick ;
	public Sprite Locked ;
	public Sprite Open ;
	public Sprite zeroStars;
	public Sprite oneStar;
	public Sprite twoStars;
	public Sprite threeStars;
	public AudioClip ButtonClick ;
	public AudioSource BGM;
	public Button musTogg ;
	public Button timeAttack ;
	private bool SC = false ;
	private bool musicOn = true ;
	/// <summary>
	/// Sum of the stars over all passed levels, counted in Start. It gates Time Attack and appears
	/// in its locked message.
	/// </summary>
	private int gsCounter =0;
	
	void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// First run only: screens narrower than 900 pixels get texture limit 1, and SetRes runs so
		// this branch is skipped on later starts.
		if(!SaveLoad.isResolSet())
		{ 
			if(Screen.width < 900)
			{
				QualitySettings.masterTextureLimit = 1 ;
				SaveLoad.setTxtureLmt(1) ;
			}
			SaveLoad.SetRes() ;
		}

		// This is applied on every start, so the stored limit decides even after the first-run
		// branch.
		QualitySettings.masterTextureLimit = SaveLoad.getTxtureLmt() ;

		crrntRes.text = Screen.width + "X" + Screen.height ;

		// The loop starts at 1, so level[0] is never painted here. Each passed level gets the Open
		// sprite and its star image, and its stars add to gsCounter: passed levels with 3, 2 and 0
		// stars give 5. The statements after the star switch repeat on each pass, so their final
		// state reflects the full total. inv is assigned only inside this loop, so CheckNotifs
		// relies on level having at least two entries.
		for (int k = 1; k < level.Length; k++) 
		{

			if(SaveLoad.GetPassed(level[k].name))
				{
					level[k].image.sprite = Open ;  
					Image stars = level[k].transform.GetChild(0).GetComponent<Image>() ;

					switch(SaveLoad.GetStars(level[k].name))
					{
					case 0 :
						stars.sprite = zeroStars ;
						break ;
					case 1 :
						stars.sprite = oneStar ;
						gsCounter ++ ;
						break ;
					case 2 :
						stars.sprite = twoStars ;
						gsCounter += 2 ;
						break ;
					case 3 :
						stars.sprite = threeStars ;
						gsCounter += 3 ;
						break ;
					}
					stars.gameObject.SetActive(true) ;
				}
			
			GStarTxt.text = "" + gsCounter ;

			coinTXT.text = ""+SaveLoad.getCoins() ;


			// A locked level shows as Open when the level before it is passed; k > 1 keeps
			// level[0] out of this check.
			if(!SaveLoad.GetPassed(level[k].name) && k > 1 && SaveLoad.GetPassed (level[k-1].name))
				{
					level[k].image.sprite = Open ;
				}

			inv = this.inventory.GetComponent<Inventory>() ;


			timeAttack.image.color = Color.grey ;
			// Above 9, that is from 10 stars up, the Time Attack button turns white; StartSurvival
			// uses that colour as its unlock test. The child badge shows until world 0 is marked
			// as seen.
			if(gsCounter > 9)
			{
				timeAttack.image.color = Color.white ;
				if(!SaveLoad.getWorlNew(0))
					{ timeAttack.transform.GetChild(0).gameObject.SetActive(true) ;
						}

			}

			// 24 golden stars in Village unlocks item 5 and shows child 2 of the unlock notice;
			// passing Village24 unlocks item 2 and shows child 1. The getUnlockedShu checks keep
			// these from firing again once unlocked.
			if(SaveLoad.getVillageGStars() == 24 && !SaveLoad.getUnlockedShu(5))
			{
				SaveLoad.UnlockShu(5) ;
				GameObject notice = Instantiate(Resources.Load("ShuUnlocked")) as GameObject ;
				notice.transform.GetChild(2).gameObject.SetActive(true) ;
			}
			
			if(SaveLoad.GetPassed("Village24") && !SaveLoad.getUnlockedShu(2))
			{
				SaveLoad.UnlockShu(2) ;
				GameObject notice = Instantiate(Resources.Load("ShuUnlocked")) as GameObject ;
				notice.transform.GetChild(1).gameObject.SetActive(true) ;
			}

		}



 
		// The music source comes from the MUS instance; CheckMusic then plays or stops it by the
		// saved toggle.
		BGM = MUS.GetInstance().music ;
		CheckMusic() ;

		if (SaveLoad.getWorlNew(1)) {
			PlayCanvas.transform.FindChild ("World1").GetChild (0).gameObject.SetActive(false) ;
		}

		// Return codes reopen a submenu when coming back from another scene: 100 is the tutorial,
		// 1 is the world 1 levels and 101 is the play menu. Each is reset to 0 so a later start
		// shows the first menu.
		switch (SaveLoad.getReturn()){
		case 100: gotoTutorial();
				SaveLoad.setReturn(0);
			break ;
		case 1: gotoLevel1 () ;
				SaveLoad.setReturn(0);
			break ;
		case 101: gotoPlayMenu () ;
				SaveLoad.setReturn(0);
			break ;
		default : break ;
		}
	}

	void LateUpdate()
	{
		// Escape closes the most nested open panel first: the exit and reset confirmations, then
		// the level list, then settings. Inventory dialogs close before the inventory itself, then
		// the play menu and the tutorial follow; with nothing open, it asks to exit.
		if (Input.GetKeyUp(KeyCode.Escape))
		{

			if(Exitter.isActiveAndEnabled)
			{Exit(false) ;}
			else if(Resetter.isActiveAndEnabled) 
			{Reset(false) ;}
			else if(Level1.isActiveAndEnabled)
			{returnToPlayMent() ;}
			else if(Settings.isActiveAndEnabled)
			{returnToFirstMent() ;}
			else if(inventory.isActiveAndEnabled)
			{ if(inv.purConf.isActiveAndEnabled)
				{ inv.doPurchase(false) ;
				}
				else if(inv.noMoney.isActiveAndEnabled)
				{ inv.noMoney.GetComponent<NotifCloser>().CloseThis() ;
				}
				else if(inv.SpMsgCanv.isActiveAndEnabled)
				{	inv.SpMsgCanv.GetComponent<NotifCloser>().CloseThis() ;
				}
				else returnToPlayMent() ;}
			else if(PlayCanvas.isActiveAndEnabled)
			{returnToFirstMent() ;}
			else if(TutorialCanvas.isActiveAndEnabled)
			{returnToPlayMent() ;}
			else {ShowExitter() ;}

			PlaySound("Button") ;
		}
	}
	
	/// <summary>
	/// i is 0 for ALcontrol on, which shows SCCover, and 1 for off; i also indexes ControlButtons
	/// to mark the choice.
	/// </summary>
	public void Control(int i)
	{
		PlaySound("Button") ;

		switch (i) 
		{
		case 0 :SaveLoad.ALcontrol(true) ;
				SCCover.SetActive(true) ;
			break ;
		case 1 : SaveLoad.ALcontrol(false) ;
			SCCover.SetActive(false) ;
			break ;
		}

		for (int b = 0; b < ControlButtons.Length; b++) 
			{
				ControlButtons[b].image.sprite = nonChosen ;
				ControlButtons[b].image.color = Color.white ;
			}
		ControlButtons[i].image.sprite = Chosen ;
		ControlButtons[i].image.color = Color.green ;
	}

	public void gotoLevel1() 
	{
		if(!CheckNotifs())
		{
		
		PlaySound("Button") ;
		Level1.gameObject.SetActive(true) ;
		PlayCanvas.gameObject.SetActive(false) ;
		FirstMenu.gameObject.SetActive(false) ;

		// The first visit marks world 1 as seen and hides the badge on World1.
		if(!SaveLoad.getWorlNew(1))
			{ SaveLoad.worldNew(1) ;
			  PlayCanvas.transform.FindChild ("World1").GetChild (0).gameObject.SetActive(false) ;
				}
		}
	}

	public void gotoSettings()
	{
		if(!CheckNotifs())
		{
		PlaySound("Button") ;
		Settings.gameObject.SetActive(true) ;
		FirstMenu.gameObject.SetActive(false) ;
		// The saved texture limit doubles as the index of its button.
		TxtureLmt [SaveLoad.getTxtureLmt()].image.sprite = Chosen ;
		TxtureLmt [SaveLoad.getTxtureLmt()].image.color = Color.green ;

			if(SaveLoad.isALenabled())
			{
				ControlButtons[0].image.sprite = Chosen ;
				ControlButtons[0].image.color = Color.green ;
				SCCover.SetActive(true) ;
			}
			else
			{
				ControlButtons[1].image.sprite = Chosen ;
				ControlButtons[1].image.color = Color.green ;
				SCCover.SetActive(false) ;
			}

			SCToggle.isOn = SaveLoad.isSCenabled() ;
		}


	}
	
	public void gotoInventory ()
	{
		if(!CheckNotifs())
		{
		PlaySound("Button") ;
		inventory.gameObject.SetActive(true) ;
		FirstMenu.gameObject.SetActive(false) ;
		}
	}


	public void StartSurvival()
	{
		if(!CheckNotifs())
		{
		PlaySound("Button") ;
			// The white colour set in Start when stars exceed 9 is the unlock test.
			if(timeAttack.image.color == Color.white)
				{
					if(!SaveLoad.getWorlNew(0))
					{ SaveLoad.worldNew(0) ;
						}
					Loading.gameObject.SetActive(true) ;
					Application.LoadLevel (1) ;
				}
				else 
				{
					// The locked message goes through the inventory's special message canvas.
					inv.SpMsg.text = "Get 10 Golden Stars or More\nTo Unlock 'Time Attack'\nGolden Stars = " + gsCounter ;
					inv.SpMsgCanv.gameObject.SetActive(true) ;
				}
		}
	}

	public void returnToFirstMent ()
	{
		if(!CheckNotifs())
		{
		PlaySound("Button") ;
		FirstMenu.gameObject.SetActive(true) ;
		PlayCanvas.gameObject.SetActive(false) ;
		Settings.gameObject.SetActive(false) ;
		inventory.gameObject.SetActive(false) ;
		}
	}

	public void returnToPlayMent()
	{
		if(!CheckNotifs())
		{
		PlaySound("Button") ;
		Level1.gameObject.SetActive(false) ;
		TutorialCanvas.gameObject.SetActive(false) ;
		inventory.gameObject.SetActive(false) ;
		PlayCanvas.gameObject.SetActive(true) ;
		}
	}

	public void PlayTutorial(int i)
	{
		if(!CheckNotifs())
		{
			// A tutorial plays only if its button is both Open and white, since gotoTutorial greys
			// the pair that does not match the control mode. It loads build index 26 + i, so
			// tutorial 2 loads index 28.
			if (TutLevels [i].image.sprite == Open && TutLevels [i].image.color == Color.white)
			{
				SaveLoad.setLevelName(Application.loadedLevelName) ;
				Loading.gameObject.SetActive(true) ;
				Application.LoadLevel (26 + i); 
			 }
		}
	}

	public void ChooseStage (int num)
	{
		if(!CheckNotifs())
		{
		PlaySound("Button") ;
		// Level 1 is always playable; other levels need the Open sprite. Until the tutorial for
		// the current control mode is passed, the chosen level name is saved and that tutorial's
		// first scene loads. Otherwise the scene named after the button loads.
		if (level [num].image.sprite == Open || num == 1)
		{
			if(SaveLoad.isALenabled() && !SaveLoad.GetPassed("VillageTut_2touch2"))
				{
					SaveLoad.setLevelName(level[num].name) ;
					Loading.gameObject.SetActive(true) ;
					Application.LoadLevel ("VillageTut_2touch1"); 
				}
			else if(!SaveLoad.isALenabled() && !SaveLoad.GetPassed("VillageTut_Swipe2"))
				{
					SaveLoad.setLevelName(level[num].name) ;
					Loading.gameObject.SetActive(true) ;
					Application.LoadLevel ("VillageTut_Swipe1"); 
				}
			else
				{
					Loading.gameObject.SetActive(true) ;
					Application.LoadLevel (level [num].name); 
				}
			}
		}
	}

	public void ShowResetter () {
		if(!CheckNotifs())
		{
		PlaySound("Button") ;
		Resetter.gameObject.SetActive(true) ;
		}
	}

	/// <summary>
	/// Reset and Exit skip CheckNotifs because CheckNotifs calls them. Confirming deletes all
	/// PlayerPrefs and reloads scene 0.
	/// </summary>
	public void Reset(bool yn)
	{
		PlaySound("Button") ;
		if(yn)
		{
			PlayerPrefs.DeleteAll() ;
			Application.LoadLevel(0) ;

		}
		
		if(!yn)
		{Resetter.gameObject.SetActive(false) ;
		}
	}

	public void ShowExitter () {
		if(!CheckNotifs())
		{
		PlaySound("Button") ;
		Exitter.gameObject.SetActive(true) ;
		}
	}

	public void Exit(bool yn)
	{
		PlaySound("Button") ;
		if(yn)
			Application.Quit() ;
		
		
		if(!yn)
		{Exitter.gameObject.SetActive(false) ;
		}
	}

	/// <summary>
	/// Reads the toggle state after it changes, colours the toggle green when it is on, and stores
	/// the state.
	/// </summary>
	public void SmartControl()
	{
		PlaySound("Button") ;
		if (SCToggle.isOn) {
			SC = true ;
			SCToggle.image.color = Color.green ;
				}
		else {
			SC =  false ;
			SCToggle.image.color = Color.white ;
			}

		SaveLoad.SmartControl(SC) ;
	}

	public void musicToggle()
	{
		if(!CheckNotifs())
		{
		PlaySound("Button") ;

		// CheckMusic then reads the stored value back, so the saved setting drives the sprite and
		// playback.
		musicOn = !musicOn ;
		SaveLoad.setMusicTogg(musicOn) ;
		CheckMusic () ;
		}
	}

	private void CheckMusic()
	{
		musicOn = SaveLoad.getMusicTogg() ;

		if (musicOn) {
			this.musTogg.image.sprite = MusicOn;
			BGM.Play ();
					}
		else {
			this.musTogg.image.sprite = MusicOff;
			BGM.Stop ();
					}
	}

	/// <summary>
	/// i is both the texture limit and the index of its button. Scene 0 then reloads.
	/// </summary>
	public void setTxture(int i)
	{
		if(!CheckNotifs())
		{
		PlaySound("Button") ;

		QualitySettings.masterTextureLimit = i ;
		SaveLoad.setTxtureLmt(i) ;

		for (int b = 0; b < TxtureLmt.Length; b++) 
		{
			TxtureLmt[b].image.sprite = nonChosen ;
			TxtureLmt[b].image.color = Color.white ;
		}
		TxtureLmt[i].image.sprite = Chosen ;
		TxtureLmt[i].image.color = Color.green ;

		Application.LoadLevel(0) ;
		}
	}

	public void gotoTutorial() {

		if(!CheckNotifs())
		{
		PlaySound("Button") ;

		TutorialCanvas.gameObject.SetActive (true);
		PlayCanvas.gameObject.SetActive (false);
		FirstMenu.gameObject.SetActive (false);

		// Tutorials 0 and 2 are always open, and 1 and 3 open once 0 and 2 are passed. Pair 0 and
		// 1 belongs to ALcontrol on and pair 2 and 3 to off; the unused pair is greyed.
		TutLevels[0].image.sprite = Open ;
		TutLevels[2].image.sprite = Open ;

		if (SaveLoad.GetPassed (TutLevels[0].name)) 
			{ TutLevels[1].image.sprite = Open ; }

		if (SaveLoad.GetPassed (TutLevels[2].name)) 
			{ TutLevels[3].image.sprite = Open ; }

		for (int i = 0; i < TutLevels.Length;i++) {
		TutLevels[i].image.color = Color.white ;
			}

		if (SaveLoad.isALenabled ()) 
			{
			TutLevels[2].image.color = Color.grey ;
			TutLevels[3].image.color = Color.grey ;
			} 
		else if (!SaveLoad.isALenabled ())
			{
			TutLevels[0].image.color = Color.grey ;
			TutLevels[1].image.color = Color.grey ;
			}
		}
	}

	public void gotoPlayMenu() {
		if(!CheckNotifs())
		{
			PlaySound("Button") ;
			
			PlayCanvas.gameObject.SetActive (true);
			FirstMenu.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Closes the exit and reset confirmations first, then the inventory dialogs in the order
	/// Inventory uses. It returns true when something was closed.
	/// </summary>
	private bool CheckNotifs ()
	{
		PlaySound("Button") ;

		if(Exitter.isActiveAndEnabled)
		{
			Exit(false) ;
			return true ;
		}
		if(Resetter.isActiveAndEnabled)
		{
			Reset(false) ;
			return true ;
		}
		if(inv.purConf.isActiveAndEnabled)
		{
			inv.doPurchase(false) ;
			return true ;
		}
		if(inv.noMoney.isActiveAndEnabled)
		{
			inv.noMoney.GetComponent<NotifCloser>().CloseThis() ;
			return true ;
		}
		if(inv.SpMsgCanv.isActiveAndEnabled)
		{
			inv.SpMsgCanv.GetComponent<NotifCloser>().CloseThis() ;
			return true ;
		}
		return false ;
	}

	private void PlaySound (string type) 
	{
		switch (type) 
		{
		case "Button":
			AudioSource.PlayClipAtPoint (ButtonClick, transform.position, 0.1f);
			break;
		}
	}

}
