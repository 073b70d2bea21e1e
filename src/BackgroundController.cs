/*
 * Cycles a full-screen background through six sprites. Update counts down a 10-second timer and
 * then calls ChoiceImage, which picks a random sprite and hands it to transitionImage.
 * transitionImage alternates between two layers, this object's Image and background2, using state
 * to pick the step. One step puts the new sprite on this Image and fades it in. The other loads
 * the sprite into background2 and fades this Image out, so each change is a 10-second cross-fade.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundController : MonoBehaviour {

    [SerializeField]
    Sprite bg_1;
    [SerializeField]
    Sprite bg_2;
    [SerializeField]
    Sprite bg_3;
    [SerializeField]
    Sprite bg_4;
    [SerializeField]
    Sprite bg_5;
    [SerializeField]
    Sprite bg_6;
    [SerializeField]
    Image background2;

    float _timeChange;
    [SerializeField]
    float alphaBg;
    [SerializeField]
    float alphaBack;


    bool state;
    int lastBg;

	// Use this for initialization
	void Start () {
        state = true;
        lastBg = 0;
        _timeChange = 10f;
        ChoiceImage();

    }
	
	// Update is called once per frame
	void Update () {

        _timeChange -= Time.deltaTime;

        if(_timeChange < 0) {
            ChoiceImage();
        }
		
	}

    // ** Transition Image
    void transitionImage(Sprite bg) {

        Image Background = GetComponent<Image>();

        if (state){
            Background.sprite = bg;
            Background.CrossFadeAlpha(1f, 10f, false);
            state = false;
        } else {
            background2.sprite = bg;
            Background.CrossFadeAlpha(0f, 10f, false);
            state = true;
        }

    }

    // ** Choice an Image
    void ChoiceImage() {
        // With integer arguments Random.Range excludes the maximum, so the pick is 1 to 6, one for
        // each case below.
        int numberSprite = Random.Range(1, 7);
        // A match with the last pick gets one more roll, and that second result is kept even if it
        // matches again.
        if (numberSprite == lastBg) {
            numberSprite = Random.Range(1, 7);
        }
        lastBg = numberSprite;
        switch (numberSprite){  
            case 1:
                transitionImage(bg_1);
                break;
            case 2:
                transitionImage(bg_2);
                break;
            case 3:
                transitionImage(bg_3);
                break;
            case 4:
                transitionImage(bg_4);
                break;
            case 5:
                transitionImage(bg_5);
                break;
            case 6:
                transitionImage(bg_6);
                break;
        }
        // Restarting the timer here makes Update call ChoiceImage again after another 10 seconds.
        _timeChange = 10f;
    }

    
}
