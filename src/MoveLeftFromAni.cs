using UnityEngine;

public class MoveLeftFromAni : MonoBehaviour {

	private AudioSource sfx;

	// Use this for initialization

	void Start () {
		// Needs an AudioSource here. The sound plays once, not on each enable.
		this.sfx = GetComponent<AudioSource> ();
		this.sfx.Play();
	}

	void OnEnable () {
		// Slides in from x -1000 every time the object is enabled.
		iTween.MoveFrom (gameObject, iTween.Hash ("x", -1000.0f, "time", 1.0f, "delay", 0.0f, "easetype", iTween.EaseType.easeOutBounce));
	}

	// Update is called once per frame
	void Update () {
	}
}
