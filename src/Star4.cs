using UnityEngine;
using UnityEngine.UI;

public class Star4 : MonoBehaviour
{
    
    private Rigidbody Star;

    public float xspin = 0.12f;
	public float yspin = 0.08f;
	public float Ffactor =0.2f;
	public float distance = 100f;
	public float fSpeed =40f;
	private float result = 10f;
	private SwipeGameController swipeGameController;
	private bool isCanceled;
	private bool paused;
    Animator anim1, anim2, anim3;

    public AudioClip trgtHt, otherHt, waterHit, throwOne, throwTwo;
    public AudioSource Looop;
	Vector2[] touchPos;
	Vector2 begining,midPoint,ending;
	Vector3 Fstart,Fspin;
    float spinBonusFactor, spinBonus;
    string spinFactorTXT;
    public Sprite Dbl, OnenHlf, One;
    public  Image Notif;
    int counter, midIndex;
    bool thrown, moved=false, changed = false, hit =false;
    bool burning = false, doubled = false;

    // Use this for initialization
    void Start()
    {
        GameObject camera = GameObject.FindWithTag("MainCamera");
		if(camera != null)
		{
			swipeGameController = camera.GetComponent<SwipeGameController>();
		}
		if(camera == null)
		{
			Debug.Log ("Cannot find 'MainCamera' script");
		}
        
        Star = GetComponent<Rigidbody>();
        anim1 = transform.GetChild(0).gameObject.GetComponent<Animator>();
        
        // Holds up to 301 samples; a swipe is capped at 300.
        touchPos = new Vector2[301];
    }

    // Update is called once per frame
    void Update()
    {
		if(Input.touchCount >= 1 && !isCanceled && !paused && !moved)
		{
			Touch touch = Input.GetTouch(0);
			switch(touch.phase)
			{
				case TouchPhase.Began:
					counter = 0;
					touchPos[counter] = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x,touch.position.y,10));
					counter++;
					break;
					
				case TouchPhase.Moved:
					touchPos[counter] = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x,touch.position.y,10));
					counter++;
					// A very long swipe throws immediately at 300 samples, its last one the end.
					// isCanceled then ignores the rest of the touch.
					if(counter >= 300 && !isCanceled)
					{
						isCanceled = true;
						counter--;
						CalculateRoute();
					}
					break;
				case TouchPhase.Ended:
					// At least four samples are needed, so taps and tiny swipes never throw.
					if(!isCanceled && counter >3 && !paused)
					{
						touchPos[counter] = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x,touch.position.y,10));
						CalculateRoute ();
					}
					// Resetting here lets the next touch be read after a capped swipe.
					isCanceled = false;
					break;			
			}
		}
        // moved is never reset, so each star instance gets only one impulse.
        if (thrown && !moved)  //if CalculateRoute() has been called then apply force to the ball in the direction of the camera. this block runs once.
        {
            Star.AddForce(Fstart, ForceMode.Impulse);
            moved = true;
            // Makes FixedUpdate start the spin animation on the next physics step.
            changed = true;   //changed boolean to toggle animation.
            playSound("Throw");
            Looop.Play();
        }
        //move the notification image upwards while it is shown.
        if (Notif.isActiveAndEnabled)
        {
            // Moves by a fixed amount each frame, so the speed follows the frame rate.
            Notif.transform.position += new Vector3(0f, 0.1f, 0); 
        }
    }

    void FixedUpdate()  //for spin. 
    {
        if (thrown && !paused)
        {
            Star.AddRelativeForce(Fspin, ForceMode.Force);   //apply spin forces.
            // Grows every physics step while in flight, so longer flights earn more. At the
            // default 0.02s step with factor 2, one second adds 50.
            spinBonus += spinBonusFactor * 0.5f;    //for spin factor. more spin higher the spinBonus. 
            swipeGameController.UpdateBonus(spinBonus); //update the spin factor text.
            #region
            // changed is also set by Burn and Double, so a power-up chosen before the throw picks
            // which animator spins.
            if (changed)   //swap animation based on bonus obtained before the throw.
            {
                if (doubled)  //swap to animation that adds the aditional for doubled point.
                    anim3.SetInteger("spin", 1);
                else if (burning)    //swap to animation that adds the additional omph for burning.
                    anim2.SetInteger("spin", 1);
                else
                    anim1.SetInteger("spin", 1);
                changed = false;   //toggle animation.
            }
            #endregion
        }
    }

	void CalculateRoute()
	{
		// Middle sample index. For example, 7 samples gives index 3, and 8 samples gives index 4.
		if((counter % 2) ==1)		//If counter is odd number, take (counter-1)/2 as middle point
		{
			midIndex = (counter-1)/2;
		}
		else						//If counter is even number, take (counter) /2 as middle point
		{
			midIndex = counter/2;
		}
		Debug.Log(counter);
		begining = touchPos[0];
		midPoint = touchPos[midIndex];
		ending = touchPos[counter];
		// The throw direction comes from the first half of the swipe only, and forward speed is
		// fixed. For example, a start of (0,0), a middle of (1,2) and Ffactor 0.2 give (0.2, 0.4,
		// 40).
		Fstart = new Vector3((midPoint.x - begining.x)* Ffactor,(midPoint.y - begining.y)* Ffactor,fSpeed); //Force while throwing star
		// Measures how much the swipe bends. Start and end are both taken relative to the middle,
		// so a straight swipe cancels to zero. For example, (0,0), (1,0), (2,0) gives -1+1=0,
		// which means no spin.
		Fspin = new Vector3(((begining.x - midPoint.x)+(ending.x - midPoint.x)) * xspin,((begining.y - midPoint.y)+(ending.y - midPoint.y)) * yspin, 0); //Force for spin. 
        Debug.Log("spin = " + (Fspin.x + Fspin.y));
        // Tiers use |x+y|: below 10 is x1, 10–49 is x2, 50–99 is x2.4, and 100 or more is x3.
        // Opposite x and y spins can cancel each other into a lower tier.
        if (Mathf.Abs(Fspin.x + Fspin.y) >= 10 && Mathf.Abs(Fspin.x + Fspin.y) < 50)
        {
            Debug.Log("Light Spin");
            spinBonusFactor = 2;
            spinFactorTXT = "Light Spin X2";
        }
        else if (Mathf.Abs(Fspin.x + Fspin.y) >= 50 && Mathf.Abs(Fspin.x + Fspin.y) < 100)
        {
            Debug.Log("High Spin");
            spinBonusFactor = 2.4f;
            spinFactorTXT = "High Spin X2.4";
        }
        else if (Mathf.Abs(Fspin.x + Fspin.y) >= 100)
        {
            Debug.Log("Super Spin");
            spinBonusFactor = 3;
            spinFactorTXT = "Super Spin X3";
        }
        else
        {
            spinBonusFactor = 1;
            spinFactorTXT = "Low Spin X1";
        }
        swipeGameController.SetBonusFactor(spinFactorTXT);
        thrown = true;   //star is thrown
	}

    private void OnCollisionEnter(Collision coll) //Triggers when collided with any object
    {
        Debug.Log(coll.contacts[0].otherCollider.name);
        // Kinematic stops all physics movement, including the spin force.
        Star.isKinematic = true;  //stop star. freeze it.
        thrown = false;
        if (doubled)   //stop animation
            Destroy(anim3);
        else if (burning)
            Destroy(anim2);
        else
            Destroy(anim1);
        // Removing the collider stops any later contact from firing a second time.
        Destroy(GetComponent<Collider>());  //stop collider.
		foreach (Transform child in transform)
		{
			TrailRenderer trailRend = child.GetComponent<TrailRenderer>();   //Stop trail after star has hit. 
			if(trailRend != null)
			{
				trailRend.enabled = false; 
			}
		}
		// Walls respawn right away, with no delay and no score.
		if(coll.collider.name == "Boundry")   //if you hit the boundry walls other than roof.
		{
            Looop.Stop();
            swipeGameController.StarReSpawn();   //set up new star.
		}
        #region 
        else   //if hit something else.
		{
            // Rope hits leave the star frozen but schedule no respawn.
            if (coll.contacts[0].otherCollider.name != "Rope")   //prevent anything from happening if hit the rope. 
            {
                if (!hit)  //to make sure these will happen only once if the star hits two objects at the same time. 
                {
                    hit = true;
                    Looop.Stop();
                    playSound("Other");
                    Invoke("Spawn", 1.5f);
                    // Parenting keeps the star attached if the hit object moves.
                    transform.SetParent(coll.transform);    //Make the star stick to the collided object.
                }
            }
        }
        #endregion
    }

    private void OnTriggerEnter(Collider other)   //Triggers when collided with Target zones.
    {
        // hit makes sure only the first zone entered scores. The zones check is in order, so
        // overlapping zones never score twice.
        if (other.name == "zoneOneNHalf" && !hit)    //Outermost target zone.
        {
            hit = true;
            Looop.Stop();
            playSound("Target");
            Debug.Log(other.name);
            Star.isKinematic = true;
            thrown = false;
            other.GetComponentInParent<Target>().Hit();
            Debug.Log("Spin Bonus = " + spinBonus);
            #region 
            if (doubled)
            {
                 Destroy(anim3);
            }
            else if (burning)
            {
                 Destroy(anim2);
            }
            else
            {
                 Destroy(anim1);
            }
            #endregion
            Destroy(GetComponent<Collider>());
            // The base of 10 plus the flight bonus is scaled per zone. For example, a bonus of 20
            // gives (10+20)*1.5=45, or 90 when doubled.
            result += spinBonus;   //add the spin bonus.
            result *= 1.5f;          //multiply base point for this target. more point for outer zone.
            #region
            if (doubled)      //Check if the Doubled powerUp was used and multiply result by 2
            {
                result *= 2;
            }
            #endregion
            // Rounds to the nearest integer, so 45.5 may become 46.
            swipeGameController.AddScore(Mathf.RoundToInt(result));        //Update score with result rounded to the nearest integer.
            Notif.sprite = OnenHlf;
            Notif.gameObject.SetActive(true);        //Show Notification text.
            // Parenting keeps the star on the target after this component is gone.
            transform.SetParent(other.transform);    //Make the star stick to the target.
            // The delay lets the sound and notice play before the next star appears.
            Invoke("Spawn", 1.5f);
        }
        #region
        else if (other.name == "zoneTwo" && !hit)           //second outermost target
        {
            hit = true;
            Looop.Stop();
            playSound("Target");
            Debug.Log(other.name);
            Star.isKinematic = true;
            thrown = false;
            other.GetComponentInParent<Target>().Hit();
            Debug.Log("Spin Bonus = " + spinBonus);
            if (doubled)    //Delete the animation used
            {
                Destroy(anim3);
            }
            else if (burning)
            {
                Destroy(anim2);
            }
            else
            {
                Destroy(anim1);
            }
            Destroy(GetComponent<Collider>());
            result += spinBonus;
            result *= 2;  //multiply by 2
            if (doubled)
            {
                result *= 2;
            }
            swipeGameController.AddScore(Mathf.RoundToInt(result));
            Notif.sprite = Dbl;                     //Show Double text.
            Notif.gameObject.SetActive(true);
            transform.SetParent(other.transform);    //Make the star stick to the target
            Invoke("Spawn", 1.5f);
        }
        #endregion
        else if (other.name == "zoneOne" && !hit)    //innermost target zone
        {
            hit = true;
            Looop.Stop();
            playSound("Target");
            Debug.Log(other.name);
            Star.isKinematic = true;
            thrown = false;
            other.GetComponentInParent<Target>().Hit();
            Debug.Log("Spin Bonus = " + spinBonus);
            if (doubled)
            {
                Destroy(anim3);
            }
            else if (burning)
            {
                Destroy(anim2);
            }
            else
            {
                Destroy(anim1);
            }
            Destroy(GetComponent<Collider>());
            result += spinBonus;
            
            if (doubled)
            {
                result *= 2;
            }
            swipeGameController.AddScore(Mathf.RoundToInt(result));
            Notif.sprite = One;                             //Show the One text.
            Notif.gameObject.SetActive(true);
            transform.SetParent(other.transform);    //Make the star stick to the target
            Invoke("Spawn", 1.5f);
        }
        else if (other.name == "Water")   //if the star hits the water. 
        {
            Looop.Stop();
            playSound("Water");
        }
    }

    /// <summary>
    /// Resuming the loop sound only happens mid-flight. A star that has not been thrown or has
    /// already landed stays silent.
    /// </summary>
    public void isPaused(bool p)     //Pauses the movement of the stars.
    {
        paused = p;
        if (paused)              //if paused then stop playing sound too.
            Looop.Stop();
        else if (!paused && thrown)  //if not paused and it was thrown earlier then resume sound.
            Looop.Play();
    }

    public void Burn()       //used to set the animation to burning animation.
    {
        Debug.Log("Burned");
        // Child order is assumed: 0 is normal, 1 is burning and 2 is doubled. Only the chosen one
        // stays active.
        transform.GetChild(1).gameObject.SetActive(true);
        anim2 = transform.GetChild(1).gameObject.GetComponent<Animator>();
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.SetActive(false);
        burning = true;
        changed = true;
    }

    /// <summary>
    /// If Burn ran earlier, doubled takes priority in every check, since each one tests doubled
    /// first.
    /// </summary>
    public void Double()   //sets animation to doubled animation
    {
        Debug.Log("Doubled!");
        transform.GetChild(2).gameObject.SetActive(true);
        anim3 = transform.GetChild(2).gameObject.GetComponent<Animator>();
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(false);
        doubled = true;
        changed = true;
    }

    public bool isBurning()  //whether the burning powerup is active on this star.
    {
        return burning;
    }

    public bool isDoubled()  //whether the Double point powerup is active on this star.
    {
        return doubled;
    }

    void Spawn()  //creates the next star.
    {
        Notif.gameObject.SetActive(false);   //hide the notifica.
        // Removes only this component. The star object stays in the scene, stuck where it landed.
        Destroy(this);
        swipeGameController.StarSpawn(); 
    }

    private void playSound(string type)   //play different sounds depending on the target.
    {
        switch(type)
        {
            case "Target":
                AudioSource.PlayClipAtPoint(trgtHt, transform.position);   //plays at the position directly.
                break;
            case "Other":
                AudioSource.PlayClipAtPoint(otherHt, transform.position);
                break;
            case "Water":
                AudioSource.PlayClipAtPoint(waterHit, transform.position);
                break;
            case "Throw":
                // The integer Range excludes its upper bound, so this gives 1 or 2, each about
                // half the time.
                if (Random.Range(1, 3) == 2)
                    AudioSource.PlayClipAtPoint(throwTwo, transform.position, 0.8f);
                else
                    AudioSource.PlayClipAtPoint(throwOne, transform.position, 0.8f);
                break;
        }
    }
}
