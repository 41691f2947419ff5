/*
 * Runs the computer-controlled opponent in a PvP fight: it builds the opponent's look and stats,
 * spawns and throws weapons on a timer, and lowers its health bar when it is hit. Start copies the
 * opponent's stats from GameCtrl through LoadInfo and then applies helmet and body, so those two
 * steps need LoadInfo to run first. Thrown weapons move through three flags: MakeItemIE spawns a
 * weapon and sets isitemmade, the Attack coroutine clears that flag and starts Punch or Punch_Cri,
 * and a punch that finds isitemmade false calls MakeItem to begin the next cycle. The hit methods
 * (Head, Body, Etc and their critical forms) take health from enegy, and the first one to bring it
 * down to 0.04 or less calls GameCtrl.PvP_Win.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.Storage;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class CharacCtrl_enemy : MonoBehaviour {
	public GameObject testObj;
	/// <summary>
	/// Spawn point for weapons. Start copies it from ItemPos once, so later spawns use that first
	/// position even if ItemPos moves.
	/// </summary>
	public Vector3 HandPos;
	public GameObject bullet;

	public Vector3 TouchStartPos;
	public Vector3 TouchEndPos;
	public Vector3 TouchEndPos2;

    /// <summary>
    /// Weapon prefabs, indexed by pvp_itemnum. The punch code checks indexes up to 43, so the array
    /// set in the inspector needs an entry at whatever index GameCtrl supplies.
    /// </summary>
    public GameObject[] Item = new GameObject[6];
    public GameObject Hand;

	public int rnd;

	public int itemnum;

	/// <summary>
	/// Set when a weapon is ready in the hand. The Attack loop clears it before it throws, and a
	/// punch that ends with it still false asks for a new weapon.
	/// </summary>
	public bool isitemmade;

	/// <summary>
	/// Set in Awake, so other scripts can use it from their Start onward.
	/// </summary>
	public static CharacCtrl_enemy instance;
	public Text Critxt;

	public GameObject Cri;

	public Sprite[] Bodys = new Sprite[10];

	public bool isCri;

	public Image img;
	public float demage;
	/// <summary>
	/// Health as a 0..1 fraction. It is written straight into img.fillAmount, and at 0.04 or less
	/// the fight ends.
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

    public AudioSource sfx;

    public AudioClip[] ad;

    public GameObject Ref_Pos;

    public GameObject Shadow;

    public bool iscollbyenemy;

    public Vector2 dir;

	public GameObject[] Helmets;

    public GameObject target;

    public bool isTouchbegan;

    public int helmet;

    /// <summary>
    /// ChangeHelmet hides the helmet at this index, so the caller must set it to the helmet that is
    /// showing before it changes pvp_helmetnum.
    /// </summary>
    public int helmet_pre;

	public int body;

  	public GameObject HPEffect;

  	public GameObject DefenseHand;

    public bool isonetouch;
    /// <summary>
    /// While true, every hit takes a fixed 0.01 from enegy and skips the defense formula.
    /// </summary>
    public bool istwotouch;

  	public int sampleuse;
  	public bool issampleover;

  	/// <summary>
  	/// Stops Attack from starting a second punch while one is still running. The punch coroutine
  	/// clears it one frame after it ends.
  	/// </summary>
  	public bool ispunching;

  	/// <summary>
  	/// Guards MakeItemIE so that only one spawn wait runs at a time. MakeItem and MakeItemCrash do
  	/// nothing while it is set.
  	/// </summary>
  	public bool ismaking;

	public Vector3 StartPos;

  	public float delayskill;

  	public int tutocheck;

	public float touchangle;

  	public GameObject ItemPos;

	public GameObject Target;

	public float itemangle;

  	public int pvp_itemnum;
  	public int pvp_helmetnum;
    public int pvp_bodynum;

    public float pvp_power;
    public float pvp_defense;
  	public float pvp_critical;
  	public float pvp_delay;
  	public float pvp_con;
  	public float pvp_exact;
  	/// <summary>
  	/// Underscore-separated flags, one for each of the seven jewel slots, parsed in LoadInfo.
  	/// </summary>
  	public string pvp_jewel;

  	public bool isfindimg;

  	public bool isfindTarget;

  	/// <summary>
  	/// When set, punches still swing the hand but give the weapon no launch velocity. Each new
  	/// spawn clears it.
  	/// </summary>
  	public bool isweaponcrash;


  	public bool iscoll;

  	/// <summary>
  	/// Makes sure PvP_Win is called only once, even when more hits land after health runs out.
  	/// </summary>
  	public bool isfinish;

	void Awake(){  
		instance = this;  
	} 

	void Start () {
		isfinish = false;
		iscoll = false;
		isweaponcrash = false;
		isfindTarget = false;
		isfindimg = false;
		delayskill = 1;
		ismaking = false;
		// The saved SAMPLEUSE count goes into the GameCtrl text. A saved SAMPLE value of exactly 1
		// marks the sample as used up, and any other value does not.
		sampleuse = EncryptedPlayerPrefs.GetInt ("SAMPLEUSE", 0);
		GameCtrl.instance.SetSampleItemNumtxt (sampleuse);
		int sample = EncryptedPlayerPrefs.GetInt ("SAMPLE", 0);
		if (sample == 1) {
			issampleover = true;
		} else {
			issampleover = false;   
		}
		ispunching = false;


		isTouchbegan = false;
		isonetouch = false;
		istwotouch = false;

        // LoadInfo must come first, because SetHelmet and SetBody index their arrays with the pvp
        // numbers it copies.
        LoadInfo();
        SetHelmet();
        SetBody();
			
	    sfx = gameObject.GetComponent<AudioSource>();

		// CRI_E must be in the scene, or the next line throws. The critical text starts out blank.
		Cri = GameObject.Find("CRI_E");
		Critxt = Cri.GetComponentInChildren<Text>();

		enegy = 1;

		// The health image may not exist yet. If it is missing here, FixedUpdate keeps looking
		// until it appears.
		if (GameObject.Find ("IMG_E") != null) {
			isfindimg = true;
			GameObject imageObj = GameObject.Find ("IMG_E");
			img = imageObj.GetComponentInChildren<Image> ();
			img.fillAmount = enegy;
		}


		// Keeps the body's position at the start of the fight.
		StartPos = GameObject.FindGameObjectWithTag ("ENEMY_BODY").transform.position;

		rnd = 0;

		Critxt.text = string.Empty;

		isitemmade = false;

		iscollbyenemy = false;

		isCri = false;

		HandPos = ItemPos.transform.position;





		float headAngle =  Mathf.Clamp (HeadObj.transform.eulerAngles.z, 0f, 30f);
		// Starts the loop that calls GenItem every 10.5 seconds while health is below 0.8.
		StartCheckHP ();



	}

	/// <summary>
	/// Spawns the first weapon at once, with no wait for pvp_delay. It sets isitemmade and
	/// isfindTarget only when an object tagged PLAYER_HEAD exists, but it clears iscoll in every
	/// case.
	/// </summary>
	public void MakeItem_First(){
		isweaponcrash = false;
		// The integer overload gives whole degrees from -10 to 6, which are used only when
		// pvp_exact is 1.
		float randomangle = Random.Range (-10, 7);
		itemnum = pvp_itemnum;
		Target = GameObject.FindGameObjectWithTag ("PLAYER_HEAD");
		if (Target != null) {
			// The weapon is rotated 180 degrees about x and aimed by z at the player's head. Euler
			// z adds either the random spread or a fixed -1.5 degrees.
			itemangle = GetAngle (transform.position, Target.transform.position);
			if (pvp_exact == 1) {
				bullet = Instantiate (Item [itemnum], HandPos, Quaternion.Euler (180, 0f, itemangle + randomangle));
			} else {
				bullet = Instantiate (Item [itemnum], HandPos, Quaternion.Euler (180, 0f, itemangle - 1.5f));
			}
			isitemmade = true;
			isfindTarget = true;
		}
		iscoll = false;


	}

    /// <summary>
    /// Copies the opponent's stats from GameCtrl and shows them in the opponent panel. All seven
    /// jewel icons are hidden first, and then only those whose flag is 1 are shown again.
    /// </summary>
    public void LoadInfo()
    {
    	for (int i = 1; i <= 7; i++) {
    		GameCtrl.instance.YouJewel [i - 1].SetActive (false);
    	}

        pvp_itemnum = GameCtrl.instance.pvp_itemnum;
        pvp_helmetnum = GameCtrl.instance.pvp_helmetnum;
        pvp_bodynum = GameCtrl.instance.pvp_bodynum;

        pvp_power = GameCtrl.instance.pvp_power;
        pvp_defense = GameCtrl.instance.pvp_defense;
        pvp_critical = GameCtrl.instance.pvp_critical;
        pvp_delay = GameCtrl.instance.pvp_delay;
        pvp_con = GameCtrl.instance.pvp_con;
        pvp_exact = GameCtrl.instance.pvp_exact;
        pvp_jewel = GameCtrl.instance.pvp_jewel;


        // Needs at least seven fields, and each one must parse as an int, or the loop throws. For
        // example, "1_0_0_1_0_0_0" shows jewel icons 0 and 3.
        string[] arrJewels = pvp_jewel.Split('_');

        for (int i = 0; i <= 6; i++) {
            Debug.Log("Data : " + arrJewels[i]);
            int jewelFlag = int.Parse (arrJewels [i]);
            if (jewelFlag == 1) {
                GameCtrl.instance.YouJewel[i].SetActive(true);
            }
        }

        GameCtrl.instance.YouPower.text = string.Empty + pvp_power;
        GameCtrl.instance.YouDefense.text = string.Empty + pvp_defense;
        GameCtrl.instance.YouCritical.text = string.Empty + pvp_critical;
        GameCtrl.instance.YouDelay.text = string.Empty + pvp_delay;

    }



	/// <summary>
	/// The coroutine is started and stopped by its string name, which lets AttackStop end the
	/// running Attack loop.
	/// </summary>
	public void AtackStart(){
		StartCoroutine ("Attack");
	}

	public void AttackStop(){
		StopCoroutine ("Attack");
	}

	/// <summary>
	/// Loops for as long as it runs. Each pass checks for the player's head and, if a weapon is
	/// ready, rolls for a critical and starts the matching punch unless one is running or the
	/// weapon has crashed.
	/// </summary>
	IEnumerator Attack () {
		while (true) {


			if (GameObject.FindGameObjectWithTag ("PLAYER_HEAD") != null) {
				Target = GameObject.FindGameObjectWithTag ("PLAYER_HEAD");
				if (isitemmade) {
					isitemmade = false;
					// The float range is cut down to an int, so a critical happens when the roll
					// is below 1. For example, pvp_critical 10 gives the range 0 to 10, which is
					// about a one in ten chance, and a higher pvp_critical makes criticals more
					// likely.
					int rnd = (int)Random.Range (0 , 100f / pvp_critical);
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


			// pvp_con picks the pause between attack checks. The integer Random.Range(0, 2) gives
			// only 0 or 1 seconds; any value other than 2 takes this pause, so the loop always yields.
			if (pvp_con != 2) {
				float ran = Random.Range (0, 2);
				yield return new WaitForSeconds (ran);
			} else if (pvp_con == 2) {
				float ran = Random.Range (0f, 0.8f);
				yield return new WaitForSeconds (ran);
			}
		}
	}


    /// <summary>
    /// Activates the helmet at pvp_helmetnum, then looks up the head again by the ENEMY_HEAD tag.
    /// </summary>
    public void SetHelmet()
    {
        Helmets[pvp_helmetnum].SetActive(true);

        HeadObj = GameObject.FindGameObjectWithTag("ENEMY_HEAD");
    }

    /// <summary>
    /// Swaps the body sprite and replaces the body's PolygonCollider2D. A newly added
    /// PolygonCollider2D builds its outline from the current sprite, so the hit shape follows the
    /// new body.
    /// </summary>
    public void SetBody()
    {
        BodyObj.GetComponent<SpriteRenderer>().sprite = Bodys[pvp_bodynum];
        Destroy(GameObject.FindGameObjectWithTag("ENEMY_BODY").GetComponent<PolygonCollider2D>());
        BodyObj.AddComponent<PolygonCollider2D>();
    }


    /// <summary>
    /// iTween shakes the whole object by 0.08 on x for half a second.
    /// </summary>
    public void Shake()
    {
        iTween.ShakePosition(gameObject, iTween.Hash("x", 0.08f, "time",0.5f));
    }

    /// <summary>
    /// Waits half a second before it asks for a new weapon. MakeItem checks ismaking again after
    /// the wait.
    /// </summary>
    public void MakeItemCrash(){
    	if (!ismaking) {
			StartCoroutine(MakeItemCrashIE());

    	}
    }

	IEnumerator MakeItemCrashIE(){

		yield return new WaitForSeconds(0.5f);

		MakeItem();
    }

	public void MakeItem(){
		if (!ismaking) {
			StartCoroutine (MakeItemIE ());

		}
	}

	/// <summary>
	/// Returns the direction from vStart to vEnd in degrees, measured from +x. For example, a
	/// target straight above gives 90 and a target straight left gives 180.
	/// </summary>
	public static float GetAngle (Vector3 vStart, Vector3 vEnd) {
		Vector3 v = vEnd - vStart;
		return Mathf.Atan2( v.y, v.x) *Mathf.Rad2Deg;

	}

	/// <summary>
	/// Sets ismaking, starts the cooldown display with pvp_delay, and waits that long before it
	/// spawns the next weapon aimed at Target. isitemmade is set even when Target is null and
	/// nothing was spawned.
	/// </summary>
	IEnumerator MakeItemIE(){
		
		ismaking = true;
		isweaponcrash = false;
		float randomangle = Random.Range (-10, 7);
		CoolTimeCtrl_punch1.instance.cooltime = pvp_delay;
		CoolTimeCtrl_punch1.instance.ResetCooltime ();
		Debug.Log("enemy delay : " + pvp_delay);
		yield return new WaitForSeconds(pvp_delay);
		if (Target != null) {
			itemangle = GetAngle (transform.position, Target.transform.position);
			if (pvp_exact == 1) {
				bullet = Instantiate (Item [pvp_itemnum], HandPos, Quaternion.Euler (180, 0f, itemangle + randomangle));
			} else {
				bullet = Instantiate (Item [pvp_itemnum], HandPos, Quaternion.Euler (180, 0f, itemangle - 1.5f));
			}
		}
		isitemmade = true;

		// The flags are cleared one frame later, so the new weapon has a frame before ismaking and
		// iscoll reset.
		yield return new WaitForEndOfFrame();
		ismaking = false;
		iscoll = false;
	}

  	public void StopCheckHP(){
  		StopCoroutine ("CheckHP");
  	}

  	public void StartCheckHP(){
		StartCoroutine ("CheckHP");
  	}

  	/// <summary>
  	/// Waits 10.5 seconds before each check. While enegy is below 0.8, each check asks EnemyGen to
  	/// generate an item, which can happen again and again.
  	/// </summary>
  	IEnumerator CheckHP () {
		while (true) {
			yield return new WaitForSeconds (10.5f);
			if (enegy < 0.8 ) {
				EnemyGen.instance.GenItem ();
			}
		}
  	}


 	/// <summary>
 	/// Reads isitemmade through the static instance. It destroys every object tagged ITEM, not only
 	/// this opponent's weapon, and then asks for a new one, which does nothing if a spawn is
 	/// already waiting.
 	/// </summary>
 	public void ChangeItem(){
        if( instance.isitemmade)
        {
            GameObject[] items = GameObject.FindGameObjectsWithTag("ITEM");
            foreach (GameObject item in items)
            {
                Destroy(item);
            }

            MakeItem();
        }
    }
    public void ChangeHelmet()
    {
        Helmets[helmet_pre].SetActive(false);
        SetHelmet();
    }
    public void ChangeBody()
    {
        SetBody();
    }

    /// <summary>
    /// Swings the hand and throws the weapon in the hand, with no critical boost. The sound plays
    /// only when the saved MUSIC setting is 1, and it is on by default.
    /// </summary>
    IEnumerator Punch(){
    	ispunching = true;
        sfx.clip = ad[0];
        int sound = EncryptedPlayerPrefs.GetInt ("MUSIC", 1);
        if (sound == 1) {
            sfx.Play ();
        }

        if (bullet.gameObject != null)
        {
            // The throw direction is the weapon's StartPos child minus its EndPos child, so its
            // length changes the speed too.
            dir = new Vector2(bullet.gameObject.transform.FindChild("StartPos").transform.position.x - bullet.gameObject.transform.FindChild("EndPos").transform.position.x, bullet.gameObject.transform.FindChild("StartPos").transform.position.y - bullet.gameObject.transform.FindChild("EndPos").transform.position.y);
            JointMotor2D motor = Hand.GetComponent<HingeJoint2D>().motor;   //jointMotor의 지역변수기 때문에 따로 모터 변수에 담음
            // The hinge motor spins the hand to show the swing. It is turned off again 0.4 seconds
            // later, after the 0.1 second release wait and the 0.3 second wait that follows.
            motor.motorSpeed = -600f;
            motor.maxMotorTorque = 300f;
            Hand.GetComponent<HingeJoint2D>().motor = motor;
            Hand.GetComponent<HingeJoint2D>().useMotor = true;
            yield return new WaitForSeconds(0.1f);

            //잠시 멈추었다가 오는것 같은 난해한 문제 건들지마세요.(isKinematic, gravityScale건드려서 한 노력..)
            if (bullet.GetComponent<Rigidbody2D>() != null)
            {
                // Sets ismove on the control script's static instance that matches the weapon's
                // index group.
                if (pvp_itemnum == 1 || pvp_itemnum == 4 || pvp_itemnum == 5)
                {
                    stoneCtrl1.instance.ismove = true;
                }
                else if (pvp_itemnum == 0 || pvp_itemnum ==2 || pvp_itemnum == 3 || pvp_itemnum == 12 || pvp_itemnum == 13 || pvp_itemnum == 20 || pvp_itemnum == 21
                    || pvp_itemnum == 28 || pvp_itemnum == 29 || pvp_itemnum == 36 || pvp_itemnum == 37 || pvp_itemnum == 38 || pvp_itemnum == 39)
                {
                    KnifeCtrl1.instance.ismove = true;
                }
                else if (pvp_itemnum == 6 || pvp_itemnum == 7 || pvp_itemnum == 8 || pvp_itemnum == 9 ||
					pvp_itemnum == 14 || pvp_itemnum == 15 || pvp_itemnum == 16 || pvp_itemnum == 17 ||
					pvp_itemnum == 22 || pvp_itemnum == 23 || pvp_itemnum == 24 || pvp_itemnum == 25 ||
					pvp_itemnum == 30 || pvp_itemnum == 31 || pvp_itemnum == 32 || pvp_itemnum == 33 || pvp_itemnum == 40)
                {
                    test1.instance.ismove = true;
                }
                else if (pvp_itemnum == 10 || pvp_itemnum == 11 || pvp_itemnum == 18 || pvp_itemnum == 19 || pvp_itemnum == 26 ||
                    pvp_itemnum == 27 || pvp_itemnum == 34 || pvp_itemnum == 35 || pvp_itemnum == 41 || pvp_itemnum == 42 || pvp_itemnum == 43)
                {
                    AxeCtrl1.instance.ismove = true;
                }

                // Turning off kinematic hands the weapon to the physics engine, so the velocity
                // below moves it.
                bullet.GetComponent<Rigidbody2D>().isKinematic = false;

                if (!isweaponcrash)
                {
                    // Launch speed is dir times a factor chosen by item index. For example, index
                    // 2 uses 70, so a dir of (0.1, 0.05) gives a velocity of (7, 3.5).
                    if (pvp_itemnum == 0 || pvp_itemnum == 1)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 50f;
                    }
                    else if (pvp_itemnum == 2 || pvp_itemnum == 12 || pvp_itemnum == 20)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 70f;
                    }
                    else if (pvp_itemnum == 3 || pvp_itemnum == 13 || pvp_itemnum == 21)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 60f;
                    }
                    else if (pvp_itemnum == 4)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 50f;
                    }
                    else if (pvp_itemnum == 5)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 50f;
                    }
                    else if (pvp_itemnum == 6 || pvp_itemnum == 14 || pvp_itemnum == 22)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 15f;
                    }
                    else if (pvp_itemnum == 7 || pvp_itemnum == 15 || pvp_itemnum == 23)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 15f;
                    }
                    else if (pvp_itemnum == 8 || pvp_itemnum == 16 || pvp_itemnum == 24)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 15f;
                    }
                    else if (pvp_itemnum == 9 || pvp_itemnum == 17 || pvp_itemnum == 25)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 15f;
                    }
                    else if (pvp_itemnum == 10 || pvp_itemnum == 18 || pvp_itemnum == 26)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 60f;
                    }
                    else if (pvp_itemnum == 11 || pvp_itemnum == 19 || pvp_itemnum == 27)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 75f;
                    }
                    else if (pvp_itemnum == 28 || pvp_itemnum == 29 || pvp_itemnum == 36 || pvp_itemnum == 37 || pvp_itemnum == 38 || pvp_itemnum == 39)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 85f;
                    }
                    else if (pvp_itemnum == 30 || pvp_itemnum == 31 || pvp_itemnum == 32 || pvp_itemnum == 33 || pvp_itemnum == 40)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 25f;
                    }
                    else if (pvp_itemnum == 34 || pvp_itemnum == 35 || pvp_itemnum == 41 || pvp_itemnum == 42 || pvp_itemnum == 43)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 95f;
                    }
                }
            }
        }

        // The motor is turned off 0.3 seconds later. If the Attack loop has already taken the
        // weapon, which means isitemmade is false, a new one is requested.
        yield return new WaitForSeconds(0.3f);
        Hand.GetComponent<HingeJoint2D>().useMotor = false;

        if (!isitemmade) {

            MakeItem ();
        }

        yield return new WaitForEndOfFrame ();
        ispunching = false;
    }

    /// <summary>
    /// Plays the skill sound and shows the heal effect even when health is already full.
    /// </summary>
    public void HP(){
    	SoundCtrl.instance.SFX_skill();
    	StartCoroutine (HPEffectIE ());
		// A heal adds 0.3 only when the bar is below 1, and it is capped at 1, so 0.9 becomes 1.
		if (enegy < 1) {
			enegy = Mathf.Clamp(enegy + 0.3f, 0f, 1f);
			img.fillAmount = enegy;
		}
    }
    /// <summary>
    /// Resets health to full and updates the bar, with no check of the current value.
    /// </summary>
    public void HP_FULL(){
		StartCoroutine (HPEffectIE ());
    	enegy = 1f;

		img.fillAmount = enegy;
    }
    IEnumerator HPEffectIE(){
    	HPEffect.SetActive (true);
		yield return new WaitForSeconds(0.8f);
		HPEffect.SetActive (false);
    }

	/// <summary>
	/// Handles a normal head hit. If the saved JEWEL1 value is 1, it calls HP on CharacCtrl_pvp's
	/// instance, then shakes the opponent and the camera and plays the hit sound.
	/// </summary>
	public void Head () {
    	int jewel1 = EncryptedPlayerPrefs.GetInt ("JEWEL1", 0);
    	if (jewel1 == 1) {
    		CharacCtrl_pvp.instance.HP ();
    	}
		this.Shake();
        GameCtrl.instance.ShakeCam();
        sfx.clip = ad[1];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }
        if (istwotouch) {
			enegy -= 0.01f;
        } else {
        	// Loss is 1 / (2 × 3 × defense / charac_power). For example, defense 10 with
        	// charac_power 30 gives 1/(2×1) = 0.5, and a higher defense makes the loss smaller.
        	enegy -= 1f / (2f * (3f * pvp_defense / GameCtrl.instance.charac_power) );
        }

        // At 0.04 or less, the bar is updated, the body is freed to fall, attacks stop, and
        // PvP_Win fires once through isfinish.
        if (enegy <= 0.04) {
            img.fillAmount = enegy;
            DestroyHingeInBody();

		
        	this.AttackStop();
        	if (!isfinish) {
        		isfinish = true;
            	GameCtrl.instance.PvP_Win();
        	}
        }
        else
        {
            img.fillAmount = enegy;
        }
    }


	/// <summary>
	/// Has the same flow as Head, but the divisor factor is 1 instead of 2, so it does double
	/// damage. With the same stats, defense 10 and charac_power 30 take the full 1.0.
	/// </summary>
	public void Head_Cri () {
    	int jewel1 = EncryptedPlayerPrefs.GetInt ("JEWEL1", 0);;
    	if (jewel1 == 1) {
    		CharacCtrl_pvp.instance.HP ();
    	}
		this.Shake();
        GameCtrl.instance.ShakeCam();
        sfx.clip = ad[1];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }
        if (istwotouch) {
			enegy -= 0.01f;
        }else{
        	enegy -= 1f / (1f * ( 3f * pvp_defense / GameCtrl.instance.charac_power ) );
        }
        

        if (enegy <= 0.04) {
            img.fillAmount = enegy;
            DestroyHingeInBody();

            this.AttackStop();
        	if (!isfinish) {
        		isfinish = true;
            	GameCtrl.instance.PvP_Win();
        	}
        }
        else
        {
            img.fillAmount = enegy;
        }
    }

     /// <summary>
     /// Handles a body hit. There is no jewel heal, and the factor is 4, so defense 10 with power
     /// 30 takes 0.25.
     /// </summary>
     public void Body () {
		this.Shake();
        GameCtrl.instance.ShakeCam();
        sfx.clip = ad[1];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }

        if (istwotouch) {
			enegy -= 0.01f;
        }else{
        	enegy -= 1f / (4f * ( 3f * pvp_defense / GameCtrl.instance.charac_power ) );
        }


        if (enegy <= 0.04) {
            img.fillAmount = enegy;
            DestroyHingeInBody();

            this.AttackStop();
        	if (!isfinish) {
        		isfinish = true;
            	GameCtrl.instance.PvP_Win();
        	}
        }
        else
        {
            img.fillAmount = enegy;
        }
    }

     /// <summary>
     /// Handles a critical body hit with factor 2, which is twice the normal body damage, 0.5 in
     /// the same example.
     /// </summary>
     public void Body_Cri () {
		this.Shake();
        GameCtrl.instance.ShakeCam();
        sfx.clip = ad[1];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }

        if (istwotouch) {
			enegy -= 0.01f;
        }else{
        	enegy -= 1f / (2f * ( 3f * pvp_defense / GameCtrl.instance.charac_power ) );
        }

        if (enegy <= 0.04) {
            img.fillAmount = enegy;
            DestroyHingeInBody();

            this.AttackStop();
        	if (!isfinish) {
        		isfinish = true;
            	GameCtrl.instance.PvP_Win();
        	}
        }
        else
        {
            img.fillAmount = enegy;
        }
    }

     /// <summary>
     /// Handles a hit anywhere else. It has the smallest factor, 10, so defense 10 with power 30
     /// takes 0.1.
     /// </summary>
     public void Etc () {
		this.Shake();
        GameCtrl.instance.ShakeCam();
        sfx.clip = ad[1];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }

        if (istwotouch) {
			enegy -= 0.01f;
        }else{
        	enegy -= 1f / (10f *( 3f * pvp_defense / GameCtrl.instance.charac_power ) );
        }

        if (enegy <= 0.04) {
            img.fillAmount = enegy;
            DestroyHingeInBody();

            this.AttackStop();
        	if (!isfinish) {
        		isfinish = true;
            	GameCtrl.instance.PvP_Win();
        	}
        }
        else
        {
            img.fillAmount = enegy;
        }
    }

     /// <summary>
     /// Handles a critical hit anywhere else with factor 5, which is twice Etc, 0.2 in the same
     /// example.
     /// </summary>
     public void Etc_Cri () {
		this.Shake();
        GameCtrl.instance.ShakeCam();
        sfx.clip = ad[1];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }

        if (istwotouch) {
			enegy -= 0.01f;
        }else{
        	enegy -= 1f / (5f * ( 3f * pvp_defense / GameCtrl.instance.charac_power ) );
        }

        if (enegy <= 0.04) {
            img.fillAmount = enegy;
            DestroyHingeInBody();

            this.AttackStop();
        	if (!isfinish) {
        		isfinish = true;
            	GameCtrl.instance.PvP_Win();
        	}
        }
        else
        {
            img.fillAmount = enegy;
        }
    }


	/// <summary>
	/// Hides the shadow, makes the body non-kinematic, and on the object tagged ENEMY_BODY clears
	/// all constraints and removes its hinge, so physics takes the body over.
	/// </summary>
	public void DestroyHingeInBody(){
		Shadow.SetActive (false);
		BodyObj.GetComponent<Rigidbody2D>().isKinematic = false;
		if (GameObject.FindGameObjectWithTag ("ENEMY_BODY") != null) {
			GameObject.FindGameObjectWithTag ("ENEMY_BODY").GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
			Destroy (GameObject.FindGameObjectWithTag ("ENEMY_BODY").GetComponent<HingeJoint2D>());
		}

    }

    /// <summary>
    /// Shows "Critical" with a short scale punch and clears it after one second.
    /// </summary>
    IEnumerator ShowCriTxt()
    {
        Critxt.text = "Critical";
        iTween.PunchScale(Cri.gameObject, iTween.Hash("x", 0.3f, "y", 0.3f, "z", 0.3f, "time", 0.2f, "delay", 0));
        yield return new WaitForSeconds(1f);
        Critxt.text = string.Empty;
    }


    /// <summary>
    /// Has the same flow as Punch, but it also shows the critical text, sets some weapon groups to
    /// gravityScale 0.5, and multiplies every launch factor by cri_vel.
    /// </summary>
    IEnumerator Punch_Cri(){
		ispunching = true;
		StartCoroutine(ShowCriTxt());
		


        sfx.clip = ad[0];
        int sound = EncryptedPlayerPrefs.GetInt ("MUSIC", 1);
        if (sound == 1) {
            sfx.Play ();
        }

        if (bullet.gameObject != null)
        {
            dir = new Vector2(bullet.gameObject.transform.FindChild("StartPos").transform.position.x - bullet.gameObject.transform.FindChild("EndPos").transform.position.x, bullet.gameObject.transform.FindChild("StartPos").transform.position.y - bullet.gameObject.transform.FindChild("EndPos").transform.position.y);
            JointMotor2D motor = Hand.GetComponent<HingeJoint2D>().motor;   //jointMotor의 지역변수기 때문에 따로 모터 변수에 담음
            motor.motorSpeed = -600f;
            motor.maxMotorTorque = 300f;
            Hand.GetComponent<HingeJoint2D>().motor = motor;
            Hand.GetComponent<HingeJoint2D>().useMotor = true;
            yield return new WaitForSeconds(0.1f);

            //잠시 멈추었다가 오는것 같은 난해한 문제 건들지마세요.(isKinematic, gravityScale건드려서 한 노력..)
            if (bullet.GetComponent<Rigidbody2D>() != null)
            {
                // Gravity is halved for the stone and axe groups. The knife group is also scaled
                // by Time.timeScale, so at half time scale it becomes 0.25.
                if (pvp_itemnum == 1 || pvp_itemnum == 4 || pvp_itemnum == 5)
                {
                    stoneCtrl1.instance.ismove = true;
                    bullet.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
                }
                else if (pvp_itemnum == 0 || pvp_itemnum == 2 || pvp_itemnum == 3 || pvp_itemnum == 12 || pvp_itemnum == 13 || pvp_itemnum == 20 || pvp_itemnum == 21
                    || pvp_itemnum == 28 || pvp_itemnum == 29 || pvp_itemnum == 36 || pvp_itemnum == 37 || pvp_itemnum == 38 || pvp_itemnum == 39)
                {
                    KnifeCtrl1.instance.ismove = true;
                    bullet.GetComponent<Rigidbody2D>().gravityScale = 0.5f * Time.timeScale;
                }
                else if (pvp_itemnum == 6 || pvp_itemnum == 7 || pvp_itemnum == 8 || pvp_itemnum == 9 ||
					pvp_itemnum == 14 || pvp_itemnum == 15 || pvp_itemnum == 16 || pvp_itemnum == 17 ||
					pvp_itemnum == 22 || pvp_itemnum == 23 || pvp_itemnum == 24 || pvp_itemnum == 25 ||
					pvp_itemnum == 30 || pvp_itemnum == 31 || pvp_itemnum == 32 || pvp_itemnum == 33 || pvp_itemnum == 40)
                {
                    test1.instance.ismove = true;
                }
                else if (pvp_itemnum == 10 || pvp_itemnum == 11 || pvp_itemnum == 18 || pvp_itemnum == 19 || pvp_itemnum == 26 ||
                    pvp_itemnum == 27 || pvp_itemnum == 34 || pvp_itemnum == 35 || pvp_itemnum == 41 || pvp_itemnum == 42 || pvp_itemnum == 43)
                {
                    AxeCtrl1.instance.ismove = true;
                    bullet.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
                }

                bullet.GetComponent<Rigidbody2D>().isKinematic = false;
				// Critical throws go 1.5 times faster. For example, index 0 goes from 50 to 75,
				// but some groups start from a lower base here than in Punch, such as index 11
				// with 65 instead of 75.
				float cri_vel = 1.5f;
                if (!isweaponcrash)
                {
                    if (pvp_itemnum == 0 || pvp_itemnum == 1)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 50f * cri_vel;
                    }
                    else if (pvp_itemnum == 2 || pvp_itemnum == 12 || pvp_itemnum == 20)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 70f * cri_vel;
                    }
                    else if (pvp_itemnum == 3 || pvp_itemnum == 13 || pvp_itemnum == 21)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 60f * cri_vel;
                    }
                    else if (pvp_itemnum == 4)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 50f * cri_vel;
                    }
                    else if (pvp_itemnum == 5)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 50f * cri_vel;
                    }
                    else if (pvp_itemnum == 6 || pvp_itemnum == 14 || pvp_itemnum == 22)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 15f * cri_vel;
                    }
                    else if (pvp_itemnum == 7 || pvp_itemnum == 15 || pvp_itemnum == 23)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 15f * cri_vel;
                    }
                    else if (pvp_itemnum == 8 || pvp_itemnum == 16 || pvp_itemnum == 24)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 15f * cri_vel;
                    }
                    else if (pvp_itemnum == 9 || pvp_itemnum == 17 || pvp_itemnum == 25)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 15f * cri_vel;
                    }
                    else if (pvp_itemnum == 10 || pvp_itemnum == 18 || pvp_itemnum == 26)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 60f * cri_vel;
                    }
                    else if (pvp_itemnum == 11 || pvp_itemnum == 19 || pvp_itemnum == 27)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 65f * cri_vel;
                    }
                    else if (pvp_itemnum == 28 || pvp_itemnum == 29 || pvp_itemnum == 36 || pvp_itemnum == 37 || pvp_itemnum == 38 || pvp_itemnum == 39)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 75f * cri_vel;
                    }
                    else if (pvp_itemnum == 30 || pvp_itemnum == 31 || pvp_itemnum == 32 || pvp_itemnum == 33 || pvp_itemnum == 40)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 20f * cri_vel;
                    }
                    else if (pvp_itemnum == 34 || pvp_itemnum == 35 || pvp_itemnum == 41 || pvp_itemnum == 42 || pvp_itemnum == 43)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 75f * cri_vel;
                    }
                }
            }
        }

        yield return new WaitForSeconds(0.3f);
        Hand.GetComponent<HingeJoint2D>().useMotor = false;

        if (!isitemmade) {

            MakeItem ();
        }

        yield return new WaitForEndOfFrame ();
        ispunching = false;
    }

	/// <summary>
	/// Keeps looking for the health image until it exists, then shows the current health on it. The
	/// hit and heal methods write img.fillAmount, so they rely on this lookup having succeeded
	/// first.
	/// </summary>
	void FixedUpdate () {


		if (!isfindimg && GameObject.Find ("IMG_E") != null) {


			isfindimg = true;
			GameObject imageObj = GameObject.Find ("IMG_E");
			img = imageObj.GetComponentInChildren<Image> ();
			img.fillAmount = enegy;
		}
    }

    void Update()
    {

    }
}
