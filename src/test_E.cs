using UnityEngine;

/// <summary>
/// Enemy-side "test" weapon (ITEM_E, held by EnemyCtrl, EnemyCtrl_3head and EnemyCtrl_small)
/// against CharacCtrl1. Like test it does not spin; like KnifeCtrl_E its first free contact is
/// its only hit.
/// </summary>
public class test_E : MonoBehaviour {
	public bool ismove;
	public bool setgravity;
	public bool iscoll;
	public bool iscollbyenemy;

	public static test_E instance;
	// The tag of the same enemy's other weapons, whose clash makes the sound.
	protected string enemyTag = "ITEM_E";

	public GameObject Particle;
	public GameObject Particle1;
	public AudioSource sfx;
	public TrailRenderer trail;

	void Awake() {
		instance = this;
	}

	void Start () {
		trail.sortingLayerName = "Background";
		trail.sortingOrder = 2;

		ismove = false;
		iscoll = false;
		iscollbyenemy = false;
		setgravity = false;
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		iscoll = true;
		if (!setgravity) {
			setgravity = true;
			gameObject.GetComponent<Rigidbody2D> ().gravityScale = 0.5f;
		}

		// Still in the hand and struck by the player's weapon: it is knocked loose and falls.
		if (!ismove && coll.gameObject.tag == "ITEM") {
			iscollbyenemy = true;
			gameObject.GetComponent<Rigidbody2D> ().gravityScale = 1.5f;
		}

		if (gameObject.GetComponent<HingeJoint2D> () == null) {
			// Out of the hand: each contact with a player part is a hit (as KnifeCtrl_E).
			gameObject.tag = "COLL_ITEM_E";

			if (coll.gameObject.tag == "PLAYER_HEAD") {
				Particle.SetActive (true);
				CharacCtrl1.instance.Head ();
			} else if (coll.gameObject.tag == "PLAYER_BODY") {
				Particle.SetActive (true);
				CharacCtrl1.instance.Body ();
			} else if (coll.gameObject.tag == "PLAYER_ETC") {
				Particle.SetActive (true);
				CharacCtrl1.instance.Etc ();
			}

			gameObject.layer = LayerMask.NameToLayer ("COLL_ITEM_E");
			if (GameObject.FindGameObjectWithTag ("PLAYER") != null) {
				CharacCtrl1.instance.Shake ();
			}
		}

		if (coll.gameObject.tag == enemyTag || coll.gameObject.tag == "ITEM" || coll.gameObject.tag == "COLL_ITEM_E") {
			Particle1.SetActive (true);
			int sound = EncryptedPlayerPrefs.GetInt ("MUSIC", 1);
			if (sound == 1) {
				sfx.Play ();
			}
		}

		if (coll.gameObject.tag == "WALL") {
			Destroy (gameObject);
		}
	}
}
