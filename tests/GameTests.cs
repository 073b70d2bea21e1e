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

    readonly StringWriter log = new StringWriter();

    public GameTests() {
        System.Console.SetOut(log);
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
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    [Fact]
    public void Start_ShowsTheSplashFor2_4SecondsThenTheGame() {
        Play("wait 2.3");
        Assert.Equal("scene_splash", SceneManager.activeScene);
        Play("wait 0.2");
        Assert.Equal("scene_game", SceneManager.activeScene);
        Assert.Equal("TAP  TO  SPIN", Shown("txtStarting"));
    }
}
