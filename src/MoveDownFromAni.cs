using UnityEngine;

public class MoveDownFromAni : MonoBehaviour {

	void Start () {
	}

	void OnEnable () {
		// Starts at y -100 and springs back to its placed position over 2 seconds.
		iTween.MoveFrom (gameObject, iTween.Hash ("y", -100.0f, "time", 2.0f, "delay", 0.0f, "easetype", iTween.EaseType.easeOutElastic));
	}

	// Update is called once per frame
	void Update () {
	}
}
