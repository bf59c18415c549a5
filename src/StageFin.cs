/*
 * Shows the finished stage's golden stars by reading GetGoldenStars from the SwipeGameController
 * on the main camera and picking one of four sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageFin : MonoBehaviour {

	public Sprite zeroStars;
	public Sprite oneStar;
	public Sprite twoStars;
	public Sprite threeStars;
	public Image GoldenStars;

	private SwipeGameController sgc;

	void Start()
	{
		GameObject camera = GameObject.FindWithTag ("MainCamera");
		if (camera != null) {
			sgc = camera.GetComponent<SwipeGameController>();
			// Any value outside 0 to 3 leaves the sprite unchanged; a missing camera only writes a
			// log.
			switch(sgc.GetGoldenStars())
			{
			case 0 : GoldenStars.sprite = zeroStars;
				break;
			case 1 : GoldenStars.sprite = oneStar;
				break;
			case 2 : GoldenStars.sprite = twoStars;
				break;
			case 3 : GoldenStars.sprite = threeStars;
				break;
			}
		}
		if (camera == null) {
			Debug.Log ("Cannot find 'MainCamera' script");
		}
	}

}
