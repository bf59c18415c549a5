/*
 * Drives one thrown star from touch input to landing and scoring. With AL off, a single swipe is
 * sampled into touchPos and CalculateRoute turns its start, middle and end samples into a launch
 * velocity Fstart and a sideways force Fspin. With AL on, one finger aims Fstart, a second finger
 * sets Fspin, and a line renderer previews the path. CalculateSpin picks the spin bonus and sets
 * thrown; then Update applies Fstart once and FixedUpdate keeps applying Fspin while spinBonus
 * grows. Collisions and trigger zones freeze the body, report to SwipeGameController and schedule
 * the next spawn, while Burn and Double swap which child model and Animator are live.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarSmart : MonoBehaviour {

	/// <summary>
	/// Physics body that receives the launch velocity and is made kinematic on impact.
	/// </summary>
	private Rigidbody Star;
	private SwipeGameController swipeGameController;
	/// <summary>
	/// Set when a swipe is forced at 300 samples or a finger strays out of bounds; a set flag stops
	/// the release from throwing.
	/// </summary>
	private bool isCanceled;
	private bool paused;

	/// <summary>
	/// anim1, anim2 and anim3 belong to children 0, 1 and 2. Only anim1 is fetched in Start; Burn
	/// and Double fetch the others.
	/// </summary>
	private Animator anim1;
	private Animator anim2;
	private Animator anim3;

	/// <summary>
	/// Indexed by shuChoice; doShu gives all three child models the same mesh.
	/// </summary>
	public Mesh[] ShuMesh;

	public AudioClip trgtHt;		//audio played when target is hit
	public AudioClip otherHt;		//audo played when other surface hit except for water
	public AudioClip waterHit;		//audio played when water hit
	public AudioClip throwOne;		//audio played when star throw
	public AudioClip throwTwo;		//audio played when star throw

	public AudioSource Looop;

	/// <summary>
	/// World-space swipe samples, taken at depth 10 in front of the camera; sized 300 in Start.
	/// </summary>
	private Vector2[] touchPos;

	private Vector2 begining;
	private Vector2 midPoint;
	private Vector2 ending;
    private Vector3 fingerOne;
    private Vector3 fingerOneBeg;
    private Vector3 fingerTwo;
    private Vector3 fingerTwoBeg;
   	private Vector3 Fstart;
    private Vector3 Fspin;
    
    private float spinBonusFactor;
    private float spinBonus;
    private string spinFactorTXT;

    public float xspin;
    public float yspin;
    public float Ffactor;
	/// <summary>
	/// Base score per hit. Zones add spinBonus, then multiply: spinBonus 6 in zoneTwo gives (10 +
	/// 6) * 2 = 32, or 64 when doubled.
	/// </summary>
	private float result = 10f;
	/// <summary>
	/// Starts at 1 because Projectile fills pos from index 1, leaving pos[0] unset.
	/// </summary>
	private int pathIndex = 1;
    public float distance;
	private float fSpeed;

    public Sprite Dbl;
    public Sprite OnenHlf;
    public Sprite One;
    public Image Notif;
    public LineRenderer lr;

    /// <summary>
    /// Cleared when a second finger begins and restored 0.2 s after launch by Disposable; the
    /// AL-mode dispose branches wait for it.
    /// </summary>
    private bool secondFinger = true;

    /// <summary>
    /// Index of the next free touchPos slot during a swipe.
    /// </summary>
    private int counter;
	private int midIndex;

    /// <summary>
    /// thrown is set by CalculateSpin and cleared on impact; moved makes the launch happen once;
    /// changed asks FixedUpdate to start one spin animation.
    /// </summary>
    private bool thrown;
    private bool moved;
    private bool changed;
   	/// <summary>
   	/// hit makes a star score or stick only once; burning and doubled pick the live model.
   	/// </summary>
   	private bool hit;
    private bool burning;
    private bool doubled;

    private Transform pred;

    /// <summary>
    /// Predicted positions from Projectile or ALProjectile, filled from index 1.
    /// </summary>
    private Vector3[] pos;

    private float positionSum;
    /// <summary>
    /// Taken from the controller in Start, re-read from SaveLoad on a Rope contact; it gates
    /// correctT.
    /// </summary>
    private bool SC;

    /// <summary>
    /// Read once in Start; chooses the two-finger aiming mode over swipes.
    /// </summary>
    private bool AL;

    /// <summary>
    /// Set once the aim finger moves, so that finger is then followed outside the right half of the
    /// screen.
    /// </summary>
    private bool ready;
    private bool inputReady;
    /// <summary>
    /// Set when a touch begins, cleared by Pause and restored by Unpause; a release needs it set to
    /// throw.
    /// </summary>
    private bool releaseReady;

    /// <summary>
    /// Once set, this star stops requesting spawns and stops sending bonus updates.
    /// </summary>
    private bool disposed;

    private int shuChoice;

	void Start () {
    	GameObject camera = GameObject.FindWithTag("MainCamera");
        
        if (camera != null)
        {
            swipeGameController = camera.GetComponent<SwipeGameController>();
        }

        if (camera == null)
        {
            Debug.Log("Cannot find 'MainCamera' script");
        }

    	Star = GetComponent<Rigidbody>();

    	// Must be read before doShu, which indexes ShuMesh with it.
    	shuChoice = SaveLoad.getShuChoice();

    	doShu();

        // Child 0 is the default model.
        anim1 =  transform.GetChild(0).gameObject.GetComponent<Animator>();

        anim1.Play("Idle");

    	touchPos = new Vector2[300];

        pred = transform.FindChild("Pred");
        
        SC = swipeGameController.CheckSC();

        // positionSum is the sum of the coordinates, not a distance. correctT compares it against
        // the targetSum it receives.
        positionSum = transform.position.x + transform.position.y + transform.position.z;

        AL = SaveLoad.isALenabled();

        fSpeed = 120f;

        disposed = false;

        // Input stays off until isReady runs 0.3 s later.
        Invoke("isReady", .3f);
    }
    
	void Update () {

        // Swipe mode reads only the first touch.
        if (Input.touchCount >= 1 && !AL && inputReady) {

            if (!isCanceled && Time.timeScale > 0f && !thrown) {
        		Touch touch = Input.GetTouch (0);
    			switch (touch.phase) {

    				case TouchPhase.Began:

    					// A new swipe restarts at slot 0, overwriting the previous samples.
    					counter = 0;
    					touchPos[counter] = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 10f));
                        counter ++;

                        releaseReady = true;
    					break;
    				case TouchPhase.Moved:
    					touchPos[counter] = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 10f));
    					counter ++;

    					// touchPos holds 300 entries and the release writes touchPos[counter], so
    					// the route is forced once 300 samples are taken, the last one its end. The
    					// cancel flag then stops the release from launching a second time.
    					if (counter >= 300 && !isCanceled) {
                            isCanceled = true;
                            counter--;
                            CalculateRoute();
                        }
    					break;

    				case TouchPhase.Ended:

                        // Needs more than three samples so midIndex and the ending index point at
                        // distinct samples. releaseReady blocks a release whose touch began while
                        // paused.
                        if (!isCanceled && counter > 3  && !paused && Time.timeScale > 0f && releaseReady) {

        						// The release point goes into the slot after the last Moved
        						// sample. Began plus three Moved gives counter 4, so the end is
        						// touchPos[4] and midIndex is 2.
        						touchPos[counter] = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 10f));

        						CalculateRoute();
                        } 

                        // Cleared on every release so the next swipe starts fresh.
                        isCanceled = false;
    					break;
    			}
            }
            else if (swipeGameController.CheckShu() > 1 && thrown && !disposed) {

                transform.tag = null;
                disposed = true;
                swipeGameController.StarSpawn();

            }
        } else if (Input.touchCount >= 1 && AL && inputReady) {
            Touch touchAL = Input.GetTouch(0);
            if (Time.timeScale > 0f) {
                // Once it has moved, the aiming finger is followed into the left half too.
                if ((touchAL.position.x > Screen.width / 2 || ready) && !thrown) {
                    switch (touchAL.phase) {
                        case TouchPhase.Began:


                            // Start of the aim drag; Fstart is measured from here.
                            fingerOneBeg = Camera.main.ScreenToWorldPoint(new Vector3(touchAL.position.x, touchAL.position.y, 10f));

                            // Drops spin left over from an earlier aim.
                            Fspin = Vector3.zero;

                            isCanceled = false;

                            releaseReady = true;

                            pred.gameObject.SetActive(true);

                            break;
                        case TouchPhase.Moved:

                            fingerOne = Camera.main.ScreenToWorldPoint(new Vector3(touchAL.position.x, touchAL.position.y, 10f));

                            lr.gameObject.SetActive(true);

                            ready = true;

                            // Pixel bounds: with a 1080-wide screen, x below 440 or above 1065, or
                            // y within 20 of the top or bottom edge, cancels the throw and hides
                            // the preview.
                            if (touchAL.position.x < Screen.width / 2 - 100 || touchAL.position.x > Screen.width - 15 || touchAL.position.y > Screen.height - 20 || touchAL.position.y < 20f) {
                                lr.gameObject.SetActive(false);
                                isCanceled = true;
                            }
                                
                            // Aim offset scaled by Ffactor, with the forward speed fixed at
                            // fSpeed.
                            Fstart = new Vector3((fingerOne.x - fingerOneBeg.x) * Ffactor, (fingerOne.y - fingerOneBeg.y) * Ffactor, fSpeed);
                            ALProjectile();

                            break;

                        case TouchPhase.Ended:

                            // This release skips CalculateRoute, so the throw uses the Fstart and
                            // Fspin left by the last Moved events.
                            if (!isCanceled && !paused && Time.timeScale > 0f && ready && releaseReady) {

                                pred.gameObject.SetActive(false);

                                CalculateSpin();

                            } else {
                                // After a failed release, clearing ready makes the next aim begin
                                // on the right half again.
                                isCanceled = false;
                                ready = false;
                            }

                            lr.gameObject.SetActive(false);

                            break;
                    }
                } else if (swipeGameController.CheckShu() > 1 && thrown && !disposed && secondFinger) {

                    transform.tag = null;
                    disposed = true;
                    swipeGameController.StarSpawn();

                } 
            } else if (swipeGameController.CheckShu() > 1 && thrown && !disposed && secondFinger) {

                transform.tag = null;
                disposed = true;
                swipeGameController.StarSpawn();

            } 

            // The second touch controls spin only while the star is unthrown.
            if (Input.touchCount == 2 && !thrown) {

                Touch touchTwo = Input.GetTouch(1);

                switch (touchTwo.phase) {
                    case TouchPhase.Began:

                        fingerTwoBeg = Camera.main.ScreenToWorldPoint(new Vector3(touchTwo.position.x, touchTwo.position.y, 10f));

                        Fspin = Vector3.zero;

                        secondFinger = false;

                        break;
                    case TouchPhase.Moved:

                        fingerTwo = Camera.main.ScreenToWorldPoint(new Vector3(touchTwo.position.x, touchTwo.position.y, 10f));

                        // Drifting more than 100 world units from its start in either axis cancels
                        // the throw.
                        if (fingerTwo.x > fingerTwoBeg.x + 100f || fingerTwo.x < fingerTwoBeg.x - 100f || fingerTwo.y > fingerTwoBeg.y + 100f || fingerTwo.y < fingerTwoBeg.y - 100f) {
                            isCanceled = true;
                        }

                        Fspin = new Vector3((fingerTwo.x - fingerTwoBeg.x) * xspin, (fingerTwo.y - fingerTwoBeg.y) * yspin, 0f);
                        ALProjectile();

                        break;

                    case TouchPhase.Ended:

                        break;
            }
            } 
        }
        
        // Runs once per throw. VelocityChange sets the speed regardless of mass, along the star's
        // local axes, and changed starts the spin animation on the next physics step.
        if (thrown && !moved) {

        	Star.AddRelativeForce(Fstart, ForceMode.VelocityChange);
        	moved = true;
            changed = true;
            Invoke("Disposable", .2f);

            playSound("Throw");

            Looop.Play();

        }
        // The score sprite drifts up 0.1 per frame until Spawn hides it.
        if (Notif.isActiveAndEnabled) {
            Notif.transform.position += new Vector3(0f, .1f, 0f);
        }
	}

	void FixedUpdate() {

		if (thrown && !paused) {
            
            // The marker steps through pos[1], pos[11] … pos[91], then hides once pathIndex
            // reaches 101. In AL mode it hides at once.
            if (pathIndex < 100 && !AL) {

                pred.position = pos[pathIndex];

                pathIndex +=10;
            } else {

                pred.gameObject.SetActive(false);

            }

			// Continuous force each physics step, which bends the flight.
			Star.AddRelativeForce(Fspin, ForceMode.Force);

            // Grows by half the factor each step: factor 2 over 30 steps adds 30.
            spinBonus += spinBonusFactor * .5f;

            if (!disposed) {
                swipeGameController.UpdateBonus(spinBonus);

            }

            // Starts spin on one Animator only, with doubled taking priority over burning.
            if (changed) {

                if (doubled) {

                    anim3.SetInteger("spin", 1);

                } else if (burning) {

                    anim2.SetInteger("spin", 1);

                } else {

                    anim1.SetInteger("spin", 1);
                }

                changed = false;
            }
		}
	}

	void CalculateRoute() {

        // find appropriate point along route so Ff and Fs are always closely correlated regardless of number of frames per second movement of screen  
		if (counter % 2 == 1) {
			// midIndex is counter / 2 rounded down: 7 gives 3 and 8 gives 4.
			midIndex = (counter - 1) / 2;
		} else {
			midIndex = counter /2;
		}

		begining = touchPos[0];
		midPoint = touchPos[midIndex];
		ending = touchPos[counter];

		// The launch follows the first half of the swipe.
		Fstart = new Vector3((midPoint.x - begining.x) * Ffactor, (midPoint.y - begining.y) * Ffactor, fSpeed);
		// Sum of the vectors from the middle sample to each end, zero for a straight swipe. Begin
		// (0,0), middle (1,1), end (2,0) give x 0 and y -2, each scaled by xspin or yspin.
		Fspin = new Vector3((begining.x - midPoint.x + (ending.x - midPoint.x)) * xspin, (begining.y - midPoint.y + (ending.y - midPoint.y)) * yspin, 0f);
        
        // pos is filled before CalculateSpin sets thrown, because FixedUpdate reads pos once
        // thrown.
        Projectile();
	    CalculateSpin();
        
    }

    void CalculateSpin() {
        // The bands test |Fspin.x + Fspin.y|, not the length: below 10 gives 1, below 50 gives 2,
        // below 100 gives 2.4, and otherwise 3. (60, -60) sums to 0, so it counts as low spin.
        if (Mathf.Abs(Fspin.x + Fspin.y) >= 10f && Mathf.Abs(Fspin.x + Fspin.y) < 50f) {

            spinBonusFactor = 2f;

            spinFactorTXT = "Light Spin X2";
        } else if(Mathf.Abs(Fspin.x + Fspin.y) >= 50f && Mathf.Abs(Fspin.x + Fspin.y) < 100f) {

            spinBonusFactor = 2.4f;

            spinFactorTXT = "High Spin X2.4";
        } else if(Mathf.Abs(Fspin.x + Fspin.y) >= 100f) {

            spinBonusFactor = 3f;

            spinFactorTXT = "Super Spin X3";

        } else {

            spinBonusFactor = 1f;

            spinFactorTXT = "Low Spin X1";
        }

        swipeGameController.SetBonusFactor(spinFactorTXT);

        // Set last; the next Update launches the star.
        thrown = true;

    }

	void OnCollisionEnter(Collision coll) {

        // The prediction marker's own contacts are not the star's.
        if (coll.contacts[0].thisCollider.name == "Pred") {
            return;
        }

        // Every non-Pred contact freezes the star before the cases below are checked.
        Star.isKinematic = true;
        thrown = false;

        // Removes the Animator of the model that is live.
        if (doubled) {
            Destroy(anim3);
        } else if (burning) {
            Destroy(anim2);
        } else {
            Destroy(anim1);
        }

        // Removing the collider prevents further contacts.
        Destroy(GetComponent<Collider>());

            foreach(Transform child in transform)
            {
                TrailRenderer tail = child.GetComponent<TrailRenderer>();
                if(tail != null)
                {
                    tail.enabled = false;

                }
            }

        // The boundary asks for a respawn directly; no Spawn is scheduled.
        if (coll.collider.name == "Boundry" && coll.contacts[0].thisCollider.name != "Pred") {
            Looop.Stop();
            lr.enabled = false;

            if (!disposed) {
                swipeGameController.StarReSpawn();
            }
        } else if ((coll.collider.name == "Walker" || coll.collider.name == "TargetHolder" || coll.collider.name == "Haita" || coll.collider.name == "OldPerson")) {

            Looop.Stop();
            lr.enabled = false;

            swipeGameController.PersonHit();

        }else if ((coll.contacts[0].otherCollider.name == "Rope")) {

            Debug.Log("Rope Cut");
            SC = SaveLoad.isSCenabled();
            Debug.Log("SC " + SC);

        } else if (!hit && coll.contacts[0].thisCollider.name != "Pred") {

            hit = true;
            Looop.Stop();

            playSound("Other");

            Invoke("Spawn", .75f);	

            transform.GetChild(0).SetParent(coll.transform);

        }

	}

    void OnTriggerEnter(Collider other) {

		// The three zones score alike and differ only in multiplier and sprite: zoneOne ×1,
		// zoneOneNHalf ×1.5, zoneTwo ×2. spinBonus 20 in zoneOneNHalf gives (10 + 20) * 1.5 = 45.
		if (other.name == "zoneOneNHalf" && !hit) {

            hit = true;
            Looop.Stop();

            playSound("Target");

            Star.isKinematic = true;
            thrown = false;

            other.GetComponentInParent<Target>().Hit();

            if (doubled) {

                Destroy(anim3);

            } else if (burning) {

                Destroy(anim2);

            } else {

                Destroy(anim1);
            }

            Destroy(GetComponent<Collider>());

            result += spinBonus;

            result *= 1.5f;

            if (doubled) {
                result *= 2f;
            }

            swipeGameController.AddScore(Mathf.RoundToInt(result));

            Notif.sprite = OnenHlf;
            Notif.gameObject.SetActive(true);

            lr.enabled = false;

			// The model is reparented to the target's grandparent so it stays on the target.
			transform.GetChild(0).SetParent(other.transform.parent.parent);

            Invoke("Spawn", .75f);

        } else if (other.name == "zoneTwo" && !hit) {

            hit = true;
            Looop.Stop();

            playSound("Target");

            Star.isKinematic = true;
            thrown = false;

            other.GetComponentInParent<Target>().Hit();

            if (doubled) {

                Destroy(anim3);

            } else if (burning) {

                Destroy(anim2);

            } else {

                Destroy(anim1);
            }

            Destroy(GetComponent<Collider>());

            result += spinBonus;

            result *= 2f;

            if (doubled) {
                result *= 2f;
            }

            swipeGameController.AddScore(Mathf.RoundToInt(result));

            Notif.sprite = Dbl;
            Notif.gameObject.SetActive(true);

            lr.enabled = false;

			transform.GetChild(0).SetParent(other.transform.parent.parent);

            Invoke("Spawn", .75f);

        } else if (other.name == "zoneOne" && !hit) {

            hit = true;
            Looop.Stop();

            playSound("Target");

            Star.isKinematic = true;
            thrown = false;

            other.GetComponentInParent<Target>().Hit();

            if (doubled) {

                Destroy(anim3);

            } else if (burning) {

                Destroy(anim2);

            } else {

                Destroy(anim1);
            }

            Destroy(GetComponent<Collider>());

            result += spinBonus;

            if (doubled) {
                result *= 2f;
            }
            
            swipeGameController.AddScore(Mathf.RoundToInt(result));

            Notif.sprite = One;
            Notif.gameObject.SetActive(true);

            lr.enabled = false;

            transform.GetChild(0).SetParent(other.transform.parent.parent);

            Invoke("Spawn", .75f);

    	} else if (other.name == "Water") { 
            Looop.Stop();

            playSound("Water");

        }
    }	

    public void isPaused(bool p) {

        paused = p;

        // Pausing stops the loop; unpausing resumes it only while the star is in flight.
        if (paused) {
            Looop.Stop();
        }
        if (!paused && thrown) {
            Looop.Play();
        }
    }

    public void Burn() {

        // Shows the burning model (child 1) and hides the default. changed starts its spin if the
        // star is already in flight.
        transform.GetChild(1).gameObject.SetActive(true);

        anim2 = transform.GetChild(1).gameObject.GetComponent<Animator>();

        transform.GetChild(0).gameObject.SetActive(false);

        burning = true;
        changed = true;

    }

    public void Double() {

        // Shows the doubled model and hides the other two.
        transform.GetChild(2).gameObject.SetActive(true);

        anim3 = transform.GetChild(2).gameObject.GetComponent<Animator>();

        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(false);

        doubled = true;
        changed = true;

    }

    public bool isBurning() {
        return burning;
    }

    public bool isDoubled() {
        return doubled;
    }

    void Spawn() {	

        Notif.gameObject.SetActive(false);

        lr.enabled = false;

        if (!disposed) {            
            swipeGameController.StarSpawn();
        }

    	// Removes only this component; the GameObject stays.
    	Destroy(this);

    }

    /// <summary>
    /// Same cleanup as Spawn, but it requests a respawn and keeps the component.
    /// </summary>
    void ReSpawn() {

        Notif.gameObject.SetActive(false);

        lr.enabled = false;

        if (!disposed) {
            swipeGameController.StarReSpawn();
        }
    }

    void playSound(string type)
    {
        switch (type) {
            case "Target" :

                AudioSource.PlayClipAtPoint(trgtHt, transform.position);

                break;

            case "Other" :

                AudioSource.PlayClipAtPoint(otherHt, transform.position);

                break;

            case "Water" :

                AudioSource.PlayClipAtPoint(waterHit, transform.position);

                break;

            case "Throw" :

                // The integer range excludes 3, so each throw clip has an even chance.
                if (Random.Range(1, 3) == 2) {
                    AudioSource.PlayClipAtPoint(throwTwo, transform.position, 1f);
                } else {
                    AudioSource.PlayClipAtPoint(throwOne, transform.position, 1f);
                }

                break;
        }
    }

    void Projectile() {

        // The rotation is reset so the offsets below run along the star's own axes.
        pred.localRotation = Quaternion.identity;
        
        pos = new Vector3[101];

        pred.gameObject.SetActive(true);

        Vector3 cPos = pred.position;

        // Ninety-nine steps of 0.02 s: each step moves fSpeed * 0.02 = 2.4 forward, and the spin
        // term grows with i. The marker is moved to record world positions, then put back.
        for (int i = 1; i < 100; i ++) {

            pred.localPosition += new Vector3((Fstart.x + Fspin.x * .02f * i) * .02f, (Fstart.y + Fspin.y * .02f * i) * .02f, fSpeed * .02f);
            
            pos[i] = pred.position;
        }

        pred.position = cPos;

    }

    void ALProjectile() {

        pred.localRotation = Quaternion.identity;

        pos = new Vector3[37];

        pred.gameObject.SetActive(true);

        Vector3 cPos = pred.position;

        // Thirty-five steps; pos[36] is left unset.
        for (int i = 1; i < 36; i ++) {

            pred.localPosition += new Vector3((Fstart.x + Fspin.x * .02f * i) * .02f, (Fstart.y + Fspin.y * .02f * i) * .02f, fSpeed * .02f);
            
            pos[i] = pred.position;
        }

        lr.SetVertexCount(7);

        // Seven preview points from pos[5], pos[10] … pos[35].
        for (int i = 1; i < 8; i++) {
            lr.SetPosition(i-1, pos[i*5]);
        }

        pred.position = cPos;

    }

    /// <summary>
    /// With SC on, the spin is nudged toward the named side by 27, adjusted by 5% of (targetSum - positionSum).
    /// Unknown direction strings change nothing.
    /// </summary>
    public void correctT(string side, float targetSum) {

        if (SC) {
            Debug.Log("target magnitude = " + targetSum);
            Debug.Log("star magnitude = " + positionSum);
            Debug.Log(Fspin);

            // Right, with targetSum 100 and positionSum 60, gives Fspin.x += -27 + 2 = -25.
            switch (side) {

                case "Right":

                    Fspin.x += -27 + (targetSum - positionSum) * .05f ; 

                    break;

                case "Left":

                    Fspin.x += 27 - (targetSum - positionSum) * .05f;

                    break;

                case "Up":

                    Fspin.y += -27 + (targetSum - positionSum) * .05f;

                    break;

                case "Down":

                    Fspin.y += 27 - (targetSum - positionSum) * .05f;

                    break;
            }

            Debug.Log(Fspin);
        }        
    }

    public void doShu() {

        // All three models get the chosen mesh, so Burn and Double keep its shape.
        transform.GetChild(0).GetComponent<MeshFilter>().mesh = ShuMesh[shuChoice];

        transform.GetChild(1).GetComponent<MeshFilter>().mesh = ShuMesh[shuChoice];

        transform.GetChild(2).GetComponent<MeshFilter>().mesh = ShuMesh[shuChoice];
    }

    void isReady() {

        inputReady = true;

        // The prediction marker appears once input opens.
        pred.gameObject.SetActive(true);

    }

    public void Pause() {
        // A release while this flag is cleared does not throw; the next touch that begins sets it
        // again.
        releaseReady = false;
    }

    public void Unpause() {
        releaseReady = true;
    }

    void Disposable() {
        // Runs 0.2 s after launch, letting the AL-mode branches dispose the star.
        secondFinger = true;
    }
}
