// The start: the engine's part. It builds the two scenes in code, as the engine would load them,
// and plays them from typed commands, printing the screen after each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {

    /// <summary>
    /// Printed, with no frame stepped and no screen shown, for any line that fits none of the
    /// command forms, such as an unknown word, a wrong word count or an unparsable number.
    /// </summary>
    const string commands = "commands: tap, click NAME, tilt X, wait SECONDS [FPS], quit";

    // What each button's OnClick calls on the ButtonController.
    static readonly Dictionary<string, Action<ButtonController>> onClick = new Dictionary<string, Action<ButtonController>> {
        { "btn_ads", buttons => buttons.showAds() },
        { "btn_leaderboard", buttons => buttons.OpenLeaderboard() },
        { "btn_close", buttons => buttons.CloseLeaderboard() },
        { "btn_vol", buttons => buttons.muteGame() },
    };

    public static void Main() {
        // Launch runs before the loop so the splash exists before the first command; the loop ends
        // at end of input or at a line that trims to quit.
        Launch();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
            Play(line);
        }
    }

    // Starts the game on the splash.
    public static void Launch() {
        // Clearing first lets Launch run again, as each test does, without adding the scenes
        // twice; the splash must stay at index 0, which Load(0) builds at once, while its Start
        // waits for the first Step.
        SceneManager.scenes.Clear();
        SceneManager.scenes.Add(new KeyValuePair<string, Action>("scene_splash", BuildSplash));
        SceneManager.scenes.Add(new KeyValuePair<string, Action>("scene_game", BuildGame));
        SceneManager.Load(0);
        Show();
    }

    public static void Play(string line) {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float value = 0f, fps = 60f;
        bool number = words.Length > 1 && float.TryParse(words[1], out value);
        // Tap sets the touch flag and steps one 60 fps frame, in which GetMouseButtonDown(0) is
        // true; Step clears the flag at the frame's end.
        if (words.Length == 1 && words[0] == "tap") {
            Input.Tap();
            SceneManager.Step(1f / 60);
        } else if (words.Length == 2 && words[0] == "click" && onClick.ContainsKey(words[1]) && GameObject.Find(words[1]) != null) {
            Click(words[1]);
        } else if (words.Length == 2 && words[0] == "tilt" && number) {
            // Only sets the tilt; no frame runs, so its effect shows from the next tap or wait.
            Input.acceleration = new Vector3(value, 0f, 0f);
        } else if (number && words[0] == "wait" && (words.Length == 2 || words.Length == 3 && float.TryParse(words[2], out fps) && fps > 0)) {
            // The frame count is value times fps, rounded: wait 2.3 gives 138 frames of 1/60 s,
            // wait 1 20 gives 20 frames of 0.05 s, and a negative value gives none.
            for (int frame = 0; frame < Math.Round(value * fps); frame++) {
                SceneManager.Step(1f / fps);
            }
        } else {
            Console.WriteLine(commands);
            return;
        }
        Show();
    }

    // A touch on the button: it is the selected object for that frame, and its OnClick runs.
    static void Click(string name) {
        // The button is selected and the touch flag set before the handler runs, so the one frame
        // stepped after it sees both; the selection is cleared after that frame.
        EventSystem.current.currentSelectedGameObject = GameObject.Find(name);
        Input.Tap();
        // Takes the first active ButtonController, the Canvas's in the game scene; with none the
        // index throws, but every name in onClick is built only in the game scene.
        onClick[name](GameObject.FindObjectsOfType<ButtonController>()[0]);
        SceneManager.Step(1f / 60);
        EventSystem.current.currentSelectedGameObject = null;
    }

    static void Show() {
        Console.WriteLine("== " + SceneManager.activeScene);
        foreach (Text text in GameObject.FindObjectsOfType<Text>()) {
            Console.WriteLine("  " + text.name + ": \"" + text.text + "\" " + text.color);
        }
        foreach (Image image in GameObject.FindObjectsOfType<Image>()) {
            Console.WriteLine("  " + image.name + ": " + image.sprite + " alpha " + image.alpha.ToString("0.00"));
        }
        foreach (Rigidbody top in GameObject.FindObjectsOfType<Rigidbody>()) {
            Console.WriteLine("  " + top.name + ": " + top.GetComponent<Renderer>().material + " at y " + top.transform.position.y.ToString("0.00"));
        }
        foreach (AudioSource music in GameObject.FindObjectsOfType<AudioSource>()) {
            Console.WriteLine("  " + music.name + ": volume " + music.volume);
        }
        foreach (BannerView banner in BannerView.shown) {
            Console.WriteLine("  banner at the " + banner.position);
        }
    }

    static void BuildSplash() {
        new GameObject("Splash").AddComponent<InitialSplash>();
    }

    static void BuildGame() {
        GameObject ground = new GameObject("Ground");
        // The ground's box is centred at the origin, so its top is at y 0.5 and the top placed at
        // y 1 starts above it.
        ground.AddComponent<BoxCollider>().size = new Vector3(6f, 1f, 6f);

        GameObject ads = new GameObject("btn_ads");
        Text countdown = Text("btn_ads_text");
        countdown.text = "3";
        // Parenting the countdown under btn_ads hides it whenever the button is deactivated.
        countdown.transform.SetParent(ads.transform);
        new GameObject("btn_leaderboard");
        new GameObject("btn_close");
        Sprite mute = new Sprite { name = "mute" }, unmute = new Sprite { name = "unmute" };
        new GameObject("btn_vol").AddComponent<Image>().sprite = unmute;
        Set(new GameObject("Canvas").AddComponent<ButtonController>(), "mute", mute, "unmute", unmute);

        GameObject music = new GameObject("Music");
        music.AddComponent<AudioSource>().volume = 0.5f;
        music.AddComponent<MusicController>();

        GameObject background = new GameObject("Background");
        background.AddComponent<Image>();
        Image background2 = new GameObject("Background2").AddComponent<Image>();
        BackgroundController backgrounds = background.AddComponent<BackgroundController>();
        for (int i = 1; i <= 6; i++) {
            Set(backgrounds, "bg_" + i, new Sprite { name = "bg_" + i });
        }
        Set(backgrounds, "background2", background2);

        Set(new GameObject("Statistics").AddComponent<Statistics>(), "txtFPS", Text("txtFPS"));

        GameObject top = new GameObject("trompo");
        top.transform.position = new Vector3(0f, 1f, 0f);
        top.AddComponent<Rigidbody>();
        top.AddComponent<Renderer>();
        Material[] skins = Enumerable.Range(0, 6).Select(i => new Material { name = "skin_" + i }).ToArray();
        // AddComponent has already run each script's Awake, so Awake sees these fields unset;
        // Start, on the first Step, sees them filled.
        Set(top.AddComponent<PlayerController>(), "_sGround", ground, "_sTxtStarting", Text("txtStarting"),
            "txtScore", Text("txtScore"), "trompoDefault", top, "textures", skins);
    }

    static Text Text(string name) {
        return new GameObject(name).AddComponent<Text>();
    }

    // Sets [SerializeField] fields by name, as a scene file would.
    static void Set(object target, params object[] fields) {
        // Takes name and value pairs: a name GetField does not find gives null and SetValue then
        // throws, and an odd count throws on the last name.
        for (int i = 0; i < fields.Length; i += 2) {
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
        }
    }
}
