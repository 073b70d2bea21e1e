/*
 * UI button handlers that act on scene objects found by name. The leaderboard and ad buttons
 * forward to the PlayerController on "trompo", and CloseLeaderboard reloads scene_game. showAds
 * hides the countdown button and marks the single continue as used before asking for the video, so
 * askForAd offers no second one this game.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonController : MonoBehaviour{

    [SerializeField]
    Sprite mute;
    [SerializeField]
    Sprite unmute;

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    //Method to close Leaderboard and return Scene_game
    public void CloseLeaderboard() {
        SceneManager.LoadScene("scene_game");
    }

    public void OpenLeaderboard() {
        GameObject.Find("trompo").GetComponent<PlayerController>().showLeaderboard();
    }

    public void showAds() {
        GameObject player = GameObject.Find("trompo");
        player.GetComponent<PlayerController>().DeactivateAd();
        player.GetComponent<PlayerController>().setExistingView(true);
        player.GetComponent<PlayerController>().showVideo();
    }

    public void muteGame() {
       Image btnMute = GameObject.Find("btn_vol").GetComponent<Image>();

       // The sprite on the button holds the sound state: unmute showing means music is on, so it
       // drops to volume 0, and anything else restores it to 0.5.
       if (btnMute.sprite == unmute) {
            GameObject.Find("Music").GetComponent<AudioSource>().volume = 0f;
            GameObject.Find("btn_vol").GetComponent<Image>().sprite = mute;
        } else  {
            GameObject.Find("Music").GetComponent<AudioSource>().volume = 0.5f;
            GameObject.Find("btn_vol").GetComponent<Image>().sprite = unmute;
        }
       
    }
}
