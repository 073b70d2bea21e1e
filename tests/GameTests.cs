/*
 * Plays the game through Program.Play commands and checks what it leaves behind: texts and their
 * colours, object places and rotations, the skin file, banners and console lines. The constructor
 * routes console output into log before Launch, so every printed screen and message can be
 * searched. Each Fact starts on the splash and reaches the game scene only after about 2.4 s, so
 * most begin with wait 3; Fall and Offer are shared runs ending with or without the continue
 * offer.
 */
using System;
using System.IO;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One class: the engine stand-in is static. Each test starts the game anew, with its own data
// folder, leaderboard, banners and a phone at rest.
public class GameTests {

    /// <summary>
    /// Holds all console output: screen prints, Debug.Log lines and the leaderboard display.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public GameTests() {
        Console.SetOut(log);
        // A fresh temporary folder, so no skin.gd from another test is read; it is set before
        // Launch, so the first scene already sees it.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        PlayGamesPlatform.Instance = new PlayGamesPlatform();
        BannerView.shown.Clear();
        Input.acceleration = new Vector3();
        Program.Launch();
    }

    static void Play(params string[] commands) {
        foreach (string command in commands) {
            Program.Play(command);
        }
    }

    static string Shown(string name) {
        // Find skips inactive objects, so this throws on a hidden text.
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    static Transform Place(string name) {
        return GameObject.Find(name).transform;
    }

    // A short run that ends when the top falls off: under 1000 points, so no continue.
    static void Fall() {
        // wait 3 (180 frames) passes the splash, tap starts the spin, 1 s spins, then tilt 0.5 for
        // 4 s throws the top off.
        Play("wait 3", "tap", "wait 1", "tilt 0.5", "wait 4");
    }

    // A run over 1000 points whose fall has just brought up the continue offer.
    static void Offer() {
        // At one point per frame, as Run expects, the tap frame plus 17 s at 60 fps make 1021; the
        // tilt and 2 s end that run.
        Play("wait 3", "tap", "wait 17", "tilt 0.5", "wait 2");
    }

    [Fact]
    public void Start_ShowsTheSplashFor2_4SecondsThenTheGame() {
        // 2.3 s is 138 frames, still the splash; 12 more frames pass 2.4 s, and the load runs at
        // the end of the frame that asked for it.
        Play("wait 2.3");
        Assert.Equal("scene_splash", SceneManager.activeScene);
        Play("wait 0.2");
        Assert.Equal("scene_game", SceneManager.activeScene);
        Assert.Equal("TAP  TO  SPIN", Shown("txtStarting"));
    }

    [Fact]
    public void SignIn_SignsThePlayerInOnceAtStart() {
        Play("wait 2.5");
        Assert.True(Social.localUser.authenticated);
        Assert.Contains("Logged", log.ToString());
        Play("wait 7");
        Assert.Equal(2, log.ToString().Split("Logged").Length);
    }

    [Fact]
    public void Run_ATapSpinsAndCountsAndATiltThrowsTheTopOff() {
        Play("wait 3", "click btn_vol");
        Assert.Equal("TAP  TO  SPIN", Shown("txtStarting"));
        Play("tap", "wait 1");
        // 61 is the tap's frame plus the 60 frames of wait 1.
        Assert.Equal("61", Shown("txtScore"));
        Play("tilt 0.5", "wait 4");
        Assert.True(Place("Ground").rotation.eulerAngles.z < 0f);
        // On level ground the box's top is y 0.5 and it catches a body only above y -0.5, so y
        // under -4 means the top slid off and fell.
        Assert.True(Place("trompo").position.y < -4f);
        Assert.Equal("TAP TO RESTART", Shown("txtStarting"));
        Assert.Null(GameObject.Find("btn_ads"));
    }

    [Fact]
    public void Restart_ReportsTheScoreAndPutsTopAndGroundBack() {
        Fall();
        string score = Shown("txtScore");
        Play("tap");
        Assert.Equal("TAP TO SPIN", Shown("txtStarting"));
        Assert.Equal(1f, Place("trompo").position.y);
        Assert.Equal(0f, Place("Ground").rotation.eulerAngles.z);
        Play("click btn_leaderboard");
        Assert.Contains("Leaderboard " + GPGSIds.leaderboard_leaderboard + ": " + score, log.ToString());
    }

    [Fact]
    public void Skins_UnlockAt1000PointsAndShowInTheNextRunAndScene() {
        Offer();
        // The skin index is stored as a 4-byte int, here 1.
        Assert.Equal(BitConverter.GetBytes(1), File.ReadAllBytes(Application.persistentDataPath + "/skin.gd"));
        // wait 4 outlasts the 3 s countdown, ending the run, before the tap restarts.
        Play("wait 4", "tap");
        Assert.Equal("skin_1", GameObject.Find("trompo").GetComponent<Renderer>().material.name);
        // Close reloads the scene at the end of its frame; wait 0.1 runs six more frames so the
        // new scene's scripts have started.
        Play("click btn_close", "wait 0.1");
        Assert.Equal("skin_1", GameObject.Find("trompo").GetComponent<Renderer>().material.name);
    }

    [Fact]
    public void Skins_AFileThatIsNot4BytesReadsAsSkin0() {
        File.WriteAllBytes(Application.persistentDataPath + "/skin.gd", BitConverter.GetBytes(3L));
        Play("wait 3");
        Assert.Equal("skin_0", GameObject.Find("trompo").GetComponent<Renderer>().material.name);
    }

    [Fact]
    public void ContinueOffer_CountsDownEachSecondAndEndsTheRunAt0() {
        Offer();
        Assert.Equal("3", Shown("btn_ads_text"));
        Play("wait 1");
        Assert.Equal("2", Shown("btn_ads_text"));
        Play("wait 1");
        Assert.Equal("1", Shown("btn_ads_text"));
        Play("wait 1.5");
        Assert.Null(GameObject.Find("btn_ads"));
        Assert.Equal("TAP TO RESTART", Shown("txtStarting"));
    }

    [Fact]
    public void RewardedContinue_PutsTopAndGroundBackKeepsThePointsOnce() {
        Offer();
        int points = int.Parse(Shown("txtScore"));
        Play("click btn_ads");
        Assert.Equal("TAP TO CONTINUE", Shown("txtStarting"));
        Assert.Equal(1f, Place("trompo").position.y);
        Assert.Equal(0f, Place("Ground").rotation.eulerAngles.z);
        Play("tap");
        Assert.Equal((points + 1).ToString(), Shown("txtScore"));
        Play("wait 4");
        Assert.Equal("TAP TO RESTART", Shown("txtStarting"));
        Assert.Null(GameObject.Find("btn_ads"));
    }

    [Fact]
    public void Leaderboard_ShowsTheBoardAndCloseReloadsTheGame() {
        Play("wait 3", "click btn_leaderboard");
        Assert.Contains("Leaderboard " + GPGSIds.leaderboard_leaderboard + ": 0", log.ToString());
        Play("tap", "click btn_close", "wait 0.1");
        Assert.Equal("scene_game", SceneManager.activeScene);
        Assert.Equal("TAP  TO  SPIN", Shown("txtStarting"));
    }

    [Fact]
    public void Mute_TogglesTheMusicAndTheButtonSprite() {
        Play("wait 3", "click btn_vol");
        Assert.Equal(0f, GameObject.Find("Music").GetComponent<AudioSource>().volume);
        Assert.Equal("mute", GameObject.Find("btn_vol").GetComponent<Image>().sprite.name);
        Play("click btn_vol");
        Assert.Equal(0.5f, GameObject.Find("Music").GetComponent<AudioSource>().volume);
        Assert.Equal("unmute", GameObject.Find("btn_vol").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void Background_ChangesEvery10SecondsWithACrossFade() {
        Play("wait 3");
        Image background = GameObject.Find("Background").GetComponent<Image>();
        Image background2 = GameObject.Find("Background2").GetComponent<Image>();
        Assert.StartsWith("bg_", background.sprite.name);
        Assert.Null(background2.sprite);
        Play("wait 15");
        Assert.StartsWith("bg_", background2.sprite.name);
        // 15 s on, past the first 10 s change, Background2 has a sprite and Background is partway
        // through its fade.
        Assert.InRange(background.alpha, 0.3f, 0.6f);
    }

    [Fact]
    public void Statistics_ShowsTheFrameRateInItsColour() {
        Play("wait 3", "wait 1 60");
        Assert.Equal("FPS rate: 60.0", Shown("txtFPS"));
        Assert.Equal(Color.green, GameObject.Find("txtFPS").GetComponent<Text>().color);
        // wait 1 20 steps 20 frames of 0.05 s and wait 2 5 steps 10 frames of 0.2 s, so the
        // measured rate drops.
        Play("wait 1 20");
        Assert.Equal(Color.yellow, GameObject.Find("txtFPS").GetComponent<Text>().color);
        Play("wait 2 5");
        Assert.Equal(Color.red, GameObject.Find("txtFPS").GetComponent<Text>().color);
    }

    [Fact]
    public void Banner_OneAtTheBottomFromTheStartAndAfterARestart() {
        Play("wait 3");
        Assert.Equal(AdPosition.Bottom, Assert.Single(BannerView.shown).position);
        Fall();
        Play("tap");
        // Still one banner after the restart, not a second one beside it.
        Assert.Single(BannerView.shown);
    }
}
