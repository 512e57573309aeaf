/*
 * Logs a chain of coroutines: Start runs f1 for 1 and then 3 seconds and waits for each to finish,
 * so the log shows start, both f1 pairs in order, then end about four seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class startCore : MonoBehaviour
{
	// Use this for initialization
	IEnumerator Start ()
    {
        Debug.Log("start");
        Debug.Log("call f1=1");
        yield return StartCoroutine(f1(1f));
        Debug.Log("call f1=3");
        yield return StartCoroutine(f1(3f));
        Debug.Log("end");
       

    }
	
	IEnumerator f1(float t)
    {
        Debug.Log("f1 start: t=" + t);
        yield return new WaitForSeconds(t);
        Debug.Log("f1 end: t=" + t);

    }

	// Update is called once per frame
	void Update () {
	
	}
}
