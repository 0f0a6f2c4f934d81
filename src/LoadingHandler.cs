/*
 * Waits seven seconds after the scene starts, then loads the scene at build index 1.
 */
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;

public class LoadingHandler : MonoBehaviour {
	void Start ()
    {
        StartCoroutine("wait");	
	}

    IEnumerator wait()
    {
        yield return new WaitForSeconds(7f);
        Application.LoadLevel(1);
    }
}
