/*
 * Drives one thrown star in survival mode, from touch input through flight to the request for the
 * next star. Touches become a launch impulse Fstart and a steady sideways force Fspin. When AL is
 * false, a swipe is sampled. When AL is true, one finger drags to aim and a second finger adds
 * spin. A child cube and a LineRenderer preview the path. CalculateSpin sets thrown, Update then
 * applies the impulse once, and FixedUpdate applies Fspin on every physics step. Collisions and
 * trigger zones end the flight, score through SurvGameController, show notifications and use
 * Invoke to schedule a spawn method.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarSmartSurv : MonoBehaviour {

	private Rigidbody Star;
	private SurvGameController survGameController;
	public Mesh[] ShuMesh;
	/// <summary>
	/// xspin and yspin scale finger offsets into Fspin, and Ffactor scales them into the x and y of
	/// Fstart.
	/// </summary>
	public float xspin = 0.12f;
	public float yspin = 0.08f;
	public float Ffactor = 0.2f;
	public float distance = 100f;
	/// <summary>
	/// Set when a swipe reaches 300 samples or an aiming finger leaves the allowed area, and it
	/// blocks the throw on release.
	/// </summary>
	private bool isCanceled;
	private bool paused ;


	/// <summary>
	/// Base score of 10, which OnTriggerEnter adds spinBonus to and then multiplies by the zone and
	/// double factors.
	/// </summary>
	private float result = 10f;
	public AudioClip trgtHt, otherHt, waterHit, throwOne, throwTwo;
	public AudioSource Looop;

	private Animator anim1;
	private Animator anim2;
	private Animator anim3;

	/// <summary>
	/// Swipe samples projected into the world at depth 10 from the camera.
	/// </summary>
	private Vector2[] touchPos;
	private Vector2 begining,midPoint,ending;

	private Vector3 fingerOne,fingerOneBeg,fingerTwo,fingerTwoBeg,Fstart,Fspin;
	/// <summary>
	/// pathIndex starts at 10 and rises by 10 each physics step, so the swipe-mode cube visits
	/// pos[10] through pos[90].
	/// </summary>
	private int pathIndex = 10,counter,midIndex;
	/// <summary>
	/// spinBonusFactor is 1, 2, 2.4 or 3 from CalculateSpin, and spinBonus adds half of it on each
	/// physics step in flight.
	/// </summary>
	private float spinBonusFactor,spinBonus,fSpeed;
	private string spinFactorTXT;

	public Sprite Dbl,OnenHlf,One;
	public Image Notif;
	public Sprite plusOne,minusOne;
	public Image NotifTwo;

	/// <summary>
	/// moved makes the impulse apply only once, changed asks FixedUpdate to start the spin
	/// animation, hit stops a second scoring, and burning or doubled picks the active visual child.
	/// </summary>
	private bool thrown, moved, changed, hit, burning, doubled, Extra;

	public LineRenderer lr;
	private Transform cube;
	private Vector3[] pos;

	private bool SC, AL;
	/// <summary>
	/// ready means the aiming finger has moved, and releaseReady needs a Began phase so that a
	/// release alone does not throw.
	/// </summary>
	private bool ready,inputReady,releaseReady;
	/// <summary>
	/// Set once this star has called StarSpawn, so Spawn and Respawn skip that call and HitSpawn
	/// passes false.
	/// </summary>
	private bool disposed;

	private int shuChoice;

	/// <summary>
	/// Finds the controller on the object tagged MainCamera, puts the saved mesh on the three
	/// visual children and reads the SC and AL settings.
	/// </summary>
	void Start ()
	{
		GameObject survGameControllerObject = GameObject.FindWithTag ("MainCamera");
		if (survGameControllerObject != null) {
			survGameController = survGameControllerObject.GetComponent <SurvGameController>();
		}
		if (survGameControllerObject == null) {
			Debug.Log ("Cannot find 'MainCamera' script");
		}
		Star = GetComponent<Rigidbody> ();

		shuChoice = SaveLoad.getShuChoice();
		doShu();

		anim1 = transform.GetChild (0).gameObject.GetComponent<Animator> ();
		anim1.Play ("Idle");

		touchPos = new Vector2[301];
		cube = transform.FindChild ("Cube");

		SC = SaveLoad.isSCenabled ();
		AL = SaveLoad.isALenabled ();

		fSpeed = 120;
		disposed = false;

		Invoke("isReady",0.3f);
	}

	void Update () 
	{
		// Swipe mode: touch 0 is sampled into touchPos until release. Input is ignored for 0.3 s
		// after Start, until isReady sets inputReady.
		if (Input.touchCount >= 1 && !AL && inputReady) 
		{
			if (!isCanceled && Time.timeScale > 0 && !thrown)
			{
				Touch tOne = Input.GetTouch (0);
				switch (tOne.phase) {
				case TouchPhase.Began:
					counter = 0;
					touchPos [counter] = Camera.main.ScreenToWorldPoint (new Vector3 (tOne.position.x, tOne.position.y, 10f));
					counter++;
					releaseReady = true;
					break;
				case TouchPhase.Moved:
					touchPos [counter] = Camera.main.ScreenToWorldPoint (new Vector3 (tOne.position.x, tOne.position.y, 10f));
					counter++;
					// touchPos holds 301 slots and counter stops at 300 here, so the write on
					// release at index counter stays in range. A capped swipe ends at its last sample.
					if (counter >= 300 && !isCanceled) 
					{isCanceled = true;counter--;CalculateRoute();}
					break;
				case TouchPhase.Ended:
					// The release throws only with more than 3 samples taken before it, so a tap
					// does not count.
					if (!isCanceled && counter > 3 && !paused && Time.timeScale > 0 && releaseReady)
					{
						touchPos [counter] = Camera.main.ScreenToWorldPoint (new Vector3 (tOne.position.x, tOne.position.y, 10f));
						CalculateRoute ();
					}
					isCanceled = false;
					break;
				}
			}
			else if (survGameController.CheckShu () > 1 && thrown && !disposed) 
			{
				
				this.transform.tag = null;
				disposed = true;
				survGameController.StarSpawn ();
			}	
		}
		else if (Input.touchCount >= 1 && AL && inputReady && !thrown)
		{
			Touch tOne = Input.GetTouch (0);
			// Once it has moved, the aiming finger is followed into the left half too.
			if (Time.timeScale > 0 && (tOne.position.x > Screen.width / 2 || ready) && !thrown) {
				switch (tOne.phase) {
				case TouchPhase.Began:
					fingerOneBeg = Camera.main.ScreenToWorldPoint (new Vector3 (tOne.position.x, tOne.position.y, 10f));
					Fspin = Vector3.zero ;
					isCanceled = false;
					releaseReady = true;
					cube.gameObject.SetActive(true);
					break;
				case TouchPhase.Moved:
					fingerOne = Camera.main.ScreenToWorldPoint (new Vector3 (tOne.position.x, tOne.position.y, 10f));
					lr.gameObject.SetActive(true);
					ready = true;
					// A finger more than 100 px left of centre, or within 15 px of the right edge
					// or 20 px of the top or bottom, cancels the aim and hides the line.
					if(tOne.position.x < Screen.width/2 - 100 || tOne.position.x > Screen.width-15 || tOne.position.y > Screen.height-20 || tOne.position.y < 20)
					{lr.gameObject.SetActive(false);isCanceled=true;}
					// The drag offset sets the sideways and vertical launch, and the forward part
					// is always fSpeed.
					Fstart = new Vector3 ((fingerOne.x - fingerOneBeg.x) * Ffactor, (fingerOne.y - fingerOneBeg.y) * Ffactor, fSpeed);
					ALProjectile ();
					break;
				case TouchPhase.Ended:
					// Releasing without a move or after a cancel does not throw, and it clears the
					// state so the next touch starts fresh.
					if (!isCanceled && !paused && Time.timeScale > 0 && ready && releaseReady)
					{	cube.gameObject.SetActive(false);					
						CalculateSpin();
					}
					else{isCanceled = false;ready = false;}
					lr.gameObject.SetActive(false);
					break;
				}
			}
			else if (survGameController.CheckShu () > 1 && thrown && !disposed) 
			{
				
				this.transform.tag = null;
				disposed = true;
				survGameController.StarSpawn ();
			}
			if(Input.touchCount == 2 && !thrown)
			{
				Touch tTwo = Input.GetTouch (1);
				switch (tTwo.phase) {
				case TouchPhase.Began:
					fingerTwoBeg = Camera.main.ScreenToWorldPoint (new Vector3 (tTwo.position.x, tTwo.position.y, 10f));
					Fspin = Vector3.zero ;
					break;
				case TouchPhase.Moved:
					fingerTwo = Camera.main.ScreenToWorldPoint (new Vector3 (tTwo.position.x, tTwo.position.y, 10f));
					// Moving the spin finger more than 100 world units from where it started on
					// either axis cancels the throw.
					if(fingerTwo.x > fingerTwoBeg.x + 100 || fingerTwo.x < fingerTwoBeg.x - 100 || fingerTwo.y > fingerTwoBeg.y + 100 || fingerTwo.y < fingerTwoBeg.y - 100){isCanceled = true;}
					Fspin = new Vector3 ((fingerTwo.x - fingerTwoBeg.x) * xspin,(fingerTwo.y - fingerTwoBeg.y) * yspin,0);
					ALProjectile ();
					break;
				case TouchPhase.Ended:
					break;
				}
			}
		}

		// The impulse is applied in Update once thrown is set, and moved keeps it from applying
		// again.
		if (thrown && !moved) {
			Star.AddRelativeForce (Fstart, ForceMode.Impulse);
			moved = true;changed = true;
			playSound ("Throw");
			Looop.Play ();
			if (survGameController.CheckShu () > 1) 
			{	Invoke ("DisposedSpawn", 0.5f);	}
		}
		// Shown notifications drift up or right by 0.1 each frame.
		if (Notif.isActiveAndEnabled) {
			Notif.transform.position += new Vector3 (0, 0.1f, 0);
		}
		if (NotifTwo.isActiveAndEnabled) {
			NotifTwo.transform.position += new Vector3 (0.1f, 0, 0);
		}
	}


	/// <summary>
	/// Only runs the flight while the star is thrown and not paused, and both collision and trigger
	/// handlers clear thrown.
	/// </summary>
	void FixedUpdate()
	{
		if (thrown && !paused) {
			if (pathIndex < 100 && !AL) {
				cube.position = pos [pathIndex]; 
				pathIndex += 10;
			} 
			else {
				cube.gameObject.SetActive(false);
			}

			// Fspin is added as a continuous force in local space, so the path curves. Changes
			// from correctT take effect on the next step.
			Star.AddRelativeForce (Fspin, ForceMode.Force);

			// For example, Light Spin, with a factor of 2, adds 1.0 per step, so 30 steps give a
			// spinBonus of 30.
			spinBonus += spinBonusFactor * 0.5f;
			if (!disposed) {survGameController.UpdateBonus (spinBonus);}

			// doubled is checked before burning, so after both Burn and Double the third child
			// animates.
			if (changed) {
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

	//----------------SWIPING METHOD BEGIN-------------
	private void CalculateRoute()
	{
		// midIndex is the midpoint sample: counter 7 gives 3, and counter 8 gives 4.
		if (counter % 2 == 1) {
			midIndex = (counter - 1) / 2;
		} else {
			midIndex = counter / 2;
		}
		
		begining = touchPos [0];
		midPoint = touchPos [midIndex];
		ending = touchPos [counter];

		// Fstart aims along the first half of the swipe. Fspin sums the vectors from the midpoint
		// to both ends, so a straight swipe gives zero. For begin (0,0), mid (1,0) and end (1,1),
		// Fspin is (-1 × 0.12, 1 × 0.08) = (-0.12, 0.08).
		Fstart = new Vector3 ((midPoint.x - begining.x) * Ffactor ,(midPoint.y - begining.y) * Ffactor ,fSpeed);
		Fspin = new Vector3 ((begining.x - midPoint.x + (ending.x - midPoint.x)) * xspin ,(begining.y - midPoint.y + (ending.y - midPoint.y)) * yspin ,0);

		Projectile ();
		CalculateSpin ();
	}

	private void CalculateSpin()
	{
		// The bands use the signed sum of x and y, so opposite components cancel: (60, -55) sums
		// to 5 and gives Low Spin X1.
		if (Mathf.Abs (Fspin.x + Fspin.y) >= 10 && Mathf.Abs (Fspin.x + Fspin.y) < 50) 
		{
			spinBonusFactor = 2; spinFactorTXT = "Light Spin X2";
		}
		else if (Mathf.Abs (Fspin.x + Fspin.y) >= 50 && Mathf.Abs (Fspin.x + Fspin.y) < 100) 
		{
			spinBonusFactor = 2.4f; spinFactorTXT = "High Spin X2.4";
		}
		else if (Mathf.Abs (Fspin.x + Fspin.y) >= 100) 
		{
			spinBonusFactor = 3; spinFactorTXT = "Super Spin X3";
		}
		else 
		{
			spinBonusFactor = 1; spinFactorTXT = "Low Spin X1";
		}
		survGameController.SetBonusFactor (spinFactorTXT);
		// Setting thrown here is what makes Update apply the launch impulse.
		thrown = true;
	}
	//------------------SWIPING METHOD END---------------
	void OnCollisionEnter(Collision coll){
		// The guide cube's own contacts are not the star's.
		if (coll.contacts [0].thisCollider.name == "Cube")
			return;
		// Any other contact stops the star, removes its animator and collider, and turns off the
		// trails before the cases below.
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
		foreach(Transform child in transform){
			TrailRenderer tr = child.GetComponent<TrailRenderer>();
			if(tr != null)tr.enabled = false;
		}

		// On the boundary the three meshes are hidden, a -1 is shown and Respawn destroys the
		// whole object after 0.75 s.
		if (coll.collider.name == "Boundry" && coll.contacts [0].thisCollider.name != "Cube") 
		{
			lr.enabled = false;
			Looop.Stop ();
			NotifTwo.sprite = minusOne;
			NotifTwo.gameObject.SetActive (true);

			transform.FindChild ("shrkn").GetComponent<Renderer> ().enabled = false;
			transform.FindChild ("shrknFire").GetComponent<Renderer> ().enabled = false;
			transform.FindChild ("shrknDouble").GetComponent<Renderer> ().enabled = false;


			Invoke ("Respawn", 0.75f); 
		}
		else if(coll.contacts [0].otherCollider.name != "Rope" && !hit && coll.contacts [0].thisCollider.name != "Cube"){
			hit = true;
			Looop.Stop ();
			playSound ("Other");

			NotifTwo.sprite = minusOne;
			NotifTwo.gameObject.SetActive (true);
			Invoke ("Spawn", 0.75f);
			transform.GetChild (0).SetParent (coll.transform);
		}
	}

	void OnTriggerEnter(Collider other) {
		// Each zone scores (10 + spinBonus) × zone factor, then doubles if doubled. For
		// zoneOneNHalf with spinBonus 20 and doubled, that is 30 × 1.5 × 2 = 90.
		if(other.name == "zoneOneNHalf"&&!hit) {
			hit = true;
			Looop.Stop ();
			playSound ("Target");
			Star.isKinematic = true;
			thrown = false;

			other.GetComponentInParent<TargetSurv>().Hit();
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

			survGameController.AddScore (Mathf.RoundToInt (result) ,"1.5");
			Notif.sprite = OnenHlf;
			Notif.gameObject.SetActive (true);
			lr.enabled = false;
			// Reparenting to the zone's grandparent makes the star move with the target.
			transform.GetChild (0).SetParent (other.transform.parent.parent);
			Invoke ("HitSpawn",0.75f);
		}
		else if(other.name == "zoneTwo"&&!hit) {
			hit = true;
			Looop.Stop ();
			playSound ("Target");
			Star.isKinematic = true;
			thrown = false;

			other.GetComponentInParent<TargetSurv>().Hit();
			if (doubled) {
				Destroy (anim3);
			} else if (burning) {
				Destroy (anim2);
			} else {
				Destroy (anim1);		
			}
			Destroy (GetComponent<Collider> ());

			result += spinBonus;
			result *= 2;
			if (doubled) {
				result *= 2;
			}

			survGameController.AddScore (Mathf.RoundToInt (result) ,"2");
			Notif.sprite = Dbl;
			Notif.gameObject.SetActive (true);
			NotifTwo.sprite = plusOne;
			NotifTwo.gameObject.SetActive (true);
			lr.enabled = false;
			transform.GetChild (0).SetParent (other.transform.parent.parent);
			// Only zoneTwo sets Extra and shows +1, and Extra is passed on to StarSpawnHit.
			Extra = true;
			Invoke ("HitSpawn",0.75f);
		}
		else if(other.name == "zoneOne"&&!hit) {
			hit = true;
			Looop.Stop ();
			playSound ("Target");
			Star.isKinematic = true;
			thrown = false;

			other.GetComponentInParent<TargetSurv>().Hit();
			if (doubled) {
				Destroy (anim3);
			} else if (burning) {
				Destroy (anim2);
			} else {
				Destroy (anim1);		
			}
			Destroy (GetComponent<Collider> ());
				
			result += spinBonus;
			if (doubled) {
				result *= 2;
			}

			survGameController.AddScore (Mathf.RoundToInt (result) ,"1");
			Notif.sprite = One;
			Notif.gameObject.SetActive (true);
			lr.enabled = false;
			transform.GetChild (0).SetParent (other.transform.parent.parent);
			Invoke ("HitSpawn",0.75f);
		}
		else if (other.name == "Water"){
			Looop.Stop ();
			playSound ("Water");
		}
	}

	/// <summary>
	/// The loop sound resumes only while the star is still in flight.
	/// </summary>
	public void isPaused(bool p){
		paused = p;
		if (paused) {
			Looop.Stop ();
		}
		else if (!paused && thrown){
			Looop.Play ();
		}
	}

	/// <summary>
	/// Burn and Double show one visual child, hide the other two, and set changed so FixedUpdate
	/// starts the spin on the new animator.
	/// </summary>
	public void Burn(){
		transform.GetChild (1).gameObject.SetActive (true);
		anim2 = transform.GetChild (1).gameObject.GetComponent<Animator> ();
		transform.GetChild (0).gameObject.SetActive (false);
		transform.GetChild (2).gameObject.SetActive (false);

		burning = true;
		changed = true;
	}
	public void Double(){
		transform.GetChild (2).gameObject.SetActive (true);
		anim3 = transform.GetChild (2).gameObject.GetComponent<Animator> ();
		transform.GetChild (0).gameObject.SetActive (false);
		transform.GetChild (1).gameObject.SetActive (false);

		doubled = true;
		changed = true;
	}
	public bool isBurning(){return burning;}
	public bool isDoubled(){return doubled;}



	/// <summary>
	/// Destroys only this component, so the stuck star stays in the scene.
	/// </summary>
	void Spawn(){
		Notif.gameObject.SetActive (false);
		NotifTwo.gameObject.SetActive (false);
		lr.enabled = false;
		if(!disposed){survGameController.StarSpawn ();}
		Destroy (this);
	}
	void Respawn(){
		Notif.gameObject.SetActive (false);
		NotifTwo.gameObject.SetActive (false);
		if(!disposed){survGameController.StarSpawn ();}
		Destroy (gameObject);
	}
	/// <summary>
	/// The second argument is true only when this star has not yet asked for a spawn itself.
	/// </summary>
	void HitSpawn(){
		Notif.gameObject.SetActive (false);
		NotifTwo.gameObject.SetActive (false);
		Destroy (this);
		if(disposed){survGameController.StarSpawnHit (Extra,false);}
		else if(!disposed){survGameController.StarSpawnHit (Extra,true);}
	}
	/// <summary>
	/// Runs 0.5 s after launch when more than one star is reported, unless a touch already asked
	/// for the next star.
	/// </summary>
	void DisposedSpawn(){
		if (!disposed) 
			{	
			this.transform.tag = null;
				disposed = true;
				survGameController.StarSpawn ();
			}
	}

	void playSound(string type){
		switch (type){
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
			// Random.Range with ints excludes the upper bound, so it is 1 or 2 with equal chance.
			if (Random.Range (1, 3) == 2) {
				AudioSource.PlayClipAtPoint (throwTwo, transform.position, 0.8f);
			} else {
				AudioSource.PlayClipAtPoint (throwOne, transform.position, 0.8f);
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Steps the cube 99 times at 0.02 with a spin term that grows by step, records pos[1..99] and
	/// then puts the cube back. pos[0] stays zero.
	/// </summary>
	private void Projectile(){
			pos = new Vector3[101];
			cube.gameObject.SetActive (true);
			Vector3 init = cube.position;
			for (int i = 1; i < 100; i++) {
				cube.position += new Vector3 ((Fstart.x + Fspin.x * 0.02f * i) * 0.02f, (Fstart.y + Fspin.y * 0.02f * i) * 0.02f, fSpeed * 0.02f);
				pos [i] = cube.position;
			}
		cube.position = init;
	}

	private void ALProjectile(){
		// Resetting the rotation lines up the local steps with the parent's axes.
		cube.localRotation = Quaternion.identity;
		pos = new Vector3[37];
		cube.gameObject.SetActive (true);
		Vector3 init = cube.position;
		for (int i = 1; i < 36; i++) {
			cube.localPosition += new Vector3 ((Fstart.x + Fspin.x * 0.02f * i) * 0.02f, (Fstart.y + Fspin.y * 0.02f * i) * 0.02f, fSpeed * 0.02f);
			pos [i] = cube.position;
		}
		// The line gets the 7 points pos[5], pos[10] and so on up to pos[35].
		lr.SetVertexCount (7);
		for (int i = 1; i < 8; i++) {
			lr.SetPosition (i - 1, pos [i * 5]);			
		}
		cube.position = init;
	}

	/// <summary>
	/// Steering correction is applied only when SC is enabled. The 27 push shrinks by targetZ * 0.2
	/// and vanishes at targetZ = 135.
	/// </summary>
	public void correctT(string side, float targetZ){
		if (SC) {
			switch (side) {
			case "Right":
				Fspin.x += -27f + (targetZ * 0.2f);
				break;
			case "Left":
				Fspin.x += 27f - (targetZ * 0.2f);
				break;
			case "Up":
				Fspin.y += -27f + (targetZ * 0.2f);
				break;
			case "Down":
				Fspin.y += 27f - (targetZ * 0.2f);
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// shuChoice must index into ShuMesh, and all three visual children get the same mesh.
	/// </summary>
	public void doShu()
	{
		transform.GetChild(0).GetComponent<MeshFilter> ().mesh = ShuMesh[shuChoice];
		transform.GetChild(1).GetComponent<MeshFilter> ().mesh = ShuMesh[shuChoice];
		transform.GetChild(2).GetComponent<MeshFilter> ().mesh = ShuMesh[shuChoice];
	}

	/// <summary>
	/// Also shows the guide cube once input opens.
	/// </summary>
	private void isReady()
	{
		inputReady = true;
		cube.gameObject.SetActive(true);
	}
}
