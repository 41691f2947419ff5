/*
 * Controls one thrown blade: it stays parked on a spawn anchor until something external sets it
 * moving, then reacts to each physics contact. Contacts with enemy or dummy parts call damage and
 * effect methods on whatever controller components the hit object or its parents carry, choosing
 * critical or normal variants from a flag copied from the player controller in Start. After a hit
 * the blade retags itself COLL_ITEM and is destroyed after destroytime, so it damages only once.
 * Fast enemy hits outside pvp pin the blade with a hinge, and touching a wall destroys it and may
 * end a counted round. Start needs GameCtrl.instance and the matching player controller instance
 * to already exist.
 */
using UnityEngine;
public class KnifeCtrl : MonoBehaviour
{

	public Rigidbody2D body ;

	/// <summary>
	/// Anchor found by the ITEMPOS tag in Start; while the blade is neither moving nor knocked
	/// loose, Update copies this object's position onto the blade every frame.
	/// </summary>
	public GameObject  Pos;
	/// <summary>
	/// Read here but never set to true by this class; while false, enemy weapons can knock the
	/// blade loose and the blade keeps following Pos.
	/// </summary>
	public bool ismove;
	/// <summary>
	/// Guards the gravity change so the 1.5 scale on first contact never overrides a scale already
	/// set by the knock-loose branch.
	/// </summary>
	public bool setgravity;
	/// <summary>
	/// Becomes true on the first contact of any kind and stays true.
	/// </summary>
	public bool iscoll;


	/// <summary>
	/// Each Awake overwrites this, so with several blades alive it refers to the one that woke
	/// last.
	/// </summary>
	public static KnifeCtrl instance = null;		
	
	/// <summary>
	/// Enabled on hits against enemy or dummy parts.
	/// </summary>
	public GameObject Particle;
	/// <summary>
	/// Enabled instead of Particle when the blade strikes a blocking object (another spent blade,
	/// an enemy weapon or ENEMY_DEF).
	/// </summary>
	public GameObject Particle1;
	/// <summary>
	/// Shown from Start until the blade moves or is knocked loose, after which Update hides it.
	/// </summary>
	public GameObject Arrow;

	public int HP_H;
	public int HP_B;

	/// <summary>
	/// Loaded in Start from the stored ITEM value, 0 if nothing is stored.
	/// </summary>
	public int  itemnum;

	public AudioSource sfx;
	/// <summary>
	/// Only indexes 1 (pickup contact) and 2 (blocked contact) are played, so the array needs at
	/// least three clips.
	/// </summary>
	public AudioClip[] ad;

	public  int stage;

	public TrailRenderer trail;

	/// <summary>
	/// Set when an enemy weapon or item hits the blade before it moves; stops Update from snapping
	/// it back to Pos.
	/// </summary>
	public bool iscollbyenemy;

	/// <summary>
	/// Delay, in seconds, between a damaging or blocked hit and the blade's removal; Start sets it
	/// to 1.
	/// </summary>
	public float destroytime;

	/// <summary>
	/// Copied once in Start from the player controller; true sends every enemy hit through the
	/// critical damage methods, false through the normal ones.
	/// </summary>
	public bool iscricheck;
		
	void Awake()
	{

		// Set in Awake so other scripts can reach the blade before any Start runs.
		instance = this;

	}

	/// <summary>
	/// Resets per-blade flags, finds the anchor and captures the critical flag; runs after every
	/// Awake, so the player controllers' static instances are expected to be set by then.
	/// </summary>
	void Start()
	{
		destroytime= 1.0f;
		// Puts the trail on the Background sorting layer at order 2 so it draws relative to other
		// background sprites.
		trail.sortingLayerName="Background";
		trail.sortingOrder=2; 
		iscollbyenemy=false;
		ismove=false;
		iscoll =false;

		setgravity=false;
			// Returns null if no object carries the tag; Update checks for that before copying the
			// position.
			Pos = GameObject.FindGameObjectWithTag ("ITEMPOS");	


		
		Arrow.SetActive(true);
		itemnum = EncryptedPlayerPrefs.GetInt("ITEM", 0);
		// In pvp the critical flag comes from the pvp controller, otherwise from the single-player
		// one.
		if(!GameCtrl.instance.ispvp)
		{
			iscricheck=CharacCtrl1.instance.isCri;

		}else
		{
			iscricheck=CharacCtrl_pvp.instance.isCri;

			
		}
	}
	void Update()
	{
		
		// The blade tracks the anchor only while both flags are false; once either is true the
		// else branch hides the aim arrow instead.
		if(!ismove&&!iscollbyenemy)
		{

			if(Pos!=null)
			{

					// Overwrites position every frame, so physics cannot move a parked blade away
					// from the anchor.
					this.gameObject.transform.position=Pos.transform.position;


			}

		
	
		
			
		}
		else
		{
			Arrow.SetActive(false);

		}
		
	}
	
	
	void FixedUpdate()
	{

		if(!iscoll)
		{
			if(ismove)
			{

				
			}
		}
		
		
		
		
		
	}
	/// <summary>
	/// Runs once per new contact; the order matters: enemy-weapon knock-loose, gravity, then damage
	/// dispatch only while the blade is still tagged ITEM, pickup and block handling, the hinge,
	/// and finally the wall check, which applies whatever state the blade is in.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll) {	
		// Only a blade that has not started moving can be knocked loose by enemy weapons or items.
		if(!ismove)
		{
		if(coll.gameObject.tag == "ITEM_E"||coll.gameObject.tag == "ITEM_E2"||coll.gameObject.tag == "ITEM")
			{


				iscollbyenemy=true;
				
				
				// Gravity scale 10 makes the loosened blade drop fast; setting setgravity here
				// stops the 1.5 below from replacing it.
				this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 10.0f;
				setgravity=true;
				if(!GameCtrl.instance.ispvp)
				{
				// Tells the active player controller its weapon was knocked away; the pvp
				// controller also gets its isweaponcrash flag raised first.
				CharacCtrl1.instance.MakeItemCrash();
				}else
				{
					CharacCtrl_pvp.instance.isweaponcrash=true;
					CharacCtrl_pvp.instance.MakeItemCrash();

				}
			}

		}





		
			// Set for every contact, including the knock-loose case above.
			iscoll=true;	
		// Gravity is set once, to 1.5, on the first contact, unless an enemy weapon has just
		// knocked the held blade loose with 10 above.
		if(setgravity==false)
		{
			setgravity=true;
			this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1.5f;
			
		}
		// Damage runs only while no hinge is attached and the tag is still ITEM; every damaging
		// branch below retags to COLL_ITEM, so a second contact from the same blade skips all of
		// this.
		if (this.gameObject.GetComponent<HingeJoint2D>()==null&&this.gameObject.tag=="ITEM")
		{
			
			// Critical path; the else branch further down mirrors it with the non-critical
			// methods.
			if(iscricheck)
			{
				// Decoy enemies are looked up on the hit object itself with GetComponent, unlike
				// the real enemy parts below, which search parents.
				if(coll.gameObject.tag == "ENEMY_FAKE"||coll.gameObject.tag == "ENEMY_FAKE2"||coll.gameObject.tag == "ENEMY_FAKE3")
				{
					// Destroy is delayed so the particle effect and sound can play before the
					// blade disappears.
					Destroy(this.gameObject,destroytime);
					Particle.SetActive(true);
					// The new layer and tag turn the blade into a spent blade: later blades treat
					// COLL_ITEM as a blocking object in the check further down.
					this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
					gameObject.tag ="COLL_ITEM";
					
					if(coll.gameObject.GetComponent<EnemyCtrl_fake>()!=null)
					{
						coll.gameObject.GetComponent<EnemyCtrl_fake>().Damege();
						coll.gameObject.GetComponent<EnemyCtrl_fake>().Eff();
						
						
					}
					if(coll.gameObject.GetComponent<EnemyCtrl_fake2>()!=null)
					{
						coll.gameObject.GetComponent<EnemyCtrl_fake2>().Damege();
						coll.gameObject.GetComponent<EnemyCtrl_fake2>().Eff();
						
					}
					if(coll.gameObject.GetComponent<EnemyCtrl_fake3>()!=null)
					{
						coll.gameObject.GetComponent<EnemyCtrl_fake3>().Damege();
						coll.gameObject.GetComponent<EnemyCtrl_fake3>().Eff();
						
					}
					
					
				}
				// Each controller type is tested independently, so if a hierarchy carried two of
				// them both would be damaged.
				if(coll.gameObject.tag == "ENEMY_BODY"||coll.gameObject.tag == "ENEMY_BODY3")
				{
					Destroy(this.gameObject,destroytime);
					Particle.SetActive(true);
					this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
					gameObject.tag ="COLL_ITEM";
					if( coll.gameObject.GetComponentInParent<EnemyCtrl>()!=null)
					{
						
						coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege_Cri_Body();
						coll.gameObject.GetComponentInParent<EnemyCtrl>().Body_Eff();
						
					}
					if(coll.gameObject.GetComponentInParent<EnemyCtrl_3head>()!=null)
					{
						
						coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege_Cri_Body();
						coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Body_Eff();
					}
						if( coll.gameObject.GetComponentInParent<CharacCtrl_enemy>()!=null)
						{
					coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Body_Cri();}
					
				}
				else if(coll.gameObject.tag == "ENEMY_HEAD"||coll.gameObject.tag == "ENEMY_HEAD3")
				{
					Destroy(this.gameObject,destroytime);
					Particle.SetActive(true);
					this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
					gameObject.tag ="COLL_ITEM";
					if( coll.gameObject.GetComponentInParent<EnemyCtrl>()!=null)
					{
						coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege_Cri();
						coll.gameObject.GetComponentInParent<EnemyCtrl>().Head_Eff();
					}
						if( coll.gameObject.GetComponentInParent<EnemyCtrl_3head>()!=null)
					{
						coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege_Cri();
						coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Head_Eff();
					}
						if( coll.gameObject.GetComponentInParent<CharacCtrl_enemy>()!=null)
					{
						coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Head_Cri();
					}
					
				}
	

				else if(coll.gameObject.tag == "ENEMY_HEAD2")
				{
					Destroy(this.gameObject,destroytime);
					Particle.SetActive(true);
					this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
					gameObject.tag ="COLL_ITEM";
					if(GameObject.FindGameObjectWithTag("DUMMY")!=null)
					{
						
						
						if(coll.gameObject.GetComponentInParent<DummyCtrl>()!=null)
						{
							coll.gameObject.GetComponentInParent<DummyCtrl>().Damege_Cri();
							coll.gameObject.GetComponentInParent<DummyCtrl>().Head_Eff();
						}
						if(coll.gameObject.GetComponentInParent<DummyCtrl1>()!=null)
						{
							coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege_Cri();
							coll.gameObject.GetComponentInParent<DummyCtrl1>().Head_Eff();
						}
						if(coll.gameObject.GetComponentInParent<DummyCtrl2>()!=null)
						{
							coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege_Cri();
							coll.gameObject.GetComponentInParent<DummyCtrl2>().Head_Eff();
						}
						if(coll.gameObject.GetComponentInParent<DummyBossCtrl>()!=null)
						{
							coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege_Cri();
							coll.gameObject.GetComponentInParent<DummyBossCtrl>().Head_Eff();
						}
						
						
					}
					else
					{  coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege_Cri();
						coll.gameObject.GetComponentInParent<EnemyCtrl2>().Head_Eff();			
					}
					
				}				
				else if(coll.gameObject.tag == "ENEMY_BODY2")
				{
					Debug.Log("COLL BODY2");
					Destroy(this.gameObject,destroytime);
					Particle.SetActive(true);
					this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
					gameObject.tag ="COLL_ITEM";
					if(GameObject.FindGameObjectWithTag("DUMMY")!=null)
					{
						Debug.Log("FIND DUMMY BODY2");
						
						if(coll.gameObject.GetComponentInParent<DummyCtrl>()!=null)
						{
							coll.gameObject.GetComponentInParent<DummyCtrl>().Damege_Cri_Body();
							coll.gameObject.GetComponentInParent<DummyCtrl>().Body_Eff();
						}
						if(coll.gameObject.GetComponentInParent<DummyCtrl1>()!=null)
						{
							coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege_Cri_Body();
							coll.gameObject.GetComponentInParent<DummyCtrl1>().Body_Eff();
						}
						if(coll.gameObject.GetComponentInParent<DummyCtrl2>()!=null)
						{
							coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege_Cri_Body();
							coll.gameObject.GetComponentInParent<DummyCtrl2>().Body_Eff();
						}
						if(coll.gameObject.GetComponentInParent<DummyBossCtrl>()!=null)
						{
							coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege_Cri_Body();
							coll.gameObject.GetComponentInParent<DummyBossCtrl>().Body_Eff();
						}
						
						
					}
					else
					{  coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege_Cri_Body();
						coll.gameObject.GetComponentInParent<EnemyCtrl2>().Body_Eff();			
					}			
				}
				else if(coll.gameObject.tag == "ENEMY_ETC3"||coll.gameObject.tag == "ENEMY_ETC2"||coll.gameObject.tag == "ENEMY_ETC")
				{
					Destroy(this.gameObject,destroytime);
					Particle.SetActive(true);
					this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
					gameObject.tag ="COLL_ITEM";
					if(coll.gameObject.tag == "ENEMY_ETC3"||coll.gameObject.tag == "ENEMY_ETC")
					{
						if( coll.gameObject.GetComponentInParent<EnemyCtrl>()!=null)
						{
							coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege_Etc();
						}
							if( coll.gameObject.GetComponentInParent<EnemyCtrl_3head>()!=null)
						{
							coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege_Etc();
						}
							if( coll.gameObject.GetComponentInParent<CharacCtrl_enemy>()!=null)
						{
							coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Etc_Cri();
					}
					}else
						if(GameObject.FindGameObjectWithTag("DUMMY")!=null)
					{
						
						
						if(coll.gameObject.GetComponentInParent<DummyCtrl>()!=null)
						{
							// DummyCtrl receives its plain Damege here while the other dummy types
							// receive Damege_Etc.
							coll.gameObject.GetComponentInParent<DummyCtrl>().Damege();
						}
						if(coll.gameObject.GetComponentInParent<DummyCtrl1>()!=null)
						{
							coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege_Etc();
						}
						if(coll.gameObject.GetComponentInParent<DummyCtrl2>()!=null)
						{
							coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege_Etc();
						}
						if(coll.gameObject.GetComponentInParent<DummyBossCtrl>()!=null)
						{
							coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege_Etc();
						}
						
						
					}
					else
					{  coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege_Etc();
					
					}
				}
				
			
				// This is a separate if, not part of the chain above, so it runs after any enemy
				// hit; since enemy tags never match these tags, only blocking contacts reach the
				// body.
				if(coll.gameObject.tag == "COLL_ITEM"||coll.gameObject.tag == "ITEM_E"||coll.gameObject.tag == "ITEM_E2"||coll.gameObject.tag == "ENEMY_DEF")
				{
					Destroy(this.gameObject,destroytime);
					Particle1.SetActive(true);
					this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
					gameObject.tag ="COLL_ITEM";
					sfx.clip=ad[2];
					// MUSIC defaults to 1, so sound plays unless a different value has been
					// stored.
					int sound= EncryptedPlayerPrefs.GetInt("MUSIC",1);	
					
					if(sound==1)
					{
						sfx.Play();	
					}	
				}
				else if(coll.gameObject.tag == "STAR"||coll.gameObject.tag == "DIAMOND"||coll.gameObject.tag == "HP")
				{
					this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
					gameObject.tag ="COLL_ITEM";
					
					sfx.clip=ad[1];
					int sound= EncryptedPlayerPrefs.GetInt("MUSIC",1);	
					
					if(sound==1)
					{
						sfx.Play();	
					}	
				}
				// Pinning happens only outside pvp.
				if(!GameCtrl.instance.ispvp)
				{
					
					
					// Strict comparison: a contact at relative speed 20 pins, one at exactly 19
					// does not.
					if(coll.relativeVelocity.magnitude > 19f)
					{
						// Only the main head, body and etc tags of types 1 and 2 pin; decoys and
						// the type-3 tags never do.
						if( coll.gameObject.tag == "ENEMY_ETC"||coll.gameObject.tag == "ENEMY_HEAD"||coll.gameObject.tag == "ENEMY_BODY"||coll.gameObject.tag == "ENEMY_ETC2"||coll.gameObject.tag == "ENEMY_HEAD2"||coll.gameObject.tag == "ENEMY_BODY2" )
						{
							if(GameObject.FindGameObjectWithTag("YOU")!=null)
							{
								
								// Pinning also requires the object tagged YOU to have an x scale
								// above 0.5; a scale of 0.5 or less skips it.
								if(GameObject.FindGameObjectWithTag("YOU").transform.localScale.x>0.5f)
								{
									
									
									
									// The hinge joins the blade to the hit part's Rigidbody2D,
									// which is why the check above skips all damage once a joint
									// exists.
									this.gameObject.AddComponent<HingeJoint2D>();
									this.gameObject.GetComponent<HingeJoint2D>().connectedBody = coll.gameObject.GetComponent<Rigidbody2D>();
									// Anchor is set by hand at local (1, 0) and auto-configuration
									// of the connected anchor is turned off, so the blade hangs
									// from the point where it was at impact.
									this.gameObject.GetComponent<HingeJoint2D>().anchor=new Vector2(1.0f,0f);
									this.gameObject.GetComponent<HingeJoint2D>().enableCollision=false;
									this.gameObject.GetComponent<HingeJoint2D>().useLimits =true;
									this.gameObject.GetComponent<HingeJoint2D>().autoConfigureConnectedAnchor =false;
									// JointAngleLimits2D is a struct, so it is copied, edited and
									// assigned back; the swing is then held between 0 and 10
									// degrees.
									JointAngleLimits2D lim=this.gameObject.GetComponent<HingeJoint2D>().limits;
									lim.max=10;
									lim.min=0;
									this.gameObject.GetComponent<HingeJoint2D>().limits=lim;
									// Past 120 force or 80 torque the physics engine breaks the
									// joint; the non-critical branch uses 100 force instead.
									this.gameObject.GetComponent<HingeJoint2D>().breakForce =120;
									this.gameObject.GetComponent<HingeJoint2D>().breakTorque =80;
								}	
							
							}
						
						}
					}
				}
				

				
			}else
			{
			
			
				
				// Non-critical path: same tag routing and retagging as above, but calling
				// Damege_Body, Damege, Body, Head and Etc instead of the critical variants.
				if(coll.gameObject.tag == "ENEMY_FAKE"||coll.gameObject.tag == "ENEMY_FAKE2"||coll.gameObject.tag == "ENEMY_FAKE3")
				{
					Destroy(this.gameObject,destroytime);
					Particle.SetActive(true);
					this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
					gameObject.tag ="COLL_ITEM";
					
					if(coll.gameObject.GetComponent<EnemyCtrl_fake>()!=null)
					{
						coll.gameObject.GetComponent<EnemyCtrl_fake>().Damege();
						coll.gameObject.GetComponent<EnemyCtrl_fake>().Eff();
						
						
					}
					if(coll.gameObject.GetComponent<EnemyCtrl_fake2>()!=null)
					{
						coll.gameObject.GetComponent<EnemyCtrl_fake2>().Damege();
						coll.gameObject.GetComponent<EnemyCtrl_fake2>().Eff();
						
					}
					if(coll.gameObject.GetComponent<EnemyCtrl_fake3>()!=null)
					{
						coll.gameObject.GetComponent<EnemyCtrl_fake3>().Damege();
						coll.gameObject.GetComponent<EnemyCtrl_fake3>().Eff();
						
					}
					
					
				}
				// Plain if after the decoy block, as in the critical path; the remaining part tags
				// chain with else if.
				if(coll.gameObject.tag == "ENEMY_BODY"||coll.gameObject.tag == "ENEMY_BODY3")
				{
					Destroy(this.gameObject,destroytime);
					Particle.SetActive(true);
					this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
					gameObject.tag ="COLL_ITEM";
					if( coll.gameObject.GetComponentInParent<EnemyCtrl>()!=null)
					{
						coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege_Body();
						coll.gameObject.GetComponentInParent<EnemyCtrl>().Body_Eff();
						
					}
					if(coll.gameObject.GetComponentInParent<EnemyCtrl_3head>()!=null)
					{
						coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege_Body();
						coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Body_Eff();
					}
						if(coll.gameObject.GetComponentInParent<CharacCtrl_enemy>()!=null)
						{
					coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Body();}
					
				}
				else if(coll.gameObject.tag == "ENEMY_HEAD"||coll.gameObject.tag == "ENEMY_HEAD3")
				{
					Destroy(this.gameObject,destroytime);
					Particle.SetActive(true);
					this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
					gameObject.tag ="COLL_ITEM";
					if( coll.gameObject.GetComponentInParent<EnemyCtrl>()!=null)
					{
						coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege();
						coll.gameObject.GetComponentInParent<EnemyCtrl>().Head_Eff();
					}
						if( coll.gameObject.GetComponentInParent<EnemyCtrl_3head>()!=null)
					{
						coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege();
						coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Head_Eff();}
							if( coll.gameObject.GetComponentInParent<CharacCtrl_enemy>()!=null)
						{
						coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Head();}
					
				}
				
				else if(coll.gameObject.tag == "ENEMY_HEAD2")
				{
					Destroy(this.gameObject,destroytime);
					Particle.SetActive(true);
					this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
					gameObject.tag ="COLL_ITEM";
					// Same DUMMY-tag switch as in the critical path, choosing between dummy
					// controllers and EnemyCtrl2.
					if(GameObject.FindGameObjectWithTag("DUMMY")!=null)
					{
						
						
						if(coll.gameObject.GetComponentInParent<DummyCtrl>()!=null)
						{
							coll.gameObject.GetComponentInParent<DummyCtrl>().Damege();
							coll.gameObject.GetComponentInParent<DummyCtrl>().Head_Eff();
						}
						if(coll.gameObject.GetComponentInParent<DummyCtrl1>()!=null)
						{
							coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege();
							coll.gameObject.GetComponentInParent<DummyCtrl1>().Head_Eff();
						}
						if(coll.gameObject.GetComponentInParent<DummyCtrl2>()!=null)
						{
							coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege();
							coll.gameObject.GetComponentInParent<DummyCtrl2>().Head_Eff();
						}
						if(coll.gameObject.GetComponentInParent<DummyBossCtrl>()!=null)
						{
							coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege();
							coll.gameObject.GetComponentInParent<DummyBossCtrl>().Head_Eff();
						}
						
						
					}
					else
					{  coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege();
						coll.gameObject.GetComponentInParent<EnemyCtrl2>().Head_Eff();			
					}
					
				}				
				else if(coll.gameObject.tag == "ENEMY_BODY2")
				{
					Destroy(this.gameObject,destroytime);
					Particle.SetActive(true);
					this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
					gameObject.tag ="COLL_ITEM";
					if(GameObject.FindGameObjectWithTag("DUMMY")!=null)
					{
						
						
						if(coll.gameObject.GetComponentInParent<DummyCtrl>()!=null)
						{
							coll.gameObject.GetComponentInParent<DummyCtrl>().Damege_Body();
							coll.gameObject.GetComponentInParent<DummyCtrl>().Body_Eff();
						}
						if(coll.gameObject.GetComponentInParent<DummyCtrl1>()!=null)
						{
							coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege_Body();
							coll.gameObject.GetComponentInParent<DummyCtrl1>().Body_Eff();
						}
						if(coll.gameObject.GetComponentInParent<DummyCtrl2>()!=null)
						{
							coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege_Body();
							coll.gameObject.GetComponentInParent<DummyCtrl2>().Body_Eff();
						}
						if(coll.gameObject.GetComponentInParent<DummyBossCtrl>()!=null)
						{
							coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege_Body();
							coll.gameObject.GetComponentInParent<DummyBossCtrl>().Body_Eff();
						}
						
						
					}
					else
					{  coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege_Body();
						coll.gameObject.GetComponentInParent<EnemyCtrl2>().Body_Eff();			
					}			
				}
				
				
				
				
				
				
				
				
				
				else if(coll.gameObject.tag == "ENEMY_ETC3"||coll.gameObject.tag == "ENEMY_ETC2"||coll.gameObject.tag == "ENEMY_ETC"  )
				{
					
					Debug.Log("COLL ETC2");
					Destroy(this.gameObject,destroytime);
					Particle.SetActive(true);
					this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
					gameObject.tag ="COLL_ITEM";
					// Same split as the critical path: types 1 and 3 go to the EnemyCtrl family,
					// type 2 to dummies or EnemyCtrl2.
					if( coll.gameObject.tag == "ENEMY_ETC3"||coll.gameObject.tag == "ENEMY_ETC")
					{
						if( coll.gameObject.GetComponentInParent<EnemyCtrl>()!=null)
						{
							coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege_Etc();
						}
							if( coll.gameObject.GetComponentInParent<EnemyCtrl_3head>()!=null)
						{
							coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege_Etc();
						}
							if( coll.gameObject.GetComponentInParent<CharacCtrl_enemy>()!=null)

						{
							coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Etc();
						}
					}else
						if(GameObject.FindGameObjectWithTag("DUMMY")!=null)
					{
						
						
						if(coll.gameObject.GetComponentInParent<DummyCtrl>()!=null)
						{
							coll.gameObject.GetComponentInParent<DummyCtrl>().Damege();
						}
						if(coll.gameObject.GetComponentInParent<DummyCtrl1>()!=null)
						{
							coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege_Etc();
						}
						if(coll.gameObject.GetComponentInParent<DummyCtrl2>()!=null)
						{
							coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege_Etc();
						}
						if(coll.gameObject.GetComponentInParent<DummyBossCtrl>()!=null)
						{
							coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege_Etc();
						}
						
						
					}
					else
					{  coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege_Etc();
						
					}
				}
				// Blocking contacts on the non-critical path behave exactly as on the critical
				// path.
				if(coll.gameObject.tag == "COLL_ITEM"||coll.gameObject.tag == "ITEM_E"||coll.gameObject.tag == "ITEM_E2"||coll.gameObject.tag == "ENEMY_DEF")
				{
					Destroy(this.gameObject,destroytime);
					Particle1.SetActive(true);
					this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
					gameObject.tag ="COLL_ITEM";
					sfx.clip=ad[2];
					int sound= EncryptedPlayerPrefs.GetInt("MUSIC",1);	
					
					if(sound==1)
					{
						sfx.Play();	
					}	
				}
				else if(coll.gameObject.tag == "STAR"||coll.gameObject.tag == "DIAMOND"||coll.gameObject.tag == "HP")
				{
					this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
					gameObject.tag ="COLL_ITEM";
					
					
					
					
					sfx.clip=ad[1];
					
					int sound= EncryptedPlayerPrefs.GetInt("MUSIC",1);	
					
					if(sound==1)
					{
						sfx.Play();	
					}
					
				}	
				// Same pinning rule as the critical path except for the lower break force below.
				if(!GameCtrl.instance.ispvp)
				{
					
					
					if(coll.relativeVelocity.magnitude > 19f)
					{

						if( coll.gameObject.tag == "ENEMY_ETC"||coll.gameObject.tag == "ENEMY_HEAD"||coll.gameObject.tag == "ENEMY_BODY"||coll.gameObject.tag == "ENEMY_ETC2"||coll.gameObject.tag == "ENEMY_HEAD2"||coll.gameObject.tag == "ENEMY_BODY2" )
						{
							if(GameObject.FindGameObjectWithTag("YOU")!=null)
							{
								
								if(GameObject.FindGameObjectWithTag("YOU").transform.localScale.x>0.5f)
								{
											this.gameObject.AddComponent<HingeJoint2D>();
									this.gameObject.GetComponent<HingeJoint2D>().connectedBody = coll.gameObject.GetComponent<Rigidbody2D>();
									this.gameObject.GetComponent<HingeJoint2D>().anchor=new Vector2(1.0f,0f);
									this.gameObject.GetComponent<HingeJoint2D>().enableCollision=false;
									this.gameObject.GetComponent<HingeJoint2D>().useLimits =true;
									this.gameObject.GetComponent<HingeJoint2D>().autoConfigureConnectedAnchor =false;
									JointAngleLimits2D lim=this.gameObject.GetComponent<HingeJoint2D>().limits;
									lim.max=10;
									lim.min=0;
									this.gameObject.GetComponent<HingeJoint2D>().limits=lim;
									// 100 here against 120 on the critical path, so a normally
									// thrown blade tears loose a little more easily.
									this.gameObject.GetComponent<HingeJoint2D>().breakForce =100;
									this.gameObject.GetComponent<HingeJoint2D>().breakTorque =80;
								}	
							
							}
							
						}
					}
				}



			
			}
		}
		
		// Checked on every contact, whether or not the blade has already hit something.
		if(coll.gameObject.tag == "WALL")
		{
			// Ends the round only when all hold: count mode is on, no weapons remain, a YOU-tagged
			// object exists and EnemyCtrl2's boss is not finished.
			if(EnemyGen.instance.isCountmode&&EnemyGen.instance.weaponnum<=0&&GameObject.FindGameObjectWithTag("YOU")!=null&&!EnemyCtrl2.instance.isBossFinish)
			{
				
				// The message language follows GameCtrl's isKor flag; the game-over call is the
				// same for both.
				if(GameCtrl.instance.isKor)
				{
					GameCtrl.instance.ShowInfo("무기를 모두 사용했습니다..");
				}else
				{
					GameCtrl.instance.ShowInfo("USE ALL WEAPON..");
				}

				GameCtrl.instance.GameOver();
				
			}
			// Removes the blade immediately, even if a delayed Destroy is already pending from a
			// hit in this same call.
			Destroy(this.gameObject);
		}
		
		
	}


}
