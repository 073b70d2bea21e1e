/*
 * Waits 2.4 seconds on the splash scene, then loads build index 1. startSplash makes Update start
 * the coroutine only on its first frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class InitialSplash : MonoBehaviour {

	bool startSplash;
	
	// Use this for initialization
	void Start () {
        startSplash = true;
    }
	
	// Update is called once per frame
	void Update () {

        if (startSplash)
        {
           StartCoroutine(SetSplash());
           startSplash = false;
        }

    }

    IEnumerator SetSplash() {
        yield return new WaitForSeconds(2.4f);
        SceneManager.LoadScene(1);
    }


}
