/*
 * Waits one second of scaled time after this object starts, then loads the scene at build index 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadLevel : MonoBehaviour {
	
	public void Start()
    {
        StartCoroutine("Wait");
    }
        

    private IEnumerator Wait()
    {
        yield return new WaitForSeconds(1);
        Application.LoadLevel(1);
    }
}
