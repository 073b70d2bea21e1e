using UnityEngine;

/// <summary>
/// Empty lifecycle hooks; the music volume is set by ButtonController.
/// </summary>
public class MusicController : MonoBehaviour {

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
