/*
 * Runs one enemy that keeps throwing a spawned projectile at the player and loses health when hit,
 * ending in one of two death sequences. Start reads the stage from stored prefs, sets the
 * difficulty values through SetLevel, spawns the first projectile with MakeItem and starts the
 * Attack loop by name. Outside code calls the Damege methods on hits. Each one lowers health by an
 * amount scaled by the current item power and the stage, then updates the fill image. When health
 * reaches 0.04 or less, it calls HeadShotStart or BodyShotStart, which share the isBossFinish
 * flag, stop Attack, loosen the jointed parts and destroy everything after four real-time seconds.
 */
using UnityEngine;
using System.Collections;

public class EnemyCtrl2_BK : MonoBehaviour
{
	public Vector3 HandPos;

	public GameObject bullet;
	public Vector3 TouchStartPos;
	public Vector3 TouchEndPos;
	public GameObject Item;
	public GameObject Hand;
	/// <summary>
	/// Awake assigns this, so other scripts reach the enemy that woke most recently. With several
	/// enemies active, only the last one is reachable.
	/// </summary>
	public static EnemyCtrl2_BK instance;
	private SpriteRenderer renderer;
	public GameObject Player;
	public AudioSource sfx;
	public AudioClip[] ad;
	public GameObject Pos;
	/// <summary>
	/// Multiplies launch speed in Attack. time is the real-time wait between attack cycles.
	/// SetLevel sets both from stage.
	/// </summary>
	public float level;
	public float time;
	public int stage;
	public int Range;
	/// <summary>
	/// Health starts at 1.0 and is copied into img.fillAmount after every hit, so the bar tracks it
	/// directly.
	/// </summary>
	public float enegy;
	public UnityEngine.UI.Image img;
	public GameObject Shadow;
	/// <summary>
	/// Aim angle in degrees from the player toward this enemy, set by MakeItem. It is -2 when no
	/// PLAYER-tagged object exists.
	/// </summary>
	public float test;
	public bool isBossFinish;

	private void Awake()
	{
		instance = this;
	}

	void Start()
	{
		isBossFinish = false;
		enegy = 1.0f;
		img.fillAmount = enegy;
		sfx = gameObject.GetComponent<AudioSource>();
		// stage feeds both SetLevel and the damage divisor, so it has to be read before SetLevel
		// runs and before any hit arrives.
		stage = EncryptedPlayerPrefs.GetInt("STAGE", 0);

		HandPos = Hand.transform.position;
		if (GameObject.FindGameObjectWithTag("PLAYER") != null)
		{
			Player = GameObject.FindGameObjectWithTag("PLAYER");
		}
		// MakeItem spawns at this object's position, so this lookup has to come before the
		// MakeItem call below.
		Pos = GameObject.FindGameObjectWithTag("ITEMPOS_E2");

		SetLevel();
		MakeItem();
		StartCoroutine("Attack");
	}

	public void SetLevel()
	{
		// The bands are checked in turn and do not overlap, and a stage of zero or below falls
		// into the first one. For example, stage 25 gives level 1.7, a 1.5 s wait and Range 3.
		if (stage <= 10)
		{
			level = 1.0f;
			time = 2.0f;
			Range = 7;
		}
		if (stage > 10 && stage <= 20)
		{
			level = 1.5f;
			time = 1.8f;
			Range = 5;
		}
		if (stage > 20 && stage <= 30)
		{
			level = 1.7f;
			time = 1.5f;
			Range = 3;
		}
		if (stage > 30 && stage <= 40)
		{
			level = 2.0f;
			time = 1.3f;
			Range = 1;
		}
		if (stage > 40 && stage <= 50)
		{
			level = 2.3f;
			time = 1.2f;
			Range = 1;
		}
		if (stage > 50 && stage <= 60)
		{
			level = 2.5f;
			time = 1.1f;
			Range = 1;
		}
		if (stage > 60)
		{
			level = 3.0f;
			time = 1.0f;
			Range = 1;
		}
	}

	public void Shake()
	{
		GameCtrl.instance.ShakeCam();
	}

	public void Damege_Etc()
	{
		this.Shake();
		sfx.clip = ad[0];
		int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
		if (sound == 1)
		{
			sfx.Play();
		}
		// Damage is power × factor ÷ (1 + 0.3 × stage). At stage 10 the divisor is 4, so power 100
		// removes 0.075 here. At stage 0 the full product is removed.
		enegy -= (float)((GameCtrl.instance.Item_Power[GameCtrl.instance.itemnum] * 0.003) / (1 + stage * 0.3f));
		// Death starts at 0.04 rather than at zero, so a thin sliver can stay on the bar.
		if (enegy <= 0.04)
		{
			img.fillAmount = enegy;
			this.BodyShotStart();
		}
		else
		{
			img.fillAmount = enegy;
		}
	}

	public void Damege()
	{
		this.Shake();
		sfx.clip = ad[0];
		int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
		if (sound == 1)
		{
			sfx.Play();
		}
		// The factor is ten times that of Damege_Etc. Power 100 at stage 10 removes 0.75, and a
		// kill from here takes the head path.
		enegy -= (float)((GameCtrl.instance.Item_Power[GameCtrl.instance.itemnum] * 0.03) / (1 + stage * 0.3f));
		if (enegy <= 0.04)
		{
			img.fillAmount = enegy;
			this.HeadShotStart();
		}
		else
		{
			img.fillAmount = enegy;
		}
	}

	public void Damege_Body()
	{
		this.Shake();
		sfx.clip = ad[2];
		int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
		if (sound == 1)
		{
			sfx.Play();
		}
		// Body hits play ad[2] instead of ad[0] and use factor 0.01. A kill from here takes the
		// body path.
		enegy -= (float)((GameCtrl.instance.Item_Power[GameCtrl.instance.itemnum] * 0.01) / (1 + stage * 0.3f));
		if (enegy <= 0.04)
		{
			img.fillAmount = enegy;
			this.BodyShotStart();
		}
		else
		{
			img.fillAmount = enegy;
		}
	}

	public void Damege_Cri()
	{
		this.Shake();
		sfx.clip = ad[0];
		int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
		if (sound == 1)
		{
			sfx.Play();
		}
		// Critical head hit with the largest factor, 0.05. Power 100 at stage 0 removes 5.0, which
		// ends the enemy from full health.
		enegy -= (float)((GameCtrl.instance.Item_Power[GameCtrl.instance.itemnum] * 0.05) / (1 + stage * 0.3f));
		if (enegy <= 0.04)
		{
			img.fillAmount = enegy;
			this.HeadShotStart();
		}
		else
		{
			img.fillAmount = enegy;
		}
	}
	public void Damege_Cri_Body()
	{
		this.Shake();
		sfx.clip = ad[2];
		int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
		if (sound == 1)
		{
			sfx.Play();
		}
		// Critical body hit with factor 0.02, ending in the body path.
		enegy -= (float)((GameCtrl.instance.Item_Power[GameCtrl.instance.itemnum] * 0.02) / (1 + stage * 0.3f));
		if (enegy <= 0.04)
		{
			img.fillAmount = enegy;
			this.BodyShotStart();
		}
		else
		{
			img.fillAmount = enegy;
		}
	}
	public void Head_Eff()
	{
		StartCoroutine(this.ShotEffect_HEAD());
	}

	public void Body_Eff()
	{
		StartCoroutine(this.ShotEffect_BODY());
	}

	IEnumerator ShotEffect_HEAD()
	{
		// Drops the alpha to 0.6 for 0.01 s of scaled time, then restores it. Because the lookup
		// is by tag, it acts on the first ENEMY_HEAD2 object found.
		SpriteRenderer renderer = GameObject.FindGameObjectWithTag("ENEMY_HEAD2").GetComponent<SpriteRenderer>();
		renderer.color = new Color(1, 1, 1, 0.6f);
		yield return new WaitForSeconds(0.01f);
		renderer.color = new Color(1, 1, 1, 1);
	}

	IEnumerator ShotEffect_BODY()
	{
		SpriteRenderer renderer = GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<SpriteRenderer>();
		renderer.color = new Color(1, 1, 1, 0.6f);
		yield return new WaitForSeconds(0.01f);
		renderer.color = new Color(1, 1, 1, 1);
	}

	public void SwitchToTrigger()
	{
		// With both parts set as triggers, the loose parts fall through other colliders during the
		// death sequence.
		GameObject.FindGameObjectWithTag("ENEMY_HEAD2").GetComponent<PolygonCollider2D>().isTrigger = true;
		GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<PolygonCollider2D>().isTrigger = true;

	}

	IEnumerator TimeScale()
	{
		Time.timeScale = 0.05f;
		// The wait uses real time because a scaled 1.1 s at a timeScale of 0.05 would take 22 real
		// seconds.
		yield return new WaitForSecondsRealtime(1.1f);
		Time.timeScale = 1;
	}

	IEnumerator MoveEnemy()
	{
		yield return new WaitForSecondsRealtime(1f);
		// Random.Range with int arguments gives an integer y. The tween starts 5 s after this call
		// and lasts 3 s.
		iTween.MoveTo(gameObject, iTween.Hash("y", Random.Range(0, 4), "time", 3f, "delay", 5f, "easetype", iTween.EaseType.easeInOutQuad));
	}

	IEnumerator HeadShot()
	{
		// Stopping by string works because Start launched Attack by its name.
		StopCoroutine("Attack");
		GameCtrl.instance.HeadShotTxt();
		// The head gets gravity and a sideways push, and both joints are removed, so head and body
		// come apart.
		GameObject.FindGameObjectWithTag("ENEMY_HEAD2").GetComponent<Rigidbody2D>().gravityScale = 1.5f;
		GameObject.FindGameObjectWithTag("ENEMY_HEAD2").GetComponent<Rigidbody2D>().AddForce(new Vector2(1, 0) * 500f);
		Destroy(GameObject.FindGameObjectWithTag("ENEMY_HEAD2").GetComponent<HingeJoint2D>());
		Destroy(GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<HingeJoint2D>());
		SwitchToTrigger();
		// A real-time wait keeps the four seconds the same even if timeScale has been lowered.
		yield return new WaitForSecondsRealtime(4f);

		// Destroy takes effect at the end of the frame, so the rest of this step still runs after
		// the enemy's own object is marked.
		Destroy(gameObject);
		Destroy(GameObject.FindGameObjectWithTag("ENEMY_HEAD2"));
		Destroy(GameObject.FindGameObjectWithTag("ENEMY_BODY2"));
		Destroy(GameObject.FindGameObjectWithTag("ENEMY_ETC2"));
		// Removes every leftover projectile tagged ITEM_E2, including one still held by the hand.
		if(GameObject.FindGameObjectsWithTag("ITEM_E2") != null)
		{
			GameObject[] Objs = GameObject.FindGameObjectsWithTag("ITEM_E2");
			foreach (GameObject obj in Objs)
			{
				Destroy(obj);
			}
		}

	}

	IEnumerator BodyShot()
	{
		StopCoroutine("Attack");
		Destroy(GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<HingeJoint2D>());
		// Only the body joint is removed. The body is pushed eleven times harder than the head in
		// HeadShot.
		GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>().AddForce(new Vector2(1, 0) * 5500f);
		SwitchToTrigger();
		yield return new WaitForSecondsRealtime(4f);
		Destroy(gameObject);
		Destroy(GameObject.FindGameObjectWithTag("ENEMY_HEAD2"));
		Destroy(GameObject.FindGameObjectWithTag("ENEMY_BODY2"));
		Destroy(GameObject.FindGameObjectWithTag("ENEMY_ETC2"));
		if (GameObject.FindGameObjectsWithTag("ITEM_E2") != null)
		{
			GameObject[] Objs = GameObject.FindGameObjectsWithTag("ITEM_E2");
			foreach (GameObject obj in Objs)
			{
				Destroy(obj);
			}
		}
	}

	public void HeadShotStart()
	{
		// The flag makes the death, and HeadnumCheck, run only once, however many more hits
		// arrive after death has begun.
		if(isBossFinish == false)
		{
			isBossFinish = true;
			GameCtrl.instance.HeadnumCheck();
		}
		else
		{
			return;
		}
		// The shadow is hidden as soon as the first death call gets past the flag check.
		this.Shadow.SetActive(false);
		StartCoroutine(this.HeadShot());
	}

	public void BodyShotStart()
	{
		if(isBossFinish == true)
		{
			return;
		}
		isBossFinish = true;
		this.Shadow.SetActive(false);
		StartCoroutine(this.BodyShot());
	}

	public static float GetAngle(Vector3 vStart, Vector3 vEnd)
	{
		// Angle of the vector from vStart to vEnd, in degrees from the +x axis, in the range −180
		// to 180. For example, (0,0) to (0,1) gives 90.
		Vector3 v = vEnd - vStart;

		return Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
	}
	public void MakeItem()
	{
		
		if (Player != null)
		{
			test = GetAngle(Player.transform.position, gameObject.transform.position);
		}
		else if (GameObject.FindGameObjectWithTag("PLAYER") != null)
		{
			Player = GameObject.FindGameObjectWithTag("PLAYER");
			test = GetAngle(Player.transform.position, gameObject.transform.position);
		}
		else
		{
			test = -2;
		}
		// The spawn rotation is test minus a random integer from this call, so the aim varies
		// slightly from throw to throw.
		float angle = (Random.Range(0, -5));
		bullet = Instantiate(Item, Pos.transform.position, Quaternion.Euler(0, 0, test - angle));
		// The collider stays a trigger while the projectile sits at the spawn point, and Attack
		// clears it at launch.
		bullet.GetComponent<BoxCollider2D>().isTrigger = true;
	}

	IEnumerator Attack()
	{
		while (true)
		{
			yield return new WaitForSecondsRealtime(time);
			if (Hand != null && !GameCtrl.instance.isesc)
			{
				// Only one projectile is kept ready: a new one is made only when no ITEM_E2-tagged
				// object remains.
				if (GameObject.FindGameObjectWithTag("ITEM_E2") == null)
				{
					MakeItem();
				}
				// Half-second wind-up, after which escape state and the projectile's presence are
				// checked again before launching.
				yield return new WaitForSecondsRealtime(0.5f);
				if (!GameCtrl.instance.isesc && GameObject.FindGameObjectWithTag("ITEM_E2") != null)
				{
					// Whichever of the three controller types the projectile carries is set
					// moving. Each type gets its own speed factor below: 7, 15 or 10, times level.
					if (bullet.GetComponent<test_E2>() != null)
					{
						bullet.GetComponent<test_E2>().ismove = true;
					}
					if (bullet.GetComponent<KnifeCtrl_E>() != null)
					{
						bullet.GetComponent<KnifeCtrl_E>().ismove = true;
					}
					if (bullet.GetComponent<StoneCtrl_E>() != null)
					{
						bullet.GetComponent<StoneCtrl_E>().ismove = true;
					}
					
					// JointMotor2D is a struct, so the copy is changed and then assigned back to
					// take effect.
					JointMotor2D motor = Hand.GetComponent<HingeJoint2D>().motor;
					motor.motorSpeed = -300.0f;
					motor.maxMotorTorque = 50.0f;
					Hand.GetComponent<HingeJoint2D>().motor = motor;
					Hand.GetComponent<HingeJoint2D>().useMotor = true;
					
					bullet.GetComponent<Rigidbody2D>().isKinematic = false;
					bullet.GetComponent<BoxCollider2D>().isTrigger = false;
					// dir points from the EndPos_E child to the StartPos_E child and is not
					// normalised. Speed therefore grows with their spacing: children 1 unit apart
					// give a knife 30 units/s at level 2.
					var dir = new Vector2(bullet.gameObject.transform.FindChild("StartPos_E").transform.position.x - bullet.gameObject.transform.FindChild("EndPos_E").transform.position.x, bullet.gameObject.transform.FindChild("StartPos_E").transform.position.y - bullet.gameObject.transform.FindChild("EndPos_E").transform.position.y);

					sfx.clip = ad[1];
					int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
					if (sound == 1)
					{
						sfx.Play();
					}
					if (bullet.GetComponent<test_E2>() != null)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 7f * level;
					}
					if (bullet.GetComponent<KnifeCtrl_E>() != null)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 15f * level;
					}
					if (bullet.GetComponent<StoneCtrl_E>() != null)
					{
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 10f * level;
					}
					yield return new WaitForSecondsRealtime(1f);
					// Switches the arm motor off one second after the throw so the swing stops.
					if (Hand.GetComponent<HingeJoint2D>() != null)
					{
						Hand.GetComponent<HingeJoint2D>().useMotor = false;
					}
				}
			}

		}
	}

	IEnumerator Punch2()
	{
		yield return new WaitForSecondsRealtime(1f);
		// A single throw at a fixed factor of 5 with no level scaling. It marks the projectile as
		// moving through test_E2.instance rather than through bullet.
		test_E2.instance.ismove = true;
		if (Hand != null && bullet != null)
		{
			JointMotor2D motor = Hand.GetComponent<HingeJoint2D>().motor;
			motor.motorSpeed = -300.0f;
			motor.maxMotorTorque = 50.0f;
			Hand.GetComponent<HingeJoint2D>().motor = motor;
			Hand.GetComponent<HingeJoint2D>().useMotor = true;
			bullet.GetComponent<Rigidbody2D>().isKinematic = false;
			
			var dir = new Vector2(bullet.gameObject.transform.FindChild("StartPos_E").transform.position.x - bullet.gameObject.transform.FindChild("EndPos_E").transform.position.x, bullet.gameObject.transform.FindChild("StartPos_E").transform.position.y - bullet.gameObject.transform.FindChild("EndPos_E").transform.position.y);

			sfx.clip = ad[1];
			int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
			if (sound == 1)
			{
				sfx.Play();
			}
			bullet.GetComponent<Rigidbody2D>().velocity = dir * 5f;
		}
		yield return new WaitForSecondsRealtime(1f);
		if (Hand.GetComponent<HingeJoint2D>() != null)
		{
			Hand.GetComponent<HingeJoint2D>().useMotor = false;
		}
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		// Touching a WALL-tagged collider removes only this object, not the tagged head, body or
		// projectiles.
		if (coll.gameObject.tag == "WALL")
		{
			Destroy(gameObject);

		}
	}

	// Update is called once per frame
	void Update()
	{

		if (Input.GetKeyDown(KeyCode.Space))
		{
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
		}
	}
}
