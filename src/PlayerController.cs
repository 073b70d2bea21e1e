/*
 * Runs the spinning top game. A tap turns on gravity, and each frame Move spins the top, tilts the
 * ground from the accelerometer and adds a point. Every 1000 points a skin is unlocked and saved
 * through Save. Falling below y -4 either offers one rewarded-video continue with a 3-second
 * countdown or ends the run. A tap after death reports the score, resets the top and the ground to
 * their start poses, and reloads the ads. Update also retries the Play Games sign-in every 3
 * seconds.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GoogleMobileAds.Api;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerController : MonoBehaviour {


    private bool starter;
    [SerializeField]
    private GameObject _sGround;
    [SerializeField]
    private Text _sTxtStarting;
    private float speed;
    private bool isDead;
    [SerializeField]
    private Text txtSpeed;
    [SerializeField]
    private Text txtVelocity;
    [SerializeField]
    private Text txtScore;
    private int points;
    /// <summary>
    /// texN is the highest unlocked skin index and sets the material on each reset; textIn climbs
    /// during play and is never reset, so it carries over between runs.
    /// </summary>
    private int texN;
    private int textIn;


    private bool showAd;
    private GameObject btnAd;
    private float adTime;
    /// <summary>
    /// existingView is true once the continue has been used this game; GameOver clears it.
    /// </summary>
    private bool existingView;

    float timerGreat;
    float timerPerfect;
    float timerSkinUnlocked;

    int caseColor;

    [SerializeField]
    private GameObject trompoDefault;
    [SerializeField]
    private Material[] textures;
    [SerializeField]
    private Renderer rend;

    private GameObject ground;


    //Reward Ads
    bool rewardClosed;
    bool rewardViewed;
    bool rewardedSet;

    float loginTime;

    GameObject leaderboard;

    private BannerView bannerView;
    private RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// Start records these poses, and ContinueGame and GameOver restore them.
    /// </summary>
    Vector3 startPos, startPlatformPos;
    Quaternion startRot, startPlatformRot;

    void Awake()
    {
        // Activating the Play Games platform first routes the Social calls below through it.
        GooglePlayGames.PlayGamesPlatform.Activate();
        // authenticate user:
        Social.localUser.Authenticate((bool success) => {
            // handle success or failure
            if (success)
            {
                Debug.Log("Logged");
            }
        });
    }

    void Start () {
        //Load Last Skin Unlocked
        texN = Save.loadSkins();
        // Saving the loaded value straight back creates skin.gd holding 0 on a first run.
        textIn = Save.loadSkins();
        Save.saveSkins(textIn);

        rend = trompoDefault.GetComponent<Renderer>();
        // loadSkins gives 0 when there is no usable file, so a fresh install gets the first
        // material.
        rend.material = textures[texN];

        starter = false;
        points = 0;
        speed = 1f;

        timerGreat = 4f;
        timerPerfect = 4f;
        timerSkinUnlocked = 1f;

        GetComponent<Rigidbody>().useGravity = false;
        _sTxtStarting.text = "TAP  TO  SPIN";
        isDead = false;
        txtScore.text = points.ToString();

        showAd = false;
        btnAd = GameObject.Find("btn_ads");
        // GameObject.Find only finds active objects, so btn_ads must be active when Start runs; it
        // is hidden right after.
        btnAd.SetActive(false);
        adTime = 1f;
        existingView = false;

        caseColor = Save.loadSkins();
        
        loginTime = 3f;

        startPos = transform.position;
        startRot = transform.rotation;

        ground = GameObject.Find("Ground");
        leaderboard = GameObject.Find("btn_leaderboard");

        startPlatformPos = ground.transform.position;
        startPlatformRot = ground.transform.rotation;

        rewardClosed = false;
        rewardViewed = false;
        rewardedSet = false;

        MobileAds.Initialize("YOUR_ADMOB_APP_ID");
        RequestBanner();

        rewardBasedVideo = RewardBasedVideoAd.Instance;

        // This handler is removed in OnDestroy.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
             

        RequestVideo();

    }
	
	// Update is called once per frame
	void Update () {

        // showAd stops the offer being re-made on every frame while the top is still below -4.
        if (transform.position.y < -4f && !showAd) {
            askForAd();
        }

        // Needing no selected UI object keeps button taps from starting a run.
        if (Input.GetMouseButtonDown(0) && EventSystem.current.currentSelectedGameObject == null && !isDead && !starter) { 
            Active();
        }
        
        if (starter) {
            Move();
        }
        
        // This comes after the start check, so a tap after death only resets, because isDead was
        // still true when that check ran. The next tap starts the run.
        if (Input.GetMouseButtonDown(0) && isDead) {   
            GameOver();
        }

        // The reward handler only raises this flag; the continue itself happens here.
        if (rewardViewed) {
            ContinueGame();

        }

        if (rewardClosed) {
            IsDead();
        }

        loginTime -= Time.deltaTime;
        if (loginTime < 0) {

            LoginUser();
        }

        // While the offer is up, the run stays stopped and the button label counts down once a
        // second. For example it goes 3, 2, 1, 0 over about 3 seconds, then IsDead runs.
        if (showAd) {
            NoActive();
            adTime -= Time.deltaTime;
            int newValue = Int32.Parse(btnAd.transform.GetChild(0).GetComponent<Text>().text);
            if (newValue > 0 && adTime < 0)
            {
                newValue--;
                btnAd.transform.GetChild(0).GetComponent<Text>().text = newValue.ToString();
                adTime = 1f;
            } else if (newValue == 0) {
                IsDead();
            }
           
        }
          
	}

    void Active() {

        starter = true;
        GetComponent<Rigidbody>().useGravity = true;
        _sTxtStarting.text = String.Empty;
    }

    void NoActive() {

        starter = false;
        GetComponent<Rigidbody>().useGravity = false;
    }

    void Move()
    {
        if (starter) {

            GetComponent<Rigidbody>().freezeRotation = false;
            // The spin is a fixed 10 degrees per frame, and the points below are also counted per
            // frame.
            transform.Rotate(Vector3.down * 10);
            _sGround.transform.Rotate(0f, 0f, (-Input.acceleration.normalized.x * speed));
            points++;
            txtScore.text = points.ToString();

        }

        // Move runs only after points has been incremented, so the first unlock is at 1000. textIn
        // stops at the last material index. A skin is saved only when it passes the stored
        // highest.
        if (points % 1000 == 0 && textIn < (textures.Length-1)) {
            textIn++;
            if (textIn > texN) {
                texN = textIn;
                Save.saveSkins(textIn);
            }
        }
    }

    void askForAd() {
        // A continue is offered only once per game, and only above 1000 points.
        if (!getExistingView() && GetPoints() > 1000)
        {
            btnAd.SetActive(true);
            showAd = true;
        } else {
            IsDead(); 
        }
    }

    public void IsDead() {

        DeactivateAd();
        isDead = true;
        starter = false;
        rewardClosed = false;
        GetComponent<Rigidbody>().useGravity = false;

        _sTxtStarting.text = "TAP TO RESTART";
        
    }

    public void DeactivateAd() {
        btnAd.SetActive(false);
        // Resetting the label to "3" makes the next countdown start from 3.
        btnAd.transform.GetChild(0).GetComponent<Text>().text = "3";
    }

    /// <summary>
    /// Points are kept, so the score carries on after the continue, and existingView stays true.
    /// </summary>
    public void ContinueGame() {

        RequestBanner();

        transform.position = startPos;
        transform.rotation = startRot;

        ground.transform.position = startPlatformPos;
        ground.transform.rotation = startPlatformRot;

        GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
        GetComponent<Rigidbody>().freezeRotation = true;
        GetComponent<Rigidbody>().useGravity = false;

        isDead = false;
        starter = false;
        _sTxtStarting.text = "TAP TO CONTINUE";
        showAd = false;
        rewardViewed = false;

    }

    private void GameOver() {

        // The score is reported before points is zeroed below.
        Social.ReportScore(GetPoints(), GPGSIds.leaderboard_leaderboard, (bool success) => {
            // handle success or failure
            if (success)
            {
                Debug.Log("Success");
            }
        });

        rend.material = textures[texN];
        RequestBanner();
        RequestVideo();

        transform.position = startPos;
        transform.rotation = startRot;

        ground.transform.position = startPlatformPos;
        ground.transform.rotation = startPlatformRot;

        GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
        GetComponent<Rigidbody>().freezeRotation = true;
        GetComponent<Rigidbody>().useGravity = false;

        isDead = false;
        starter = false;
        points = 0;
        _sTxtStarting.text = "TAP TO SPIN";
        showAd = false;
        // Clearing this lets the next game offer a continue again.
        setExistingView(false);
    
    }

    // The ad objects outlive the scene: this player's handler and banner go with it.
    void OnDestroy() {
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        bannerView.Destroy();
    }

    void LoginUser() {
        // Tries again every 3 s while the player is not signed in.
        if (!Social.localUser.authenticated) {
            Social.localUser.Authenticate((bool success) => {
                // handle success or failure
                if (success)
                {
                    Debug.Log("Logged");
                }
            });
        }
        // The timer restarts whether or not the player is signed in.
        loginTime = 3f;
    }

    public void setExistingView(bool view)
    {
        existingView = view;
    }

    public bool getExistingView() {
        return existingView;
    }

    public int GetPoints() {
        return points;
    }

    private void RequestBanner()
    {
        // The old banner is destroyed before it is replaced.
        if (this.bannerView != null){
            this.bannerView.Destroy();
        }

        this.bannerView = new BannerView("YOUR_BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Bottom);

        AdRequest request = new AdRequest.Builder().Build();

        this.bannerView.LoadAd(request);
        
    }

    private void RequestVideo() {
        AdRequest request = new AdRequest.Builder().Build();
        
        this.rewardBasedVideo.LoadAd(request, "YOUR_REWARDED_VIDEO_AD_UNIT_ID");
     
    }

    public void HandleRewardBasedVideoRewarded(object sender, GoogleMobileAds.Api.Reward args)
    {
        rewardViewed = true;
    }

    public void showVideo() {

        // If no video has loaded, nothing is shown.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }

    public void showLeaderboard() {
        // show leaderboard UI
        PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGSIds.leaderboard_leaderboard);
    }
}
