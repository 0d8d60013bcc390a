/*
 * Logs timestamps that show how coroutines started with and without yield return interleave.
 */
using UnityEngine;
using System.Collections;

public class testing : MonoBehaviour {

	// Use this for initialization
	void Start () {
	StartCoroutine(test1());	
	}
	IEnumerator test1() {
		Debug.Log("Start " +Time.time);
		yield return new WaitForSeconds(1);
		Debug.Log("Fire 2 " +Time.time);
		// Not awaited, so TEST 2 logs at about 2 s while test1 keeps waiting.
		StartCoroutine(test2());
		yield return new WaitForSeconds(2);
		Debug.Log("Fire 3 " +Time.time);
		// Awaited, so Fire 3 logs at 3 s, TEST 3 at 4 s and Fire 4 at 6 s.
		yield return StartCoroutine(test3());
		yield return new WaitForSeconds(2);
		Debug.Log("Fire 4 " +Time.time);
		// TEST 4 and dfsdf both log at about 7 s, and the last two lines at 9 s.
		yield return StartCoroutine(test4());
		Debug.Log("dfsdf " +Time.time);
		yield return new WaitForSeconds(2);
		Debug.Log("fsdfsd " +Time.time);
		Debug.Log("ewrf " +Time.time);
	}

	IEnumerator test2() {
		yield return new WaitForSeconds(1);
		Debug.Log("TEST 2 " +Time.time);
	}
	IEnumerator test3() {
		yield return new WaitForSeconds(1);
		Debug.Log("TEST 3 " +Time.time);
	}
	IEnumerator test4() {
		yield return new WaitForSeconds(1);
		Debug.Log("TEST 4 " +Time.time);
	}
}
