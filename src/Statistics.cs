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
        // Dividing timeScale by deltaTime gives per-frame FPS. For example, at 0.02 s per frame
        // and timeScale 1 each frame adds 50, so the average is 50.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
    }

    IEnumerator FPS()
    {
        for (; ; )
        {
            // Display the FPS every half second
            float fps = accum / frames;
            txtFPS.text = "FPS rate: " + fps.ToString(); ;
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
