/*
 * Runs a 2D bow-and-arrow shooting game: it switches the menu, game, resume and game-over
 * canvases, aims and fires arrows from pointer input, keeps score and an arrow count of at most
 * three, and stores the high score in PlayerPrefs. Start builds the bow string, places the bow at
 * the screen's left edge, creates the first arrow and hooks up the ad listeners. Each frame,
 * Update runs the target appear/hide cycle; while not paused in the game state, a held button
 * calls prepareArrow to aim and a release calls shootArrow to launch. setPoints, HitTargetObject
 * and deadTargetObject are not called within this class and take hit and miss outcomes from
 * outside it. pauseGame gates input and game-over handling, isAdShowing blocks the menu and play
 * actions, and arrowShot and arrowPrepared decide which input step applies to the current arrow.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GoogleMobileAds.Api;
using System;
using Random = UnityEngine.Random;

public class BowAndArrow : MonoBehaviour
{
    private static readonly Dictionary<string, string> REVMOB_APP_IDS = new Dictionary<string, string>
    {
        { "Android", "YOUR_REVMOB_ANDROID_APP_ID" },
        { "IOS", "YOUR_REVMOB_IOS_APP_ID" },
    };

    /// <summary>
    /// Update does work only in the game state; menu and over are also assigned here, and the other
    /// cases have empty bodies.
    /// </summary>
    public enum GameStates
    {
        menu,
        instructions,
        game,
        over,
        hiscore
    }


    /// <summary>
    /// Arrows left in this round, 0 to 3: showArrows draws them as three star images, setPoints(1)
    /// adds one up to 3, setPoints(0) takes one away, and reaching 0 ends the round.
    /// </summary>
    public int arrows = 3;

    // objects
    public GameObject bowString;
    GameObject arrow;
    public GameObject arrowPrefab;
    public GameObject gameManager;
    public GameObject risingText;
    public GameObject target1, target2, targetBed, targetEagle;
    public GameObject deadanimation;

    //targeTtimer
    public float targetTime = 4.0f;
    /// <summary>
    /// Turned on by startGame through startGhostAppear and cleared in Start; while true, Update
    /// runs the four-second target1/target2 cycle.
    /// </summary>
    public bool startGhost = false;
    public GameObject[] AllGo;

    //Sky
    public GameObject skyipadbackround, skbackroundy;

    //star image
    public GameObject star1, star2, star3;
    public Sprite enableArrow;
    public Sprite disableAroow;

    //sprite
    public Sprite playBtnSprite, pauseBtnSprite;

    //soundsp
    public AudioClip stringPull, stringRelease, arrowSwoosh, eaggleAttackSound;

    /// <summary>
    /// These one-shot flags make each bow sound play once per arrow even though the input checks
    /// pass on many frames; createArrow and GameOVer clear the pull, release and swoosh flags.
    /// </summary>
    private bool stringPullSoundPlayed = false;
    private bool stringReleaseSoundPlayed = false;
    private bool arrowSwooshSoundPlayed = false;
    private bool eagleAttackSoundPlayed = false;

    //variables
    //bowstring
    List<Vector3> bowStringPosition;
    LineRenderer bowStringLinerenderer;
    float arrowStartX;
    Vector3 stringRestPosition = new Vector3(-0.4f, -0.06f, 2);
    Vector3 stringPullout;
    Ray mouseRay;
    RaycastHit rayHit;
    /// <summary>
    /// Shot strength from 0 to 1 that prepareArrow sets from the drag distance; shootArrow sets it
    /// to 0.08 before applying force, so every launch speed is 350 × 0.08 = 28 units per second.
    /// </summary>
    float length;
    float posX = 0.0f;
    float posY = 0.0f;
    //advetisment
    private InterstitialAd interstitial;
    /// <summary>
    /// Steps from AD_UN_INIT to AD_REQUEST_INITIATED in RequestInterstitial, then to LOADED or
    /// FAILED in the load handlers, and to AD_CLOSED when the ad is dismissed.
    /// </summary>
    InterstitialAdStatus adMobInterstitialStatus = InterstitialAdStatus.AD_UN_INIT;
    private bool startAdShown;
    bool isAdShowing = false;
    private bool arrowShot = false;
    private bool arrowPrepared = false;
    /// <summary>
    /// True from Start until PlayStart, startGame or stopAnimation resumes play; while true, Update
    /// ignores shooting input and GameOVer skips the results screen.
    /// </summary>
    private bool pauseGame;
    private bool instructionisYes;
    private bool adIsEnable;

    public GameStates gameState;

    public Canvas menuCanvas, instructionsCanvas, ResumeCanvas
    ,
        gameCanvas, gameOverCanvas, firstinstructionsCanvas, GameEndCanvas;

    public Text FisritinstructionText;
    public GameObject FisritinstructionImage;
    public Sprite greenbirdSprite, blueBirdprite;

    public Text arrowText, scoreText, endscoreText, endHighscoreText, timeText, actualHighscoreText, newHighscoreText, newHighText;

    public Image eaggleAttck;
    public GameObject puasebutton;
    public int score = 0;
    private Vector3 topLeftPosition;
    private bool isAdClose = false;
    private bool hasFocus;
    private Vector3 guiScale;
    private float scale;
    /// <summary>
    /// Set while the more-apps screen is up and cleared by closeShowMoreApp; while set,
    /// GotoMenuCnavas and PlayStart do nothing.
    /// </summary>
    private bool showMoreApps;

    bool eagleIsLive;

    private static Heyzap.HeyzapAds.NetworkCallbackListener ev;

    public void resetString()
    {
        stringPullout = stringRestPosition;
    }

    /// <summary>
    /// Restores three arrows, the 60 shown on the timer and a zero score. A new arrow is made only
    /// when no object named "arrow" exists, so calling this while an arrow sits on the bow does not
    /// add a second one.
    /// </summary>
    void resetGame()
    {
        arrows = 3;
        timeText.text = "60";
        score = 0;

        if (GameObject.Find("arrow") == null)
        {
            createArrow(true);
        }
    }

    private void Awake()
    {
    }



    /// <summary>
    /// Every focus change asks for an interstitial, which does nothing while one is pending or
    /// loaded.
    /// </summary>
    private void OnApplicationFocus(bool focusStatus)
    {

        RequestInterstitial();
        hasFocus = focusStatus;
        if (hasFocus)
        {
            if (isAdClose)
            {
                isAdClose = false;
            }
            else if (isAdShowing)
            {
                print("pause");
            }
            else
            {
                print("pause");
            }
        }
        else
        {
            // stopAnimation toggles pause, so it is called only when the game is running; losing
            // focus pauses, and regaining focus leaves the game paused until the player resumes
            // from the Resume canvas.
            if (!pauseGame)
            {
                stopAnimation();
            }

        }


    }

    /// <summary>
    /// Requests a fresh AdMob interstitial. The early return stops the repeated calls from
    /// PlayStart, startGame and focus changes from throwing away an ad that is still loading or
    /// already loaded.
    /// </summary>
    private void RequestInterstitial()
    {
        string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

        if (adMobInterstitialStatus == InterstitialAdStatus.AD_REQUEST_LOADED ||
                adMobInterstitialStatus == InterstitialAdStatus.AD_REQUEST_INITIATED)
        {
            return;
        }
        // Destroying the old ad before replacing it releases it together with its three handlers.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);
        // Called when an ad request has successfully loaded.
        this.interstitial.OnAdLoaded += HandleOnAdLoaded;
        // Called when an ad request failed to load.
        this.interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        // Called when the ad is closed.
        this.interstitial.OnAdClosed += HandleOnAdClosed;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);
        adMobInterstitialStatus = InterstitialAdStatus.AD_REQUEST_INITIATED;
    }

    /// <summary>
    /// Marking the ad as loaded makes later RequestInterstitial calls return early until the ad is
    /// closed.
    /// </summary>
    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        adMobInterstitialStatus = InterstitialAdStatus.AD_REQUEST_LOADED;
        print("OnAdLoaded event received.");
    }
    /// <summary>
    /// Requests the next ad as soon as one closes, so ShowAd at the next game over can find one
    /// loaded.
    /// </summary>
    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        adMobInterstitialStatus = InterstitialAdStatus.AD_CLOSED;
        print("OnAdLoaded event received.");
        RequestInterstitial();
    }

    /// <summary>
    /// AD_REQUEST_FAILED is not one of the blocking states, so the next RequestInterstitial call
    /// retries.
    /// </summary>
    public void HandleOnAdFailedToLoad(object sender, EventArgs args)
    {
        adMobInterstitialStatus = InterstitialAdStatus.AD_REQUEST_FAILED;
        print("OnAdLoaded event received.");

    }

    void OnApplicationPause(bool pauseStatus)
    {

    }

    void OnEnable()
    {
        SetupDelegates();

    }


    void OnDisable()
    {
    }




    void SetupDelegates()
    {

    }

    /// <summary>
    /// Setup order matters: the canvases and pauseGame must be set before the first Update, and
    /// topLeftPosition must be worked out before createArrow, which moves the bow to its x.
    /// </summary>
    void Start()
    {
        startGhost = false;
        // A device model containing "iPad" picks the alternate sky background; every other device
        // gets the default sky.
        if (SystemInfo.deviceModel.Contains("iPad"))
        {
            print("ipad22");

            skyipadbackround.SetActive(true);
            skbackroundy.SetActive(false);

        }
        else
        {
            print("iphone");
            skyipadbackround.SetActive(false);
            skbackroundy.SetActive(true);
        }
        // The network callback listener has an empty body and is registered before the Heyzap SDK
        // starts.
        Heyzap.HeyzapAds.NetworkCallbackListener callback = new Heyzap.HeyzapAds.NetworkCallbackListener((network, callbackName) =>
        {

        });
        Heyzap.HeyzapAds.SetNetworkCallbackListener(callback);
        Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);



        // At launch only the menu canvas is visible.
        menuCanvas.enabled = true;
        instructionsCanvas.enabled = false;
        ResumeCanvas.enabled = false;
        gameCanvas.enabled = false;
        eaggleAttck.enabled = false;
        gameOverCanvas.enabled = false;
        firstinstructionsCanvas.enabled = false;

        // initScore keeps any stored high score, while initScoreup100 always sets the per-round
        // hundreds counter back to 0.
        initScore();
        initScoreup100();
        pauseGame = true;
        // For an orthographic camera the half-height is orthographicSize and the half-width is
        // aspect times that; with size 5 and aspect 16/9 the top-left corner is (-8.89, 5) plus
        // the camera position, then moved inward by half this sprite's size.
        float vertExtent = Camera.main.orthographicSize;
        float horzExtent = Camera.main.aspect * vertExtent;
        Bounds bounds = GetComponent<SpriteRenderer>().bounds;

        // Calculate the screen's upper left for the dot collider's position
        topLeftPosition = new Vector3(-horzExtent, vertExtent, 0) + Camera.main.transform.position;
        // Add dot size
        topLeftPosition += new Vector3(bounds.size.x / 2, -bounds.size.y / 2, 0);
        // Set the collider's position
        Vector3 myPosition = transform.position;
        // Starts the bow 2 units left of that corner; createArrow later moves it onto
        // topLeftPosition.x.
        myPosition.x = topLeftPosition.x - 2;
        transform.position = myPosition;
        // Add a component of line style
        bowStringLinerenderer = bowString.AddComponent<LineRenderer>();
        // Three vertices in local space, so the string moves and rotates with the bow object.
        bowStringLinerenderer.SetVertexCount(3);
        bowStringLinerenderer.SetWidth(.05f, .05f);
        // This 3 dots need to be local
        bowStringLinerenderer.useWorldSpace = false;
        bowStringLinerenderer.material = Resources.Load("Materials/bowStringMaterial") as Material;
        // Set the various points where it is
        // Set in the array
        bowStringPosition = new List<Vector3>();
        bowStringPosition.Add(new Vector3(-.22f, -.17f, 0));
        bowStringPosition.Add(new Vector3(0, 0, 0));
        bowStringPosition.Add(new Vector3(0, 0, 0));
        // Render Line
        bowStringLinerenderer.SetPosition(0, bowStringPosition[0]);
        bowStringLinerenderer.SetPosition(0, bowStringPosition[0]);
        bowStringLinerenderer.SetPosition(0, bowStringPosition[0]);
        arrowStartX = 0.3f;
        stringPullout = stringRestPosition;
        // Puts an arrow on the bow before the first round, since shootArrow needs one to exist.
        createArrow(true);

        // Heyzap reports interstitial changes as state strings, and each branch below compares
        // adState with one of them.
        Heyzap.HZInterstitialAd.AdDisplayListener listener = delegate (string adState, string adTag)
        {
            if (adState.Equals("show"))
            {
                // While a Heyzap interstitial is on screen, isAdShowing blocks the menu, play,
                // instruction and resume actions.
                isAdShowing = true;

            }

            if (adState.Equals("hide"))
            {
                // Interstitial hid.
                isAdShowing = false;

                // After an interstitial hides, the state is set to menu.
                gameState = GameStates.menu;
                if (gameState != GameStates.over && gameState != GameStates.menu)
                {
                    stopAnimation();
                }

            }


            if (adState.Equals("click"))
            {
                // Interstitial clicked.
            }

            if (adState.Equals("failed"))
            {
                isAdShowing = false;
                // Interstitial failed to load.
            }
            if (adState.Equals("available"))
            {
                // New interstitial available.
            }

            if (adState.Equals("fetch_failed"))
            {
                isAdShowing = false;
                // Interstitial failed to fetch.
            }

            if (adState.Equals("audio_starting"))
            {
                // Video ad display is beginning and your application should mute any background audio.
            }

            if (adState.Equals("audio_finished"))
            {
                // The user has finished viewing the ad. Your application can resume any background audio.
            }
        };
        Heyzap.HZInterstitialAd.SetDisplayListener(listener);
        // After one second, afterDelayShowAd shows a cross-promotion ad only if the game is still
        // paused, which means no round has started yet.
        Invoke("afterDelayShowAd", 1.0f);

    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == string.Empty)
        {
        }
    }

    private void startGhostAppear()
    {
        startGhost = true;
    }

    void Update()
    {

        if (startGhost)
        {
            // targetTime counts down from 4 s. Each target changes only on frames whose value
            // lands inside one of the windows below. The one at 2 s is one frame's step wide, so
            // one frame each cycle lands in it at any frame rate.
            targetTime -= Time.deltaTime;
            if (targetTime > 2.0f - Time.deltaTime && targetTime <= 2.0f)
            {
                target2.GetComponent<targetMovement>().Appearence(false, target2);
                Vector3 target2Position = target2.transform.position;
                target2Position.x = Random.Range(-7.35f, -0.8f);
                target2Position.y = Random.Range(-1f, 3.8f);
                target2.transform.position = target2Position;

            }
            // target2 is told to appear on each frame while targetTime is between 3.1 and 2.9,
            // about 12 calls at 60 fps, and is hidden and moved at the 2-second mark; its x range
            // from -7.35 to -0.8 keeps it on the left side.
            if (targetTime >= 2.9f && targetTime <= 3.1f)
            {
                target2.GetComponent<targetMovement>().Appearence(true, target2);
            }
            // target1 appears in the last 0.2 s of the cycle; on the frame targetTime drops to 0
            // or below, it is hidden, moved somewhere with x between 0.72 and 3.47, and the
            // countdown restarts at 4.
            if (targetTime >= 0.0f && targetTime <= 0.2f)
            {
                target1.GetComponent<targetMovement>().Appearence(true, target1);
            }
            if (targetTime <= 0.0f)
            {
                target1.GetComponent<targetMovement>().Appearence(false, target1);
                Vector3 target1Position = target1.transform.position;
                target1Position.x = Random.Range(0.72f, 3.47f);
                target1Position.y = Random.Range(-1f, 3.8f);
                target1.transform.position = target1Position;
                targetTime = 4.0f;
            }
        }

        if (targetBed.CompareTag("bedTargetTag") && !PlayerPrefs.HasKey("BedBirds"))
        {
            // topLeftPosition.x is negative on screen, so -topLeftPosition.x is the right
            // edge less half the sprite width (camera at x = 0). The intro runs when the bed bird
            // first moves into view from the right. initBedBirds then writes "BedBirds", so it
            // shows once per install.
            if (targetBed.transform.position.x < -topLeftPosition.x && !pauseGame)
            {
                initBedBirds();

                ShowFirstInstruction();

                // Shows the green bird picture with its warning and stops the Timer; the overlay
                // goes away when stopAnimation resumes, because that clears
                // firstinstructionsCanvas.
                FisritinstructionImage.GetComponent<Image>().sprite = greenbirdSprite;
                FisritinstructionText.text = "Hitting an angle will gameover.";
                firstinstructionsCanvas.enabled = true;
                gameObject.GetComponent<Timer>().stopTimer(true);
            }
        }

        if (!pauseGame)
        {



            switch (gameState)
            {
                case GameStates.menu:

                    break;

                case GameStates.game:

                    showArrows();
                    showScore();
                    timeText.text = gameObject.GetComponent<Timer>().time.ToString();
                    if (Input.GetKeyDown(KeyCode.Escape))
                    {
                        Application.Quit();
                    }

                    if (Input.GetKeyDown(KeyCode.Escape))
                    {
                        Application.Quit();
                    }
                    // Aiming runs on every frame the button is held until the arrow is shot, and
                    // each call turns the bow toward the pointer.
                    if (Input.GetMouseButton(0) && !arrowShot)
                    {
                        if (!stringPullSoundPlayed)
                        {
                            GetComponent<AudioSource>().PlayOneShot(stringPull);
                            stringPullSoundPlayed = true;
                        }
                        prepareArrow();
                    }
                    // A release fires only when prepareArrow has marked the arrow as prepared;
                    // shootArrow clears that flag, so later releases do nothing until createArrow
                    // supplies a new arrow.
                    if (Input.GetMouseButtonUp(0) && arrowPrepared)
                    {
                        if (!stringReleaseSoundPlayed)
                        {
                            GetComponent<AudioSource>().PlayOneShot(stringRelease);
                            stringReleaseSoundPlayed = true;
                        }
                        if (!arrowSwooshSoundPlayed)
                        {
                            GetComponent<AudioSource>().PlayOneShot(arrowSwoosh);
                            arrowSwooshSoundPlayed = true;
                        }
                        shootArrow();
                    }

                    break;

                case GameStates.instructions:

                    break;
                case GameStates.over:

                    break;
                case GameStates.hiscore:

                    break;
            }
        }
    }
    /// <summary>
    /// Creates the stored high score as 0 only when it is missing, so an existing best survives
    /// each launch.
    /// </summary>
    public void initScore()
    {
        if (!PlayerPrefs.HasKey("Score"))
        {
            PlayerPrefs.SetInt("Score", 0);
        }
    }

    /// <summary>
    /// Sets the count of hundreds already reached in this round back to 0; setPoints compares
    /// against it.
    /// </summary>
    public void initScoreup100()
    {
        PlayerPrefs.SetInt("Scoreup100", 0);
    }

    public void initBedBirds()
    {
        if (!PlayerPrefs.HasKey("BedBirds"))
        {
            PlayerPrefs.SetInt("BedBirds", 0);
        }

    }

    public void showScore()
    {
        scoreText.text = score.ToString();

    }

    /// <summary>
    /// Each star shows enabled or disabled according to the count; for 0 or any other value the
    /// images are left unchanged.
    /// </summary>
    public void showArrows()
    {
        if (arrows == 3)
        {
            star1.GetComponent<Image>().sprite = enableArrow;
            star2.GetComponent<Image>().sprite = enableArrow;
            star3.GetComponent<Image>().sprite = enableArrow;
        }
        else if (arrows == 2)
        {
            star1.GetComponent<Image>().sprite = enableArrow;
            star2.GetComponent<Image>().sprite = enableArrow;
            star3.GetComponent<Image>().sprite = disableAroow;
        }
        else if (arrows == 1)
        {
            star1.GetComponent<Image>().sprite = enableArrow;
            star2.GetComponent<Image>().sprite = disableAroow;
            star3.GetComponent<Image>().sprite = disableAroow;
        }

    }

    /// <summary>
    /// Drops the target 2 units. A target without the eagle tag also gets the death animation
    /// placed at the given position, and its targetMovement is marked dead.
    /// </summary>
    public void deadTargetObject(GameObject targetObject, Vector3 position)
    {
        if (targetObject.CompareTag("eagleTagetTag"))
        {

            Vector3 targetPosition = targetObject.transform.position;
            targetPosition.y -= 2;
            targetObject.transform.position = targetPosition;

        }
        else

        {
            Vector3 targetPosition = targetObject.transform.position;
            targetPosition.y -= 2;
            targetObject.transform.position = targetPosition;
            deadanimation.transform.position = position;
            deadanimation.SetActive(true);
            targetObject.GetComponent<targetMovement>().TargetIsDead(true, targetObject);
        }

    }

    /// <summary>
    /// Hides the death animation, clears the dead mark and respawns the target by identity: target1
    /// on the right, target2 on the left, and the bed-tagged bird at x = 20, off-screen right. Any
    /// other object keeps the defaults and goes to (0, 0).
    /// </summary>
    public void HitTargetObject(GameObject targetObject)
    {
        deadanimation.SetActive(false);
        float respawnX = 0.0f;
        float respawnY = 0.0f;

        targetObject.GetComponent<targetMovement>().TargetIsDead(false, targetObject);

        if (targetObject == target1)
        {
            respawnX = Random.Range(0.72f, 3.47f);
            respawnY = Random.Range(-1f, 3.57f);
        }

        if (targetObject == target2)
        {
            respawnX = Random.Range(-7.35f, -0.8f);
            respawnY = Random.Range(-1f, 3.7f);
        }

        if (targetObject.CompareTag("bedTargetTag"))
        {
            respawnX = 20;
            // Random.Range gets its arguments as (4.5, 0), so the y value falls between 0 and 4.5.
            respawnY = Random.Range(4.5f, 0f);
        }

        Vector3 position = targetObject.transform.position;
        position.x = respawnX;
        position.y = respawnY;
        targetObject.transform.position = position;

    }
    /// <summary>
    /// Replaces the arrow on the bow: it destroys the old one, re-centers the camera, clears the
    /// sound flags, puts the bow on the left-edge x and builds a new arrow ready to be drawn.
    /// </summary>
    public void createArrow(bool hitTarget)
    {
        if (GameObject.Find("arrow") != null)
        {
            Destroy(arrow);
        }

        Camera.main.GetComponent<camMovement>().resetCamera();

        stringPullSoundPlayed = false;
        stringReleaseSoundPlayed = false;
        arrowSwooshSoundPlayed = false;

        if (hitTarget)
        {

        }
        Vector3 position = transform.position;
        position.x = topLeftPosition.x;
        transform.position = position;
        arrow = Instantiate(arrowPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        // The name "arrow" is what resetGame and GameOVer look up with GameObject.Find.
        arrow.name = "arrow";
        arrow.transform.localScale = new Vector3(1.2f, 1.5f, 1.0f);
        arrow.transform.localPosition = transform.position + new Vector3(.5f, .5f, .5f);
        arrow.transform.localRotation = transform.localRotation;
        // The bow becomes the parent before the final localPosition is set, so (0, 0.5, 2.3) is
        // measured from the bow and overwrites the earlier world-based placement.
        arrow.transform.parent = transform;
        arrow.transform.localPosition = new Vector3(0, 0.5f, 2.3f);
        print("this1.transform" + transform);
        // Gives the arrow's RotateArrow component a reference to the bow.
        arrow.GetComponent<RotateArrow>().setBow(gameObject);
        arrowShot = false;
        arrowPrepared = false;
        print("arrowlocalposition" + arrow.transform.localPosition);
        print("arrowlocalrotation" + arrow.transform.localRotation);
        print("arrowrotation" + arrow.transform.rotation);
        print("arrowposition" + arrow.transform.position);
        print("bowposition" + position);
        print("this.transform" + transform);
        print("bowrotation" + transform.rotation);
    }


    /// <summary>
    /// A Rigidbody is added only when the arrow has none, so each arrow is launched at most once
    /// even if this is called again.
    /// </summary>
    public void shootArrow()
    {
        if (arrow.GetComponent<Rigidbody>() == null)
        {
            arrowShot = true;
            arrow.AddComponent<Rigidbody>();
            Vector3 localPosition = arrow.transform.localPosition;
            localPosition.z = 0;
            arrow.transform.localPosition = localPosition;
            // Reparenting to gameManager means the flying arrow no longer follows the bow's
            // rotation.
            arrow.transform.parent = gameManager.transform;
            length = 0.08f;

            print("x" + transform.rotation.eulerAngles.x + "y" + transform.rotation.eulerAngles.y + "z" + transform.rotation.eulerAngles.z);
            // The force points along the bow's local +x axis at 28 units per second, and
            // VelocityChange ignores mass; with the bow at 30° the arrow starts at about (24.2,
            // 14, 0).
            arrow.GetComponent<Rigidbody>().AddForce(Quaternion.Euler(transform.rotation.eulerAngles) * new Vector3(350f * length, 0, 0), ForceMode.VelocityChange);
        }

        arrowPrepared = false;
        stringPullout = stringRestPosition;
        Camera.main.GetComponent<camMovement>().resetCamera();
        // The camera is reset first, then told to follow the arrow that was just launched.
        Camera.main.GetComponent<camMovement>().setArrow(arrow);
    }

    /// <summary>
    /// Casts a ray from the camera through the pointer; only a hit within 100 units changes the
    /// aim.
    /// </summary>
    public void prepareArrow()
    {
        this.mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);



        if (Physics.Raycast(this.mouseRay, out this.rayHit, 200f) && !this.arrowShot)
        {
        }
        if (Physics.Raycast(this.mouseRay, out this.rayHit, 50f) && !this.arrowShot)
        {
        }
        if (Physics.Raycast(this.mouseRay, out this.rayHit, 400f) && !this.arrowShot)
        {
        }
        if (Physics.Raycast(this.mouseRay, out this.rayHit, 500f) && !this.arrowShot)
        {
        }

        if (Physics.Raycast(this.mouseRay, out this.rayHit, 100f) && !this.arrowShot)
        {
            this.posX = rayHit.point.x;
            this.posY = rayHit.point.y;
            // dir points from the pointer's hit to the bow, so dragging down and left behind a
            // left-side bow gives an angle between 0 and 95. For a bow at (-7, -1) and a hit at
            // (-9, -3), dir is (2, 2), the angle is 45° and length is 2.83 / 5 ≈ 0.57.
            Vector2 dir = new Vector2(transform.position.x - this.posX, transform.position.y - this.posY);
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            if (angle < 95 && angle > 0)
            {
                transform.eulerAngles = new Vector3(0, 0, angle);
                length = dir.magnitude / 5;
                length = Mathf.Clamp(length, 0f, 1f);
            }
            else
            {
                // An angle outside that range returns before arrowPrepared is set, so releasing
                // there fires nothing; a ray that misses leaves the last aim in place and still
                // marks the arrow as prepared.
                return;
            }



        }
        arrowPrepared = true;
    }


    /// <summary>
    /// Turns an outcome code into score and arrow changes: 10 to 99 add score, 100 adds score and
    /// one hundred, -1 ends the round, 1 gives back an arrow up to 3, and 0 uses up an arrow.
    /// Values such as -2 or 5 change nothing.
    /// </summary>
    public void setPoints(int points)
    {
        if (points >= 10 && points < 100)
        {


            score += points;


            // Records a new hundred only when the score passes it. For example, 95 + 10 = 105
            // gives hundreds = 1, which beats a stored 0, so 1 is stored. A score of exactly 100
            // does not pass this test.
            if (score > 100)
            {
                int hundreds = score / 100;
                print("score==" + score);
                print("palye==" + PlayerPrefs.GetInt("Scoreup100"));
                if (hundreds > PlayerPrefs.GetInt("Scoreup100"))
                {
                    PlayerPrefs.SetInt("Scoreup100", hundreds);

                    if (!pauseGame)
                    {
                    }

                }
            }

        }

        if (points == 100)
        {
            score += points;
            int hundreds = PlayerPrefs.GetInt("Scoreup100");
            hundreds++;
            PlayerPrefs.SetInt("Scoreup100", hundreds);
        }
        if (points == -1)
        {

            GameOVer();
        }

        if (points == 1)
        {
            if (arrows != 3)
            {
                arrows = arrows + 1;
            }
        }
        else
        {

        }

        if (points == 0)
        {

            // The round ends when the miss uses up the last arrow.
            arrows = arrows - 1;
            if (arrows == 0)
            {
                GameOVer();
            }
        }


        if (points == -2)
        {
        }
   


        if (arrows == 3)
        {
        }

        if (arrows != 3 && !pauseGame)
        {
        }
    }

    /// <summary>
    /// While an ad is on screen the instructions stay closed.
    /// </summary>
    public void showInstructions()
    {
        if (isAdShowing)
        { return; }
        menuCanvas.enabled = false;
        instructionsCanvas.enabled = true;

    }
    public void hideInstructions()
    {
        menuCanvas.enabled = true;
        instructionsCanvas.enabled = false;
    }

    private void ShowResumeCanvas()
    {
        ResumeCanvas.enabled = true;
    }

    /// <summary>
    /// Does nothing while an ad or the more-apps screen is up. Otherwise it shows a cross-promotion
    /// ad, hides the play canvases, puts the birds back at their start and resets the round.
    /// gameState and pauseGame stay as they were.
    /// </summary>
    public void GotoMenuCnavas()
    {
        if (isAdShowing)
        {
            print("gotomenu");
            return;
        }
        if (showMoreApps)
        {
            return;
        }

        ShowCrossPromosion();
        eaggleAttck.enabled = false;
        gameOverCanvas.enabled = false;
        ResumeCanvas.enabled = false;
        gameCanvas.enabled = false;
        menuCanvas.enabled = true;
        SetbirdPosition();
        resetGame();
    }

    /// <summary>
    /// Starts a fresh round: it resets score, arrows and bird positions, restarts the Timer through
    /// retrystart, shows the targets and unpauses. It does not turn on the startGhost cycle.
    /// </summary>
    public void PlayStart()
    {
        if (isAdShowing)
        {
            return;
        }

        if (showMoreApps)
        {
            return;
        }

        RequestInterstitial();
        eaggleAttck.enabled = false;
        gameOverCanvas.enabled = false;
        ResumeCanvas.enabled = false;
       puasebutton.GetComponent<Image>().sprite = pauseBtnSprite;

        resetGame();
        SetbirdPosition();
        gameObject.GetComponent<Timer>().retrystart();
        initScoreup100();
        target1.SetActive(true);
        target2.SetActive(true);
        targetBed.SetActive(true);
        menuCanvas.enabled = false;
        ResumeCanvas.enabled = false;
        instructionsCanvas.enabled = false;

        gameCanvas.enabled = true;

        gameState = GameStates.game;
        pauseGame = false;
        target1.GetComponent<targetMovement>().stopTargetAnimation(false, target1);
        target2.GetComponent<targetMovement>().stopTargetAnimation(false, target2);
        targetBed.GetComponent<targetMovement>().stopTargetAnimation(false, targetBed);

    }

    /// <summary>
    /// Starts play without resetting score, arrows or positions, and is the only place that starts
    /// the Timer with StartTimer and turns on the target1/target2 cycle.
    /// </summary>
    public void startGame()
    {
        if (isAdShowing)
        {
            return;
        }

        RequestInterstitial();
        puasebutton.GetComponent<Image>().sprite = pauseBtnSprite;
        initScoreup100();
        target1.SetActive(true);
        target2.SetActive(true);
        targetBed.SetActive(true);
        menuCanvas.enabled = false;
        ResumeCanvas.enabled = false;
        instructionsCanvas.enabled = false;

        gameCanvas.enabled = true;

        gameState = GameStates.game;
        pauseGame = false;
        target1.GetComponent<targetMovement>().stopTargetAnimation(false, target1);
        target2.GetComponent<targetMovement>().stopTargetAnimation(false, target2);
        targetBed.GetComponent<targetMovement>().stopTargetAnimation(false, targetBed);
        gameObject.GetComponent<Timer>().StartTimer();
        startGhostAppear();
    }

    /// <summary>
    /// The bed bird starts at x = 19.05, off-screen right, so the one-time intro in Update fires
    /// when it moves into view.
    /// </summary>
    void SetbirdPosition()
    {
        Vector3 position = target1.transform.position;
        position.x = 7.67f;
        position.y = -0.26f;
        target1.transform.position = position;

        position = target2.transform.position;
        position.x = -7.64f;
        position.y = 3.75f;
        target2.transform.position = position;

        position = targetBed.transform.position;
        position.x = 19.05f;
        position.y = -1.76f;
        targetBed.transform.position = position;
    }
    public void showMenu()
    {
        menuCanvas.enabled = true;
        gameState = GameStates.menu;
        resetGame();

    }

    /// <summary>
    /// Pauses and hides the targets like the pause branch of stopAnimation, but without the Resume
    /// canvas, because the intro overlay takes its place.
    /// </summary>
    public void ShowFirstInstruction()
    {
        pauseGame = true;
        puasebutton.GetComponent<Image>().sprite = playBtnSprite;
        target1.GetComponent<targetMovement>().stopTargetAnimation(true, target1);
        target2.GetComponent<targetMovement>().stopTargetAnimation(true, target2);
        targetBed.GetComponent<targetMovement>().stopTargetAnimation(true, targetBed);
        target1.SetActive(false);
        target2.SetActive(false);
        targetBed.SetActive(false);



    }

    /// <summary>
    /// Clears arrows and the arrow on the bow every time, but shows results only while the game is
    /// running. Because of this, a second call in the same round, such as -1 after the last miss,
    /// does not repeat the ad or the high-score update.
    /// </summary>
    public void GameOVer()
    {
        arrows = 0;
        if (GameObject.Find("arrow") != null)
        {
            Destroy(arrow);
        }

        Camera.main.GetComponent<camMovement>().resetCamera();

        stringPullSoundPlayed = false;
        stringReleaseSoundPlayed = false;
        arrowSwooshSoundPlayed = false;

        if (!pauseGame)
        {
            ShowAd();
            gameState = GameStates.over;
            gameOverCanvas.enabled = true;
            if (arrowPrepared == true)
            {
                arrowShot = false;
                arrowPrepared = false;
                Destroy(arrow);
                stringPullout = stringRestPosition;
            }

            // The stored best is replaced only by a strictly higher score.
            if (score > PlayerPrefs.GetInt("Score"))
            {
                PlayerPrefs.SetInt("Score", score);


            }

            // A zero score is shown as "  00" instead of "  0".
            if (score == 0)
            {
                endscoreText.text = "  00";
            }
            else
            {
                endscoreText.text = "  " + score;
            }
            endHighscoreText.text = "  " + PlayerPrefs.GetInt("Score");
            pauseGame = true;
            target1.GetComponent<targetMovement>().stopTargetAnimation(true, target1);
            target2.GetComponent<targetMovement>().stopTargetAnimation(true, target2);
            targetBed.GetComponent<targetMovement>().stopTargetAnimation(true, targetBed);
            target1.SetActive(false);
            target2.SetActive(false);
            targetBed.SetActive(false);

            gameCanvas.enabled = false;
        }
    }

    /// <summary>
    /// Toggles pause. While an ad is on screen (isAdShowing), unpausing is ignored.
    /// </summary>
    public void stopAnimation()
    {
        // The resume branch is skipped while an ad is on screen, so the game stays paused
        // underneath it.
        if (pauseGame)
        {
            if (isAdShowing)
            { return; }

            ResumeCanvas.enabled = false;
            firstinstructionsCanvas.enabled = false;
            pauseGame = false;
            puasebutton.GetComponent<Image>().sprite = pauseBtnSprite;
            target1.SetActive(true);
            target2.SetActive(true);
            targetBed.SetActive(true);
            if (arrows == 3)
            {
            }

            gameObject.GetComponent<Timer>().stopTimer(false);
            target1.GetComponent<targetMovement>().stopTargetAnimation(false, target1);
            target2.GetComponent<targetMovement>().stopTargetAnimation(false, target2);
            targetBed.GetComponent<targetMovement>().stopTargetAnimation(false, targetBed);
        }
        else
        {
            // Pause branch: an arrow that was being drawn is replaced with a fresh one, so a
            // resume never fires a half-drawn shot.
            pauseGame = true;
            deadanimation.SetActive(false);
            puasebutton.GetComponent<Image>().sprite = playBtnSprite;
            if (arrowPrepared == true)
            {
                arrowShot = false;
                arrowPrepared = false;
                Destroy(arrow);
                createArrow(true);
                stringPullout = stringRestPosition;
            }

            gameObject.GetComponent<Timer>().stopTimer(true);
            target1.GetComponent<targetMovement>().stopTargetAnimation(true, target1);
            target2.GetComponent<targetMovement>().stopTargetAnimation(true, target2);
            targetBed.GetComponent<targetMovement>().stopTargetAnimation(true, targetBed);
            target1.SetActive(false);
            target2.SetActive(false);
            targetBed.SetActive(false);
            ShowResumeCanvas();
        }

    }

    /// <summary>
    /// Works only while paused. It checks the connection again before opening the more-apps screen
    /// and sets showMoreApps so that menu and play wait until closeShowMoreApp. Without a
    /// connection, an alert is shown.
    /// </summary>
    public void ShowMoreApp()
    {
        if (pauseGame)
        {
            InternetChecker internetChecker = gameObject.GetComponent<InternetChecker>();
            internetChecker.CheckInternet();
            if (internetChecker.IntenetAvalable)
            {
                showMoreApps = true;
                ChartboostIntegration chartboost = gameObject.GetComponent<ChartboostIntegration>();
                chartboost.ShowChartboostMoreApps();
            }
            else
            {
                NativeAlert.AndroidNativeAlert.ShowAlert("Message", "please check your internet connection and try again", "Ok");
            }

        }
    }

    public void closeShowMoreApp()
    {
        showMoreApps = false;
    }

    void afterDelayShowAd()
    {
        if (pauseGame)
        {
            ShowCrossPromosion();
        }
    }

    /// <summary>
    /// Uses the last connection result without calling CheckInternet again.
    /// </summary>
    public void ShowCrossPromosion()
    {
        InternetChecker internetChecker = gameObject.GetComponent<InternetChecker>();

        if (internetChecker.IntenetAvalable)
        {
            Heyzap.HZInterstitialAd.Show();
        }
    }


    /// <summary>
    /// Shows the AdMob interstitial only when there is a connection and an ad has finished loading;
    /// the requests that load it come from RequestInterstitial.
    /// </summary>
    public void ShowAd()
    {
        InternetChecker internetChecker = gameObject.GetComponent<InternetChecker>();
        internetChecker.CheckInternet();
        if (internetChecker.IntenetAvalable)
        {

            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }
        }
    }
}
