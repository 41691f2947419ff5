/*
 * Runs one enemy that keeps throwing the weapon held in its hand at the player, loses health to
 * head and body hits, and falls apart when it dies. Start reads the saved stage and sets the throw
 * speed and pacing from it. It then makes sure a weapon sits under Pos and starts the Attack loop,
 * which spawns, swings and launches weapons until a killing hit stops it. Each Damege variant
 * lowers enegy by a stage-scaled amount, updates the health bar and shows a taunt through
 * MentTime, sharing the isment flag. Below the threshold, HeadShotStart or BodyShotStart runs
 * once, latched by isBossFinish, and destroys the enemy after a real-time delay.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EnemyCtrl2 : MonoBehaviour
{

	public Vector3 HandPos;

	// 만들 총알 prefab
	public GameObject bullet;
	public Vector3 TouchStartPos;

	public Vector3 TouchEndPos;

	public GameObject Item;

	public GameObject Hand;

	/// <summary>
	/// Static handle set in Awake; with several of these enemies alive it holds whichever one awoke
	/// last.
	/// </summary>
	public static EnemyCtrl2 instance;
	SpriteRenderer renderer;

	public GameObject Player;

	public AudioSource sfx;
	public AudioClip[] ad;

	public GameObject Pos;

	/// <summary>
	/// Multiplier on launch velocity in Attack, chosen from the stage band by SetLevel.
	/// </summary>
	public float level;

	// 유닛의 속도
	public float time;

	public int stage;  // Stage

	// 에너지
	public float enegy;

	// hpbar
	public Image img;

	public GameObject Shadow;

	/// <summary>
	/// Spawn angle in degrees from the player toward this enemy, or -2 when no player is found.
	/// </summary>
	public float test;

	/// <summary>
	/// Latch set by the first killing hit so the death sequence and the streak update run once.
	/// </summary>
	public bool isBossFinish;

	public GameObject HEADObj;
	public GameObject BODYObj;

	/// <summary>
	/// Random.Range with int bounds excludes the maximum, so this is -3, -2 or -1, and test minus
	/// it tilts the spawn by 1 to 3 degrees.
	/// </summary>
	public float rndpos;

	/// <summary>
	/// Growth of the damage divisor per stage: each stage adds 0.35 to it, so later stages take
	/// smaller chunks per hit.
	/// </summary>
	public float powerconst;
	public float charac_power;


	/// <summary>
	/// Added to the divisor for head hits (0) and body hits (3), so body hits remove less; at stage
	/// 0 the head divisor is 0f, which makes 1/0f infinite and one head hit with positive power
	/// kills outright.
	/// </summary>
	public float head_offset;
	public float body_offset;

	public Text Menttxt;
	public GameObject MentObj;

	/// <summary>
	/// True while a taunt is on screen; checked before starting another MentTime.
	/// </summary>
	public bool isment;
	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		isment = false;

		head_offset = 0;
		// Example at stage 10 with charac_power 1: a head hit removes 0.1/3.5 ≈ 0.029, a body hit
		// 0.1/6.5 ≈ 0.015.
		body_offset = 3;

		isBossFinish = false;
		powerconst = 0.35f;
		enegy = 1f;
		img.fillAmount = enegy;

		sfx = gameObject.GetComponent<AudioSource>();
		// Stage defaults to 0 when nothing is saved, which lands in the lowest SetLevel band.
		stage = EncryptedPlayerPrefs.GetInt("STAGE", 0);

		HandPos = Hand.transform.position;

		// Presence of a PLAYER-tagged object is tested, but Player becomes the PLAYER_HEAD object,
		// which can be null; MakeItem falls back to PLAYER in that case.
		if (GameObject.FindGameObjectWithTag("PLAYER"))   // 타겟 지정
		{
			Player = GameObject.FindGameObjectWithTag("PLAYER_HEAD");
		}

		// SetLevel must run before Attack starts, because Attack reads time for its first wait.
		SetLevel();

		// A weapon is spawned only if none is already held under Pos, so a restart does not stack
		// two weapons in the hand; one already held is the one thrown.
		if(Pos.GetComponentInChildren<test_E2>() == null)
		MakeItem();
		else bullet = Pos.GetComponentInChildren<test_E2>().gameObject;

		// Started by name so HeadShot and BodyShot can halt it with StopCoroutine("Attack").
		StartCoroutine("Attack");
	}
	/// <summary>
	/// Shows a random line from the set chosen by index for two scaled seconds, then clears it; in
	/// episode mode nothing happens, and when isKor is false the bubble still punches and clears
	/// but the text is not replaced.
	/// </summary>
	IEnumerator MentTime(int index)
	{
		if (!GameCtrl.instance.isepisode)
		{
			isment = true;

			iTween.PunchScale(MentObj, iTween.Hash("x", 0.3f, "y", 0.3f, "z", 0.3f, "time", 0.2f, "delay", 0));
			if (index == 0)
			{
				if (GameCtrl.instance.isKor)
				{
					string[] ment_start = { "시작해보자구!", "길을 비켜!", "딱 헤드샷하기 좋은 날씨네", "무기 업그레이드 해주세요ㅜㅜ", "피나고 싶오??", "나랑 싸우고 싶어?" };
					// The exclusive upper bound of the int Random.Range lets every entry be
					// picked.
					var rnd = UnityEngine.Random.Range(0, ment_start.Length);
					Menttxt.text = ment_start[rnd];
				}
			}
			else if (index == 1)
			{
				if (GameCtrl.instance.isKor)
				{
					string[] ment_attack = { "잘가라!", "맛이 어떠냐", "내 무기는 강력하지", "넌 상대가 안되", "헙!", "히얏!", "넌 거기까지다", "까불지 마라", "밥은 먹고 다니냐", "혼구녕을 내주지", "애송아!" };
					var rnd = UnityEngine.Random.Range(0, ment_attack.Length);
					Menttxt.text = ment_attack[rnd];
				}
			}
			else if (index == 2)
			{
				if (GameCtrl.instance.isKor)
				{
					string[] ment_danger = { "잘못했어..", "한번만 봐줘!", "나 살려!", "도와줘", "안 까불게", "때리지마ㅜㅜ", "으악!", "도망가자" };
					var rnd = UnityEngine.Random.Range(0, ment_danger.Length);
					Menttxt.text = ment_danger[rnd];
				}
			}
			else if (index == 3)
			{
				if (GameCtrl.instance.isKor)
				{
					string[] ment_over = { "우웩!", "이게 끝이 아니다", "강하군..", "켁!" };
					var rnd = UnityEngine.Random.Range(0, ment_over.Length);
					Menttxt.text = ment_over[rnd];
				}
			}
			else if (index == 4)
			{
				if (GameCtrl.instance.isKor)
				{
					string[] ment_shot = { "으악! 꽂혔어ㅜㅜ", "이거 뭐야! 빼줘ㅜㅜ" };
					var rnd = UnityEngine.Random.Range(0, ment_shot.Length);
					Menttxt.text = ment_shot[rnd];
				}
			}


			// Scaled time, so a lowered Time.timeScale lengthens how long the taunt stays up.
			yield return new WaitForSeconds(2f);

			Menttxt.text = string.Empty;

			isment = false;
		}
	}

	/// <summary>
	/// Maps stage to speed and pacing bands; stage 35 gives level 1.6 and time 1.5, and any stage
	/// of 10 or less, including negatives, gets 1.2 and 1.2.
	/// </summary>
	public void SetLevel()   // Level에 따른 enemy 스펙
	{

		if (stage <= 10)
		{
			level = 1.2f;
			time = 1.2f;

		}
		else if (stage > 10 && stage <= 20)
		{
			level = 1.3f;
			time = 1.3f;

		}
		else if (stage > 20 && stage <= 30)
		{
			level = 1.4f;
			time = 1.4f;

		}
		else if (stage > 30 && stage <= 40)
		{
			level = 1.6f;
			time = 1.5f;


		}
		else if (stage > 40 && stage <= 50)
		{
			level = 1.7f;
			time = 1.7f;


		}
		else if (stage > 50 && stage <= 60)
		{
			level = 1.8f;
			time = 1.7f;

		}
		else if (stage > 60)
		{
			level = 2f;
			time = 1.7f;

		}
	}


	public void Shake()
	{
		GameCtrl.instance.ShakeCam();
	}
	/// <summary>
	/// Weakest hit: 0.06 of power over the body divisor; in episode mode the stage is replaced by
	/// 70 + epinum × 5 with factor 0.05, so epinum 2 and power 1 remove 0.05/(80 × 0.35 + 3) ≈
	/// 0.0016.
	/// </summary>
	public void Damege_Etc()   // 몸 2
	{
		Shake();

		sfx.clip = ad[0];
		// Sound plays only when the MUSIC preference is 1, its default.
		int snd = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
		if (snd == 1) sfx.Play();

		if (!GameCtrl.instance.isepisode)
		{
			enegy -= GameCtrl.instance.charac_power * 0.06f * (1 / ((stage * powerconst) + body_offset));
		}
		else
		{
			enegy -= GameCtrl.instance.charac_power * 0.05f * (1 / ((70 + (EpiCtrl.instance.epinum * 5)) * powerconst + body_offset));
		}

		// The danger taunt runs only when no taunt is showing, because MentTime clears isment
		// after its wait and overlapping runs would blank each other's text early; a killing hit
		// gets the defeat taunt instead.
		if (enegy < 0.3f && enegy > 0.04 && !isment)
		{
			StartCoroutine(MentTime(2));
		}

		// Death triggers at 0.04 rather than 0, so a nearly empty bar counts as a kill.
		if (enegy <= 0.04)
		{
			if (!isment)
			{
				StartCoroutine(MentTime(3));
			}
			// The bar is updated before the fall starts so it shows the final value.
			img.fillAmount = enegy;
			BodyShotStart();
		}
		else
		{
			img.fillAmount = enegy;

			// In count mode, a hit that leaves the enemy alive while no weapons remain ends the
			// game.
			if (EnemyGen.instance.isCountmode)
			{
				if (EnemyGen.instance.weaponnum <= 0)
				{
					if (GameCtrl.instance.isKor)
					{
						GameCtrl.instance.ShowInfo("무기를 모두 사용했습니다..");
					}
					else
					{
						GameCtrl.instance.ShowInfo("USE ALL WEAPON..");
					}
					GameCtrl.instance.GameOver();
				}
			}
		}
	}
	/// <summary>
	/// Head hit at factor 0.1 over the head divisor; when isgetHP is set and a player head was
	/// found, it also calls CharacCtrl1's HP.
	/// </summary>
	public void Damege()  // Head 1번
	{

		if (GameCtrl.instance.isgetHP)
		{
			if(Player != null)
			CharacCtrl1.instance.HP();
		}
		Shake();

		sfx.clip = ad[0];
		int snd = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
		if (snd == 1) sfx.Play();

		if (!GameCtrl.instance.isepisode)
		{
			enegy -= GameCtrl.instance.charac_power * 0.1f * (1 / ((stage * powerconst) + head_offset));
		}
		else
		{
			enegy -= GameCtrl.instance.charac_power * 0.1f * (1 / ((70 + (EpiCtrl.instance.epinum * 5)) * powerconst + head_offset));
		}

		if (enegy < 0.3f && enegy > 0.04 && !isment)
		{
			StartCoroutine(MentTime(2));
		}

		if (enegy <= 0.04)
		{
			if (!isment)
			{
				StartCoroutine(MentTime(3));
			}
			img.fillAmount = enegy;
			HeadShotStart();
		}
		else
		{
			img.fillAmount = enegy;

			if (EnemyGen.instance.isCountmode)
			{
				if (EnemyGen.instance.weaponnum <= 0)
				{
					if (GameCtrl.instance.isKor)
					{
						GameCtrl.instance.ShowInfo("무기를 모두 사용했습니다..");
					}
					else
					{
						GameCtrl.instance.ShowInfo("USE ALL WEAPON..");
					}
					GameCtrl.instance.GameOver();
				}
			}
		}
	}
	/// <summary>
	/// Body hit at factor 0.1 over the body divisor, playing the second hit clip.
	/// </summary>
	public void Damege_Body()  // 몸 1
	{
		Shake();

		sfx.clip = ad[2];
		int snd = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
		if (snd == 1) sfx.Play();

		if (!GameCtrl.instance.isepisode)
		{
			enegy -= GameCtrl.instance.charac_power * 0.1f * (1 / ((stage * powerconst) + body_offset));
		}
		else
		{
			enegy -= GameCtrl.instance.charac_power * 0.1f * (1 / ((70 + (EpiCtrl.instance.epinum * 5)) * powerconst + body_offset));
		}

		if (enegy < 0.3f && enegy > 0.04 && !isment)
		{
			StartCoroutine(MentTime(2));
		}

		if (enegy <= 0.04)
		{
			if (!isment)
			{
				StartCoroutine(MentTime(3));
			}
			img.fillAmount = enegy;
			BodyShotStart();
		}
		else
		{
			img.fillAmount = enegy;

			if (EnemyGen.instance.isCountmode)
			{

				if (EnemyGen.instance.weaponnum <= 0)
				{
					if (GameCtrl.instance.isKor)
					{
						GameCtrl.instance.ShowInfo("무기를 모두 사용했습니다..");
					}
					else
					{
						GameCtrl.instance.ShowInfo("USE ALL WEAPON..");
					}
					GameCtrl.instance.GameOver();

				}

			}
		}
	}

	/// <summary>
	/// Critical head hit at twice the normal head factor, with the same HP reward check.
	/// </summary>
	public void Damege_Cri()
	{			//Head 2번
		if (GameCtrl.instance.isgetHP)
		{
			if(Player != null)
			CharacCtrl1.instance.HP();
		}
		Shake();

		sfx.clip = ad[0];
		int snd = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
		if (snd == 1) sfx.Play();



		if (!GameCtrl.instance.isepisode)
		{
			enegy -= GameCtrl.instance.charac_power * 0.2f * (1 / ((stage * powerconst) + head_offset));
		}
		else
		{
			enegy -= GameCtrl.instance.charac_power * 0.2f * (1 / ((70 + (EpiCtrl.instance.epinum * 5)) * powerconst + head_offset));
		}

		if (enegy < 0.3f && enegy > 0.04 && !isment)
		{
			StartCoroutine(MentTime(2));
		}

		if (enegy <= 0.04)
		{
			if (!isment)
			{
				StartCoroutine(MentTime(3));
			}
			img.fillAmount = enegy;
			HeadShotStart();
		}
		else
		{
			img.fillAmount = enegy;

			if (EnemyGen.instance.isCountmode)
			{
				if (EnemyGen.instance.weaponnum <= 0)
				{
					if (GameCtrl.instance.isKor)
					{
						GameCtrl.instance.ShowInfo("무기를 모두 사용했습니다..");
					}
					else
					{
						GameCtrl.instance.ShowInfo("USE ALL WEAPON..");
					}
					GameCtrl.instance.GameOver();

				}

			}
		}
	}

	/// <summary>
	/// Critical body hit at twice the normal body factor.
	/// </summary>
	public void Damege_Cri_Body()  // 몸 2
	{
		Shake();

		sfx.clip = ad[2];
		int snd = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
		if (snd == 1) sfx.Play();

		if (!GameCtrl.instance.isepisode)
		{
			enegy -= GameCtrl.instance.charac_power * 0.2f * (1 / ((stage * powerconst) + body_offset));
		}
		else
		{
			enegy -= GameCtrl.instance.charac_power * 0.2f * (1 / ((70 + (EpiCtrl.instance.epinum * 5)) * powerconst + body_offset));
		}

		if (enegy < 0.3f && enegy > 0.04 && !isment)
		{
			StartCoroutine(MentTime(2));
		}

		if (enegy <= 0.04)
		{
			if (!isment)
			{
				StartCoroutine(MentTime(3));
			}
			img.fillAmount = enegy;
			BodyShotStart();
		}
		else
		{
			img.fillAmount = enegy;

			if (EnemyGen.instance.isCountmode)
			{

				if (EnemyGen.instance.weaponnum <= 0)
				{
					if (GameCtrl.instance.isKor)
					{
						GameCtrl.instance.ShowInfo("무기를 모두 사용했습니다..");
					}
					else
					{
						GameCtrl.instance.ShowInfo("USE ALL WEAPON..");
					}
					GameCtrl.instance.GameOver();

				}

			}
		}
	}
    public void Head_Eff()
    {
        StartCoroutine(ShotEffect_HEAD());
    }
    public void Body_Eff()
    {
        StartCoroutine(ShotEffect_BODY());
    }
    /// <summary>
    /// WaitForSeconds resumes on the first frame after 0.01 s, so the faded alpha shows for about
    /// one frame.
    /// </summary>
    IEnumerator ShotEffect_HEAD()
    {
        SpriteRenderer renderer = HEADObj.GetComponent<SpriteRenderer>();
        renderer.color = new Color(1f, 1f, 1f, 0.6f);    // Alpha값을 감소시킨다.

        yield return new WaitForSeconds(0.01f);
        renderer.color = new Color(1.0f, 1.0f, 1.0f, 1);    // 초기화 시킨다.
    }
    IEnumerator ShotEffect_BODY()
    {
        SpriteRenderer renderer = BODYObj.GetComponent<SpriteRenderer>();
        renderer.color = new Color(1f, 1f, 1f, 0.6f);    // Alpha값을 감소시킨다.

        yield return new WaitForSeconds(0.01f);
        renderer.color = new Color(1.0f, 1.0f, 1.0f, 1);    // 초기화 시킨다.
    }

    /// <summary>
    /// Trigger colliders give no collision contacts, so the falling parts stop hitting other
    /// bodies.
    /// </summary>
    public void SwitchToTrigger()
	{

		HEADObj.GetComponent<PolygonCollider2D>().isTrigger = true;
		BODYObj.GetComponent<PolygonCollider2D>().isTrigger = true;
	}

	/// <summary>
	/// The wait uses real time; a scaled 1.1 s at timeScale 0.05 would last 22 real seconds.
	/// </summary>
	IEnumerator TimeScale() 
	{

		// time.timeScale = 0.05f 일 때 0.05의 속도로 흘러감을 의미합니다
		// 0이 되면 시간이 정지됩니다.
		Time.timeScale = 0.05f;

		yield return new WaitForSecondsRealtime(1.1f);
		Time.timeScale = 1f;
	}
	IEnumerator MoveEnemy()    // Boss Hit
	{

		yield return new WaitForSecondsRealtime(1.0f);

		// Moves to an integer height of 0 to 3, starting after a 5-second delay and taking 3
		// seconds.
		iTween.MoveTo(gameObject, iTween.Hash("y", UnityEngine.Random.Range(0, 4), "time", 3f, "delay", 5f, "easetype", iTween.EaseType.easeInOutQuad));


	}

	/// <summary>
	/// Headshot death: the head drops under gravity, the body is pushed right, and both joints are
	/// removed before everything is destroyed after 1.3 real seconds.
	/// </summary>
	IEnumerator HeadShot()    // Boss Hit
	{
		StopCoroutine("Attack");

		GameCtrl.instance.HeadShotTxt();

		HEADObj.GetComponent<Rigidbody2D>().gravityScale = 1.5f;
		BODYObj.GetComponent<Rigidbody2D>().AddForce(new Vector2(1, 0) * 500);
		Destroy(HEADObj.GetComponent<HingeJoint2D>());
		Destroy(BODYObj.GetComponent<HingeJoint2D>());

		SwitchToTrigger();
		yield return new WaitForSecondsRealtime(1.3f);
		Destroy(gameObject);
		Destroy(HEADObj);
		Destroy(BODYObj);

		// Destroy is deferred to the end of the frame, so this code still runs; ITEM_E2 weapons
		// are cleared only when no YOU-tagged object is found.
		if (GameObject.FindGameObjectsWithTag("ITEM_E2") != null)
		{
			if (GameObject.FindGameObjectWithTag("YOU") == null)
			{
				GameObject[] Objs = GameObject.FindGameObjectsWithTag("ITEM_E2");
				foreach (GameObject obj in Objs)
				{
					Destroy(obj);
				}

			}
		}
	}
	/// <summary>
	/// Body death pushes the body with 5500 instead of 500 and keeps the head joint, so the head
	/// goes with the body.
	/// </summary>
	IEnumerator BodyShot()    // Boss Hit
	{
		StopCoroutine("Attack");

		Destroy(BODYObj.GetComponent<HingeJoint2D>());
		BODYObj.GetComponent<Rigidbody2D>().AddForce(new Vector2(1, 0) * 5500);
		SwitchToTrigger();
        yield return new WaitForSecondsRealtime(1.3f);
		Destroy(gameObject);
		Destroy(HEADObj);
		Destroy(BODYObj);

		if (GameObject.FindGameObjectsWithTag("ITEM_E2") != null)
		{
			if (GameObject.FindGameObjectWithTag("YOU") == null)
			{
				GameObject[] Objs = GameObject.FindGameObjectsWithTag("ITEM_E2");
				foreach (GameObject obj in Objs)
				{
					Destroy(obj);
				}

			}
		}
	}
	/// <summary>
	/// Adds one to the saved HEADINDEX streak and lets GameCtrl check it; BodyShotStart resets the
	/// streak to 0.
	/// </summary>
	public void HeadShotStart()
	{

		// isBossFinish makes the streak update and the fall run once per enemy even if several
		// killing hits land before the enemy is destroyed.
		if (!isBossFinish)
		{
			isBossFinish = true;
			int finnum = EncryptedPlayerPrefs.GetInt("HEADINDEX", 0);
			finnum++;
			EncryptedPlayerPrefs.SetInt("HEADINDEX", finnum);

			GameCtrl.instance.HeadnumCheck();
		}
		else return;


		// The timer stops when exactly one YOU-tagged object is left.
		if (GameObject.FindGameObjectsWithTag("YOU").Length == 1)
		{
			EnemyGen.instance.StopTimer();
		}


		Shadow.SetActive(false);
		StartCoroutine(HeadShot());
	}

	public void BodyShotStart()
	{
		if (!isBossFinish)
		{
			isBossFinish = true;

			EncryptedPlayerPrefs.SetInt("HEADINDEX", 0);
		}
		else return;


		if (GameObject.FindGameObjectsWithTag("YOU").Length == 1)
		{
			EnemyGen.instance.StopTimer();
		}


		Shadow.SetActive(false);
		StartCoroutine(BodyShot());
	}

	// 원점 vStart에서 vEnd로 향하는 각을 구한다
	public static float GetAngle(Vector3 vStart, Vector3 vEnd)
	{
		Vector3 v = vEnd - vStart;
		return Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
	}
	/// <summary>
	/// Spawns a weapon at Pos, turned along the player-to-enemy angle plus the random tilt, and
	/// parents it to Pos; while held its collider is a trigger, and Attack makes it solid at
	/// launch.
	/// </summary>
	public void MakeItem()
	{


		if (Player != null)
		{
			test = GetAngle(Player.transform.position, gameObject.transform.position);
		}
		else
		{
			if (GameObject.FindGameObjectWithTag("PLAYER")) // 타겟 지정
			{
				Player = GameObject.FindGameObjectWithTag("PLAYER");
				test = GetAngle(Player.transform.position, gameObject.transform.position);

			}
			else
			{
				test = -2;
			}
		}
		rndpos = UnityEngine.Random.Range(-3, 0);
		bullet = Instantiate(Item, Pos.transform.position, Quaternion.Euler(0, 0, test-rndpos));


		// Stages up to 10 and from 31 to 50 keep the prefab's own scale.
		if (stage > 10 && stage <= 20)
		{
			bullet.transform.localScale = new Vector3(1.3f,1.3f, 1.3f);

		}
		else if (stage > 20 && stage <= 30)
		{
			bullet.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

		}
		else if (stage > 50 && stage <= 60)
		{
			bullet.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);

		}
		else if (stage > 60)
		{
			bullet.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

		}

		bullet.transform.parent = Pos.transform;
		bullet.GetComponent<BoxCollider2D>().isTrigger = true;

	}

	/// <summary>
	/// Each cycle waits time, half of time or 1.3 × time in real seconds (1.2, 0.6 or 1.56 at time
	/// 1.2), then throws; real time keeps pacing steady when timeScale is lowered.
	/// </summary>
	IEnumerator Attack()      // 목표한테 돌진
	{
		while (true)
		{
			int rand = UnityEngine.Random.Range(0, 3);
			if (rand == 0)
			{
				yield return new WaitForSecondsRealtime(time);

			}
			else if (rand == 1)
			{
				yield return new WaitForSecondsRealtime(time * 0.5f);

			}
			else if (rand == 2)
			{
				yield return new WaitForSecondsRealtime(time * 1.3f);

			}


			if (Hand != null && !GameCtrl.instance.isesc)
			{

				// A new weapon is made only when the hand is empty, so a throw in flight is never
				// duplicated.
				if (Pos.GetComponentInChildren<test_E2>() == null)
					MakeItem();
				
                // Waiting one physics step lets a freshly spawned weapon exist before it is
                // launched.
                yield return new WaitForFixedUpdate();

                // About half of the throws get an attack taunt, unless one is already showing.
                int rnd = UnityEngine.Random.Range(0, 2);
                if (rnd == 1 && !isment)
                {
                    StartCoroutine(MentTime(1));
                }

                // The weapon in this enemy's hand is set moving, whatever other weapons are about.
                if (!GameCtrl.instance.isesc && bullet != null)
				{
					if (bullet.GetComponent<test_E2>() != null)
						bullet.GetComponent<test_E2>().ismove = true;

					if (bullet.GetComponent<KnifeCtrl_E>() != null)
						bullet.GetComponent<KnifeCtrl_E>().ismove = true;

					if (bullet.GetComponent<StoneCtrl_E>() != null)
						bullet.GetComponent<StoneCtrl_E>().ismove = true;

					// JointMotor2D is a struct, so the copy is changed and written back; changing
					// the copy alone would have no effect.
					JointMotor2D motor = Hand.GetComponent<HingeJoint2D>().motor;
					motor.motorSpeed = -500;           // 모터 스피드
					motor.maxMotorTorque = 90;       // 모터 최대 토크
					Hand.GetComponent<HingeJoint2D>().motor = motor;
					Hand.GetComponent<HingeJoint2D>().useMotor = true;


					bullet.GetComponent<BoxCollider2D>().isTrigger = false;

                    // Direction is the vector from the weapon's EndPos_E child to its StartPos_E
                    // child, so the distance between them also sets the speed.
                    Vector2 dir = new Vector2((bullet.gameObject.transform.FindChild("StartPos_E")).transform.position.x - (bullet.gameObject.transform.FindChild("EndPos_E")).transform.position.x,
                                                  (bullet.gameObject.transform.FindChild("StartPos_E")).transform.position.y - (bullet.gameObject.transform.FindChild("EndPos_E")).transform.position.y);
                    sfx.clip = ad[1];

					int snd = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
					if (snd == 1) sfx.Play();

					// Detached from the hand and given a gravity-free body, so it flies straight
					// at the set velocity.
					bullet.transform.parent = null;
					bullet.AddComponent<Rigidbody2D>();
					bullet.GetComponent<Rigidbody2D>().gravityScale = 0;

					// Speed depends on the weapon type: 10, 20 or 16 times level; a knife at level
					// 1.3 moves at 26 × dir.
					if (bullet.GetComponent<test_E2>() != null)
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 10 * level;
					if (bullet.GetComponent<KnifeCtrl_E>() != null)
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 20 * level;
					if (bullet.GetComponent<StoneCtrl_E>() != null)
						bullet.GetComponent<Rigidbody2D>().velocity = dir * 16 * level;

					yield return new WaitForSecondsRealtime(1f);

					// The joint is checked again because the hand may have lost it during the
					// one-second wait.
					if (Hand.GetComponent<HingeJoint2D>() != null)
					{
						Hand.GetComponent<HingeJoint2D>().useMotor = false;
					}
				}
				
			}

		}
	}
	/// <summary>
	/// Swing-and-throw without a level multiplier (dir × 7); it relies on the weapon already having
	/// a Rigidbody2D and uses test_E2's static instance to start it moving.
	/// </summary>
	IEnumerator Punch2()      // 목표한테 돌진
	{
		yield return new WaitForSecondsRealtime(1f);
		test_E2.instance.ismove = true;

		if (Hand != null && bullet != null)
		{


			JointMotor2D motor = Hand.GetComponent<HingeJoint2D>().motor;
			motor.motorSpeed = -500;           // 모터 스피드
			motor.maxMotorTorque = 90;       // 모터 최대 토크
			Hand.GetComponent<HingeJoint2D>().motor = motor;
			Hand.GetComponent<HingeJoint2D>().useMotor = true;


			Vector2 dir = new Vector2((bullet.gameObject.transform.FindChild("StartPos_E")).transform.position.x - (bullet.gameObject.transform.FindChild("EndPos_E")).transform.position.x,
										  (bullet.gameObject.transform.FindChild("StartPos_E")).transform.position.y - (bullet.gameObject.transform.FindChild("EndPos_E")).transform.position.y);

			sfx.clip = ad[1];
			int snd = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
			if (snd == 1) sfx.Play();

			bullet.GetComponent<Rigidbody2D>().velocity = dir * 7;

		}
		yield return new WaitForSecondsRealtime(1f);

		if (Hand.GetComponent<HingeJoint2D>() != null)
		{
			Hand.GetComponent<HingeJoint2D>().useMotor = false;
		}
	}
	/// <summary>
	/// Touching a WALL-tagged collider removes this enemy at once, skipping the death sequence.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.tag == "WALL")
		{
			Destroy(gameObject);
		}
	}

	void Update()
	{

		if (Input.GetKeyDown(KeyCode.Space))
		{
		}

		if (Input.GetKeyDown(KeyCode.Escape))
		{
		}



	}
}
