using UnityEngine;

public class MoveLeftFromAni_mission : MonoBehaviour {

	private AudioSource sfx;

	// Use this for initialization

	void Start () {
		// Needs an AudioSource on this object.
		this.sfx = GetComponent<AudioSource> ();
		this.sfx.Play();

		// Runs only once in Start and slides in from x -100.
		iTween.MoveFrom (gameObject, iTween.Hash ("x", -100.0f, "time", 0.7f, "delay", 0.0f, "easetype", iTween.EaseType.easeOutBounce));
	}

	// Update is called once per frame
	void Update () {
	}
}
