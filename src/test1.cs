/*
 * Until ismove turns true, the weapon is placed at the tagged anchor each frame. A free weapon's
 * first contact with a player part reports a hit on the PvP player for that part, critical or
 * plain by the enemy's flag. Clashes with the player's weapon or a spent enemy weapon play the
 * clash effect and sound.
 */
using UnityEngine;

/// <summary>
/// PvP enemy's "test" weapon (ITEM_E, in CharacCtrl_enemy.Item) against CharacCtrl_pvp. It
/// follows the "ITEMPOS_E2" anchor until thrown and does not spin; like KnifeCtrl1 it takes the
/// enemy's critical flag at impact.
/// </summary>
public class test1 : MonoBehaviour {
	public GameObject Pos;

	public bool ismove;
	public bool setgravity;
	public bool iscoll;

	public static test1 instance;

	public GameObject Particle;
	public GameObject Particle1;
	public AudioSource sfx;
	public TrailRenderer trail;

	/// <summary>
	/// Seconds before a hit or clash removes the weapon; Start sets it to 1.
	/// </summary>
	public float destroytime;

	void Awake() {
		instance = this;
	}

	void Start () {
		destroytime = 1f;

		trail.sortingLayerName = "Background";
		trail.sortingOrder = 2;

		ismove = false;
		iscoll = false;
		setgravity = false;
		// If no object has this tag, Pos stays null and Update leaves the weapon where it is.
		Pos = GameObject.FindGameObjectWithTag ("ITEMPOS_E2");
	}

	void Update () {
		if (!ismove && Pos != null) {
			gameObject.transform.position = Pos.transform.position;
		}
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		// A HingeJoint2D still attached means the weapon is held, so it can neither score nor
		// change layer.
		if (gameObject.GetComponent<HingeJoint2D> () == null) {
			gameObject.layer = LayerMask.NameToLayer ("COLL_ITEM_E");

			if (gameObject.tag == "ITEM_E" && (coll.gameObject.tag == "PLAYER_HEAD" || coll.gameObject.tag == "PLAYER_BODY" || coll.gameObject.tag == "PLAYER_ETC")) {
				CharacCtrl_enemy.instance.iscoll = true;
				iscoll = true;
				// The flag keeps the gravity change to one time even when both the hit and clash
				// branches run.
				if (!setgravity) {
					setgravity = true;
					gameObject.GetComponent<Rigidbody2D> ().gravityScale = 1.5f;
				}
				// Retagged first, so one weapon hits at most once.
				gameObject.tag = "COLL_ITEM_E";
				Destroy (gameObject, destroytime);
				Particle.SetActive (true);

				bool cri = CharacCtrl_enemy.instance.isCri;
				if (coll.gameObject.tag == "PLAYER_HEAD") {
					if (cri) CharacCtrl_pvp.instance.Head_Cri (); else CharacCtrl_pvp.instance.Head ();
				} else if (coll.gameObject.tag == "PLAYER_BODY") {
					if (cri) CharacCtrl_pvp.instance.Body_Cri (); else CharacCtrl_pvp.instance.Body ();
				} else {
					if (cri) CharacCtrl_pvp.instance.Etc_Cri (); else CharacCtrl_pvp.instance.Etc ();
				}
			}
		}

		if (coll.gameObject.tag == "ITEM" || coll.gameObject.tag == "COLL_ITEM_E") {
			Destroy (gameObject, destroytime);
			if (!setgravity) {
				setgravity = true;
				gameObject.GetComponent<Rigidbody2D> ().gravityScale = 1.5f;
			}
			Particle1.SetActive (true);
			int sound = EncryptedPlayerPrefs.GetInt ("MUSIC", 1);
			if (sound == 1) {
				sfx.Play ();
			}
		}

		// A wall destroys the weapon at once, with no delay.
		if (coll.gameObject.tag == "WALL") {
			Destroy (gameObject);
		}
	}
}
