/*
 * Controls one thrown star, from reading the touch input to launch, flight, scoring and asking for
 * the next star. With AL off, a one-finger swipe is sampled into touchPos, and CalculateRoute
 * splits it into a launch impulse Fstart and a steady sideways force Fspin. With AL on, the first
 * finger aims and a second finger sets spin, with a live preview drawn through lr. CalculateSpin
 * sets thrown, Update applies the impulse once, and FixedUpdate then pushes Fspin every physics
 * step and builds up spinBonus. A collision or a target trigger freezes the star, scores or
 * penalises through SurvGameController, and after 0.75 s Invokes Spawn, Respawn or HitSpawn.
 */
using UnityEngine;

public class StarSmartFrenzy : MonoBehaviour
{    
    /// <summary>
    /// Gets one Fstart impulse at launch and Fspin as a force on each physics step, and is made
    /// kinematic on any impact or zone hit.
    /// </summary>
    private Rigidbody Star;
    private SurvGameController survGameController;

    public float xspin = 0.12f;
    public float yspin = 0.08f;
    public float Ffactor = 0.2f;
    public float distance = 100.0f;
    /// <summary>
    /// Base score for a zone hit. With spinBonus 20, zoneOne gives 30, zoneOneNHalf gives
    /// (10+20)*1.5 = 45 and zoneTwo gives 60, each doubled again when doubled is set.
    /// </summary>
    float result = 10.0f;
    /// <summary>
    /// Starts at 10 and rises by 10 on each physics step, so the guide cube walks through pos[10],
    /// pos[20] and on to pos[90], then is hidden.
    /// </summary>
    int pathIndex = 10;

    private bool isCanceled;
    private bool paused;

    private Animator anim1;
    private Animator anim2;
    private Animator anim3;

    public Mesh[] ShuMesh;

    public AudioClip trgtHt;
    public AudioClip otherHt;
    public AudioClip waterHit;
    public AudioClip throwOne;
    public AudioClip throwTwo;
    public AudioSource Looop;
    
    /// <summary>
    /// Holds 301 samples because the Moved branch caps counter at 300 and steps it back to 299,
    /// which keeps every write inside the array.
    /// </summary>
    Vector2[] touchPos;
    Vector2 begining, midPoint, ending;
    Vector3 fingerOne, fingerOneBeg, fingerTwo, fingerTwoBeg, Fstart, Fspin;

    /// <summary>
    /// Half of this factor is added to spinBonus on every physics step in flight. A factor of 2
    /// adds 1 per step, so 30 steps give a bonus of 30.
    /// </summary>
    float spinBonusFactor;
    float spinBonus;
    string spinFactorTXT;

    float fSpeed;

    public Sprite Dbl;
    public Sprite OnenHlf;
    public Sprite One;
    public UnityEngine.UI.Image Notif;

    public Sprite plusOne;
    public Sprite minusOne;
    public UnityEngine.UI.Image NotifTwo;

    public LineRenderer lr;
    
    int counter, midIndex;
    /// <summary>
    /// thrown marks flight from CalculateSpin to impact, and moved makes the launch impulse fire
    /// once. changed asks FixedUpdate to start the spin animation, hit stops a second score or
    /// penalty, burning and doubled pick the active child variant, and Extra is passed on to
    /// StarSpawnHit.
    /// </summary>
    bool thrown, moved, changed, hit, burning, doubled, Extra;

    Transform cube;
    Vector3[] pos;

    bool SC, AL;
    /// <summary>
    /// inputReady is set 0.3 s after Start. releaseReady needs a touch that began after that. ready
    /// is set once the AL aiming finger has moved.
    /// </summary>
    bool ready, inputReady, releaseReady;

    /// <summary>
    /// Set once a replacement star has already been asked for during flight, so Spawn and Respawn
    /// do not ask again and HitSpawn passes false.
    /// </summary>
    bool disposed;

    int shuChoice;



    /// <summary>
    /// Collects references and saved settings. Input stays off until the Invoke below runs isReady,
    /// so a touch still down from before cannot throw.
    /// </summary>
    void Start()
    {

        GameObject camera = GameObject.FindWithTag("MainCamera");
        if (camera != null)
        {
            survGameController = camera.GetComponent<SurvGameController>();
        }
        if (camera == null)
        {
            Debug.Log("Cannot find 'MainCamera' script");
        }

        Star = GetComponent<Rigidbody>();

        // Used as an index into ShuMesh by doShu, so it must be below ShuMesh.Length.
        shuChoice = SaveLoad.getShuChoice();
        doShu();

        // Children 0, 1 and 2 are the three variants that Burn and Double switch between. anim1
        // belongs to child 0, and anim2 and anim3 are fetched only when Burn or Double runs.
        anim1 = transform.GetChild(0).gameObject.GetComponent<Animator>();
        anim1.Play("Idle");

        touchPos = new Vector2[301];

        cube = transform.FindChild("Cube");

        SC = SaveLoad.isSCenabled();
        AL = SaveLoad.isALenabled();

        fSpeed = 120;

        disposed = false;

        Invoke("isReady", .3f);

    }

    void Update()
    {
        // Swipe mode: only the first touch is read, and each Began overwrites the samples of the
        // previous swipe.
        if (Input.touchCount >= 1 && !AL && inputReady)
        {
            if (!isCanceled && Time.timeScale > 0 && !thrown)
            {
                Touch touch = Input.GetTouch(0);
                switch (touch.phase)
                {

                    case TouchPhase.Began:
                        counter = 0;
                        touchPos[counter] = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 10));
                        counter++;
                        releaseReady = true;
                        break;

                    case TouchPhase.Moved:
                        touchPos[counter] = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 10));
                        counter++;
                        // A swipe of 300 samples is thrown at once, ending at the last of them.
                        // isCanceled then keeps the outer check false, so no more samples are
                        // written for this touch.
                        if (counter >= 300 && !isCanceled)
                        {
                            isCanceled = true;
                            counter--;
                            CalculateRoute();
                        }
                        break;

                    case TouchPhase.Ended:
                        // Needs more than 3 samples so that the start, middle and end points are
                        // distinct. releaseReady blocks a touch that began before input was enabled.
                        if (!isCanceled && counter > 3 && !paused && Time.timeScale > 0 && releaseReady)
                        {
                            touchPos[counter] = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 10));
                            CalculateRoute();
                        }
                        isCanceled = false;
                        break;
                }
            }
            else
            {
                // Reached only while a touch is down after the throw. If CheckShu reports more
                // than 1, the next star is asked for at once, and disposed stops a second request
                // later.
                if (survGameController.CheckShu() > 1 && thrown && !disposed)
                {
                    transform.tag = null;
                    disposed = true;
                    survGameController.StarSpawn();
                }
            }
        }

        else if (Input.touchCount >= 1 && AL && inputReady)
        {
            // Aim-and-spin mode: the first touch must begin on the right half of the screen. It is
            // followed anywhere once it has moved, because ready is then true.
            Touch touch = Input.GetTouch(0);
            // Once it has moved, the aiming finger is followed into the left half too.
            if (Time.timeScale > 0 && (touch.position.x > Screen.width / 2 || ready) && !thrown)
            {
                
                switch (touch.phase)
                {

                    case TouchPhase.Began:
                        fingerOneBeg = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 10));
                        Fspin = Vector3.zero;
                        isCanceled = false;
                        releaseReady = true;
                        cube.gameObject.SetActive(true);
                        break;

                    case TouchPhase.Moved:
                        fingerOne = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 10));
                        lr.gameObject.SetActive(true);
                        ready = true;

                        // The aiming finger must stay in a band from 100 px left of centre to 15
                        // px from the right edge and 20 px from the top and bottom. Outside it the
                        // line is hidden and the release is cancelled, but the preview keeps
                        // updating.
                        if (!(touch.position.x >= Screen.width / 2 - 100 && touch.position.x <= Screen.width - 15 && touch.position.y <= Screen.height - 20 && touch.position.y >= 20f))
                        {
                            lr.gameObject.SetActive(false);
                            isCanceled = true;
                        }

                        // The drag from the first contact, scaled by Ffactor, gives the sideways
                        // launch. A drag of 10 units right at Ffactor 0.2 gives x = 2, with z
                        // always fSpeed.
                        Fstart = new Vector3((fingerOne.x - fingerOneBeg.x) * Ffactor, (fingerOne.y - fingerOneBeg.y) * Ffactor, fSpeed);
                        ALProjectile();
                        break;

                    case TouchPhase.Ended:
                        // A valid release hands over to CalculateSpin, which sets thrown so the
                        // next Update fires. A cancelled or unmoved release clears isCanceled and
                        // ready so that the next touch starts fresh.
                        if (!isCanceled && !paused && Time.timeScale > 0 && ready && releaseReady)
                        {
                            cube.gameObject.SetActive(false);
                            CalculateSpin();
                        }
                        else
                        {
                            isCanceled = false;
                            ready = false;
                        }
                        lr.gameObject.SetActive(false);
                        break;
                }
            }
            else
            {
                if (survGameController.CheckShu() > 1 && thrown && !disposed)
                {
                    transform.tag = null;
                    disposed = true;
                    survGameController.StarSpawn();
                }
            }

            // The second finger sets spin from its offset to where it began. 50 units right at
            // xspin 0.12 gives Fspin.x = 6. Moving more than 100 units on either axis cancels the
            // release.
            if (Input.touchCount == 2)
            {
                Touch touch1 = Input.GetTouch(1);
                switch (touch1.phase)
                {
                    case TouchPhase.Began:
                        fingerTwoBeg = Camera.main.ScreenToWorldPoint(new Vector3(touch1.position.x, touch1.position.y, 10));
                        Fspin = Vector3.zero;
                        break;

                    case TouchPhase.Moved:
                        fingerTwo = Camera.main.ScreenToWorldPoint(new Vector3(touch1.position.x, touch1.position.y, 10));
                        if (fingerTwo.x > fingerTwoBeg.x + 100 || fingerTwo.x < fingerTwoBeg.x - 100 || fingerTwo.y > fingerTwoBeg.y + 100 || fingerTwo.y < fingerTwoBeg.y - 100)
                        {
                            isCanceled = true;
                        }

                        Fspin = new Vector3((fingerTwo.x - fingerTwoBeg.x) * xspin, (fingerTwo.y - fingerTwoBeg.y) * yspin, 0);
                        ALProjectile();
                        break;

                    case TouchPhase.Ended:
                        break;
                }
            }

        }  

        // Fstart is applied in Update as one impulse. moved is never cleared here, so a star
        // launches only once.
        if (thrown && !moved)
        {
            Star.AddRelativeForce(Fstart, ForceMode.Impulse);
            moved = true;
            changed = true;
            playSound("Throw");
            Looop.Play();
        }

        // While shown, Notif drifts up and NotifTwo drifts right by 0.1 per frame, until Spawn,
        // Respawn or HitSpawn hides them.
        if (Notif.isActiveAndEnabled)
        {
            Notif.transform.position += new Vector3(0, .1f, 0);
        }

        if (NotifTwo.isActiveAndEnabled)
        {
            NotifTwo.transform.position += new Vector3(.1f, 0, 0);
        }
       
    }

    /// <summary>
    /// In flight and not paused, moves the guide cube, adds Fspin as a steady force so the path
    /// curves, builds up spinBonus and reports it while disposed is false. It also starts the spin
    /// animation of whichever variant is active.
    /// </summary>
    void FixedUpdate()
    {
        if (thrown && !paused)
        {
            // Skipped in AL mode because pos then comes from ALProjectile, which has only 37
            // entries. Indexes 10 to 90 fall inside the 1 to 99 range that Projectile fills.
            if (pathIndex < 100 && !AL)
            {
                cube.position = pos[pathIndex];
                pathIndex += 10;
            }
            else
            {
                cube.gameObject.SetActive(false);
            }

            Star.AddRelativeForce(Fspin, ForceMode.Force);
            
            spinBonus += spinBonusFactor * .5f; 


            if (!disposed)
            {
                survGameController.UpdateBonus(spinBonus);
            }

            // changed is set at launch and by Burn or Double, so a variant switched in mid-flight
            // also starts spinning. doubled is checked before burning.
            if (changed)
            {
                if (doubled)
                {
                    anim3.SetInteger("spin", 1);
                }
                else if (burning)
                {
                    anim2.SetInteger("spin", 1);
                }
                else
                {
                    anim1.SetInteger("spin", 1);
                }

                changed = false;
            }
        }
    }

    /// <summary>
    /// Splits the recorded swipe at its middle sample so the throw can be read as two halves.
    /// midIndex is counter halved and rounded down: counter 7 gives midIndex 3, counter 8 gives
    /// midIndex 4.
    /// </summary>
    void CalculateRoute()
    {
        if (counter % 2 == 1)
        {
            midIndex = (counter - 1) / 2;
        }
        else
        {
            midIndex = counter / 2;
        }

        begining = touchPos[0];
        midPoint = touchPos[midIndex];
        ending = touchPos[counter];

        // Only the first half of the swipe sets the launch. Spin adds the offsets of the start and
        // end points from the middle sample. For begin (0,0), mid (5,0) and end (10,0) they cancel
        // to zero. End (10,4) gives Fspin.y = 4*0.08 = 0.32.
        Fstart = new Vector3((midPoint.x - begining.x) * Ffactor, (midPoint.y - begining.y) * Ffactor, fSpeed);
        Fspin = new Vector3(((begining.x - midPoint.x) + (ending.x - midPoint.x)) * xspin, ((begining.y - midPoint.y) + (ending.y - midPoint.y)) * yspin, 0);

        // The preview path is stored in pos before CalculateSpin sets thrown, so FixedUpdate has
        // it ready on the first step of flight.
        Projectile();
        CalculateSpin();
    }

    /// <summary>
    /// Picks the multiplier from |Fspin.x + Fspin.y|: under 10 gives x1, 10 to under 50 gives x2,
    /// 50 to under 100 gives x2.4, and 100 or more gives x3. The components are summed, so x 60 and
    /// y -60 give 0 and the Low tier.
    /// </summary>
    void CalculateSpin()
    {
        if (Mathf.Abs(Fspin.x + Fspin.y) >= 10 && Mathf.Abs(Fspin.x + Fspin.y) < 50)
        {
            spinBonusFactor = 2.0f;
            spinFactorTXT = "Light Spin X2";
        }
        else if (Mathf.Abs(Fspin.x + Fspin.y) >= 50 && Mathf.Abs(Fspin.x + Fspin.y) < 100)
        {
            spinBonusFactor = 2.4f;
            spinFactorTXT = "High Spin X2.4";
        }
        else if (Mathf.Abs(Fspin.x + Fspin.y) >= 100)
        {
            spinBonusFactor = 3.0f;
            spinFactorTXT = "Super Spin X3";
        }
        else
        {
            spinBonusFactor = 1.0f;
            spinFactorTXT = "Low Spin X1";
        }

        survGameController.SetBonusFactor(spinFactorTXT);
        
        
        thrown = true;
    }

    void OnCollisionEnter(Collision coll)
    {
        // The guide cube's own contacts are not the star's.
        if (coll.contacts[0].thisCollider.name == "Cube")
        {
            return;
        }

        // Every non-Cube contact first freezes the star and removes its active animator, its
        // collider and the trails on its children. A Rope contact then returns with no penalty and
        // no spawn scheduled.
        Star.isKinematic = true;
        thrown = false;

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

        foreach (Transform child in transform)
        {
            var tr = child.GetComponent<TrailRenderer>();
            if (tr != null)
            {
                tr.enabled = false;
            }
        }


        // Hitting the boundary hides all three variant renderers, shows minusOne, and after 0.75 s
        // Respawn destroys the whole object.
        if (coll.collider.name == "Boundry" && coll.contacts[0].thisCollider.name != "Cube")
        {
            lr.enabled = false;
            Looop.Stop();
            NotifTwo.sprite = minusOne;
            NotifTwo.gameObject.SetActive(true);
            transform.FindChild("shrkn").GetComponent<Renderer>().enabled = false;
            transform.FindChild("shrknFire").GetComponent<Renderer>().enabled = false;
            transform.FindChild("shrknDouble").GetComponent<Renderer>().enabled = false;
            Invoke("Respawn", .75f);
        }

        else
        {
            if (coll.contacts[0].otherCollider.name == "Rope")
            {
                return;
            }
            else
            {
                // hit stops a penalty after a target zone has already scored. Child 0 is moved
                // under the struck object so that the visible mesh stays there. Spawn later
                // removes only this component.
                if (!hit)
                {
                    hit = true;
                    Looop.Stop();
                    playSound("Other");
                    NotifTwo.sprite = minusOne;
                    NotifTwo.gameObject.SetActive(true);
                    Invoke("Spawn", .75f);

                    transform.GetChild(0).SetParent(coll.transform);
                }
            }
        }
    }

    /// <summary>
    /// Each scoring zone freezes the star, tells its TargetFrenzy it was hit, removes the active
    /// animator and the collider, and adds score. Water only swaps the flight loop for a splash
    /// sound, and flight goes on.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {

        if (other.name == "zoneOneNHalf" && !hit)
        {

            hit = true;
            Looop.Stop();
            playSound("Target");

            Star.isKinematic = true;
            thrown = false;

            other.GetComponentInParent<TargetFrenzy>().Hit();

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


            // result is a field, but hit lets this run once per star, so the bonus is added only
            // once.
            result = result + spinBonus;
            result *= 1.5f;
            if (doubled)
            {
                result *= 2;
            }

            survGameController.AddScore(Mathf.RoundToInt(result), "1.5");

            Notif.sprite = OnenHlf;
            Notif.gameObject.SetActive(true);
            lr.enabled = false;

            // The visible variant is moved under the target's grandparent so that it stays on the
            // target.
            transform.GetChild(0).SetParent(other.transform.parent.parent);
            Invoke("HitSpawn", .75f);
        }

        else if (other.name == "zoneTwo" && !hit)
        {

            hit = true;
            Looop.Stop();
            playSound("Target");

            Star.isKinematic = true;
            thrown = false;

            other.GetComponentInParent<TargetFrenzy>().Hit();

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

            result = result + spinBonus;
            result *= 2.0f;
            if (doubled)
            {
                result *= 2;
            }

            survGameController.AddScore(Mathf.RoundToInt(result), "2");

            Notif.sprite = Dbl;
            Notif.gameObject.SetActive(true);
            NotifTwo.sprite = plusOne;
            NotifTwo.gameObject.SetActive(true);
            lr.enabled = false;

            transform.GetChild(0).SetParent(other.transform.parent.parent);
            // Only this zone sets Extra, which HitSpawn passes to StarSpawnHit together with the
            // plusOne notice.
            Extra = true;
            Invoke("HitSpawn", .75f);
        }

        else if (other.name == "zoneOne" && !hit)
        {

            hit = true;
            Looop.Stop();
            playSound("Target");

            Star.isKinematic = true;
            thrown = false;

            other.GetComponentInParent<TargetFrenzy>().Hit();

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

            result = result + spinBonus;
            if (doubled)
            {
                result *= 2;
            }


            survGameController.AddScore(Mathf.RoundToInt(result), "1");

            Notif.sprite = One;
            Notif.gameObject.SetActive(true);
            lr.enabled = false;

            transform.GetChild(0).SetParent(other.transform.parent.parent);
            Invoke("HitSpawn", .75f);
        }

        else if (other.name == "Water")
        {
            Looop.Stop();
            playSound("Water");
        }

        
    }

    /// <summary>
    /// The flight loop is stopped on pause and resumed only if the star is still in flight.
    /// </summary>
    public void isPaused(bool p)
    {
        paused = p;

        if (paused)
        {
            Looop.Stop();
        }

        else if (!paused && thrown)
        {
            Looop.Play();
        }
    }

    /// <summary>
    /// Shows child 1 and hides the others. anim2 exists only after this runs, so the burning
    /// branches depend on it. doubled wins over burning wherever both are checked.
    /// </summary>
    public void Burn()
    {
        transform.GetChild(1).gameObject.SetActive(true);
        anim2 = transform.GetChild(1).gameObject.GetComponent<Animator>();
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.SetActive(false);

        burning = true;
        changed = true;
    }

    /// <summary>
    /// Shows child 2 and hides the others. anim3 is fetched here, and doubled is checked first
    /// everywhere, so it overrides burning.
    /// </summary>
    public void Double()
    {
        transform.GetChild(2).gameObject.SetActive(true);
        anim3 = transform.GetChild(2).gameObject.GetComponent<Animator>();
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(false);

        doubled = true;
        changed = true;
    }

    public bool isBurning()
    {
        return burning;
    }

    public bool isDoubled()
    {
        return doubled;
    }

    /// <summary>
    /// Runs 0.75 s after a plain miss. It hides the notices and asks for a new star unless one was
    /// already asked for. It then removes only this script, leaving the star stuck where it landed.
    /// </summary>
    void Spawn()
    {
        Notif.gameObject.SetActive(false);
        NotifTwo.gameObject.SetActive(false);
        lr.enabled = false;
        if (!disposed)
        {
            survGameController.StarSpawn();
        }
        Destroy(this);
    }

    /// <summary>
    /// Runs 0.75 s after hitting the boundary, and unlike Spawn it destroys the whole star object.
    /// </summary>
    void Respawn()
    {
        Notif.gameObject.SetActive(false);
        NotifTwo.gameObject.SetActive(false);
        if (!disposed)
        {
            survGameController.StarSpawn();
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// The second argument is true only when no replacement was asked for during flight. Destroy
    /// takes effect at the end of the frame, so the call after it still runs.
    /// </summary>
    void HitSpawn()
    {
        Notif.gameObject.SetActive(false);
        NotifTwo.gameObject.SetActive(false);
        Destroy(this);
        if (disposed)
        {
            survGameController.StarSpawnHit(Extra, false);
        }
        else if (!disposed)
        {
            survGameController.StarSpawnHit(Extra, true);
        }
    }

    void playSound(string type)
    {
        switch (type)
        {
            case "Target":
                AudioSource.PlayClipAtPoint(trgtHt, transform.position);
                break;

            case "Other":
                AudioSource.PlayClipAtPoint(otherHt, transform.position);
                break;

            case "Water":
                AudioSource.PlayClipAtPoint(waterHit, transform.position);
                break;

            case "Throw":
                // The integer overload excludes the upper bound, so it is 1 or 2, an even pick
                // between the two clips.
                if (Random.Range(1, 3) == 2)
                {
                    AudioSource.PlayClipAtPoint(throwTwo, transform.position, .8f);
                }
                else
                {
                    AudioSource.PlayClipAtPoint(throwOne, transform.position, .8f);
                }
                break;

        }
    }

    /// <summary>
    /// Simulates 99 steps of 0.02 s from the cube's position. Sideways velocity is Fstart plus
    /// Fspin*0.02*j, and forward is fSpeed*0.02 = 2.4 per step, which fills pos[1] to pos[99].
    /// pos[0] and pos[100] stay zero. The cube is then put back.
    /// </summary>
    void Projectile()
    {
        pos = new Vector3[101];

        cube.gameObject.SetActive(true);
        Vector3 initialPos = cube.position;

        for (int j = 1; j < 100; j++)
        {
            cube.position += new Vector3((Fstart.x + Fspin.x * .02f * j) * .02f, (Fstart.y + Fspin.y * .02f * j) * .02f, fSpeed * .02f);

            pos[j] = cube.position;
        }

        cube.position = initialPos;
    }

    /// <summary>
    /// Same step rule as Projectile, but over 35 steps in local space with the rotation reset. The
    /// line renderer takes 7 points: pos[5], pos[10] and on to pos[35], all inside the filled
    /// range.
    /// </summary>
    void ALProjectile()
    {
        cube.localRotation = Quaternion.identity;

        pos = new Vector3[37];

        cube.gameObject.SetActive(true);
        Vector3 initialPos = cube.position;

        for (int j = 1; j < 36; j++)
        {
            cube.localPosition += new Vector3((Fstart.x + Fspin.x * .02f * j) * .02f, (Fstart.y + Fspin.y * .02f * j) * .02f, fSpeed * .02f);

            pos[j] = cube.position;
        }

        lr.SetVertexCount(7);
        for (int h = 1; h < 8; h++)
        {
            lr.SetPosition(h - 1, pos[h * 5]);
        }

        cube.position = initialPos;
    }

    /// <summary>
    /// Shifts the spin sideways or vertically by 27 - 0.2*targetZ when SC is set. At targetZ 60
    /// that is 15, so Right lowers Fspin.x by 15. Past targetZ 135 the sign flips: at 200 the shift
    /// is -13, so Right raises it.
    /// </summary>
    public void correctT(string side, float targetZ)
    {
        if (SC)
        {
            switch (side)
            {
                case "Right":
                    // Corrections are 27 minus a fifth of targetZ, so they shrink as targetZ grows
                    // and reach zero at targetZ = 135. They apply only when SC was enabled in the save.
                    Fspin.x += (-27f + (targetZ * .2f));
                    break;

                case "Left":
                    Fspin.x += (27f - (targetZ * .2f));
                    break;

                case "Up":
                    Fspin.y += (-27f + (targetZ * .2f));
                    break;

                case "Down":
                    Fspin.y += (27f - (targetZ * .2f));
                    break;
            }
        }     
    }

    /// <summary>
    /// All three variant children get the same chosen mesh, so Burn and Double change the look
    /// without changing the shape.
    /// </summary>
    public void doShu()
    {
        transform.GetChild(0).GetComponent<MeshFilter>().mesh = ShuMesh[shuChoice];

        transform.GetChild(1).GetComponent<MeshFilter>().mesh = ShuMesh[shuChoice];

        transform.GetChild(2).GetComponent<MeshFilter>().mesh = ShuMesh[shuChoice];
    }

    /// <summary>
    /// Invoked 0.3 s after Start to turn input on and show the guide cube.
    /// </summary>
    public void isReady()
    {
        inputReady = true;
        cube.gameObject.SetActive(true);
    }
}
