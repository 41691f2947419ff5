/*
 * Drives an axe that follows the ITEMPOS_E object until released, then spins counterclockwise at
 * 800 degrees per second. Its first contact of any kind stops the spin and turns on gravity, and
 * being struck by an ITEM while still held also frees it from Pos. Contacts other than enemy parts
 * or ITEM_E, while it has no HingeJoint2D, report player hits to CharacCtrl, retag and relayer it,
 * and shake.
 */
using UnityEngine;

public class Axe_E : MonoBehaviour {

	public Rigidbody2D body;

	public GameObject Pos;

	public bool ismove;
	public bool setgravity;

	public static Axe_E instance;

	public GameObject Particle;

	public bool iscoll;

	public bool iscollbyenemy;

	void Awake () {
		instance = this;
	}
	
	void Start () {
			
		ismove = false;
		setgravity = false;
		iscoll = false;
		iscollbyenemy = false;

		Pos = GameObject.FindGameObjectWithTag ("ITEMPOS_E");
	}


	void Update () {
		
		if (!ismove && !iscollbyenemy) {
			if (Pos != null) {
				this.gameObject.transform.position = Pos.transform.position;
			}
		} 
	}

	void FixedUpdate() {
		
		if (iscoll == false && ismove == true) {
			this.gameObject.transform.Rotate (Vector3.forward * 800 * Time.deltaTime);
		}
	}

	void OnCollisionEnter2D (Collision2D coll) {
	
		iscoll = true;
		// Knocked loose by an item while still held, so Update stops pinning it to Pos.
		if (ismove == false && coll.gameObject.tag == "ITEM") {
			iscollbyenemy = true;
			this.gameObject.GetComponent<Rigidbody2D> ().gravityScale = 1.5f;
		}

		if (!setgravity) {
			setgravity = true;
			this.gameObject.GetComponent<Rigidbody2D> ().gravityScale = 1.5f;
		}


		if(coll.gameObject.tag != "ENEMY_BODY" && coll.gameObject.tag != "ENEMY_HEAD" 
			&& coll.gameObject.tag != "ITEM_E" && this.gameObject.GetComponent<HingeJoint2D> () == null) {

			if (coll.gameObject.tag == "PLAYER_HEAD") {
				Particle.SetActive (true);
				CharacCtrl.instance.Head ();
			} else if (coll.gameObject.tag == "PLAYER_BODY") {
				Particle.SetActive (true);
				CharacCtrl.instance.Body ();
			} else if (coll.gameObject.tag == "PLAYER_ETC") {
				Particle.SetActive (true);
				CharacCtrl.instance.Etc ();
			}

			Debug.Log ("ITEM_E Coll");
			// Retagged as COLL_ITEM, so a player's weapon touching it takes its clash branch.
			this.gameObject.tag = "COLL_ITEM";
			this.gameObject.layer = LayerMask.NameToLayer ("COLL_ITEM_E");
			// Runs for every contact that passes the filter, whether or not it was a player part.
			CharacCtrl.instance.Shake ();
				
		}

		if (coll.gameObject.tag == "WALL") {

			Destroy (this.gameObject);
		}
	}

}
