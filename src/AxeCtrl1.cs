/*
 * Drives an enemy axe from held to thrown to spent. Until ismove or iscollbyenemy is set, Update
 * pins it to the ITEMPOS_E2 object; after that Arrow is hidden and FixedUpdate spins it until it
 * collides. A first player-part hit while tagged ITEM_E and without a HingeJoint2D makes it fall,
 * retags it, shows Particle, schedules destruction and reports the hit to CharacCtrl_pvp. Item
 * clashes and walls also end it.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;

public class AxeCtrl1 : MonoBehaviour {
	public Rigidbody2D body;

	public GameObject Pos;

	public bool ismove;
	public bool setgravity;
	public bool iscoll;

	public static AxeCtrl1 instance;

	public GameObject Particle;
	public GameObject Particle1;
	public GameObject Arrow;

	public int HP_H;
	public int HP_B;
	public int itemnum;

	public AudioSource sfx;
	public AudioClip[] ad;

	public int stage;
	public TrailRenderer trail;

	public bool iscollbyenemy;

	public float destroytime;

	public bool iscricheck;

	void Awake () {
		instance = this;
	}
	
	void Start () {

		// Delay used by each scheduled Destroy below, so a hit axe lingers for one second while it
		// falls.
		destroytime = 1.0f;

		trail.sortingLayerName = "Background";
		trail.sortingOrder = 2;

		ismove = false;
		iscoll = false;
		setgravity = false;
		iscollbyenemy = false;

		// If no object has this tag, Pos stays null and Update leaves the axe where it is.
		Pos = GameObject.FindGameObjectWithTag ("ITEMPOS_E2");
		Arrow.SetActive (true);

		itemnum = EncryptedPlayerPrefs.GetInt("ITEM", 0);

		// Snapshot of the critical flag at spawn; the collision handler reads
		// CharacCtrl_enemy.instance.isCri directly instead.
		iscricheck = CharacCtrl_enemy.instance.isCri;
	}


	void Update () {
		if (!ismove && !iscollbyenemy) {
			if (Pos != null) {
				this.gameObject.transform.position = Pos.transform.position;
			}
		} else {
			Arrow.SetActive (false);
		}
	}

	void FixedUpdate() {
		if (iscoll == false && ismove == true && !iscollbyenemy) {
			// A negative z angle spins it clockwise at 800 degrees per second; with a 0.02 s fixed
			// step that is 16 degrees per step.
			this.gameObject.transform.Rotate (Vector3.forward * -800 * Time.deltaTime);
		}
	}

	void OnCollisionEnter2D (Collision2D coll) {

		if (this.gameObject.GetComponent<HingeJoint2D> () == null)
		{
			this.gameObject.layer = LayerMask.NameToLayer ("COLL_ITEM_E");

			if (this.gameObject.tag == "ITEM_E") {
				if (coll.gameObject.tag == "PLAYER_HEAD") {

					CharacCtrl_enemy.instance.iscoll = true;

					iscoll = true;

					if (!setgravity) {
						setgravity = true;
						this.gameObject.GetComponent<Rigidbody2D> ().gravityScale = 1.5f;
					}

					this.gameObject.tag = "COLL_ITEM_E";

					Destroy (this.gameObject, destroytime);

					Particle.SetActive (true);

					if (CharacCtrl_enemy.instance.isCri) {
						CharacCtrl_pvp.instance.Head_Cri ();
					} else {
						CharacCtrl_pvp.instance.Head ();
					}

				} else if (coll.gameObject.tag == "PLAYER_BODY") {
					CharacCtrl_enemy.instance.iscoll = true;

					iscoll = true;
					if (!setgravity) {
						setgravity = true;
						this.gameObject.GetComponent<Rigidbody2D> ().gravityScale = 1.5f;
					}
					this.gameObject.tag = "COLL_ITEM_E";
					Destroy (this.gameObject, destroytime);
					Particle.SetActive (true);

					if (CharacCtrl_enemy.instance.isCri) {
						CharacCtrl_pvp.instance.Body_Cri ();
					} else {
						CharacCtrl_pvp.instance.Body ();
					}
				} else if (coll.gameObject.tag == "PLAYER_ETC") {
					CharacCtrl_enemy.instance.iscoll = true;

					iscoll = true;
					if (!setgravity) {
						setgravity = true;
						this.gameObject.GetComponent<Rigidbody2D> ().gravityScale = 1.5f;
					}
					this.gameObject.tag = "COLL_ITEM_E";
					Destroy (this.gameObject, destroytime);
					Particle.SetActive (true);

					if (CharacCtrl_enemy.instance.isCri) {
						CharacCtrl_pvp.instance.Etc_Cri ();
					} else {
						CharacCtrl_pvp.instance.Etc ();
					}
				}
					
			}
		}


		// Another item or an already-spent enemy axe: this axe vanishes after destroytime with
		// Particle1, and the clash sound plays only when the stored MUSIC value is 1, which is
		// also the default.
		if (coll.gameObject.tag == "ITEM" || coll.gameObject.tag == "COLL_ITEM_E") {

			Destroy (this.gameObject, destroytime);
			Particle1.SetActive (true);

			int music = EncryptedPlayerPrefs.GetInt ("MUSIC", 1);

			if (music == 1) 
				sfx.Play ();
		}

		if (coll.gameObject.tag == "WALL") {
			
			Destroy (this.gameObject);
		}
	}

}
