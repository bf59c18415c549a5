/*
 * Runs the item shop (Shu items). It marks the chosen item green, locked items grey and unlocked
 * items white, and shows the coin balance read from SaveLoad. A click goes to ChooseShu, which
 * selects an unlocked item, opens the purchase dialog for a priced one, or shows a special message
 * for a locked item with no price. The dialog's answer reaches doPurchase, which takes the coins
 * through SaveLoad and then selects the item. A dialog counts as open only while its canvas is
 * active, and CheckNotifs closes the first open one before any other click takes effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour {

	public Button[] ShuButtons ;
	public Sprite[] ShuImages ;
	public Image Chosen ;

	public Text coinTXT ;

	public Canvas purConf ;
	public Text purCost ;

	public Canvas noMoney ;

	public Image purDisp ;

	public Canvas SpMsgCanv ;
	public Text SpMsg ;

	private int shuChoice ;
	private int[] shuCost ;
	private int coins ;
	private int inqu ;

	public AudioClip ButtonClick ;

	void Start () {

		coins = SaveLoad.getCoins() ;
		coinTXT.text = "" + coins ;

		shuChoice = SaveLoad.getShuChoice() ;
		
		foreach (Button b in ShuButtons) 
		{
			b.image.color = Color.white ;
		}

		// This runs after every button is reset to white, so only the saved choice ends up green.
		ShuButtons[shuChoice].image.color = Color.green ;
		Chosen.sprite = ShuImages[shuChoice] ;

		// Costs are indexed like ShuButtons. A cost of 0 means the item cannot be bought, and
		// index 0 counts as unlocked in ChooseShu.
		shuCost = new int[]{0,1000,0,5000,10000,0} ;

		// The loop starts at 1, so item 0 is never greyed.
		for (int i = 1; i < ShuButtons.Length; i++) 
		{
			if(!SaveLoad.getUnlockedShu(i))
			{
				ShuButtons[i].image.color = Color.grey ;
			}
		}
	}


	/// <summary>
	/// If a dialog was open, CheckNotifs closes it and this click does nothing else.
	/// </summary>
	public void ChooseShu(int i)
	{ if(!CheckNotifs())
		{
			PlaySound("Button") ;

			inqu = i ;

			if(SaveLoad.getUnlockedShu(inqu) || inqu == 0)
			{
				SaveLoad.setShuChoice(inqu) ;
				shuChoice = SaveLoad.getShuChoice() ;

				// Unlocked buttons go back to white, which clears the old green mark; locked
				// buttons keep their grey.
				for (int b = 0; b < ShuButtons.Length; b++) 
				{
					if(SaveLoad.getUnlockedShu(b) || b == 0)
					{
						ShuButtons[b].image.color = Color.white ;
					}
				}
				
				ShuButtons[shuChoice].image.color = Color.green ;
				Chosen.sprite = ShuImages[shuChoice] ;
			}
			else if(shuCost[inqu] > 0)
			{
				PurchaseConfirm() ;
			}
			else
			{
				// Only indices 2 and 5 set new text; any other unpriced locked item shows the
				// message canvas with the text it already holds.
				switch(inqu)
				{
				case 2:
					SpMsg.text = "Complete All Levels in\n'Village'" ;
					break ;
					
				case 5:
					SpMsg.text = "Complete All Levels in 'Village'\nwith 3 Golden Stars" ;
					break ;
				}

				SpMsgCanv.gameObject.SetActive(true) ;
			}
			

		}
	}

	public void PurchaseConfirm()
	{
		purCost.text =  "" + shuCost[inqu];
		purDisp.sprite = ShuImages[inqu] ;
		purConf.gameObject.SetActive(true);
	}

	public void doPurchase(bool b) 
	{
		coins = SaveLoad.getCoins();

		// For example, with 1200 coins and item 1 (cost 1000), the item unlocks, 1000 is
		// subtracted and the label shows 200.
		if (b && coins >= shuCost[inqu]) 
		{
			SaveLoad.UnlockShu(inqu);
			coins -= shuCost[inqu] ;
			SaveLoad.addCoins(-shuCost[inqu]);
			updateCoins () ;
			ShuButtons[inqu].image.color = Color.white ;
			purConf.gameObject.SetActive(false);
			// purConf is already hidden at this point, so CheckNotifs inside ChooseShu lets the
			// call go on to select the new item.
			ChooseShu(inqu) ;
		} 
		else if (b && coins < shuCost[inqu])
		{	
			purConf.gameObject.SetActive(false);
			noMoney.gameObject.SetActive(true);
		}
		else 
		{
			purConf.gameObject.SetActive(false);
		}

		
	}

	private void updateCoins() {
		coinTXT.text = "" + SaveLoad.getCoins();
	}

	/// <summary>
	/// Checks the purchase dialog, then the no-money notice, then the special message. It closes
	/// only the first active one and returns true so the caller skips its action.
	/// </summary>
	private bool CheckNotifs ()
	{
		PlaySound("Button") ;

		if(purConf.isActiveAndEnabled)
		{
			doPurchase(false) ;
			return true ;
		}
		if(noMoney.isActiveAndEnabled)
		{
			noMoney.GetComponent<NotifCloser>().CloseThis() ;
			return true ;
		}
		if(SpMsgCanv.isActiveAndEnabled)
		{
			SpMsgCanv.GetComponent<NotifCloser>().CloseThis() ;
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
