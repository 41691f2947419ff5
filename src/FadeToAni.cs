/*
 * Pulses the object's alpha on each enable: a coroutine fades it to 0.1, then back to 1, half a
 * second each, and then restarts itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FadeToAni : MonoBehaviour {

	void Start () {
	}

	void OnEnable () {
		StartCoroutine (Fade ());
	}

	IEnumerator Fade () {
		iTween.FadeTo (gameObject, iTween.Hash ("alpha", 0.1f, "time", 0.5f, "delay", 0.0f));
		yield return new WaitForSeconds (0.5f);
		iTween.FadeTo (gameObject, iTween.Hash ("alpha", 1.0f, "time", 0.5f, "delay",  0.0f));
		yield return new WaitForSeconds (0.5f);
		StartCoroutine (Fade ());
	}

	// Update is called once per frame
	void Update () {
	}
}
