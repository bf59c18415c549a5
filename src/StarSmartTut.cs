using UnityEngine;
using UnityEngine.UI;


public class StarSmartTut : MonoBehaviour {

	
	Rigidbody Star;//this is the star object
	SGCtut sgcTut;

	//star propeties
	bool isCanceled, paused, inputReady;
	Animator anim1;
	
	public Mesh[] ShuMesh;
	
	//Sound Tags
	public AudioClip trgtHt, otherHt, waterHit;
	public AudioClip throwOne, throwTwo;
	public AudioSource Looop;
	//vectors
	Vector2[] touchPos;
	Vector2 begining, midPoint, ending;//vectors to record swipe
	Vector3 fingerOne, fingerOneBeg, fingerTwo, fingerTwoBeg;
	Vector3 Fstart;
	Vector3 Fspin;
	public float xspin, yspin;//values for spin accuracy
	public float Ffactor;//power factor
	public float distance;

	float fSpeed;
	int counter, pathIndex = 1, midIndex;
	bool thrown, moved, changed, hit;

	//Projectile vars
	Transform pred;
	Vector3[] pos;
	float positionSum;
	
	bool SC, AL;
	
	//AL var
	bool ready;
	public Sprite Dbl, OnenHlf, One;
	public Image Notif;
	public LineRenderer lr;
	bool releaseReady;

	bool disposed;
	//////////////////
	int shuChoice;
	// Use this for initialization
	void Start () {
		GameObject gameControllerObject = GameObject.FindWithTag ("MainCamera");
		if (gameControllerObject != null)
		{
			sgcTut = gameControllerObject.GetComponent<SGCtut> ();
		}
		if (gameControllerObject == null)
		{
			Debug.Log ("Cannot find 'MainCamera' script");
		}
		
		Star = GetComponent<Rigidbody> ();
		shuChoice = SaveLoad.getShuChoice ();
		doShu ();
		anim1 = transform.GetChild (0).gameObject.GetComponent<Animator> ();
		anim1.Play ("Idle");

		touchPos = new Vector2[301];
		pred = transform.FindChild ("Pred");
		
		SC = sgcTut.CheckSC ();
		// positionSum is the sum of the star's starting coordinates, used as its reference value
		// in correctT.
		positionSum = transform.position.x + transform.position.y + transform.position.z;
		AL = SaveLoad.isALenabled ();
		fSpeed = 120f;
		disposed = false;
		// Input is ignored for the first 0.3 s after spawning.
		Invoke ("isReady", 0.3f);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount >= 1 && AL == false && inputReady) {
			if (isCanceled == false && Time.timeScale > 0 && thrown == false) {
				Touch touch = Input.GetTouch (0);
				switch (touch.phase) {
				case TouchPhase.Began:
					counter = 0;
					touchPos [counter] = Camera.main.ScreenToWorldPoint (new Vector3 (touch.position.x, touch.position.y, 10.0f));
					counter++;
					releaseReady = true;
					break;
				case TouchPhase.Moved:
					touchPos [counter] = Camera.main.ScreenToWorldPoint (new Vector3 (touch.position.x, touch.position.y, 10.0f));
					counter++;
					// touchPos holds 301 entries; once 300 moves are stored the throw fires at
					// once, ending at the last of them, so the Ended write at touchPos[counter]
					// stays inside the array.
					if (counter >= 300 && isCanceled == false) {
						isCanceled = true;
						counter--;
						CalculateRoute ();
					}
					break;
				case TouchPhase.Ended:
					// A swipe needs more than three samples and must not have been cut short
					// already; isCanceled is then cleared so the next touch starts fresh.
					if (isCanceled == false && counter > 3 && paused == false && Time.timeScale > 0 && releaseReady) {
						touchPos [counter] = Camera.main.ScreenToWorldPoint (new Vector3 (touch.position.x, touch.position.y, 10.0f));
						CalculateRoute ();
						sgcTut.Situation ("End");
					}
					isCanceled = false;
					break;
				}
				
			} else if (thrown && !disposed) {
				// Once thrown, the next touch asks the controller for a new star only once;
				// disposed also stops Spawn and the boundary hit from asking again.
				transform.tag = null;
				disposed = true;
				sgcTut.StarSpawn ();

				
				
			} 
		} else if (Input.touchCount >= 1 && AL == true && inputReady) {
			Touch touch = Input.GetTouch (0);//create a new interation for ALinput;
			
			if (Time.timeScale > 0) {
				// In aim mode an aim begins on the right half of the screen and, once moved, is
				// followed anywhere; a second finger anywhere sets spin.
				if ((touch.position.x > Screen.width / 2 || ready) && thrown == false) {
					switch (touch.phase) {
					case TouchPhase.Began:
						fingerOneBeg = Camera.main.ScreenToWorldPoint (new Vector3 (touch.position.x, touch.position.y, 10.0f));
						Fspin = new Vector3 (0, 0, 0);
						
						isCanceled = false;

						//READY
						releaseReady = true;
						pred.gameObject.SetActive (true);
						sgcTut.Situation ("Touch");

							
						break;
					case TouchPhase.Moved:
						
						fingerOne = Camera.main.ScreenToWorldPoint (new Vector3 (touch.position.x, touch.position.y, 10.0f));
						lr.gameObject.SetActive (true);

						ready = true;

						sgcTut.Situation ("Moved");


						////////////
						// Dragging the aim finger toward the screen edges, or more than 100 px
						// left of centre, cancels the throw and hides the guide line.
						if (touch.position.x < Screen.width / 2 - 100 || touch.position.x > Screen.width - 15 || touch.position.y > Screen.height - 20 || touch.position.y < 20) {
							lr.gameObject.SetActive (false);
							isCanceled = true;
						}
						/////////////////
						Fstart = new Vector3 ((fingerOne.x - fingerOneBeg.x) * Ffactor, (fingerOne.y - fingerOneBeg.y) * Ffactor, fSpeed);
						
						ALProjectile ();
						
						break;

					case TouchPhase.Ended:

						if (isCanceled == false && paused == false && Time.timeScale > 0 && ready && releaseReady) {
							pred.gameObject.SetActive (false);
							CalculateSpin ();
						} else {
							isCanceled = false;
							ready = false;
							lr.gameObject.SetActive (false);
						}

						sgcTut.Situation ("End");


						break;
					}
					
				}
			}
			
			if (Input.touchCount == 2) {
				Touch touchTwo = Input.GetTouch (1);
				
				switch (touchTwo.phase) {
				case TouchPhase.Began:
					fingerTwoBeg = Camera.main.ScreenToWorldPoint (new Vector3 (touchTwo.position.x, touchTwo.position.y, 10.0f));
					Fspin = new Vector3 (0, 0, 0);
					sgcTut.Situation ("Touch2");

					break;
					
				case TouchPhase.Moved:
					fingerTwo = Camera.main.ScreenToWorldPoint (new Vector3 (touchTwo.position.x, touchTwo.position.y, 10.0f));
					// Moving the spin finger more than 100 world units from where it began cancels
					// the throw.
					if (fingerTwo.x > fingerTwoBeg.x + 100f || fingerTwo.x < fingerTwoBeg.x - 100f || fingerTwo.y > fingerTwoBeg.y + 100f ||
					    fingerTwo.y < fingerTwoBeg.y - 100f) {
						isCanceled = true;
					}
					
					
					// Aim mode spin is the second finger's offset from its start, not the swipe
					// bend used above.
					Fspin = new Vector3 ((fingerTwo.x - fingerTwoBeg.x) * xspin, (fingerTwo.y - fingerTwoBeg.y) * yspin, 0);
					
					ALProjectile ();
					
					
					break;
					
					
				}
				
				
			}
			
		} 

		// The launch force is applied once in Update the frame after thrown is set; moved keeps it
		// from being applied again.
		if (thrown && moved == false)
		{
			// VelocityChange sets the launch speed without regard to mass; the curve force in
			// FixedUpdate is added every physics step while thrown.
			Star.AddRelativeForce (Fstart, ForceMode.VelocityChange);
			moved = true;
			changed = true;
			playSound ("Throw");
			Looop.Play ();
		}

		if(Notif.isActiveAndEnabled){
			Notif.transform.position += new Vector3(0,.1f,0);
		}

	} 
	void FixedUpdate () {
		if (thrown && !paused) {
			// The prediction marker steps through every tenth stored point, reaching index 90,
			// then hides; in aim mode it hides at once.
			if (pathIndex < 100 && !AL) {
				pred.position = pos [pathIndex];
				pathIndex += 10;
			} else {
				pred.gameObject.SetActive (false);
			}
			Star.AddRelativeForce (Fspin, ForceMode.Force);
			
			
			if (changed == true) {
				anim1.SetInteger ("spin", 1);
				changed = false;
			}
			
			
		}
	}

	void CalculateRoute() {
		// midIndex is the middle sample index: 7 samples after Began gives counter 7, so midIndex
		// is 3; 8 gives midIndex 4.
		if (counter % 2 == 1) {
			midIndex = (counter - 1) / 2;
		} else {
			midIndex = counter/ 2;//midIndex will be the index of the middle of the array counter will be the end of the array regardless how many points ar recorded.
		}
		
		
		
		//0 = start midIndex the middle and counter will be the end, thus these points relate to where the finger was at a given time from start to end.
		begining = touchPos [0];
		midPoint = touchPos [midIndex];
		ending = touchPos [counter];
		
		// Launch aim comes from the first half of the swipe only, beginning to midpoint, scaled by
		// Ffactor; forward speed is always fSpeed.
		Fstart = new Vector3 ((midPoint.x - begining.x) * Ffactor, (midPoint.y - begining.y) * Ffactor, fSpeed);// starts the vector
		
		
		// Curve is the sum of both ends' offsets from the midpoint, so a straight swipe gives zero
		// spin and a bent one pushes opposite the bend. Example: begin x 0, mid x 2, end x 0 gives
		// (-2 + -2) * xspin.
		Fspin = new Vector3 ((((begining.x - midPoint.x) + (ending.x - midPoint.x))) * xspin, (((begining.y - midPoint.y) + (ending.y - midPoint.y))) * yspin, 0);
		
		Projectile ();
		CalculateSpin ();
	}
	

	void CalculateSpin() {
		thrown = true;
	}

	void OnCollisionEnter(Collision coll) {
		
		// The prediction marker's own contacts are not the star's.
		if (coll.contacts[0].thisCollider.name == "Pred") {
			return;
		}
		// Any collision freezes the star and removes its collider so it cannot hit again.
		Star.isKinematic = true;
		thrown = false;
		
		Destroy (anim1);
		Destroy (GetComponent<Collider> ());
		
		foreach (Transform child in transform) {
			TrailRenderer tr = child.GetComponent<TrailRenderer> ();
			if (tr != null) {
				tr.enabled = false;
			}
		}
		// Contacts on the child named Pred belong to the prediction marker and must not count as
		// the star hitting.
		if(coll.collider.name == "Boundry" && coll.contacts[0].thisCollider.name != "Pred"){
			Looop.Stop ();
			lr.enabled = false;
			if(!disposed){
				sgcTut.StarReSpawn ();
			}
			
		}else if(coll.contacts[0].otherCollider.name == "Rope"){
		Debug.Log ("Rope Cut");
			SC = SaveLoad.isSCenabled ();
			Debug.Log ("SC " + SC);
		}
		else if (hit == false && coll.contacts[0].thisCollider.name != "Pred") {//if OnCollisionEntere runs before OnTriggerEnter it needs a check to plot the star after it hits an object
			
			hit = true;
			Looop.Stop ();
			playSound ("Other");
			Invoke ("Spawn", 0.75f);
			// The visible star is reparented to what it hit so it stays stuck there after this
			// object is destroyed.
			transform.GetChild (0).SetParent (coll.transform); //make the star a child
		}
	}

	void OnTriggerEnter(Collider other)
		
	{
		//if the collider is 1.5
		if (other.name == "zoneOneNHalf" && hit == false) {
			
			hit = true;
			Looop.Stop ();
			playSound ("Target");
			Star.isKinematic = true; // keeps the star intact at the time of impact..
			thrown = false;// stops the rocket from flying
			
			other.GetComponentInParent<TargetTut> ().Hit (); // enables the target to respond and destroy itself
			Destroy (anim1); //rocket anim explosion 
			
			Destroy (GetComponent<Collider> ()); // destroy the collider
			
			Notif.sprite = OnenHlf;//change the score display
			Notif.gameObject.SetActive (true);
			lr.enabled = false;

			// The star sticks to the target's grandparent, so zone triggers must sit two levels
			// below the target root.
			transform.GetChild (0).SetParent (other.transform.parent.parent);//make the star a child of the target
			Invoke ("Spawn", 0.75f);
			// star is destroyed and a new sball is created in it's place...
		} else if (other.name == "zoneTwo" && hit == false) {
			hit = true;
			Looop.Stop ();
			playSound ("Target");
			Star.isKinematic = true; // keeps the star intact at the time of impact..
			thrown = false;// stops the rocket from flying
			
			other.GetComponentInParent<TargetTut> ().Hit (); // enables the target to respond and destroy itself
			Destroy (anim1); //rocket anim explosion 
			
			Destroy (GetComponent<Collider> ()); // destroy the collider
			
			Notif.sprite = Dbl;//change the score display
			Notif.gameObject.SetActive (true);
			lr.enabled = false;
		
			transform.GetChild (0).SetParent (other.transform.parent.parent);//make the star a child of the target
			Invoke ("Spawn",0.75f);
			// star is destroyed and a new sball is created in it's place...
		} else if (other.name == "zoneOne" && hit == false) {
			hit = true;
			Looop.Stop ();
			playSound ("Target");
			Star.isKinematic = true; // keeps the star intact at the time of impact..
			thrown = false;// stops the rocket from flying
			
			other.GetComponentInParent<TargetTut> ().Hit (); // enables the target to respond and destroy itself
			Destroy (anim1); //rocket anim explosion 
			
			Destroy (GetComponent<Collider> ()); // destroy the collider
			
			Notif.sprite = One;//change the score display
			Notif.gameObject.SetActive (true);
			lr.enabled = false;
			
			transform.GetChild (0).SetParent (other.transform.parent.parent);//make the star a child of the target
			Invoke ("Spawn", 0.75f);
			// star is destroyed and a new sball is created in it's place...
		} else if (other.name == "Water") {
			Looop.Stop ();
			playSound ("Water");
		}

		
	}

	public void isPaused(bool p){
		paused = p;
		
		if (paused) {
			Looop.Stop ();
		} else if (paused == false && thrown) {
			Looop.Play ();
		}
	}

	/// <summary>
	/// Runs 0.75 s after a hit so the score popup and sound play before this object is removed.
	/// </summary>
	void Spawn() {
		Notif.gameObject.SetActive (false);
		lr.enabled = false;
		if(!disposed){
			sgcTut.StarSpawn ();
		}
		
		Destroy (gameObject);
	}

	void playSound(string type){
		switch(type)
		{
			
			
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
			// Range with int bounds excludes the upper value, so it is 1 or 2 with even odds.
			if (Random.Range (1, 3) == 2) {
				AudioSource.PlayClipAtPoint (throwTwo, transform.position, 1);
			} else {
				AudioSource.PlayClipAtPoint (throwOne, transform.position, 1);
			}						
			break;

		}
	}

	/// <summary>
	/// Steps the marker 99 physics steps of 0.02 s with the curve growing linearly, records world
	/// points, then puts the marker back.
	/// </summary>
	void Projectile() {
		pred.localRotation = Quaternion.identity;
		
		pos = new Vector3[101];
		pred.gameObject.SetActive (true);
		Vector3 start = pred.position;
		
		for (int i = 1; i < 100; i++) {
			pred.localPosition = pred.localPosition + new Vector3 ((Fstart.x+ Fspin.x * .02f*i) * .02f, (Fstart.y + Fspin.y * .02f*i)*.02f, fSpeed * .02f);
			pos [i] = pred.position;
			
		}
		pred.position = start;
	}

	void ALProjectile() {
		pred.localRotation = Quaternion.identity;
		
		pos = new Vector3[37];
		pred.gameObject.SetActive (true);
		Vector3 start = pred.position;
		
		for (int i = 1; i < 36; i++) {
			pred.localPosition = pred.localPosition + new Vector3 ((Fstart.x+ Fspin.x * .02f*i) * .02f, (Fstart.y + Fspin.y * .02f*i)*.02f, fSpeed * .02f);
			pos [i] = pred.position;
			
			
		}

		// The guide line uses seven points, every fifth of pos[5..35], so pos must hold at least
		// 36 entries.
		lr.SetVertexCount (7);
		for (int i = 1; i < 8; i++) {
			lr.SetPosition (i - 1, pos [i * 5]);
		}
		
		pred.position = start;
	}

	public void correctT(string side, float targetSum){
		if (SC) {
			Debug.Log ("target magnitude = " + targetSum);
			Debug.Log ("star magnitude = " + positionSum);
			Debug.Log (Fspin);

			switch (side) {//figure out which direction is needed to adjust the spin then adjust correctly
			case "Right":
				// Each correction adds a fixed 27 minus 5% of the gap between targetSum and the
				// star's positionSum; with a gap of 40 Right adds -25 to spin x.
				Fspin.x += -27f + ((targetSum - positionSum) * .05f);
				break;
			case "Left":
				Fspin.x += 27f - ((targetSum - positionSum) * .05f);
				break;
			case "Up":
				Fspin.y += -27f + ((targetSum - positionSum) * .05f);
				break;
			case "Down":
				Fspin.y += 27f - ((targetSum - positionSum) * .05f);
				break;
			}
			Debug.Log (Fspin);
		}
	}

	public void doShu() {

		transform.GetChild (0).GetComponent<MeshFilter> ().mesh = ShuMesh [shuChoice];
		
	}

	public void isReady() {
		inputReady = true;
		pred.gameObject.SetActive (true);
	}
}
