/*
 * Controls the player's fighter in a PvP match. Start loads equipment and saved stats from
 * EncryptedPlayerPrefs and spawns a throwable weapon at the hand; the weapon is launched either by
 * a touch drag-and-release in Update (manual mode) or by the Attack coroutine loop (auto mode).
 * Punch and Punch_Cri swing the hand's hinge motor and give the weapon a velocity scaled per item
 * number, then request the next weapon through MakeItem, whose coroutine first waits out a
 * cooldown computed from the GameCtrl item tables. The shared flags isitemmade, ismaking and
 * ispunching gate these steps so that spawning and swinging do not overlap. The damage methods
 * lower the enegy bar by an amount based on own defense and enemy power; at 0.04 or below the body
 * goes limp, attacking stops and the loss is reported once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;
using System.Collections.Generic;

/// <summary>
/// Reached by other components through the static instance field, which Awake sets before any Start
/// runs.
/// </summary>
public class CharacCtrl_pvp : MonoBehaviour {

	
	public GameObject testObj;
	

	
	
	
	
	/// <summary>
	/// Spawn point for every weapon, copied from ItemPos once in Start, so moving ItemPos
	/// afterwards does not move later spawns.
	/// </summary>
	public Vector3 HandPos;
	/// <summary>
	/// Weapon prefabs indexed by the saved ITEM number; the item numbers handled in the punch
	/// coroutines run up to 43, so the serialized array has to cover those indices.
	/// </summary>
	public GameObject[] Item = new GameObject[6];
	/// <summary>
	/// The weapon instance most recently spawned; Update rotates it while aiming and the punch
	/// coroutines launch it.
	/// </summary>
	public GameObject bullet;
	/// <summary>
	/// Body sprites indexed by the saved BODY number.
	/// </summary>
	public Sprite[] Bodys = new Sprite[10];
	public Vector3 TouchStartPos;
	public Vector3 TouchEndPos;
	/// <summary>
	/// Drag position from the previous Moved frame; only the sign of the vertical difference from
	/// it is used.
	/// </summary>
	public Vector3 TouchEndPos2;

	public GameObject Hand;
	/// <summary>
	/// Reset in Start; the crit rolls in Attack and Update declare local variables of the same
	/// name, so they never write this field.
	/// </summary>
	public int rnd ;
	/// <summary>
	/// Weapon index, reread from prefs at every spawn; it picks the velocity multiplier and which
	/// weapon controller is told to move.
	/// </summary>
	public int itemnum;
	/// <summary>
	/// True from a spawn until a launch begins; Attack and the touch release only launch while it
	/// is set, and the punch coroutines respawn only while it is clear.
	/// </summary>
	public bool isitemmade;

	public static CharacCtrl_pvp instance = null;





	public Text Critxt;

	public GameObject Cri;
	public bool isCri;
	public Image img ;
	public float demage;



	/// <summary>
	/// Health as a 0 to 1 fraction, mirrored into img.fillAmount; a value of 0.04 or less counts as
	/// defeat.
	/// </summary>
	public float enegy;


	public GameObject BodyObj;
	public GameObject HeadObj;
	public GameObject RightHandObj;
	public GameObject RightLegObj;
	public GameObject RightLegLowObj;
	public GameObject LeftHandObj;
	public GameObject LeftLegObj;
	public GameObject LeftLegLowObj;



	public AudioSource sfx ;
	public AudioClip[] ad ;




	public GameObject Ref_Pos;
	public GameObject Shadow;

	public bool iscollbyenemy;
	public Vector2 dir;

	public GameObject[] Helmets;
	public GameObject target;
	/// <summary>
	/// Set by a one-finger touch, cleared on release, on a two-finger touch or with no touch; it
	/// selects FixedUpdate's aiming pose.
	/// </summary>
	public bool isTouchbegan ;
	public int helmet;
	/// <summary>
	/// Remembers the active helmet index so ChangeHelmet can hide it before SetHelmet activates the
	/// newly saved one.
	/// </summary>
	public int helmet_pre;
	public int body;

	public GameObject HPEffect;
	public GameObject DefenseHand;

	public bool isonetouch;
	/// <summary>
	/// True while two fingers are down; it divides every damage amount by ten and selects
	/// FixedUpdate's guard pose.
	/// </summary>
	public bool istwotouch;

	public int sampleuse;
	public bool issampleover;

	/// <summary>
	/// True while a punch coroutine runs; the release in Update and the Attack loop check it before
	/// starting another swing.
	/// </summary>
	public bool ispunching;
	/// <summary>
	/// True while MakeItemIE runs, so MakeItem and MakeItemCrash ignore calls made during the
	/// cooldown.
	/// </summary>
	public bool ismaking;
	public Vector3 StartPos;
	/// <summary>
	/// Multiplier on the weapon cooldown used by MakeItemIE; Start sets it to 1.
	/// </summary>
	public float delayskill;


	public int tutocheck;
	public float touchangle;

	// Use this for initialization
	void Awake()
	{
		// Assigned in Awake so the instance already exists when other components run their Start.
		instance = this;

	}
	private void Start () {


		isfinish = false;
		delayskill = 1f;
		isweaponcrash = false;
		ismaking = false;
		// Sample counter shown through GameCtrl; issampleover below is true only when the SAMPLE
		// flag is exactly 1.
		sampleuse = EncryptedPlayerPrefs.GetInt ("SAMPLEUSE",0);
		GameCtrl.instance.SetSampleItemNumtxt (sampleuse);
		int checksample = EncryptedPlayerPrefs.GetInt ("SAMPLE",0);
		if (checksample == 1) {
			issampleover = true;	
		} else {
			issampleover = false;
		}

		ispunching = false;



		isTouchbegan = false;
		isonetouch = false;
		istwotouch = false;

		SetHelmet ();
		SetBody ();



		sfx = gameObject.GetComponent<AudioSource> ();
		
		Cri = GameObject.Find ("CRI");
		
		Critxt = Cri.GetComponentInChildren<Text>();
			enegy = 1f ;
		// In a field battle health carries over from the saved FIELDENEGY value; otherwise it
		// starts full.
		if (GameCtrl.instance.isfieldbattle) {
			float savedEnegy = 1f ;
			savedEnegy = EncryptedPlayerPrefs.GetFloat ("FIELDENEGY",1f);
			enegy = savedEnegy ;
		}
			// img is bound only when an object named IMG exists, and its fill then shows the
			// starting health.
			if (GameObject.Find ("IMG") != null) {

				GameObject image =	GameObject.Find ("IMG");
				img = image.GetComponentInChildren<Image> ();
				img.fillAmount = enegy;
			}







		// Read after SetBody, so the position belongs to the body as it stands after its collider
		// was rebuilt.
		StartPos = GameObject.FindGameObjectWithTag ("PLAYER_BODY").transform.position;


		 


		rnd = 0 ;
		Critxt.text = string.Empty;

		isitemmade = false;

		iscollbyenemy = false;
		isCri = false ;
			

		
		HandPos = ItemPos.transform.position;


		
		
		Mathf.Clamp(HeadObj.transform.eulerAngles.z,0,30);




		// UI stats are filled first; the first weapon for both this player and the enemy is then
		// spawned without any cooldown.
		SetMyInfo ();
		StartCheckHP ();

		MakeItem_First ();
		GetConandExact ();

		
	}

	public GameObject ItemPos;
	public GameObject Target;
	public float itemangle;
	public float charac_con;
	public float charac_exact;
	/// <summary>
	/// charac_con selects the wait range in Attack and charac_exact selects the auto-aim spread at
	/// spawn; both default to 1.
	/// </summary>
	public void GetConandExact(){
		charac_con = EncryptedPlayerPrefs.GetFloat ("CON", 1);
		charac_exact = EncryptedPlayerPrefs.GetFloat ("EXACT", 1);
	}

	/// <summary>
	/// Item_Cri and Item_Delay are shared tables: weapon entries sit at itemnum, helmet entries at
	/// helmetnum + 44 and body entries at bodynum + 61. Critical is criconst times the weapon value
	/// plus the helmet and body values. Delay is the weapon delay times (1 − (helmet + body) /
	/// 100), divided by delayconst; with a weapon delay of 2, a helmet plus body of 10 and
	/// delayconst 1 this gives 2 × 0.9 = 1.8.
	/// </summary>
	public void SetMyInfo()
	{
		GameCtrl.instance.MyPower.text = "Power : " + GameCtrl.instance.charac_power;
		GameCtrl.instance.MyDefense.text = "Defense : " + GameCtrl.instance.charac_def;
		GameCtrl.instance.MyCritical.text = "Critical : " + (GameCtrl.instance.criconst*GameCtrl.instance.Item_Cri[GameCtrl.instance.itemnum] 
			                                    + GameCtrl.instance.Item_Cri[GameCtrl.instance.helmetnum + 44] 
			                                    + GameCtrl.instance.Item_Cri[GameCtrl.instance.bodynum + 61]);

		GameCtrl.instance.MyDelay.text = "Delay : " + GameCtrl.instance.Item_Delay[GameCtrl.instance.itemnum] * (1 - ((GameCtrl.instance.Item_Delay[GameCtrl.instance.helmetnum + 44] 
			+ GameCtrl.instance.Item_Delay[GameCtrl.instance.bodynum + 61])*0.01f))/GameCtrl.instance.delayconst;

	}
	/// <summary>
	/// Started by name so AttackStop can stop it by name; StopCoroutine with a string only stops
	/// coroutines that were started with a string.
	/// </summary>
	public void AtackStart()
	{
		StartCoroutine ("Attack");
	}

	public void AttackStop()
	{
		StopCoroutine ("Attack");
	}

	/// <summary>
	/// Auto-mode loop. Each pass looks up the enemy head, stores it as Target for the next spawn's
	/// aim, and swings if a weapon is held. After that it waits before the next pass.
	/// </summary>
	IEnumerator Attack()
	{
		while (true) {

			if (GameObject.FindGameObjectWithTag ("ENEMY_HEAD") != null) {
				Target = GameObject.FindGameObjectWithTag ("ENEMY_HEAD");
				if (isitemmade) {
					isitemmade = false;
					// The crit roll draws from 0 up to 100 divided by the crit total and truncates
					// the result; a crit happens when it comes out 0. With a total of 20 the bound
					// is 5, so a crit comes up about one time in five.
					int rnd = (int)Random.Range (0, (100 / (GameCtrl.instance.criconst*GameCtrl.instance.Item_Cri[GameCtrl.instance.itemnum] 
						+ GameCtrl.instance.Item_Cri[GameCtrl.instance.helmetnum + 44] 
						+ GameCtrl.instance.Item_Cri[GameCtrl.instance.bodynum + 61])));
					if (rnd == 0) {
						
						isCri = true;
						if (!ispunching && !isweaponcrash) {
						StartCoroutine (Punch_Cri ());
						ispunching = false;
						}
						
					} else {
						
						isCri = false;
						if (!ispunching && !isweaponcrash) {
						StartCoroutine (Punch ());
						ispunching = false;
						}
					}
				}

			}

			// With integer arguments Random.Range(0, 2) returns 0 or 1, so con 1 waits 0 or 1
			// whole seconds, while con 2 waits anywhere from 0 to 0.8 seconds.
			if (charac_con == 1) {
				float ran = Random.Range (0, 2);
				yield return new WaitForSeconds (ran);
			} else if (charac_con == 2) {
				float ran = Random.Range (0f, 0.8f);
				yield return new WaitForSeconds (ran);
			}
		}
	}


	/// <summary>
	/// HeadObj is looked up after the helmet is activated; FindGameObjectWithTag returns only
	/// active objects.
	/// </summary>
	public void SetHelmet()
	{
		helmet = EncryptedPlayerPrefs.GetInt("HELMET",0);
		helmet_pre = helmet;
		
		Helmets[helmet].SetActive(true);
		HeadObj = GameObject.FindGameObjectWithTag ("PLAYER_HEAD");

	}

	public void SetBody()
	{
		body = EncryptedPlayerPrefs.GetInt ("BODY",0);
		// The old polygon collider is destroyed and a new one added, so the new collider is
		// generated from the sprite that was just set.
		BodyObj.GetComponent<SpriteRenderer>().sprite = Bodys[body];

		Destroy (GameObject.FindGameObjectWithTag("PLAYER_BODY").GetComponent<PolygonCollider2D>());

		BodyObj.AddComponent<PolygonCollider2D>();

	}



	public void Shake()
	{
		iTween.ShakePosition(gameObject, iTween.Hash("x",0.08f, "time", 0.5f));
	}

	/// <summary>
	/// The ismaking check runs now, before the half-second delay; MakeItem checks it again once the
	/// delay ends.
	/// </summary>
	public void MakeItemCrash(){if (!ismaking) {StartCoroutine (MakeItemCrashIE());	}}

	IEnumerator MakeItemCrashIE()
	{
		
		yield return new WaitForSeconds (0.5f);
		
		MakeItem();
	}

	public void MakeItem(){if (!ismaking) {StartCoroutine (MakeItemIE());	}}

	/// <summary>
	/// Spawns at once without a cooldown and then makes the enemy do the same. The integer
	/// Random.Range(-10, 7) yields an offset from -10 to 6 degrees. Auto mode aims at Target,
	/// adding that offset when charac_exact is 1 and otherwise aiming 1.5 degrees below. Manual
	/// mode spawns unrotated, and the player then turns the weapon by dragging.
	/// </summary>
	public void MakeItem_First()
	{
		isweaponcrash = false;
		float randomangle = Random.Range (-10, 7);
		itemnum = EncryptedPlayerPrefs.GetInt ("ITEM",0);
		// Target is set only by the Attack loop; until then itemangle keeps its previous value.
		if(Target !=null)
		{
			itemangle = GetAngle (gameObject.transform.position, Target.transform.position);
		}
		if (GameCtrl.instance.isauto) {
			if (charac_exact == 1) {
			bullet = Instantiate (Item[itemnum], HandPos, Quaternion.Euler (0, 0, itemangle + randomangle));
			} else {
			bullet = Instantiate (Item[itemnum], HandPos, Quaternion.Euler (0, 0, itemangle - 1.5f));
			}
		} else {
			bullet= Instantiate (Item[itemnum], HandPos, Quaternion.identity);
		}
		isitemmade = true;
			
		CharacCtrl_enemy.instance.MakeItem_First ();
	}

	/// <summary>
	/// Angle of the line from vStart to vEnd in degrees, counter-clockwise from +x, in the range
	/// −180 to 180; for example (0,0) to (1,1) gives 45.
	/// </summary>
	public static float GetAngle(Vector3 vStart, Vector3 vEnd)
	{
		Vector3 v = vEnd - vStart;
		return Mathf.Atan2(v.y,v.x) * Mathf.Rad2Deg;
	}
	/// <summary>
	/// The cooldown, computed with the same formula as the Delay text times delayskill, is first
	/// handed to the cooldown display and then waited out. The random offset is drawn before the
	/// wait, but the item number is reread after it, so a change made during the wait is used.
	/// ismaking is cleared one frame after the weapon appears.
	/// </summary>
	IEnumerator MakeItemIE()
	{
		ismaking = true;
		isweaponcrash = false;
		float randomangle = Random.Range (-10, 7);
		CoolTimeCtrl_punch.instance.cooltime = delayskill * GameCtrl.instance.Item_Delay[GameCtrl.instance.itemnum] * (1 - ((GameCtrl.instance.Item_Delay[GameCtrl.instance.helmetnum + 44] 
			                                                                                                      + GameCtrl.instance.Item_Delay[GameCtrl.instance.bodynum + 61])
			*0.01f))/GameCtrl.instance.delayconst;
		CoolTimeCtrl_punch.instance.ResetCooltime ();
		yield return new WaitForSeconds (delayskill * GameCtrl.instance.Item_Delay[GameCtrl.instance.itemnum] * (1 - ((GameCtrl.instance.Item_Delay[GameCtrl.instance.helmetnum + 44] 
			+ GameCtrl.instance.Item_Delay[GameCtrl.instance.bodynum + 61])*0.01f))/GameCtrl.instance.delayconst);

		
		itemnum = EncryptedPlayerPrefs.GetInt ("ITEM",0);
		if(Target !=null)
		{
			itemangle = GetAngle (gameObject.transform.position, Target.transform.position);
		}
		if (GameCtrl.instance.isauto) {
			if (charac_exact == 1) {
				bullet = Instantiate (Item[itemnum], HandPos, Quaternion.Euler (0, 0, itemangle + randomangle));}
			else {
				bullet = Instantiate(Item[itemnum],HandPos, Quaternion.Euler (0,0, itemangle - 1.5f));
			}
		} else {
			bullet= Instantiate (Item[itemnum], HandPos, Quaternion.identity);
		}
		isitemmade = true;
		yield return new WaitForEndOfFrame();
		ismaking = false;
	}

	public void StopCheckHP()
	{
		StopCoroutine ("CheckHP");
	}
	public void StartCheckHP()
	{
		StartCoroutine ("CheckHP");
	}
	/// <summary>
	/// Every 10.5 seconds, while health is below 0.8, asks EnemyGen for an item; it loops until
	/// StopCheckHP stops it by name.
	/// </summary>
	IEnumerator CheckHP()
	{
		while (true) {
			yield return new WaitForSeconds (10.5f);
			if (enegy < 0.8f) {
				EnemyGen.instance.GenItem ();
			}
		}
		
	}

	/// <summary>
	/// Works only while a weapon is held. It destroys every object tagged ITEM, clears the flag,
	/// and requests a replacement through MakeItem, which goes through the full cooldown.
	/// </summary>
	public void ChangeItem()
	{
		if(instance.isitemmade)
		{
			GameObject[] Items = GameObject.FindGameObjectsWithTag("ITEM");
			foreach(GameObject item in Items)
			{
				Destroy(item);
			}
			isitemmade = false;
			MakeItem();
			GameCtrl.instance.SetPvPMyInfoTxt();
		}
	}

	/// <summary>
	/// Hides the helmet recorded in helmet_pre before SetHelmet activates the one now saved.
	/// </summary>
	public void ChangeHelmet()
	{
		Helmets[helmet_pre].SetActive(false);
		SetHelmet();

	}


	public void ChangeBody()
	{

		SetBody ();
	}


	/// <summary>
	/// Normal swing. The hand's hinge motor is driven at speed 600 to swing the arm. The weapon's
	/// family controller is told to move, physics is handed over by clearing isKinematic, and then
	/// a velocity is set unless isweaponcrash is set.
	/// </summary>
	IEnumerator Punch()
	{
		ispunching = true;
		sfx.clip = ad[0];
		int sound =  	EncryptedPlayerPrefs.GetInt("MUSIC",1); 
		if(sound==1)
		{
			sfx.Play();
		}
		
		if(bullet.gameObject !=null)
		{
			
			// The launch direction runs from the weapon's EndPos child to its StartPos child. Its
			// length is the distance between them, so speed scales with that spacing; for example,
			// a dir of (0.1, 0.02) on item 2 gives a velocity of (7, 1.4).
			dir = new Vector2(bullet.gameObject.transform.FindChild("StartPos").transform.position.x - bullet.gameObject.transform.FindChild("EndPos").transform.position.x,
			                  bullet.gameObject.transform.FindChild("StartPos").transform.position.y - bullet.gameObject.transform.FindChild("EndPos").transform.position.y);
			
			
			

			JointMotor2D motor = Hand.GetComponent<HingeJoint2D>().motor;
			motor.motorSpeed = 600;
			motor.maxMotorTorque = 300;
			Hand.GetComponent<HingeJoint2D>().motor = motor;
			Hand.GetComponent<HingeJoint2D>().useMotor = true;
			
			
			
			// In auto mode the arm gets 0.1 seconds of swing before the weapon is released.
			if(GameCtrl.instance.isauto)
			{
				yield return new WaitForSeconds(0.1f);
			}
			

			if(bullet.GetComponent<Rigidbody2D>() !=null)
			{
				
				if(itemnum ==1 || itemnum ==4 ||itemnum ==5)
				{
					stoneCtrl.instance.ismove = true;
					
					
				}
				else if(itemnum ==0 || itemnum ==2 || itemnum ==3 || itemnum ==12 ||itemnum ==13 || itemnum ==20 ||
					itemnum ==21 ||itemnum ==28 ||itemnum ==29 ||itemnum ==36 ||itemnum ==37 ||itemnum ==38 ||itemnum ==39 )
				{
					KnifeCtrl.instance.ismove = true;
					
					
					
				}
				else if(itemnum ==6 || itemnum ==7 ||itemnum ==8 ||itemnum ==9 ||itemnum ==14 ||itemnum ==15 ||itemnum ==16  
					||itemnum ==17 ||itemnum ==22 ||itemnum ==23 ||itemnum ==24 ||itemnum ==25 ||itemnum ==30 ||itemnum ==31 
					||itemnum ==32 ||itemnum ==33 ||itemnum ==40)
				{
					test.instance.ismove = true;
					
					
				}
				else if(itemnum ==10 || itemnum ==11 || itemnum ==18 ||itemnum ==19 || itemnum ==26 ||itemnum ==27 || 
					itemnum ==34 ||itemnum ==35 || itemnum ==41 ||itemnum ==42 ||itemnum ==43)
				{
					AxeCtrl.instance.ismove = true;
					
					
				}
				
				
				bullet.GetComponent<Rigidbody2D>().isKinematic = false;
				
				if(!isweaponcrash)
				{
					if(itemnum ==0 ||itemnum ==1)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 50f ;
					}
					else if(itemnum ==2|| itemnum ==12|| itemnum == 20)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 70f ;
					}
					else if(itemnum ==3|| itemnum ==13|| itemnum ==21)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 60f ;
					}
					else if(itemnum ==4)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 50f ;
					}
					else if(itemnum ==5)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 50f ;
					}
					else if(itemnum ==6 ||itemnum ==14 ||itemnum ==22)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 15f ;
					}
					else if(itemnum ==7 ||itemnum ==15 ||itemnum ==23)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 15f ;
					}
					else if(itemnum ==8 ||itemnum ==16 ||itemnum ==24)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 15f ;
					}
					else if(itemnum ==9 ||itemnum ==17 ||itemnum ==25)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 15f ;
					}
					else if(itemnum ==10 ||itemnum ==18 ||itemnum ==26)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 60f ;
					}
					else if(itemnum ==11 ||itemnum ==19 ||itemnum ==27)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 75f ;
					}
					else if(itemnum ==28 ||itemnum ==29 || itemnum ==36 || itemnum ==37 || itemnum ==38 || itemnum ==39)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 85f ;
					}
					else if(itemnum ==30 ||itemnum ==31 || itemnum ==32 || itemnum ==33 || itemnum ==40)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 25f ;
					}
					else if(itemnum ==34 ||itemnum ==35 || itemnum ==41 || itemnum ==42 || itemnum ==43)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 95f ;
					}
				}
				
			}
			
		}
		
		// Manual mode reverses the motor after 0.2 seconds to bring the arm back; auto mode
		// switches the motor off after 0.3 seconds instead. A new weapon is then requested if none
		// is held.
		if(!GameCtrl.instance.isauto)
		{
			yield return new WaitForSeconds(0.2f);
		
			
			JointMotor2D motor = Hand.GetComponent<HingeJoint2D>().motor;
			motor.motorSpeed = -600;
			motor.maxMotorTorque = 300;
			Hand.GetComponent<HingeJoint2D>().motor = motor;
		}
		else
		{
			yield return new WaitForSeconds(0.3f);
			
			
			JointMotor2D motor = Hand.GetComponent<HingeJoint2D>().motor;
			Hand.GetComponent<HingeJoint2D>().useMotor = false;
		}
		if(!isitemmade)
		{
			MakeItem();
		}
		
		
		// ispunching stays set until one frame after the swing, so a swing cannot start again
		// within the same frame.
		yield return new WaitForEndOfFrame();
		ispunching = false;
	}

	
	



	
	
	
	public void HP()
	{
		// The sound and effect play even when health is already full.
		SoundCtrl.instance.SFX_skill ();
		
		StartCoroutine (HPEffectIE ());
		// Healing adds 0.3 to the bar, up to full, but only when it is below full.
		if (enegy < 1f) {
			enegy = Mathf.Clamp(enegy + 0.3f, 0f, 1f);
			img.fillAmount = enegy;
		}
		
	}

	/// <summary>
	/// Refills health to 1 at any level.
	/// </summary>
	public void HP_FULL()
	{
		
		StartCoroutine (HPEffectIE ());
		
		enegy = 1f ;
		img.fillAmount = enegy ;
		
	}



	IEnumerator HPEffectIE()
	{
		HPEffect.SetActive (true);
		
		yield return new WaitForSeconds (0.8f);
		
		HPEffect.SetActive (false);
	}
	
	
	/// <summary>
	/// Damage is 1 / (k × 3 × own defense / enemy power), which equals enemy power / (3k ×
	/// defense). k is 1 here, 2 for Head and Body_Cri, 4 for Body, 5 for Etc_Cri and 10 for Etc,
	/// and a two-finger guard multiplies k by 10. With defense 10 and power 30 this hit removes the
	/// whole bar, or 0.1 while guarding. A defense of 0 makes the float damage infinite, and an
	/// enemy power of 0 makes it 0.
	/// </summary>
	public void Head_Cri()
	{
		// Only the two head methods heal the enemy when the first YouJewel object is active.
		if (GameCtrl.instance.YouJewel [0].active) {
			CharacCtrl_enemy.instance.HP();
		}

		Shake ();
		GameCtrl.instance.ShakeCam ();
		sfx.clip = ad[1];
		int sound =  	EncryptedPlayerPrefs.GetInt("MUSIC",1); 
		if(sound==1)
		{
			sfx.Play();
		}

		if(istwotouch)
		{
			enegy = enegy - (1f/(10f * ((3f* GameCtrl.instance.charac_def)/CharacCtrl_enemy.instance.pvp_power)));
		}
		else
		{
		enegy = enegy - (1f/(1f * ((3f* GameCtrl.instance.charac_def)/CharacCtrl_enemy.instance.pvp_power)));
		}
		// Defeat: the body is freed from its hinge, attacking stops, and isfinish lets PvP_Lose
		// fire only once even if more hits land.
		if(enegy <=0.04)
		{
			img.fillAmount = enegy ;
			
			DestroyHingeInBody();
			
			AttackStop();
			if(!isfinish)
			{
				isfinish = true;
				GameCtrl.instance.PvP_Lose();
			}
			
		}
		else
		{
			img.fillAmount = enegy ;
		}
	}
	
	/// <summary>
	/// k is 2 here, so with defense 10 and power 30 a hit removes 0.5, or 0.05 while guarding.
	/// </summary>
	public void Body_Cri()
	{
		
		Shake ();
		GameCtrl.instance.ShakeCam ();
		sfx.clip = ad[1];
		int sound =  	EncryptedPlayerPrefs.GetInt("MUSIC",1); 
		if(sound==1)
		{
			sfx.Play();
		}

		if(istwotouch)
		{
			enegy = enegy - (1f/(20f * ((3f* GameCtrl.instance.charac_def)/CharacCtrl_enemy.instance.pvp_power)));
		}
		else
		{
		enegy = enegy - (1f/(2f* ((3f* GameCtrl.instance.charac_def)/CharacCtrl_enemy.instance.pvp_power)));
		}
		if(enegy <=0.04)
		{
			img.fillAmount = enegy ;
			
			DestroyHingeInBody();
			
			AttackStop();
			if(!isfinish)
			{
				isfinish = true;
				GameCtrl.instance.PvP_Lose();
			}
			
		}
		else
		{
			img.fillAmount = enegy ;
		}
	}
	
	/// <summary>
	/// k is 5 here: 0.2 of the bar in the same example, or 0.02 while guarding.
	/// </summary>
	public void Etc_Cri()
	{
		
		Shake ();
		GameCtrl.instance.ShakeCam ();
		sfx.clip = ad[1];
		int sound =  	EncryptedPlayerPrefs.GetInt("MUSIC",1); 
		if(sound==1)
		{
			sfx.Play();
		}

		if(istwotouch)
		{
		enegy = enegy - (1f/(50f * ((3f* GameCtrl.instance.charac_def)/CharacCtrl_enemy.instance.pvp_power)));
		}
		else
		{
			enegy = enegy - (1f/(5f* ((3f* GameCtrl.instance.charac_def)/CharacCtrl_enemy.instance.pvp_power)));
		}
		if(enegy <=0.04)
		{
			img.fillAmount = enegy ;
			
			DestroyHingeInBody();
			
			AttackStop();
			if(!isfinish)
			{
				isfinish = true;
				GameCtrl.instance.PvP_Lose();
			}
			
		}
		else
		{
			img.fillAmount = enegy ;
		}
	}
	
	/// <summary>
	/// k is 2, the same as Body_Cri, and the enemy heals as in Head_Cri.
	/// </summary>
	public void Head()
	{
		if (GameCtrl.instance.YouJewel [0].active) {
			CharacCtrl_enemy.instance.HP();
		}
		Shake ();
		GameCtrl.instance.ShakeCam ();
		sfx.clip = ad[1];
		int sound =  	EncryptedPlayerPrefs.GetInt("MUSIC",1); 
		if(sound==1)
		{
			sfx.Play();
		}

		if(istwotouch)
		{
		enegy = enegy - (1f/(20f * ((3f* GameCtrl.instance.charac_def)/CharacCtrl_enemy.instance.pvp_power)));
		}
		else
		{
			enegy = enegy - (1f/(2f * ((3f* GameCtrl.instance.charac_def)/CharacCtrl_enemy.instance.pvp_power)));
		}
		if(enegy <=0.04)
		{
			img.fillAmount = enegy ;
			
			DestroyHingeInBody();
			
			AttackStop();
			if(!isfinish)
			{
				isfinish = true;
				GameCtrl.instance.PvP_Lose();
			}
			
		}
		else
		{
			
			img.fillAmount = enegy ;
		}
	}
	
	/// <summary>
	/// k is 4 here: 0.25 of the bar in the example.
	/// </summary>
	public void Body()
	{
		Shake ();
		GameCtrl.instance.ShakeCam ();
		sfx.clip = ad[1];
		int sound =  	EncryptedPlayerPrefs.GetInt("MUSIC",1); 
		if(sound==1)
		{
			sfx.Play();
		}
	
		if(istwotouch)
		{
		enegy = enegy - (1f/(40f * ((3f* GameCtrl.instance.charac_def)/CharacCtrl_enemy.instance.pvp_power)));
		}
		else
		{
			enegy = enegy - (1f/(4f * ((3f* GameCtrl.instance.charac_def)/CharacCtrl_enemy.instance.pvp_power)));
		}
		if(enegy <=0.04)
		{
			img.fillAmount = enegy ;
			
			DestroyHingeInBody();
			
			AttackStop();
			if(!isfinish)
			{
				isfinish = true;
				GameCtrl.instance.PvP_Lose();
			}
			
		}
		else
		{
			img.fillAmount = enegy ;
		}
	}
	
	/// <summary>
	/// k is 10 here, the lightest hit: 0.1 of the bar, or 0.01 while guarding.
	/// </summary>
	public void Etc()
	{
		Shake ();
		GameCtrl.instance.ShakeCam ();
		sfx.clip = ad[1];
		int sound =  	EncryptedPlayerPrefs.GetInt("MUSIC",1); 
		if(sound==1)
		{
			sfx.Play();
		}

		if(istwotouch)
		{
			enegy = enegy - (1f/(100f * ((3f* GameCtrl.instance.charac_def)/CharacCtrl_enemy.instance.pvp_power)));
		}
		else
		{
		enegy = enegy - (1f/(10f * ((3f* GameCtrl.instance.charac_def)/CharacCtrl_enemy.instance.pvp_power)));
		}
		if(enegy <=0.04)
		{
			img.fillAmount = enegy ;
			
			DestroyHingeInBody();
			
			AttackStop();
			if(!isfinish)
			{
				isfinish = true;
				GameCtrl.instance.PvP_Lose();
			}
			
		}
		else
		{
			img.fillAmount = enegy ;
		}
	}
	
	/// <summary>
	/// Hides the shadow and lets the body fall freely by making it non-kinematic, clearing its
	/// constraints and destroying its hinge; the limbs keep their own hinges.
	/// </summary>
	public void DestroyHingeInBody()
	{
		
		Shadow.SetActive (false);
		BodyObj.GetComponent<Rigidbody2D>().isKinematic = false ;
		
		if(GameObject.FindGameObjectWithTag("PLAYER_BODY")!=null)
		{
			GameObject.FindGameObjectWithTag("PLAYER_BODY").GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
			Destroy(GameObject.FindGameObjectWithTag("PLAYER_BODY").GetComponent<HingeJoint2D>());
		}

		
		
	}
	
	/// <summary>
	/// Shows the word for one second with a 0.2-second scale punch on the CRI object.
	/// </summary>
	IEnumerator ShowCriTxt() {
		Critxt.text = "Critical";
		iTween.PunchScale(Cri.gameObject, iTween.Hash("x", 0.3f,"y", 0.3f,"z", 0.3f, "time", 0.2f , "delay", 0));
		
		yield return new WaitForSeconds(1f);
		
		Critxt.text = string.Empty;
		
		
	}
	
	
	/// <summary>
	/// Crit swing, which follows Punch with these differences. It shows the crit text. Stone, knife
	/// and axe weapons get a gravity scale of 0.5 (the knife's is scaled by timeScale). Speeds are
	/// 1.5 times a base that is lower than Punch's for some item groups. In auto mode the arm
	/// returns with motor speed −700 instead of the motor being switched off.
	/// </summary>
	IEnumerator Punch_Cri()
	{
		ispunching = true;
		StartCoroutine(ShowCriTxt());
		sfx.clip = ad[0];
		int sound =  	EncryptedPlayerPrefs.GetInt("MUSIC",1); 
		if(sound==1)
		{
			sfx.Play();
		}
		
		
		
		if(bullet.gameObject !=null)
		{
			
			dir = new Vector2(bullet.gameObject.transform.FindChild("StartPos").transform.position.x - bullet.gameObject.transform.FindChild("EndPos").transform.position.x,
			                  bullet.gameObject.transform.FindChild("StartPos").transform.position.y - bullet.gameObject.transform.FindChild("EndPos").transform.position.y);
			
			JointMotor2D motor = Hand.GetComponent<HingeJoint2D>().motor;
			motor.motorSpeed = 600;
			motor.maxMotorTorque = 300;
			Hand.GetComponent<HingeJoint2D>().motor = motor;
			Hand.GetComponent<HingeJoint2D>().useMotor = true;
			
			if(GameCtrl.instance.isauto)
			{
				yield return new WaitForSeconds(0.1f);
			}
			
			if(bullet.GetComponent<Rigidbody2D>() !=null)
			{
				
				if(itemnum ==1 || itemnum ==4 ||itemnum ==5)
				{
					stoneCtrl.instance.ismove = true;
					bullet.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
					
				}
				else if(itemnum ==0 || itemnum ==2 || itemnum ==3 || itemnum ==12 ||itemnum ==13 || itemnum ==20 || 
					itemnum ==21 ||itemnum ==28 ||itemnum ==29 ||itemnum ==36 ||itemnum ==37 ||itemnum ==38 ||itemnum ==39 )
				{
					KnifeCtrl.instance.ismove = true;
					bullet.GetComponent<Rigidbody2D>().gravityScale = 0.5f * Time.timeScale;
					
					
				}
				else if(itemnum ==6 || itemnum ==7 ||itemnum ==8 ||itemnum ==9 ||itemnum ==14 ||itemnum ==15 ||itemnum ==16  
					||itemnum ==17 ||itemnum ==22 ||itemnum ==23 ||itemnum ==24 ||itemnum ==25 ||itemnum ==30 ||itemnum ==31 
					||itemnum ==32 ||itemnum ==33 ||itemnum ==40)
				{
					test.instance.ismove = true;
					
					
				}
				else if(itemnum ==10 || itemnum ==11 || itemnum ==18 ||itemnum ==19 || itemnum ==26 ||itemnum ==27 || 
					itemnum ==34 ||itemnum ==35 || itemnum ==41 ||itemnum ==42 ||itemnum ==43)
				{
					AxeCtrl.instance.ismove = true;
					bullet.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
					
				}
				
				
				bullet.GetComponent<Rigidbody2D>().isKinematic = false;
				float cri_vel = 1.5f;
				if(!isweaponcrash)
				{
					if(itemnum ==0 ||itemnum ==1)
					{
						// For example, item 0 launches at 50 × 1.5 = 75 times dir, against 50 in a
						// normal swing.
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 50f * cri_vel;
					}
					else if(itemnum ==2|| itemnum ==12 ||itemnum == 20)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 70f * cri_vel;
					}
					else if(itemnum ==3|| itemnum ==13|| itemnum ==21)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 60f * cri_vel;
					}
					else if(itemnum ==4)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 50f * cri_vel;
					}
					else if(itemnum ==5)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 50f * cri_vel;
					}
					else if(itemnum ==6 ||itemnum ==14 ||itemnum ==22)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 15f * cri_vel;
					}
					else if(itemnum ==7 ||itemnum ==15 ||itemnum ==23)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 15f * cri_vel;
					}
					else if(itemnum ==8 ||itemnum ==16 ||itemnum ==24)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 15f * cri_vel;
					}
					else if(itemnum ==9 ||itemnum ==17 ||itemnum ==25)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 15f * cri_vel;
					}
					else if(itemnum ==10 ||itemnum ==18 ||itemnum ==26)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 60f * cri_vel;
					}
					else if(itemnum ==11 ||itemnum ==19 ||itemnum ==27)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 65f * cri_vel;
					}
					else if(itemnum ==28 ||itemnum ==29 || itemnum ==36 || itemnum ==37 || itemnum ==38 || itemnum ==39)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 75f * cri_vel;
					}
					else if(itemnum ==30 ||itemnum ==31 || itemnum ==32 || itemnum ==33 || itemnum ==40)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 20f * cri_vel;
					}
					else if(itemnum ==34 ||itemnum ==35 || itemnum ==41 || itemnum ==42 || itemnum ==43)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 75f * cri_vel;
					}
				}
				
				
			}
			
		}
		
		if(!GameCtrl.instance.isauto)
		{
			yield return new WaitForSeconds(0.2f);
			
			
			JointMotor2D motor = Hand.GetComponent<HingeJoint2D>().motor;
			motor.motorSpeed = -600;
			motor.maxMotorTorque = 300;
			Hand.GetComponent<HingeJoint2D>().motor = motor;
		}
		else
		{
			yield return new WaitForSeconds(0.3f);
			
			
			JointMotor2D motor = Hand.GetComponent<HingeJoint2D>().motor;
			motor.motorSpeed = -700;
			motor.maxMotorTorque = 300;
			Hand.GetComponent<HingeJoint2D>().motor = motor;
		}
		if(!isitemmade)
		{
			MakeItem();
		}
		
		
		
		yield return new WaitForEndOfFrame();
		ispunching = false;
	}

	/// <summary>
	/// Set the first time health reaches the defeat threshold, so PvP_Lose is called only once;
	/// Start clears it.
	/// </summary>
	public bool isfinish;
	/// <summary>
	/// While set, the punch coroutines give the weapon no launch velocity and Attack does not start
	/// a swing; every spawn clears it.
	/// </summary>
	public bool isweaponcrash;
	
	void FixedUpdate () {
		
		// The limb angles are forced every physics step while the player aims, so the ragdoll
		// joints cannot drift out of the pose. A right limb is set only while its hinge still
		// exists, so a limb that has gone limp is left alone.
		if(isTouchbegan && !istwotouch)
		{
			if(RightLegObj.GetComponent<HingeJoint2D>() !=null)
			{
				RightLegObj.transform.eulerAngles= new Vector3(0,0,130);
				
			}
			
			
			
			
			if(RightLegLowObj.GetComponent<HingeJoint2D>() !=null)
			{
				RightLegLowObj.transform.eulerAngles= new Vector3(0,0,-10);
				
			}
			
			
			
			if(RightHandObj.GetComponent<HingeJoint2D>() !=null)
			{
				RightHandObj.transform.eulerAngles= new Vector3(0,0,-80);
				
			}
			
			
			
			LeftHandObj.transform.eulerAngles= new Vector3(0,0,70);
			
			LeftLegObj.transform.eulerAngles= new Vector3(0,0,-40);
			LeftLegLowObj.transform.eulerAngles= new Vector3(0,0,-20);
					
					
		}
		// Guard pose while two fingers are down: the same legs and left arm as in the aiming pose,
		// but the right hand is raised to 25 degrees.
		if(!isTouchbegan && istwotouch)
		{

			LeftHandObj.transform.eulerAngles= new Vector3(0,0,70);
			
			LeftLegObj.transform.eulerAngles= new Vector3(0,0,-40);
			LeftLegLowObj.transform.eulerAngles= new Vector3(0,0,-20);
			if(RightHandObj.GetComponent<HingeJoint2D>() !=null)
			{
				RightHandObj.transform.eulerAngles= new Vector3(0,0,25);
			}
			
			
			
			
			if(RightLegObj.GetComponent<HingeJoint2D>() !=null)
			{
				RightLegObj.transform.eulerAngles= new Vector3(0,0,130);
			}
			
			
			
			if(RightLegLowObj.GetComponent<HingeJoint2D>() !=null)
			{
				RightLegLowObj.transform.eulerAngles= new Vector3(0,0,-10);
			}
		}
		
	}


	/// <summary>
	/// Manual controls, active only outside auto mode, after the match has started and while no
	/// pause, shop or reward popup is showing.
	/// </summary>
	void Update()
	{
		
		if(!GameCtrl.instance.isauto &&GameCtrl.instance.ispvpstart &&!GameCtrl.instance.PausePopup.active
		   && !GameCtrl.instance.Popup_Shop.active && !GameCtrl.instance.RewardPopup.active)
		{
			
			// Each nested test lets input through only if the first touch lies outside one of the
			// skill buttons; with no touch the chain passes, so the reset at the bottom still
			// runs.
			if(Input.touchCount ==0 || !RectTransformUtility.RectangleContainsScreenPoint(GameCtrl.instance.m_Button,Input.GetTouch(0).position,Camera.main)) 
			{
				if(Input.touchCount ==0 || !RectTransformUtility.RectangleContainsScreenPoint(GameCtrl.instance.storm_Button,Input.GetTouch(0).position,Camera.main)) 
				{
					if(Input.touchCount ==0 || !RectTransformUtility.RectangleContainsScreenPoint(GameCtrl.instance.healing_Button,Input.GetTouch(0).position,Camera.main)) 
					{
						if(Input.touchCount ==0 || !RectTransformUtility.RectangleContainsScreenPoint(GameCtrl.instance.delay_Button,Input.GetTouch(0).position,Camera.main)) 
						{
							if(Input.touchCount ==0 || !RectTransformUtility.RectangleContainsScreenPoint(GameCtrl.instance.Cooltime_Button,Input.GetTouch(0).position,Camera.main)) 
							{
							if(Input.touchCount ==1)
							{
								// Going from two fingers to one enters aiming at once. Joint
								// limits and motors are released so FixedUpdate can pose the limbs
								// freely, and the lower right leg stops falling.
								if(istwotouch)
								{
									
									istwotouch = false;
									isTouchbegan = true;
									
									RightLegLowObj.GetComponent<Rigidbody2D>().gravityScale = 0;
									if(RightLegObj.GetComponent<HingeJoint2D>() !=null)
									{
										RightLegObj.GetComponent<HingeJoint2D>().useLimits = false;
										RightLegObj.GetComponent<HingeJoint2D>().useMotor = false;
									}
									if(RightLegLowObj.GetComponent<HingeJoint2D>() !=null)
									{
										RightLegLowObj.GetComponent<HingeJoint2D>().useLimits = false;
										RightLegLowObj.GetComponent<HingeJoint2D>().useMotor = false;
										
									}
									if(LeftHandObj.GetComponent<HingeJoint2D>() !=null)
									{
										LeftHandObj.GetComponent<HingeJoint2D>().useLimits = false;
										LeftHandObj.GetComponent<HingeJoint2D>().useMotor = false;
										
									}
									if(LeftLegLowObj.GetComponent<HingeJoint2D>() !=null)
									{
										LeftLegLowObj.GetComponent<HingeJoint2D>().useLimits = false;
										LeftLegLowObj.GetComponent<HingeJoint2D>().useMotor = false;
										
									}
									if(LeftLegObj.GetComponent<HingeJoint2D>() !=null)
									{
										LeftLegObj.GetComponent<HingeJoint2D>().useLimits = false;
										LeftLegObj.GetComponent<HingeJoint2D>().useMotor = false;
										
									}
									
									
								}
								
								Touch touch = Input.GetTouch(0);
								

									// A new single touch starts aiming and releases the limb
									// joints in the same way.
									if (Input.GetTouch(0).phase == TouchPhase.Began)
									{
										isTouchbegan = true;
										RightLegLowObj.GetComponent<Rigidbody2D>().gravityScale = 0;
										if(RightLegObj.GetComponent<HingeJoint2D>() !=null)
										{
											RightLegObj.GetComponent<HingeJoint2D>().useLimits = false;
											RightLegObj.GetComponent<HingeJoint2D>().useMotor = false;
										}
										if(RightLegLowObj.GetComponent<HingeJoint2D>() !=null)
										{
											RightLegLowObj.GetComponent<HingeJoint2D>().useLimits = false;
											RightLegLowObj.GetComponent<HingeJoint2D>().useMotor = false;
											
										}
										if(LeftHandObj.GetComponent<HingeJoint2D>() !=null)
										{
											LeftHandObj.GetComponent<HingeJoint2D>().useLimits = false;
											LeftHandObj.GetComponent<HingeJoint2D>().useMotor = false;
											
										}
										if(LeftLegObj.GetComponent<HingeJoint2D>() !=null)
										{
											LeftLegObj.GetComponent<HingeJoint2D>().useLimits = false;
											LeftLegObj.GetComponent<HingeJoint2D>().useMotor = false;
											
										}
										if(LeftLegLowObj.GetComponent<HingeJoint2D>() !=null)
										{
											LeftLegLowObj.GetComponent<HingeJoint2D>().useLimits = false;
											LeftLegLowObj.GetComponent<HingeJoint2D>().useMotor = false;
											
										}
										
									}
									
									else if (Input.GetTouch(0).phase == TouchPhase.Moved && isTouchbegan)
									{
										SoundCtrl.instance.SFX_drag ();
										TouchEndPos = touch.position;
										// Only the direction of vertical movement counts: each
										// Moved frame turns the weapon by plus or minus sensval
										// degrees, whatever the drag distance.
										float touchYangle = (TouchEndPos.y - TouchEndPos2.y);
										
										if(touchYangle >0)
										{
											touchYangle=1* GameCtrl.instance.sensval;
										}
										else if (touchYangle <0) {
											touchYangle = -1* GameCtrl.instance.sensval;
										}
										
										if(isitemmade)
										{
											bullet.transform.Rotate(new Vector3(0,0,1) * touchYangle) ;
											
											// The head follows at 1.25 times the weapon step and
											// the body at one twentieth of it, but only while the
											// head angle is between 0 and 30 or above 340. Once
											// the head leaves that band it stops following.
											if((HeadObj.transform.eulerAngles.z >0 && HeadObj.transform.eulerAngles.z <30) || (HeadObj.transform.eulerAngles.z >340 && HeadObj.transform.eulerAngles.z <=360))
											{
												HeadObj.transform.Rotate(new Vector3(0,0,1) * touchYangle/0.8f);
												BodyObj.transform.Rotate(new Vector3(0,0,1) * touchYangle/20) ;
											}
											else{
												HeadObj.transform.Rotate(new Vector3(0,0,1) * 0);
												BodyObj.transform.Rotate(new Vector3(0,0,1) * 0) ;
											}
											
											
											
										}
										
										TouchEndPos2 = TouchEndPos;
										
									}
										else if(Input.GetTouch(0).phase == TouchPhase.Ended&& isTouchbegan && isitemmade)
									{
										
										// The flag is cleared before the swing starts, so the
										// punch coroutine requests a new weapon when it ends. The
										// leg gravity, limb limits and motors are restored to
										// their resting settings.
										isitemmade=false;
										isTouchbegan = false;
										
										HeadObj.transform.Rotate(new Vector3(0,0,1) * 0);
										BodyObj.transform.Rotate(new Vector3(0,0,1) * 0) ;
										
										
										RightLegLowObj.GetComponent<Rigidbody2D>().gravityScale = 2;
										if(RightLegObj.GetComponent<HingeJoint2D>() !=null)
										{
											RightLegObj.GetComponent<HingeJoint2D>().useLimits = true;
											RightLegObj.GetComponent<HingeJoint2D>().useMotor = true;
										}
										if(RightLegLowObj.GetComponent<HingeJoint2D>() !=null)
										{
											RightLegLowObj.GetComponent<HingeJoint2D>().useLimits = true;
											RightLegLowObj.GetComponent<HingeJoint2D>().useMotor = true;
											
										}
										if(LeftHandObj.GetComponent<HingeJoint2D>() !=null)
										{
											LeftHandObj.GetComponent<HingeJoint2D>().useLimits = true;
											LeftHandObj.GetComponent<HingeJoint2D>().useMotor = true;
											
										}
										if(LeftLegObj.GetComponent<HingeJoint2D>() !=null)
										{
											LeftLegObj.GetComponent<HingeJoint2D>().useLimits = true;
											LeftLegObj.GetComponent<HingeJoint2D>().useMotor = true;
											
										}
										if(LeftLegLowObj.GetComponent<HingeJoint2D>() !=null)
										{
											LeftLegLowObj.GetComponent<HingeJoint2D>().useLimits = true;
											LeftLegLowObj.GetComponent<HingeJoint2D>().useMotor = true;
											
										}
										
										// Same crit roll as in Attack, but the helmet and body
										// offsets use this class's helmet and body fields. Unlike
										// Attack, it does not check isweaponcrash before swinging.
										int rnd = (int)Random.Range (0, (100 / (GameCtrl.instance.criconst*GameCtrl.instance.Item_Cri[GameCtrl.instance.itemnum] 
											+ GameCtrl.instance.Item_Cri[helmet + 44] 
											+ GameCtrl.instance.Item_Cri[body + 61])));
										if(rnd== 0)
										{
											
											isCri = true;
											if(!ispunching)
											{
												StartCoroutine(Punch_Cri());
											}
											
										}
										else
										{
											isCri = false;
											if(!ispunching)
											{
												StartCoroutine(Punch());
											}
										}
									}
								
								
							}
							
							
							// Two fingers switch to the guard: damage is divided by ten and
							// FixedUpdate holds the guard pose.
							if(Input.touchCount==2)
							{
								
								{
									istwotouch =true;
									isTouchbegan = false;
								}
								
							}
							
							
							// With no fingers down both flags clear, and FixedUpdate stops posing
							// the limbs.
							if(Input.touchCount==0)
							{
								{
									istwotouch =false;
									isTouchbegan = false;
								}
								
							}
							
							
							
							
							}
						}
					}
				}
			}
		}
	}
}
