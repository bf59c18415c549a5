/*
 * Reads a one-finger swipe as world points and turns the first, middle and last of them into a
 * launch velocity and a sideways spin force for the star's rigidbody, then scores hits on named
 * zones through SurvGameController. Update gathers the samples and applies the launch once. While
 * the star flies, FixedUpdate keeps adding the spin force and growing the spin bonus. Collision
 * and trigger handlers freeze the star, remove its collider and active animator, and after 1.5 s
 * call Spawn, Respawn or HitSpawn to hand control back to the controller. Burn and Double change
 * which child model and animator are in use, and doubled also doubles the score.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarSurv: MonoBehaviour {

	private Rigidbody Star;
	/// <summary>
	/// xspin and yspin scale the swipe's bend into the sideways spin force on X and Y.
	/// </summary>
	public float xspin = 0.12F;
	public float yspin = 0.08F;
	/// <summary>
	/// Scales the start-to-middle swipe offset into sideways launch velocity.
	/// </summary>
	public float Ffactor = 0.2F;
	public float distance = 100F;
	/// <summary>
	/// Forward (Z) launch velocity, the same for every throw.
	/// </summary>
	public float fSpeed = 40F;
	/// <summary>
	/// Base score of 10; a target hit adds the spin bonus and then applies the zone and doubled
	/// multipliers.
	/// </summary>
	private float result = 10F;
	private SurvGameController survGameController;
	private bool isCanceled;
	private bool paused;
	private Animator anim1;
	private Animator anim2;
	private Animator anim3;
	public AudioClip trgtHt;
	public AudioClip otherHt;
	public AudioClip waterHit;
	public AudioClip throwOne;
	public AudioClip throwTwo;
	public AudioSource Looop;

    /// <summary>
    /// Up to 300 world-space samples of one swipe; counter is the next free slot, and at throw time
    /// it is the index of the last sample.
    /// </summary>
    private Vector2[] touchPos;
    private Vector2 begining, midPoint, ending;
    private Vector3 Fstart, Fspin;
	private float spinBonusFactor;
	private float spinBonus;
	private string spinFactorTXT;

    public Sprite Dbl;
    public Sprite OnenHlf;
    public Sprite One;
	public Image Notif; 
	public Sprite plusOne;
	public Sprite minusOne;
	public Image NotifTwo;

    private int counter;
    private int midIndex;
    /// <summary>
    /// thrown is set by CalculateRoute and cleared when the star stops. moved stays set after the
    /// launch and blocks all later touch input. changed asks FixedUpdate to start the current
    /// animator once. hit keeps scoring and spawning to a single event.
    /// </summary>
    private bool thrown,
    moved,
    changed,
    hit,
    burning,
    doubled,
    Extra;

	// Use this for initialization
	void Start () {
		GameObject camera = GameObject.FindWithTag ("MainCamera");
		if (camera != null)
		{
			survGameController = camera.GetComponent <SurvGameController>();
		}
		if (camera == null)
		{
			Debug.Log ("Cannot find 'MainCamera' script");
		}
		Star = GetComponent<Rigidbody> ();
		anim1 = transform.GetChild(0).gameObject.GetComponent<Animator>();
        touchPos = new Vector2[300];

	}

	// Update is called once per frame
	void Update () {
		
		// Only the first touch is read, and none after the throw, so a second finger cannot start
		// another throw.
		if (Input.touchCount >= 1 && !isCanceled && !paused && !moved) {
			Touch t = Input.GetTouch (0);
			switch ( t.phase ){
			case TouchPhase.Began:
				counter = 0;
                touchPos[counter] = Camera.main.ScreenToWorldPoint(new Vector3(t.position.x, t.position.y, 10f));
				counter++;
				break;
				
			case TouchPhase.Moved:
                touchPos[counter] = Camera.main.ScreenToWorldPoint(new Vector3(t.position.x, t.position.y, 10f));
				counter++;
				// Reaching 300 samples throws at once, the last one the end, and sets isCanceled,
				// so the later Ended phase does not throw a second time and writes no sample past
				// the buffer.
				if (counter >= 300 && !isCanceled) {
					isCanceled = true;
					counter--;
					CalculateRoute();
				}
				
				break;
				
			case TouchPhase.Ended:
				if (!isCanceled && counter > 3 && !paused) {
					touchPos [counter] = Camera.main.ScreenToWorldPoint(new Vector3 (t.position.x, t.position.y, 10f));
					CalculateRoute ();
				}
				// Clearing isCanceled on lift-off lets the next touch be read when no throw
				// happened.
				isCanceled = false;
				break;
			}
		}

		// The launch happens in the first Update after CalculateRoute. VelocityChange sets speed
		// without regard to mass, and moved makes sure it is applied only once.
		if (thrown && !moved) {
			Star.AddForce(Fstart, ForceMode.VelocityChange);
			moved = true;
			changed = true;
			playSound ("Throw");
			Looop.Play ();
		}
		// While shown, the score notice drifts upward and the +1/-1 notice drifts right each
		// frame.
		if (Notif.isActiveAndEnabled) {
			Notif.transform.position += new Vector3(0, .1F, 0);
		}
		if (NotifTwo.isActiveAndEnabled) {
			NotifTwo.transform.position += new Vector3 (.1F, 0, 0);
		}
	}
	
	void FixedUpdate () {
		// The spin force is applied in the star's local frame on every physics step of the flight.
		// The bonus grows by half the factor per step, so with factor 2 it rises by 1 per step and
		// reaches 50 after 50 steps.
		if (thrown && !paused) {
			Star.AddRelativeForce (Fspin);
			spinBonus += spinBonusFactor * .5F;
			survGameController.UpdateBonus (spinBonus);

			// changed is set at launch and by Burn or Double, so whichever animator is current
			// gets spin=1 once. doubled takes precedence over burning.
			if(changed){
			
				if (doubled) {
					anim3.SetInteger ("spin", 1);
				} else if (burning) {
					anim2.SetInteger ("spin", 1);
				} else {
					anim1.SetInteger ("spin", 1);
				}
				changed = false;
			
			}
		}
	}
	
	/// <summary>
	/// midIndex picks the middle sample of indices 0..counter: counter 7 gives 3, and counter 8
	/// gives 4.
	/// </summary>
	void CalculateRoute(){
		if (counter % 2 == 1) {
			midIndex = (counter - 1) / 2;
		} else {
			midIndex = counter / 2;
		}

		Debug.Log (counter);
		begining = touchPos [0];
		midPoint = touchPos [midIndex];
		ending = touchPos [counter];
		// Launch direction comes from the first half of the swipe only: X and Y are (mid - begin)
		// scaled by Ffactor, and Z is always fSpeed.
		Fstart = new Vector3 ((midPoint-begining).x * Ffactor , (midPoint-begining).y * Ffactor , fSpeed);
		// (begin - mid) + (end - mid) measures how far the swipe bends away from a straight line,
		// and a straight swipe gives about zero. For example, begin (0,0), mid (5,0) and end
		// (10,4) sum to (0,4), which with the default scales gives Fspin (0, 0.32, 0).
		Fspin = new Vector3 ((begining - midPoint + (ending - midPoint)).x * xspin, (begining - midPoint + (ending - midPoint)).y * yspin, 0.0F );
		
		// The tier uses the absolute value of X + Y, so opposite-signed components cancel. Below
		// 10 the factor is 1, from 10 to 50 it is 2, from 50 to 100 it is 2.4, and from 100 up it
		// is 3.
		if (Mathf.Abs (Fspin.x + Fspin.y) >= 10f && (Mathf.Abs (Fspin.x + Fspin.y)) < 50f) {
			Debug.Log ("Light Spin");
			spinBonusFactor = 2f;
			spinFactorTXT = "Light Spin X2";
		}
		else if (Mathf.Abs (Fspin.x + Fspin.y) >= 50f && (Mathf.Abs (Fspin.x + Fspin.y)) < 100f) {
			Debug.Log ("High Spin");
			spinBonusFactor = 2.4f;
			spinFactorTXT = "High Spin X2.4";
		}
		else if (Mathf.Abs (Fspin.x + Fspin.y) >= 100f) {
			Debug.Log ("Super Spin");
			spinBonusFactor = 3f;
			spinFactorTXT = "Super Spin X3";
		} else {
			spinBonusFactor = 1f;
			spinFactorTXT = "Low Spin X1";
		}
		survGameController.SetBonusFactor (spinFactorTXT);
		// Setting thrown here makes Update launch on the next frame and makes FixedUpdate start
		// spinning.
		thrown = true;
	}

	/// <summary>
	/// Any contact freezes the star, stops the spin, and removes its active animator, its collider
	/// and the trails on its direct children before the outcome is chosen by the other object's
	/// name.
	/// </summary>
	void OnCollisionEnter(Collision coll){
		Debug.Log (coll.contacts[0].otherCollider.name);
		Star.isKinematic = true;
		thrown = false;
		if (doubled) {
			Destroy (anim3);
		} else if (burning) {
			Destroy (anim2);
		} else {
			Destroy (anim1);
		}
		Destroy (GetComponent<Collider> ());


		foreach (Transform child in transform) {
			TrailRenderer trail = child.GetComponent<TrailRenderer> ();

			if (trail != null) {
				trail.enabled = false;
			}
		}

		// A boundary or bamboo block hides the three model renderers and calls Respawn after 1.5
		// s, which keeps this component.
		if (coll.collider.name == "Boundry" || coll.collider.name =="BambooBlock") {
			Looop.Stop ();
			NotifTwo.sprite = minusOne;
			NotifTwo.gameObject.SetActive (true);
			transform.Find ("shrkn").GetComponent<Renderer> ().enabled = false;
			transform.Find ("shrknFire").GetComponent<Renderer> ().enabled = false;
			transform.Find ("shrknDouble").GetComponent<Renderer> ().enabled = false;
			
			Invoke ("Respawn", 1.5F);
		} else if (coll.contacts[0].otherCollider.name == "Rope") {
			//do nothing
		} else {
			// Any other object: on the first contact only, the star sticks to it by parenting and
			// calls Spawn after 1.5 s.
			if (!hit) {
				hit = true;
				Looop.Stop ();
				playSound ("Other");
				NotifTwo.sprite = minusOne;
				NotifTwo.gameObject.SetActive (true);
				transform.SetParent (coll.transform);
				Invoke ("Spawn", 1.5F);
			}
		}
	}

	void OnTriggerEnter(Collider other){
		// Each zone scores only when nothing has hit yet. With a spin bonus of 20, zoneOneNHalf
		// gives (10+20)*1.5 = 45, or 90 when doubled.
		if (other.name == "zoneOneNHalf" && !hit) {
			
			hit = true;
			Looop.Stop ();
			playSound ("Target");
			Debug.Log (other.name);
			Star.isKinematic = true;
			thrown = false;
			Debug.Log ("Spin Bonus = " + spinBonus);
			if (doubled) {
				Destroy (anim3);
			} else if (burning) {
				Destroy (anim2);
			} else {
				Destroy (anim1);
			}
			Destroy (GetComponent<Collider> ());

			result += spinBonus;
			result *= 1.5f;
			
			if (doubled) {
				result *= 2;
			}

			survGameController.AddScore(Mathf.RoundToInt(result), "1.5");

			Notif.sprite = OnenHlf;
			Notif.gameObject.SetActive (true);
			transform.SetParent (other.transform);
			Invoke (nameof(HitSpawn), 1.5F);

		} else if (other.name == "zoneTwo" && !hit) {
			hit = true;
			Looop.Stop ();
			playSound ("Target");
			Debug.Log (other.name);
			Star.isKinematic = true;
			thrown = false;
			Debug.Log ("Spin Bonus = " + spinBonus);

			if (doubled) {
				Destroy (anim3);
			} else if (burning) {
				Destroy (anim2);
			} else {
				Destroy (anim1);
			}
			Destroy (GetComponent<Collider> ());

			// zoneTwo doubles the score, so a bonus of 20 gives (10+20)*2 = 60. It also sets
			// Extra, which is passed to StarSpawnHit and shows the +1 notice.
			result += spinBonus;
			result *= 2;
			
			if (doubled) {
				result *= 2;
			}

			survGameController.AddScore(Mathf.RoundToInt(result), "2");

			Notif.sprite = Dbl;
			Notif.gameObject.SetActive (true);
			NotifTwo.sprite = plusOne;
			NotifTwo.gameObject.SetActive (true);
			transform.SetParent (other.transform);
			Extra = true;
			Invoke (nameof(HitSpawn), 1.5F);

		} else if (other.name == "zoneOne" && !hit) {
			hit = true;
			Looop.Stop ();
			playSound ("Target");
			Debug.Log (other.name);
			Star.isKinematic = true;
			thrown = false;
			Debug.Log ("Spin Bonus = " + spinBonus);
			if (doubled) {
				Destroy (anim3);
			} else if (burning) {
				Destroy (anim2);
			} else {
				Destroy (anim1);
			}
			Destroy (GetComponent<Collider> ());
			
			// zoneOne adds the bonus without a zone multiplier: a bonus of 20 gives 30.
			result += spinBonus;
			
			if (doubled) {
				result *= 2;
			}
			
			survGameController.AddScore (Mathf.RoundToInt(result), "1");

			Notif.sprite = One;
			Notif.gameObject.SetActive (true);
			transform.SetParent (other.transform);
			Invoke ("HitSpawn", 1.5F);

		} else if (other.name == "Water") {
			Looop.Stop ();
			playSound ("Water");
		}

	}

	/// <summary>
	/// paused also blocks touch reading and the FixedUpdate forces. The flight sound resumes only
	/// while the star is still thrown.
	/// </summary>
	public void isPaused(bool p){
		paused = p;
		if (paused) {
			Looop.Stop();
		} else if (!paused && thrown) {
			Looop.Play ();
		}
	}

	/// <summary>
	/// Shows child 1 and hides children 0 and 2. Setting changed restarts the spin on the new
	/// animator if the star is already flying.
	/// </summary>
	public void Burn(){
		
		Debug.Log ("Burning!");
		transform.GetChild(1).gameObject.SetActive(true);
		anim2 = transform.GetChild(1).gameObject.GetComponent<Animator>();
		transform.GetChild(0).gameObject.SetActive(false);
		transform.GetChild(2).gameObject.SetActive(false);
		burning = true;
		changed = true;
	}
	
	/// <summary>
	/// Shows child 2 and hides children 0 and 1; because doubled is checked first everywhere, it
	/// wins over burning.
	/// </summary>
	public void Double(){
		
		Debug.Log ("Doubled!");
		transform.GetChild(2).gameObject.SetActive(true);
		anim3 = transform.GetChild(2).gameObject.GetComponent<Animator>();
		transform.GetChild(0).gameObject.SetActive(false);
		transform.GetChild(1).gameObject.SetActive(false);
		doubled = true;
		changed = true;
	}
	
	public bool isBurning(){
		
		return burning;
	}
	
	public bool isDoubled(){
		
		return doubled;
	}

	/// <summary>
	/// Removes this component before asking the controller for a new star, so this star stays where
	/// it stuck without input or scoring.
	/// </summary>
	void Spawn(){
		Notif.gameObject.SetActive (false);
		NotifTwo.gameObject.SetActive (false);
		Destroy (this);
		survGameController.StarSpawn ();
	}

	/// <summary>
	/// Keeps this component and asks the controller to respawn the star.
	/// </summary>
	void Respawn(){
		Notif.gameObject.SetActive (false);
		NotifTwo.gameObject.SetActive (false);
		survGameController.StarReSpawn ();
	}
	
	void HitSpawn(){
		
		Notif.gameObject.SetActive (false);
		NotifTwo.gameObject.SetActive (false);
		Destroy (this);
		survGameController.StarSpawnHit (Extra, true);
	}

	/// <summary>
	/// Plays a one-shot clip at the star's position; an unknown type plays nothing.
	/// </summary>
	void playSound (string type){
		switch (type) {

		case "Target": 
			AudioSource.PlayClipAtPoint (trgtHt, transform.position);
			break;
			
		case "Other":		
			AudioSource.PlayClipAtPoint (otherHt, transform.position);
			break;		
			
		case "Water":			
			AudioSource.PlayClipAtPoint (waterHit, transform.position);
			break;
			
		case "Throw": 
			// Random.Range with ints excludes the upper bound, so it returns 1 or 2, giving each
			// throw clip even odds.
			if (Random.Range (1,3) == 2){
				AudioSource.PlayClipAtPoint (throwTwo, transform.position, 0.8f);
			} else {
				AudioSource.PlayClipAtPoint (throwOne, transform.position, 0.8f);
			}
			break;
			
			
			
		}
	}

}
