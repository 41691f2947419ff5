/*
 * Runs a boss enemy that throws items at the player and dies by a head kill or a body kill. Start
 * reads the stage, sets throw speed and pause through SetLevel, makes or adopts a throwable under
 * the ITEMPOS_E object, and starts the Attack loop, which waits, swings the hinged arm and
 * launches the held item. Until every decoy tagged ENEMY_FAKE, ENEMY_FAKE2 or ENEMY_FAKE3 is gone,
 * hits only shake the camera and play a sound; after that, FixedUpdate moves Headobj into place
 * and the damage methods start draining the shared enegy gauge. When enegy falls to 0.04,
 * HeadShotStart or BodyShotStart saves progress once, stops Attack and lets the body fall apart,
 * and the object is destroyed ten seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using CodeStage.AntiCheat.Storage;


public class EnemyCtrl_3head : MonoBehaviour
{
	/// <summary>
	/// World position of Hand, taken once in Start; MakeItem aims each new item along the line from
	/// the player to this point, even if the arm has swung since.
	/// </summary>
	public Vector3 HandPos;

	/// <summary>
	/// The item now held or last thrown. Start adopts one already under Pos or MakeItem creates it;
	/// Attack detaches it and launches it.
	/// </summary>
	public GameObject bullet;
	public Vector3 TouchStartPos;
	public Vector3 TouchEndPos;
	public GameObject Item;
	public GameObject Hand;
	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	public static EnemyCtrl_3head instance;
	private SpriteRenderer renderer;
    public GameObject Player;
	public AudioSource sfx;
	public AudioClip[] ad;
	public GameObject Leg_L;
	public GameObject Leg_R;
	/// <summary>
	/// Read from the STAGE preference in Start. It picks level and time in SetLevel, sets the
	/// damage divisor outside episodes, and selects the special throws on stages ending in 8 or 9.
	/// </summary>
	public int stage;
	public GameObject Pos;

	/// <summary>
	/// Multiplier on every throw speed in Attack, from 1.0 up to 1.7.
	/// </summary>
	public float level;

	/// <summary>
	/// Base pause in seconds between throws; Attack scales it by 1, 0.8 or 1.9.
	/// </summary>
	public float time;

	/// <summary>
	/// Remaining boss gauge, 1 at start and shown through img.fillAmount; a value at or below 0.04
	/// ends the fight.
	/// </summary>
	public float enegy;
	public Image img;
	public GameObject Shadow;
	/// <summary>
	/// False until the decoys are gone; while it is false, hits shake the camera and play a sound
	/// but do not lower enegy.
	/// </summary>
	public bool isHead;
	public GameObject Headobj;
	public GameObject HeadPos;
	public GameObject HP;
	/// <summary>
	/// Angle in degrees from GetAngle, used as the spawn rotation in MakeItem; it is -2 when no
	/// player object is found.
	/// </summary>
	public float test;
	/// <summary>
	/// Makes HeadShotStart and BodyShotStart run, and save progress, once per boss.
	/// </summary>
	public bool isBossFinish;

	/// <summary>
	/// powerconst and head_offset form the damage divisor stage * powerconst + head_offset; Start
	/// sets them to 3 and 13, overriding any Inspector value.
	/// </summary>
	public float powerconst;
	public float head_offset;

	void Awake ()
	{
		instance = this;

	}

	// Use this for initialization
	void Start ()
	{
		head_offset = 13;
		isBossFinish = false;
		HP.SetActive(false);
		isHead = false;
		enegy = 1.0f;
		powerconst = 3;
		img.fillAmount = enegy;
		sfx = gameObject.GetComponent<AudioSource> ();
		stage = EncryptedPlayerPrefs.GetInt("STAGE",0);
		HandPos = Hand.transform.position;
		// When a PLAYER object exists, Player is taken from PLAYER_HEAD instead; MakeItem, called
		// below or by Attack, sets Player again.
		if (GameObject.FindGameObjectWithTag ("PLAYER") != null) {
			Player = GameObject.FindGameObjectWithTag ("PLAYER_HEAD");
		}
		Pos = GameObject.FindGameObjectWithTag ("ITEMPOS_E");
        SetLevel ();
		// A throwable may already be sitting under Pos. A new one is made only when none of the
		// three item types is there, so there is at most one; one already there is thrown.
		if (Pos.GetComponentInChildren<test_E> () == null && Pos.GetComponentInChildren<KnifeCtrl_E> () == null && Pos.GetComponentInChildren<StoneCtrl_E> () == null) {
			MakeItem ();
		} else {
			// The adopted item is the first child under Pos that has a PolygonCollider2D.
			bullet = Pos.GetComponentInChildren<PolygonCollider2D> ().gameObject;
		}
		// Started by name so the StopCoroutine("Attack") calls in HeadShot and BodyShot can stop
		// it; stopping by string only affects coroutines that were started by string.
		StartCoroutine ("Attack");
	}

	/// <summary>
	/// Maps stage to throw speed and pause in bands of ten. Stages 0 to 9, and any negative value,
	/// give 1.0 and 2.0 s; each later band adds 0.1 to level and takes 0.1 s off time; past 59 the
	/// values jump to 1.7 and 1.2 s. For stage 35, level is 1.3 and time is 1.7.
	/// </summary>
	public void SetLevel(){
		if (stage <= 9) {
			level = 1.0f;
			time = 2.0f;
		} else if (stage > 9 && stage <= 19) {
			level = 1.1f;
			time = 1.9f;
		} else if (stage > 19 && stage <= 29) {
			level = 1.2f;
			time = 1.8f;
		} else if (stage > 29 && stage <= 39) {
			level = 1.3f;
			time = 1.7f;
		} else if (stage > 39 && stage <= 49) {
			level = 1.4f;
			time = 1.6f;
		} else if (stage > 49 && stage <= 59) {
			level = 1.5f;
			time = 1.5f;
		}else if (stage >59) {
			level = 1.7f;
			time = 1.2f;
		}
            
	}

	public void Shake(){
		GameCtrl.instance.ShakeCam ();
	}


	/// <summary>
	/// Weakest hit, removing 0.03 of charac_power per divisor. Like Damege_Body and
	/// Damege_Cri_Body, a killing hit here ends in BodyShotStart, which resets the head streak.
	/// </summary>
	public void Damege_Etc ()
	{

		if (isHead == true) {
			
			Shake ();
			sfx.clip = ad [0];
			int sound = EncryptedPlayerPrefs.GetInt ("MUSIC", 1);
			if (sound == 1) {
				sfx.Play ();
			}
			if (GameCtrl.instance.isepisode == false) {
				// Outside episodes the loss is charac_power * 0.03 / (stage * 3 + 13). At stage 0
				// with charac_power 10, that is 0.3 / 13, about 0.023 of the gauge.
				enegy -= (GameCtrl.instance.charac_power * 0.03f) * (1 / (stage * powerconst + head_offset));
			} else {
				// In episodes the divisor ignores stage and is 70 * 3 + 13 + (epinum + 1) * 10.
				// That is 233 for epinum 0, and it grows by 10 with each episode.
				enegy -= (GameCtrl.instance.charac_power * 0.03f) * (1 / (70 * powerconst + head_offset + ((EpiCtrl.instance.epinum + 1) * 10)));
			}
			// The bar is updated in both branches; only the call to the finish differs.
			if (enegy <= 0.04) {
				img.fillAmount = enegy;
				BodyShotStart ();
			} else {
				img.fillAmount = enegy;
			}
		} else {
			Shake ();
			sfx.clip = ad [0];
			int sound = EncryptedPlayerPrefs.GetInt ("MUSIC", 1);
			if (sound == 1) {
				sfx.Play ();
			}
		}

	}

	/// <summary>
	/// Head hit worth 0.1 of charac_power per divisor. A killing hit calls HeadShotStart, which
	/// extends the HEADINDEX streak. When GameCtrl.isgetHP is set and Player was found, each head
	/// hit also calls CharacCtrl1.instance.HP().
	/// </summary>
	public void Damege(){
		if (isHead == true) {
			if (GameCtrl.instance.isgetHP == true && Player!=null) {
				CharacCtrl1.instance.HP ();
			}
			Shake ();
			sfx.clip = ad [0];
			int sound = EncryptedPlayerPrefs.GetInt ("MUSIC", 1);
			if (sound == 1) {
				sfx.Play ();
			}
			if (GameCtrl.instance.isepisode == false) {
				enegy -= (GameCtrl.instance.charac_power * 0.1f) * (1 / (stage * powerconst + head_offset));
			} else {
				enegy -= (GameCtrl.instance.charac_power * 0.1f) * (1 / (70 * powerconst + head_offset + ((EpiCtrl.instance.epinum + 1) * 10)));
			}			if (enegy <= 0.04) {
				img.fillAmount = enegy;
				HeadShotStart ();
			} else {
				img.fillAmount = enegy;
			}
		} else {
			Shake ();
			sfx.clip = ad [0];
			int sound = EncryptedPlayerPrefs.GetInt ("MUSIC", 1);
			if (sound == 1) {
				sfx.Play ();
			}
		}

	}

	/// <summary>
	/// Body hit worth 0.05 per divisor, played with clip ad[2] once the head is out; before that it
	/// uses ad[0] like the other hits. A killing hit goes to BodyShotStart.
	/// </summary>
	public void Damege_Body(){
		if (isHead == true) {
			Shake ();
			sfx.clip = ad [2];
			int sound = EncryptedPlayerPrefs.GetInt ("MUSIC", 1);
			if (sound == 1) {
				sfx.Play ();
			}
			if (GameCtrl.instance.isepisode == false) {
				enegy -= (GameCtrl.instance.charac_power * 0.05f)*(1/(stage * powerconst + head_offset) );
			} else {
				enegy -= (GameCtrl.instance.charac_power * 0.05f)*(1/(70 * powerconst + head_offset + ((EpiCtrl.instance.epinum + 1) * 10)) );
			}			if (enegy <= 0.04) {
				img.fillAmount = enegy;
				BodyShotStart ();
			} else {
				img.fillAmount = enegy;
			}
		} else {
			Shake ();
			sfx.clip = ad [0];
			int sound = EncryptedPlayerPrefs.GetInt ("MUSIC", 1);
			if (sound == 1) {
				sfx.Play ();
			}
		}

	}

	/// <summary>
	/// Strongest hit, 0.2 per divisor, which is twice Damege. At stage 0 with charac_power 10 it
	/// removes 2 / 13, about 0.154, so six hits leave about 0.077 and the seventh brings the gauge
	/// past 0.04.
	/// </summary>
	public void Damege_Cri(){
		if (isHead == true) {
			if (GameCtrl.instance.isgetHP == true && Player!=null) {
				CharacCtrl1.instance.HP ();
			}
			Shake ();
			sfx.clip = ad [0];
			int sound = EncryptedPlayerPrefs.GetInt ("MUSIC", 1);
			if (sound == 1) {
				sfx.Play ();
			}
			if (GameCtrl.instance.isepisode == false) {
				enegy -= (GameCtrl.instance.charac_power * 0.2f) * (1 / (stage * powerconst + head_offset));
			} else {
				enegy -= (GameCtrl.instance.charac_power * 0.2f) * (1 / (70 * powerconst + head_offset + ((EpiCtrl.instance.epinum + 1) * 10)));
			}			if (enegy <= 0.04) {
				img.fillAmount = enegy;
				HeadShotStart ();
			} else {
				img.fillAmount = enegy;
			}
		} else {
			Shake ();
			sfx.clip = ad [0];
			int sound = EncryptedPlayerPrefs.GetInt ("MUSIC", 1);
			if (sound == 1) {
				sfx.Play ();
			}
		}

	}

	/// <summary>
	/// Critical body hit worth 0.1 per divisor, the same loss as Damege, but it uses clip ad[2] and
	/// ends in BodyShotStart.
	/// </summary>
	public void Damege_Cri_Body(){
		if (isHead == true) {
			Shake ();
			sfx.clip = ad [2];
			int sound = EncryptedPlayerPrefs.GetInt ("MUSIC", 1);
			if (sound == 1) {
				sfx.Play ();
			}
			if (GameCtrl.instance.isepisode == false) {
				enegy -= (GameCtrl.instance.charac_power * 0.1f) * (1 / (stage * powerconst + head_offset));
			} else {
				enegy -= (GameCtrl.instance.charac_power * 0.1f) * (1 / (70 * powerconst + head_offset + ((EpiCtrl.instance.epinum + 1) * 10)));
			}			if (enegy <= 0.04) {
				img.fillAmount = enegy;
				BodyShotStart ();
			} else {
				img.fillAmount = enegy;
			}
		} else {
			Shake ();
			sfx.clip = ad [0];
			int sound = EncryptedPlayerPrefs.GetInt ("MUSIC", 1);
			if (sound == 1) {
				sfx.Play ();
			}
		}

	}


	/// <summary>
	/// Head_Eff and Body_Eff wrap the flash coroutines below in plain method calls.
	/// </summary>
	public void Head_Eff(){
		StartCoroutine (ShotEffect_HEAD ());
	}

	public void Body_Eff(){
		StartCoroutine (ShotEffect_BODY ());
	}


/// <summary>
/// Tweens the object to a random whole y from 0 to 3, then back to y 2; each move runs over 1 s
/// after a 3 s delay, and 2 real seconds pass between the two calls. The coroutine then starts
/// itself again, so the chain never ends on its own.
/// </summary>
IEnumerator MoveEnemy(){

		iTween.MoveTo (this.gameObject, iTween.Hash ("y", UnityEngine.Random.Range (0, 4), "time", 1.0f, "delay", 3.0f, "easetype", iTween.EaseType.easeOutElastic));
		yield return new WaitForSecondsRealtime (2.0f);
		iTween.MoveTo (this.gameObject, iTween.Hash ("y", 2.0f, "time", 1.0f, "delay", 3.0f, "easetype", iTween.EaseType.easeOutElastic));
		yield return StartCoroutine (MoveEnemy ());
		
	}

	/// <summary>
	/// Finds the head by either tag, checking ENEMY_HEAD first, dims it to 60 percent alpha, and
	/// restores full opacity after 0.01 s of scaled time.
	/// </summary>
	IEnumerator ShotEffect_HEAD(){
		SpriteRenderer renderer = null;
		if (GameObject.FindGameObjectWithTag ("ENEMY_HEAD") != null) {
			renderer = GameObject.FindGameObjectWithTag ("ENEMY_HEAD").GetComponent<SpriteRenderer> ();
		} else if (GameObject.FindGameObjectWithTag ("ENEMY_HEAD3") != null) {
			renderer = GameObject.FindGameObjectWithTag ("ENEMY_HEAD3").GetComponent<SpriteRenderer> ();
		}
		renderer.color = new Color(1, 1, 1,0.6f);
		yield return new WaitForSeconds (0.01f);
		renderer.color = new Color(1, 1, 1, 1);
	}

	/// <summary>
	/// Same flash as ShotEffect_HEAD, applied to the body found by ENEMY_BODY or ENEMY_BODY3.
	/// </summary>
	IEnumerator ShotEffect_BODY(){
		SpriteRenderer renderer = null;
		if (GameObject.FindGameObjectWithTag ("ENEMY_BODY") != null) {
			renderer = GameObject.FindGameObjectWithTag ("ENEMY_BODY").GetComponent<SpriteRenderer> ();
		} else if (GameObject.FindGameObjectWithTag ("ENEMY_BODY3") != null) {
			renderer = GameObject.FindGameObjectWithTag ("ENEMY_BODY3").GetComponent<SpriteRenderer> ();
		}
		renderer.color = new Color(1, 1, 1,0.6f);
		yield return new WaitForSeconds (0.01f);
		renderer.color = new Color(1, 1, 1, 1);
	}


	/// <summary>
	/// Turns the head and body colliders of both tag sets into triggers, so the falling parts no
	/// longer push against other colliders after the kill. Each collider type is checked separately
	/// because a part may use a circle, polygon or box shape.
	/// </summary>
	public void SwitchToTrigger(){
		if (GameObject.FindGameObjectWithTag ("ENEMY_HEAD") != null) {
			if (GameObject.FindGameObjectWithTag ("ENEMY_HEAD").GetComponent<CircleCollider2D> () != null) {
				GameObject.FindGameObjectWithTag ("ENEMY_HEAD").GetComponent<CircleCollider2D> ().isTrigger = true;
			}
			if (GameObject.FindGameObjectWithTag ("ENEMY_HEAD").GetComponent<PolygonCollider2D> () != null) {
				GameObject.FindGameObjectWithTag ("ENEMY_HEAD").GetComponent<PolygonCollider2D> ().isTrigger = true;
			}
		}
		if (GameObject.FindGameObjectWithTag ("ENEMY_BODY") != null) {
			if (GameObject.FindGameObjectWithTag ("ENEMY_BODY").GetComponent<PolygonCollider2D> () != null) {
				GameObject.FindGameObjectWithTag ("ENEMY_BODY").GetComponent<PolygonCollider2D> ().isTrigger = true;
			}
			if (GameObject.FindGameObjectWithTag ("ENEMY_BODY").GetComponent<BoxCollider2D> () != null) {
				GameObject.FindGameObjectWithTag ("ENEMY_BODY").GetComponent<BoxCollider2D> ().isTrigger = true;
			}
		}

		if (GameObject.FindGameObjectWithTag ("ENEMY_HEAD3") != null) {
			if (GameObject.FindGameObjectWithTag ("ENEMY_HEAD3").GetComponent<CircleCollider2D> () != null) {
				GameObject.FindGameObjectWithTag ("ENEMY_HEAD3").GetComponent<CircleCollider2D> ().isTrigger = true;
			}
			if (GameObject.FindGameObjectWithTag ("ENEMY_HEAD3").GetComponent<PolygonCollider2D> () != null) {
				GameObject.FindGameObjectWithTag ("ENEMY_HEAD3").GetComponent<PolygonCollider2D> ().isTrigger = true;
			}
		}
		if (GameObject.FindGameObjectWithTag ("ENEMY_BODY3") != null) {
			if (GameObject.FindGameObjectWithTag ("ENEMY_BODY3").GetComponent<PolygonCollider2D> () != null) {
				GameObject.FindGameObjectWithTag ("ENEMY_BODY3").GetComponent<PolygonCollider2D> ().isTrigger = true;
			}
			if (GameObject.FindGameObjectWithTag ("ENEMY_BODY3").GetComponent<BoxCollider2D> () != null) {
				GameObject.FindGameObjectWithTag ("ENEMY_BODY3").GetComponent<BoxCollider2D> ().isTrigger = true;
			}
		}
	}

	/// <summary>
	/// Slows the game to 5 percent speed for 1.1 s; the realtime wait keeps the slowdown from
	/// stretching its own duration.
	/// </summary>
	IEnumerator TimeScale()
	{
		Time.timeScale = 0.05f;
		yield return new WaitForSecondsRealtime(1.1f);
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Detaches the head by removing the hinge joints on the head and body, gives the head gravity
	/// scale 3 so it drops, and lifts the angle limits on the ENEMY_ETC hinge. The ENEMY_HEAD set
	/// is used when present, otherwise the ENEMY_HEAD3 set.
	/// </summary>
	IEnumerator HeadShot()
	{
		
		StopCoroutine ("Attack");
		GameCtrl.instance.HeadShotTxt ();
		if (GameObject.FindGameObjectWithTag ("ENEMY_HEAD") != null) {
			Destroy (GameObject.FindGameObjectWithTag ("ENEMY_HEAD").GetComponent<HingeJoint2D> (), 0f);
			Destroy (GameObject.FindGameObjectWithTag ("ENEMY_BODY").GetComponent<HingeJoint2D> (), 0f);
			if (GameObject.FindGameObjectWithTag ("ENEMY_HEAD").GetComponent<Rigidbody2D> () != null) {
				GameObject.FindGameObjectWithTag ("ENEMY_HEAD").GetComponent<Rigidbody2D> ().gravityScale = 3f;
			}//머리
			if (GameObject.FindGameObjectWithTag ("ENEMY_ETC").GetComponent<HingeJoint2D> () != null) {
				GameObject.FindGameObjectWithTag ("ENEMY_ETC").GetComponent<HingeJoint2D> ().useLimits = false;
			}

		} else if (GameObject.FindGameObjectWithTag ("ENEMY_HEAD3") != null) {
			Destroy (GameObject.FindGameObjectWithTag ("ENEMY_HEAD3").GetComponent<HingeJoint2D> (), 0f);
			Destroy (GameObject.FindGameObjectWithTag ("ENEMY_BODY3").GetComponent<HingeJoint2D> (), 0f);
			if (GameObject.FindGameObjectWithTag ("ENEMY_HEAD3").GetComponent<Rigidbody2D> () != null) {
				GameObject.FindGameObjectWithTag ("ENEMY_HEAD3").GetComponent<Rigidbody2D> ().gravityScale = 3f;
			}//머리
			if (GameObject.FindGameObjectWithTag ("ENEMY_ETC3").GetComponent<HingeJoint2D> () != null) {
				GameObject.FindGameObjectWithTag ("ENEMY_ETC3").GetComponent<HingeJoint2D> ().useLimits = false;
			}

		}
		SwitchToTrigger ();
		// Ten real seconds let the parts fall before the boss and every object tagged ITEM_E are
		// removed. Destroy takes effect at the end of the frame, so the cleanup after it still
		// runs.
		yield return new WaitForSecondsRealtime (10f);
		Destroy (this.gameObject, 0);

		if (GameObject.FindGameObjectsWithTag ("ITEM_E") != null) {
			GameObject[] Objs = GameObject.FindGameObjectsWithTag ("ITEM_E");
			foreach (GameObject obj in Objs) {
				Destroy (obj);
			}
		}

	}

	/// <summary>
	/// Knocks the body along +x with a force of 6000 and removes only the body's hinge. It then
	/// does the same trigger switch, wait and cleanup as HeadShot.
	/// </summary>
	IEnumerator BodyShot()
	{

		StopCoroutine ("Attack");
		if (GameObject.FindGameObjectWithTag ("ENEMY_HEAD") != null) {
			GameObject.FindGameObjectWithTag ("ENEMY_BODY").GetComponent<Rigidbody2D> ().AddForce (new Vector2 (1, 0) * 6000f);
			Destroy (GameObject.FindGameObjectWithTag ("ENEMY_BODY").GetComponent<HingeJoint2D> (), 0f);
			if (GameObject.FindGameObjectWithTag ("ENEMY_ETC").GetComponent<HingeJoint2D> () != null) {
				GameObject.FindGameObjectWithTag ("ENEMY_ETC").GetComponent<HingeJoint2D> ().useLimits = false;
			}
		} else if (GameObject.FindGameObjectWithTag ("ENEMY_HEAD3") != null) {
			GameObject.FindGameObjectWithTag ("ENEMY_BODY3").GetComponent<Rigidbody2D> ().AddForce (new Vector2 (1, 0) * 6000f);
			Destroy (GameObject.FindGameObjectWithTag ("ENEMY_BODY3").GetComponent<HingeJoint2D> (), 0f);
			if (GameObject.FindGameObjectWithTag ("ENEMY_ETC3").GetComponent<HingeJoint2D> () != null) {
				GameObject.FindGameObjectWithTag ("ENEMY_ETC3").GetComponent<HingeJoint2D> ().useLimits = false;
			}
		}
		SwitchToTrigger ();
		yield return new WaitForSecondsRealtime (10f);
		Destroy (this.gameObject, 0);

		if (GameObject.FindGameObjectsWithTag ("ITEM_E") != null) {
			GameObject[] Objs = GameObject.FindGameObjectsWithTag ("ITEM_E");
			foreach (GameObject obj in Objs) {
				Destroy (obj);
			}
		}
	}

	/// <summary>
	/// Head kill. Only the first call acts: it adds one to the HEADINDEX streak and saves the
	/// episode.
	/// </summary>
	public void HeadShotStart()
	{
		if (isBossFinish == false) {
			isBossFinish = true;
			int Index = EncryptedPlayerPrefs.GetInt ("HEADINDEX", 0);
			Index++;
			EncryptedPlayerPrefs.SetInt ("HEADINDEX", Index);
			if (GameCtrl.instance.isepisode) {
				// epinum++ saves the current episode number and then raises the in-memory value by
				// one.
				EncryptedPlayerPrefs.SetInt ("EPISODE", EpiCtrl.instance.epinum++);
			}
			GameCtrl.instance.HeadnumCheck ();
		} else {
			return;
		}
		// The time-limit countdown stops only when this is the last object tagged YOU.
		if (GameObject.FindGameObjectsWithTag ("YOU").Length == 1) {
			EnemyGen.instance.StopTimer ();
		}
		// Hiding the Shadow and HP objects and calling GenManyItem happen once per boss, after the
		// guard above.
		Shadow.SetActive (false);
		HP.SetActive (false);
		EnemyGen.instance.GenManyItem ();
		StartCoroutine (HeadShot ());

	}

	/// <summary>
	/// Body kill with the same single-run guard and teardown as HeadShotStart, except that it sets
	/// the HEADINDEX streak back to 0 and ends with BodyShot.
	/// </summary>
	public void BodyShotStart()
	{
		if (isBossFinish == false) {
			isBossFinish = true;
			EncryptedPlayerPrefs.SetInt ("HEADINDEX",0);
			if (GameCtrl.instance.isepisode) {
				EncryptedPlayerPrefs.SetInt ("EPISODE", EpiCtrl.instance.epinum++);
			}
			GameCtrl.instance.HeadnumCheck ();
		} else {
			return;
		}

		if (GameObject.FindGameObjectsWithTag ("YOU").Length == 1) {
			EnemyGen.instance.StopTimer ();
		}
		Shadow.SetActive (false);
		HP.SetActive (false);
		EnemyGen.instance.GenManyItem ();
		StartCoroutine (BodyShot ());
	}


	/// <summary>
	/// Returns the direction from vStart to vEnd in degrees, from -180 to 180. From (0,0) to (1,1)
	/// this is atan2(1,1) = 0.785 rad, which is logged, and the method returns 45.
	/// </summary>
	public static float GetAngle(Vector3 vStart, Vector3 vEnd)
	{
		Vector3 v = vEnd - vStart;
		Debug.Log("Before PI : " + Mathf.Atan2(v.y, v.x));
		return Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
	}

    /// <summary>
    /// Uses PLAYER first and PLAYER_HEAD second as the aim origin, so the item points from the
    /// player toward the hand. The new item is parented to Pos and made a trigger, so it stays in
    /// the hand without colliding until Attack throws it.
    /// </summary>
    public void MakeItem(){
		Player = GameObject.FindGameObjectWithTag ("PLAYER");
		if (Player != null) {
			test = GetAngle(Player.transform.position, HandPos); //발딛은 위치 , 손 위치
		}else if (GameObject.FindGameObjectWithTag ("PLAYER_HEAD") != null) {
			Player = GameObject.FindGameObjectWithTag ("PLAYER_HEAD");
			test = GetAngle(Player.transform.position, HandPos); //발딛은 위치 , 손 위치
		} else {
			test = -2f;
		}
		// Random.Range with ints excludes 0, so tilt is -2 or -1 and the item turns by 1 or 2 more
		// degrees.
		int tilt = UnityEngine.Random.Range (-2, 0);
		// With test 30 and tilt -2, the item spawns at 32 degrees.
		bullet = Instantiate (Item, Pos.transform.position,Quaternion.Euler(0,0,test-tilt));
        bullet.transform.parent = Pos.transform;

        bullet.GetComponent<PolygonCollider2D>().isTrigger = true;
    }

	/// <summary>
	/// Endless throw loop, stopped only by HeadShot or BodyShot. Stages ending in 8 wait a flat 1
	/// s; other stages pick one of three pauses at random, which for stage 35 (time 1.7) are 1.7,
	/// 1.36 or 3.23 s. Then, if Hand exists and GameCtrl.isesc is false, it makes sure an item is
	/// held, waits one physics step and throws.
	/// </summary>
	IEnumerator Attack()
	{

		while (true) {
			if (stage % 10 == 8) {
				yield return new WaitForSecondsRealtime (1f);
			} else {
				// Int Random.Range excludes the upper bound, so t is 0, 1 or 2 and one of the
				// three waits always runs.
				int t = UnityEngine.Random.Range (0, 3);
				if (t == 0) {
					yield return new WaitForSecondsRealtime (time);
				} else if (t == 1) {
					yield return new WaitForSecondsRealtime (time * 0.8f);
				} else if (t == 2) {
					yield return new WaitForSecondsRealtime (time * 1.9f);
				}
			}
			if ((Hand != null) && (GameCtrl.instance.isesc == false) ) {
				
				if (Pos.GetComponentInChildren<test_E> () == null && Pos.GetComponentInChildren<KnifeCtrl_E> () == null && Pos.GetComponentInChildren<StoneCtrl_E> () == null) {
					MakeItem ();
				}

				// A physics step passes before the item in the hand, perhaps made just now, is
				// thrown.
				yield return new WaitForFixedUpdate ();
				// isesc is checked again because it may have changed during the physics step.
				if (GameCtrl.instance.isesc ==false && bullet != null) {
				//ITEM_E=ITEM THROW가 활성화되었다면

                        if (bullet.GetComponent<test_E>() != null)
                        {
                            // ismove is set on whichever of the three item scripts the held item
                            // carries.
                            bullet.GetComponent<test_E>().ismove = true;
                        }
                        if (bullet.GetComponent<StoneCtrl_E>() != null)
                        {
                            bullet.GetComponent<StoneCtrl_E>().ismove = true;

                        }
                        if (bullet.GetComponent<KnifeCtrl_E>() != null)
                        {

                            bullet.GetComponent<KnifeCtrl_E>().ismove = true;

                        }
                        {

                            Debug.Log("Hand");
					//hand - 팔, motor - 팔?
                            JointMotor2D motor = Hand.GetComponent<HingeJoint2D>().motor;
                            motor.motorSpeed = -350f;
                            motor.maxMotorTorque = 250f;
                            Hand.GetComponent<HingeJoint2D> ().motor = motor;
                            Hand.GetComponent<HingeJoint2D> ().useMotor = true;
                            // The item becomes solid only now, at the moment of release.
                            bullet.GetComponent<PolygonCollider2D>().isTrigger = false;

                            // The launch vector is StartPos_E minus EndPos_E on the item's
                            // children, so its length sets the speed as well as its angle.
                            Vector2 dir = new Vector2((bullet.gameObject.transform.FindChild ("StartPos_E").transform.position.x - bullet.gameObject.transform.FindChild ("EndPos_E").transform.position.x), (bullet.gameObject.transform.FindChild ("StartPos_E").transform.position.y - bullet.gameObject.transform.FindChild ("EndPos_E").transform.position.y));
                            sfx.clip = ad [1];
                            int sound = EncryptedPlayerPrefs.GetInt ("MUSIC", 1);
                            if (sound == 1) {
                                sfx.Play ();
                            }

                            // Detaching from Pos and adding a Rigidbody2D with zero gravity lets
                            // the item fly in a straight line at the velocity set below.
                            bullet.transform.parent = null;
                            bullet.AddComponent<Rigidbody2D>();
                            bullet.GetComponent<Rigidbody2D> ().gravityScale = 0f;
                            // Speed by item type: test_E gets 7 x level, or 35 x level on stages
                            // ending in 8; the knife gets 17 x level, or 200 x level on stages
                            // ending in 9; the stone always gets 35 x level. At stage 15 (level
                            // 1.1), a test_E flies at 7.7 times dir.
                            if (bullet.GetComponent<test_E> () != null) {
                                if (stage % 10 == 8) {
                                    bullet.GetComponent<Rigidbody2D> ().velocity = dir * 35f * level;
                                } else {
                                    bullet.GetComponent<Rigidbody2D>().velocity = dir * 7f* level ;
                                }

                            }
                            if (bullet.GetComponent<KnifeCtrl_E> () != null) {
                                if (stage % 10 == 9) {
                                    bullet.GetComponent<Rigidbody2D> ().velocity = dir * 200f * level;
                                } else {
                                    bullet.GetComponent<Rigidbody2D> ().velocity = dir * 17f * level;
                                }	
                            }
                            if (bullet.GetComponent<StoneCtrl_E> () != null) {
                                bullet.GetComponent<Rigidbody2D> ().velocity = dir * 35f * level;
                            }

                            // After one real second the motor is turned off, before the next pass
                            // of the loop.
                            yield return new WaitForSecondsRealtime (1f);

                        if (Hand.GetComponent<HingeJoint2D> () != null) {
                            //팔 불활성화.. ? 
                            Hand.GetComponent<HingeJoint2D> ().useMotor = false;
                        }
				}
			}
		}

		}
	}

	/// <summary>
	/// Swings the arm with a weaker motor (-300 speed, 100 torque), makes the held item
	/// non-kinematic and sends it at dir * 7 without the level factor. After a second it stops the
	/// motor and makes a new item. It sets ismove on test_E.instance, not on bullet.
	/// </summary>
	IEnumerator Punch2()
	{
		yield return new WaitForSecondsRealtime (1f);
		test_E.instance.ismove = true;
		if (Hand != null && bullet != null) {
            JointMotor2D motor = Hand.GetComponent<HingeJoint2D>().motor;
            motor.motorSpeed = -300f;
            motor.maxMotorTorque =100f;
            Hand.GetComponent<HingeJoint2D>().motor = motor;
            Hand.GetComponent<HingeJoint2D>().useMotor = true;

            bullet.GetComponent<Rigidbody2D> ().isKinematic = false;

			Vector2 dir = new Vector2((bullet.gameObject.transform.FindChild ("StartPos_E").transform.position.x - bullet.gameObject.transform.FindChild ("EndPos_E").transform.position.x), (bullet.gameObject.transform.FindChild ("StartPos_E").transform.position.y - bullet.gameObject.transform.FindChild ("EndPos_E").transform.position.y));
			sfx.clip = ad [1];
			int sound = EncryptedPlayerPrefs.GetInt ("MUSIC", 1);
			if (sound == 1) {
				sfx.Play ();
			}
			//움직이는 방향 설정
            bullet.GetComponent<Rigidbody2D>().velocity = dir * 7f;
		}

		yield return new WaitForSecondsRealtime (1f);
        if (Hand != null) {
            //팔 불활성화.. ? 
            Hand.GetComponent<HingeJoint2D> ().useMotor = false;
        }
		MakeItem ();
	}

	/// <summary>
	/// Touching an object tagged WALL destroys the whole boss object at once.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.gameObject.tag == "WALL")
		{
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// Moves Headobj to HeadPos over 2 s on an ease-in-out curve, then shows the HP object once 2
	/// real seconds have passed.
	/// </summary>
	IEnumerator ShowHead(){
		iTween.MoveTo (Headobj, iTween.Hash ("x", HeadPos.transform.position.x,"y", HeadPos.transform.position.y,"z", HeadPos.transform.position.z, "time", 2f,"delay",0f, "easetype", iTween.EaseType.easeInOutExpo));
		yield return new WaitForSecondsRealtime (2f);
		HP.SetActive (true);
	}

	/// <summary>
	/// Runs every physics step. Once no decoy tag remains, isHead flips to true and the head
	/// appears; because isHead then stays true, ShowHead starts only once.
	/// </summary>
	void FixedUpdate ()
	{


		if (isHead == false) {
			if (GameObject.FindGameObjectWithTag ("ENEMY_FAKE") == null && GameObject.FindGameObjectWithTag ("ENEMY_FAKE2") == null && GameObject.FindGameObjectWithTag ("ENEMY_FAKE3") == null) {
				isHead = true;
				StartCoroutine (ShowHead ());
			}
		}
		// When both legs have lost their hinge joints, the body's hinge is removed too, trying
		// ENEMY_BODY before ENEMY_BODY3.
		if (Leg_L.GetComponent<HingeJoint2D> () == null && Leg_R.GetComponent<HingeJoint2D> () == null) {
			if (GameObject.FindGameObjectWithTag ("ENEMY_BODY")!=null) {
			Destroy (GameObject.FindGameObjectWithTag ("ENEMY_BODY").GetComponent<HingeJoint2D> (), 0f);
			} else if (GameObject.FindGameObjectWithTag ("ENEMY_BODY3")!=null) {
			Destroy (GameObject.FindGameObjectWithTag ("ENEMY_BODY3").GetComponent<HingeJoint2D> (), 0f);
			}
		} 
	}
    /// <summary>
    /// Empty; all recurring work happens in FixedUpdate and the coroutines.
    /// </summary>
    void Update () {
        
    }

}
