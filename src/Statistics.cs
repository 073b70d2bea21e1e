using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class Statistics : MonoBehaviour {
    
    [SerializeField]
    private Text txtFPS;
    [SerializeField]
    private Text txtGravity;

    /// <summary>
    /// Instantaneous FPS is summed over each window and averaged every frequency seconds.
    /// </summary>
    string sFPS = string.Empty;


    public float frequency = 0.5f;
    public int nbDecimal = 1;

    float accum = 0f;
    int frames = 0;

    GUIStyle style;

	
    // Use this for initialization
	void Start () {
        txtFPS.text = string.Empty;
        StartCoroutine(FPS());
    }

    // Update is called once per frame
    void Update()
    {
        // One over the unscaled frame time gives per-frame FPS, also while paused. For example,
        // at 0.02 s per frame each frame adds 50, so the average is 50.
        accum += 1f / Time.unscaledDeltaTime;
        ++frames;
    }

    IEnumerator FPS()
    {
        for (; ; )
        {
            // Display the FPS every half second, once a frame has been counted
            float fps = accum / frames;
            txtFPS.text = frames > 0 ? "FPS rate: " + fps.ToString("F" + nbDecimal) : string.Empty;
            // 30 or more shows green, below 10 shows red, and anything in between shows yellow.
            if (fps >= 30f)
            {
                txtFPS.color = Color.green;
            }
            else if (fps < 10f)
            {
                txtFPS.color = Color.red;
            }
            else
            {
                txtFPS.color = Color.yellow;
            }
            // Clears the window so each reading covers only the last interval.
            accum = 0f;
            frames = 0;
            yield return new WaitForSeconds(frequency);
        }
    }
 

}
