/*
 * A bonus pickup that removes itself after 15 seconds or on hitting a wall. Damege_Bonus plays the
 * first clip when the stored MUSIC value is 1, shows Particle, grants diamonds through GameCtrl
 * and removes the pickup half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;

public class BonusCtrl : MonoBehaviour {

	public static BonusCtrl instance;
	private  SpriteRenderer renderer;

	public AudioSource sfx;
	public AudioClip[] ad;

	public GameObject Particle;
	public GameObject shadow;

	void Awake () {
		instance = this;
	}
	
	void Start () {
		sfx = this.gameObject.GetComponent<AudioSource> ();

		Destroy (this.gameObject, 15.0f);
	}

	public void Damege_Bonus() {
		sfx.clip = ad [0];

		int music = EncryptedPlayerPrefs.GetInt("MUSIC", 1);

		if (music == 1) {
			sfx.Play ();
		}

		StartCoroutine (BonusGetIE ());
	}

	IEnumerator BonusGetIE (){
		Particle.SetActive (true);

		GameCtrl.instance.GetDiamondByVideo ();

		// Counted in real time, so removal still happens when Time.timeScale is zero.
		yield return new WaitForSecondsRealtime (0.5f);
		Destroy (this.gameObject);
	}
	void FixedUpdate() {
		
	}

	void Update () {
	}

	void OnCollisionEnter2D (Collision2D coll) {
		if (coll.gameObject.tag == "WALL") {
			Destroy (this.gameObject);
		}
	}
	
}
