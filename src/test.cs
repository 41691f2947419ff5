/*
 * Drives a thrown weapon item in a 2D physics scene. Until it is released or struck, it rides a
 * marker found by the ITEMPOS tag. Start caches the crit flag from the single-player or PvP
 * character controller. The collision handler uses that flag to choose crit or normal damage calls
 * on whichever enemy or dummy controller sits on, or above, the object hit. A scoring hit retags
 * the item COLL_ITEM, turns on an effect and schedules its destruction, so later contacts skip the
 * damage block. Fast single-player hits can pin it to the target with a hinge, and a wall contact
 * removes it at once and may end a count-mode game.
 */
using UnityEngine;

public class test : MonoBehaviour {
	public Rigidbody2D body;
	public GameObject Pos;
	/// <summary>
	/// While false, and while no enemy item has struck it, Update pins the item to Pos and
	/// item-tagged contacts knock it down. Code in this class only ever sets it to false.
	/// </summary>
	public bool ismove;
	/// <summary>
	/// Guards the one-time gravity change in OnCollisionEnter2D. Whichever step sets it first
	/// decides the gravity, either the crash branch with 10 or the first contact with 1.5.
	/// </summary>
	public bool setgravity;
	/// <summary>
	/// Set to true on every contact; nothing in this class reads it.
	/// </summary>
	public bool iscoll;
	/// <summary>
	/// Assigned in Awake, so when several items exist it refers to whichever one woke last.
	/// </summary>
	public static test instance;
	public GameObject Particle;
	public GameObject Particle1;
	public int HP_H;
	public int HP_B;
	public int itemnum;
	public AudioSource sfx;
	public AudioClip[] ad;
	public int stage;
	/// <summary>
	/// Once true, Update stops pinning the item to Pos and lets it fall.
	/// </summary>
	public bool iscollbyenemy;
	public TrailRenderer trail;
	public GameObject EndPos;
	/// <summary>
	/// Delay in seconds passed to each Destroy call made on a hit. Start sets it to 1, so a hit
	/// item stays in the scene one more second before removal.
	/// </summary>
	public float destroytime;
	/// <summary>
	/// Snapshot of the shooter's crit flag taken in Start; changes to isCri after that do not
	/// affect this item.
	/// </summary>
	public bool iscricheck;

	void Awake() {
		// Awake runs before any Start, so other scripts can read test.instance from their own
		// Start.
		instance = this;
	}
	// Use this for initialization
	void Start () {
		destroytime = 1f;
		// EndPos must be assigned and carry a TrailRenderer. Otherwise the sorting setup below
		// dereferences null and Start stops here.
		trail = EndPos.GetComponent<TrailRenderer> ();
		trail.sortingLayerName = "Background";
		trail.sortingOrder = 2;
		ismove = false;
		iscoll = false;
		iscollbyenemy = false;
		// The equipped weapon's number is read here but not used anywhere in this class.
		itemnum = EncryptedPlayerPrefs.GetInt("ITEM", 0);
		setgravity = false;
		// Pos stays null if no object has the ITEMPOS tag; Update checks for that before copying
		// the position.
		Pos = GameObject.FindGameObjectWithTag("ITEMPOS");
		// Chooses which controller supplies the crit flag: CharacCtrl1 in normal play,
		// CharacCtrl_pvp in PvP.
		if (!GameCtrl.instance.ispvp) {
			iscricheck=CharacCtrl1.instance.isCri;		
		} else {
			iscricheck=CharacCtrl_pvp.instance.isCri;	
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Copies the marker's position every frame, so the item follows it exactly until ismove or
		// iscollbyenemy becomes true.
		if (!ismove&&!iscollbyenemy&&Pos != null) {
				gameObject.transform.position = Pos.transform.position;
		}
	}
	
	void FixedUpdate()
	{
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		// Knock-down: an item-tagged object hitting a held item makes it drop fast and tells the
		// active character controller about the crash.
		if (!ismove) {
			if (coll.gameObject.tag == "ITEM_E"||coll.gameObject.tag == "ITEM_E2"||coll.gameObject.tag == "ITEM") {
				iscollbyenemy=true;
				// Gravity becomes 10 and setgravity is then raised, so the 1.5 step below does not
				// overwrite it.
				gameObject.GetComponent<Rigidbody2D>().gravityScale = 10.0f;
				setgravity=true;
				

				if(!GameCtrl.instance.ispvp){
				CharacCtrl1.instance.MakeItemCrash(); 
				}else{
				// In PvP the isweaponcrash flag is set before MakeItemCrash is called, so that
				// call can already see it.
				CharacCtrl_pvp.instance.isweaponcrash=true;
				CharacCtrl_pvp.instance.MakeItemCrash();
				}
			}
		}

		iscoll = true;
		// The first contact of any kind switches gravity to 1.5 just once, unless a crash above
		// has set 10.0 first. A later contact never resets it.
		if (!setgravity) {
			setgravity=true;
			gameObject.GetComponent<Rigidbody2D>().gravityScale = 1.5f;
		}

		Debug.Log ("Coll");
		// Damage is dealt only while the item still has its own ITEM tag and no hinge. Each
		// scoring branch retags it COLL_ITEM, and sticking adds a hinge, so either one makes later
		// contacts skip this whole block.
		if (gameObject.GetComponent<HingeJoint2D> () == null&&gameObject.tag =="ITEM") {
			Debug.Log("ITEM CollVel"+coll.relativeVelocity.magnitude);
			// Crit branch. Every call below uses the crit variant where one exists, for example
			// Damege_Cri on heads and Damege_Cri_Body on bodies.
			if(iscricheck){
			// Fake enemies are looked up with GetComponent on the hit object itself, not its
			// parents. This is a separate if, so the checks below still run for the same contact.
			if (coll.gameObject.tag == "ENEMY_FAKE"||coll.gameObject.tag == "ENEMY_FAKE2"||coll.gameObject.tag == "ENEMY_FAKE3") {
				Destroy (gameObject,destroytime);
				Particle.SetActive(true);
				gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
				gameObject.tag = "COLL_ITEM";
					if(coll.gameObject.GetComponent<EnemyCtrl_fake>()!=null){
						coll.gameObject.GetComponent<EnemyCtrl_fake>().Damege();
						coll.gameObject.GetComponent<EnemyCtrl_fake>().Eff();
					}
					if(coll.gameObject.GetComponent<EnemyCtrl_fake2>()!=null){
						coll.gameObject.GetComponent<EnemyCtrl_fake2>().Damege();
						coll.gameObject.GetComponent<EnemyCtrl_fake2>().Eff();
					}
					if(coll.gameObject.GetComponent<EnemyCtrl_fake3>()!=null){
						coll.gameObject.GetComponent<EnemyCtrl_fake3>().Damege();
						coll.gameObject.GetComponent<EnemyCtrl_fake3>().Eff();
					}

			}

			// Body, head and other parts each call every listed controller found in the parents,
			// so a hierarchy carrying two of them receives both calls.
			if (coll.gameObject.tag == "ENEMY_BODY"||coll.gameObject.tag == "ENEMY_BODY3") {
				Destroy (gameObject,destroytime);
				Particle.SetActive(true);
				gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
				gameObject.tag = "COLL_ITEM";
					if(coll.gameObject.GetComponentInParent<EnemyCtrl>()!=null){
						coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege_Cri_Body();
						coll.gameObject.GetComponentInParent<EnemyCtrl>().Body_Eff();
					}
					if(coll.gameObject.GetComponentInParent<EnemyCtrl_3head>()!=null){
						coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege_Cri_Body();
						coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Body_Eff();
					}
					if (coll.gameObject.GetComponentInParent<CharacCtrl_enemy> ()!=null) {
						coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Body_Cri();
					}

			}else if (coll.gameObject.tag == "ENEMY_HEAD"||coll.gameObject.tag == "ENEMY_HEAD3") {
				Destroy (gameObject,destroytime);
				Particle.SetActive(true);
				gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
				gameObject.tag = "COLL_ITEM";
					if(coll.gameObject.GetComponentInParent<EnemyCtrl>()!=null){
						coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege_Cri();
						coll.gameObject.GetComponentInParent<EnemyCtrl>().Head_Eff();
					}
					if(coll.gameObject.GetComponentInParent<EnemyCtrl_3head>()!=null){
						coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege_Cri();
						coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Head_Eff();
					}
					if (coll.gameObject.GetComponentInParent<CharacCtrl_enemy> ()!=null) {
						coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Head_Cri();
					}
			
			}else if (coll.gameObject.tag == "ENEMY_HEAD2") {
				Destroy (gameObject,destroytime);
				Particle.SetActive(true);
				gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
				gameObject.tag = "COLL_ITEM";
				// Any object tagged DUMMY anywhere in the scene switches this hit to the dummy
				// controllers; otherwise EnemyCtrl2 on the parent takes the hit.
				if(GameObject.FindGameObjectWithTag ("DUMMY")!=null){
					if(coll.gameObject.GetComponentInParent<DummyCtrl>()!=null){
						coll.gameObject.GetComponentInParent<DummyCtrl>().Damege_Cri();
						coll.gameObject.GetComponentInParent<DummyCtrl>().Head_Eff();						
					}
					if(coll.gameObject.GetComponentInParent<DummyCtrl1>()!=null){
						coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege_Cri();
						coll.gameObject.GetComponentInParent<DummyCtrl1>().Head_Eff();						
					}
					if(coll.gameObject.GetComponentInParent<DummyCtrl2>()!=null){
						coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege_Cri();
						coll.gameObject.GetComponentInParent<DummyCtrl2>().Head_Eff();						
					}
					if(coll.gameObject.GetComponentInParent<DummyBossCtrl>()!=null){
						coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege_Cri();
						coll.gameObject.GetComponentInParent<DummyBossCtrl>().Head_Eff();						
					}
				}else{
							coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege_Cri();
							coll.gameObject.GetComponentInParent<EnemyCtrl2>().Head_Eff();
				}
			
			}else if (coll.gameObject.tag == "ENEMY_BODY2") {
				Destroy (gameObject,destroytime);
				Particle.SetActive(true);
				gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
				gameObject.tag = "COLL_ITEM";
				if(GameObject.FindGameObjectWithTag ("DUMMY")!=null){
					if(coll.gameObject.GetComponentInParent<DummyCtrl>()!=null){
						coll.gameObject.GetComponentInParent<DummyCtrl>().Damege();
						coll.gameObject.GetComponentInParent<DummyCtrl>().Body_Eff();
					}
					if(coll.gameObject.GetComponentInParent<DummyCtrl1>()!=null){
						coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege_Cri_Body();
						coll.gameObject.GetComponentInParent<DummyCtrl1>().Body_Eff();
					}
					if(coll.gameObject.GetComponentInParent<DummyCtrl2>()!=null){
						coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege_Cri_Body();
						coll.gameObject.GetComponentInParent<DummyCtrl2>().Body_Eff();
					}
					if(coll.gameObject.GetComponentInParent<DummyBossCtrl>()!=null){
						coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege_Cri_Body();
						coll.gameObject.GetComponentInParent<DummyBossCtrl>().Body_Eff();
					}
				}else{
					coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege_Cri_Body();
					coll.gameObject.GetComponentInParent<EnemyCtrl2>().Body_Eff();
				}
			}else if( coll.gameObject.tag == "ENEMY_ETC3"||coll.gameObject.tag == "ENEMY_ETC2"||coll.gameObject.tag == "ENEMY_ETC") {
				Destroy (gameObject,destroytime);
				Particle.SetActive(true);
				gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
				gameObject.tag = "COLL_ITEM";
					if(coll.gameObject.tag == "ENEMY_ETC3"||coll.gameObject.tag == "ENEMY_ETC") {
						if(coll.gameObject.GetComponentInParent<EnemyCtrl> ()!=null) {
							coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege_Etc();
						}
						if(coll.gameObject.GetComponentInParent<EnemyCtrl_3head>()!=null) {
							coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege_Etc();
						}
					if(coll.gameObject.GetComponentInParent<CharacCtrl_enemy>()!=null) {
						coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Etc_Cri();
					}
					}else if(GameObject.FindGameObjectWithTag ("DUMMY")!=null) {
						if(coll.gameObject.GetComponentInParent<DummyCtrl>()!=null) {
							coll.gameObject.GetComponentInParent<DummyCtrl>().Damege();
						}
						if(coll.gameObject.GetComponentInParent<DummyCtrl1>()!=null) {
							coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege_Etc();
						}
						if(coll.gameObject.GetComponentInParent<DummyCtrl2>()!=null) {
							coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege_Etc();
						}
						if(coll.gameObject.GetComponentInParent<DummyBossCtrl>()!=null) {
							coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege_Etc();
						}
					}else{
						coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege_Etc();
					}
			}

			// Hits on other items, spent items or ENEMY_DEF show Particle1 and play clip ad[2].
			// Sound plays only when the MUSIC preference equals 1, and 1 is also its default. ad
			// must therefore hold at least three clips.
			if (coll.gameObject.tag == "COLL_ITEM"||coll.gameObject.tag == "ITEM_E"||coll.gameObject.tag == "ITEM_E2"||coll.gameObject.tag == "ENEMY_DEF") {
				Destroy (gameObject,destroytime);
				Particle1.SetActive(true);
				gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
				gameObject.tag = "COLL_ITEM";
					sfx.clip = ad[2];
					int issound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
					if(issound == 1)
				sfx.Play ();
				
			}else if( coll.gameObject.tag == "STAR"||coll.gameObject.tag == "DIAMOND"||coll.gameObject.tag == "HP") {
				Destroy (gameObject,destroytime);
				gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
				gameObject.tag = "COLL_ITEM";
					sfx.clip = ad[1];
					int issound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
					if(issound == 1)
				sfx.Play ();
			}

					// Single-player only: a fast hit on a plain enemy part makes the item stick in
					// the target.
					if(!GameCtrl.instance.ispvp){
						// The relative speed must exceed 19. A hit at 20 sticks, while one at
						// exactly 19 does not. The tag list leaves out the 3-suffixed and fake
						// tags.
						if(coll.relativeVelocity.magnitude>19){
							if (coll.gameObject.tag == "ENEMY_ETC"||coll.gameObject.tag == "ENEMY_HEAD"||coll.gameObject.tag == "ENEMY_BODY"||coll.gameObject.tag == "ENEMY_ETC2"||coll.gameObject.tag == "ENEMY_HEAD2"||coll.gameObject.tag == "ENEMY_BODY2") {
								Destroy (gameObject,destroytime);
								// Sticking also needs an object tagged YOU with x scale above 0.5.
								// A scale of 0.6 allows it; 0.5 does not.
								if(GameObject.FindGameObjectWithTag ("YOU")!=null){
									if(GameObject.FindGameObjectWithTag ("YOU").transform.localScale.x>0.5f){
										// The hinge sits one unit along the item's local x axis
										// and joins it to the hit object's Rigidbody2D. It stops
										// the two from colliding, limits rotation to 0 through 10
										// degrees, and breaks at force 100 or torque 80.
										gameObject.AddComponent<HingeJoint2D>();
										gameObject.GetComponent<HingeJoint2D>().connectedBody=coll.gameObject.GetComponent<Rigidbody2D>();
										gameObject.GetComponent<HingeJoint2D>().anchor=new Vector2(1.0f,0.0f);
										gameObject.GetComponent<HingeJoint2D>().enableCollision=false;
									gameObject.GetComponent<HingeJoint2D>().useLimits=true;
									gameObject.GetComponent<HingeJoint2D>().autoConfigureConnectedAnchor=false;
									JointAngleLimits2D limit=gameObject.GetComponent<HingeJoint2D>().limits;
									limit.max=10f;
									limit.min=0f;
									gameObject.GetComponent<HingeJoint2D>().limits=limit;
									gameObject.GetComponent<HingeJoint2D>().breakForce=100.0f;
									gameObject.GetComponent<HingeJoint2D>().breakTorque=80.0f;
									}
								}
							}
						}
					}
			}else{

						// Normal branch. It mirrors the crit branch but calls the plain damage
						// methods (Damege, Damege_Body, and for CharacCtrl_enemy Head, Body and
						// Etc).
						if (coll.gameObject.tag == "ENEMY_FAKE"||coll.gameObject.tag == "ENEMY_FAKE2"||coll.gameObject.tag == "ENEMY_FAKE3") {
							Destroy (gameObject,destroytime);
							Particle.SetActive(true);
							gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
							gameObject.tag = "COLL_ITEM";
							if(coll.gameObject.GetComponent<EnemyCtrl_fake>()!=null){
								coll.gameObject.GetComponent<EnemyCtrl_fake>().Damege();
								coll.gameObject.GetComponent<EnemyCtrl_fake>().Eff();
							}
							if(coll.gameObject.GetComponent<EnemyCtrl_fake2>()!=null){
								coll.gameObject.GetComponent<EnemyCtrl_fake2>().Damege();
								coll.gameObject.GetComponent<EnemyCtrl_fake2>().Eff();
							}
							if(coll.gameObject.GetComponent<EnemyCtrl_fake3>()!=null){
								coll.gameObject.GetComponent<EnemyCtrl_fake3>().Damege();
								coll.gameObject.GetComponent<EnemyCtrl_fake3>().Eff();
							}
							
						}
						// Bodies take Damege_Body and heads take plain Damege here.
						// CharacCtrl_enemy receives Body or Head instead of the Cri versions.
						if (coll.gameObject.tag == "ENEMY_BODY"||coll.gameObject.tag == "ENEMY_BODY3") {
							Destroy (gameObject,destroytime);
							Particle.SetActive(true);
							gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
							gameObject.tag = "COLL_ITEM";
							if(coll.gameObject.GetComponentInParent<EnemyCtrl>()!=null){
								coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege_Body();
								coll.gameObject.GetComponentInParent<EnemyCtrl>().Body_Eff();
							}
							if(coll.gameObject.GetComponentInParent<EnemyCtrl_3head>()!=null){
								coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege_Body();
								coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Body_Eff();
							}
							if (coll.gameObject.GetComponentInParent<CharacCtrl_enemy> ()!=null) {
								coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Body();
							}
							
						}else if (coll.gameObject.tag == "ENEMY_HEAD"||coll.gameObject.tag == "ENEMY_HEAD3") {
							Destroy (gameObject,destroytime);
							Particle.SetActive(true);
							gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
							gameObject.tag = "COLL_ITEM";
							if(coll.gameObject.GetComponentInParent<EnemyCtrl>()!=null){
								coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege();
								coll.gameObject.GetComponentInParent<EnemyCtrl>().Head_Eff();
							}
							if(coll.gameObject.GetComponentInParent<EnemyCtrl_3head>()!=null){
								coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege();
								coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Head_Eff();
							}
							if (coll.gameObject.GetComponentInParent<CharacCtrl_enemy> ()!=null) {
								coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Head();
							}
							
						}else if (coll.gameObject.tag == "ENEMY_HEAD2") {
							Destroy (gameObject,destroytime);
							Particle.SetActive(true);
							gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
							gameObject.tag = "COLL_ITEM";
							// The same scene-wide DUMMY test as in the crit branch chooses between
							// the dummy controllers and EnemyCtrl2.
							if(GameObject.FindGameObjectWithTag ("DUMMY")!=null){
								if(coll.gameObject.GetComponentInParent<DummyCtrl>()!=null){
									coll.gameObject.GetComponentInParent<DummyCtrl>().Damege();
									coll.gameObject.GetComponentInParent<DummyCtrl>().Head_Eff();						
								}
								if(coll.gameObject.GetComponentInParent<DummyCtrl1>()!=null){
									coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege();
									coll.gameObject.GetComponentInParent<DummyCtrl1>().Head_Eff();						
								}
								if(coll.gameObject.GetComponentInParent<DummyCtrl2>()!=null){
									coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege();
									coll.gameObject.GetComponentInParent<DummyCtrl2>().Head_Eff();						
								}
								if(coll.gameObject.GetComponentInParent<DummyBossCtrl>()!=null){
									coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege();
									coll.gameObject.GetComponentInParent<DummyBossCtrl>().Head_Eff();						
								}
							}else{
								coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege();
								coll.gameObject.GetComponentInParent<EnemyCtrl2>().Head_Eff();
							}
							
						}else if (coll.gameObject.tag == "ENEMY_BODY2") {
							Destroy (gameObject,destroytime);
							Particle.SetActive(true);
							gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
							gameObject.tag = "COLL_ITEM";
							if(GameObject.FindGameObjectWithTag ("DUMMY")!=null){
								if(coll.gameObject.GetComponentInParent<DummyCtrl>()!=null){
									coll.gameObject.GetComponentInParent<DummyCtrl>().Damege_Body();
									coll.gameObject.GetComponentInParent<DummyCtrl>().Body_Eff();
								}
								if(coll.gameObject.GetComponentInParent<DummyCtrl1>()!=null){
									coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege_Body();
									coll.gameObject.GetComponentInParent<DummyCtrl1>().Body_Eff();
								}
								if(coll.gameObject.GetComponentInParent<DummyCtrl2>()!=null){
									coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege_Body();
									coll.gameObject.GetComponentInParent<DummyCtrl2>().Body_Eff();
								}
								if(coll.gameObject.GetComponentInParent<DummyBossCtrl>()!=null){
									coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege_Body();
									coll.gameObject.GetComponentInParent<DummyBossCtrl>().Body_Eff();
								}
							}else{
								coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege_Body();
								coll.gameObject.GetComponentInParent<EnemyCtrl2>().Body_Eff();
							}
						}else if( coll.gameObject.tag == "ENEMY_ETC3"||coll.gameObject.tag == "ENEMY_ETC2"||coll.gameObject.tag == "ENEMY_ETC") {
							Destroy (gameObject,destroytime);
							Particle.SetActive(true);
							gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
							gameObject.tag = "COLL_ITEM";
							if(coll.gameObject.tag == "ENEMY_ETC3"||coll.gameObject.tag == "ENEMY_ETC") {
								if(coll.gameObject.GetComponentInParent<EnemyCtrl> ()!=null) {
									coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege_Etc();
								}
								if(coll.gameObject.GetComponentInParent<EnemyCtrl_3head>()!=null) {
									coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege_Etc();
								}
								if(coll.gameObject.GetComponentInParent<CharacCtrl_enemy>()!=null) {
									coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Etc();
								}
							}else if(GameObject.FindGameObjectWithTag ("DUMMY")!=null) {
								if(coll.gameObject.GetComponentInParent<DummyCtrl>()!=null) {
									coll.gameObject.GetComponentInParent<DummyCtrl>().Damege();
								}
								if(coll.gameObject.GetComponentInParent<DummyCtrl1>()!=null) {
									coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege_Etc();
								}
								if(coll.gameObject.GetComponentInParent<DummyCtrl2>()!=null) {
									coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege_Etc();
								}
								if(coll.gameObject.GetComponentInParent<DummyBossCtrl>()!=null) {
									coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege_Etc();
								}
							}else{
								coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege_Etc();
							}
						}
						
						// This sound handling matches the crit branch: ad[2] for item and defense
						// hits, ad[1] for pickups, both gated on the MUSIC preference.
						if (coll.gameObject.tag == "COLL_ITEM"||coll.gameObject.tag == "ITEM_E"||coll.gameObject.tag == "ITEM_E2"||coll.gameObject.tag == "ENEMY_DEF") {
							Destroy (gameObject,destroytime);
							Particle1.SetActive(true);
							gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
							gameObject.tag = "COLL_ITEM";
							sfx.clip = ad[2];
							int issound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
							if(issound == 1)
								sfx.Play ();
							
						}else if( coll.gameObject.tag == "STAR"||coll.gameObject.tag == "DIAMOND"||coll.gameObject.tag == "HP") {
							Destroy (gameObject,destroytime);
							gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
							gameObject.tag = "COLL_ITEM";
							sfx.clip = ad[1];
							int issound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
							if(issound == 1)
								sfx.Play ();
						}
				
				// Unlike the crit branch, this sticking code schedules no Destroy of its own.
				// Every tag it accepts has already scheduled one in the damage chain above, so a
				// stuck item still disappears after destroytime.
				if(!GameCtrl.instance.ispvp){
					if(coll.relativeVelocity.magnitude>19){
						
						
						if (coll.gameObject.tag == "ENEMY_ETC"||coll.gameObject.tag == "ENEMY_HEAD"||coll.gameObject.tag == "ENEMY_BODY"||coll.gameObject.tag == "ENEMY_ETC2"||coll.gameObject.tag == "ENEMY_HEAD2"||coll.gameObject.tag == "ENEMY_BODY2") {
							if(GameObject.FindGameObjectWithTag ("YOU")!=null){
								if(GameObject.FindGameObjectWithTag ("YOU").transform.localScale.x>0.5f){
									
									// The added hinge also fails the null-hinge check at the top
									// of the damage block, so further contacts deal no damage.
									gameObject.AddComponent<HingeJoint2D>();
									gameObject.GetComponent<HingeJoint2D>().connectedBody=coll.gameObject.GetComponent<Rigidbody2D>();
									gameObject.GetComponent<HingeJoint2D>().anchor=new Vector2(1.0f,0.0f);
									gameObject.GetComponent<HingeJoint2D>().enableCollision=false;
									gameObject.GetComponent<HingeJoint2D>().useLimits=true;
									gameObject.GetComponent<HingeJoint2D>().autoConfigureConnectedAnchor=false;
									JointAngleLimits2D limit=gameObject.GetComponent<HingeJoint2D>().limits;
									limit.max=10f;
									limit.min=0f;
									gameObject.GetComponent<HingeJoint2D>().limits=limit;
									gameObject.GetComponent<HingeJoint2D>().breakForce=100.0f;
									gameObject.GetComponent<HingeJoint2D>().breakTorque=80.0f;
								}
							}
						}
					}
				}
			}
		}

		// The wall check sits outside the damage block, so it runs whatever the item's tag is and
		// whether or not it has a hinge.
		if (coll.gameObject.tag == "WALL") {
			// Game over happens only when all of these hold: count mode is on, no weapons remain,
			// an object tagged YOU exists, and the boss has not finished. The message text depends
			// on isKor.
			if(EnemyGen.instance.isCountmode&&EnemyGen.instance.weaponnum<=0&&GameObject.FindGameObjectWithTag("YOU") != null&&!EnemyCtrl2.instance.isBossFinish){
					if(GameCtrl.instance.isKor){
						GameCtrl.instance.ShowInfo("무기를 모두 사용했습니다..");
					}else{
						GameCtrl.instance.ShowInfo("USE ALL WEAPON..");
					}
					GameCtrl.instance.GameOver();
			}
			// Wall contact removes the item immediately, with no destroytime delay, whether or not
			// the game ended.
			Destroy (gameObject);
		}
	}
}
