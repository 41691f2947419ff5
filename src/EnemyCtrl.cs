using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EnemyCtrl : MonoBehaviour {
	public Vector3 HandPos;
	public GameObject bullet;
	public Vector3 TouchStartPos;
	public Vector3 TouchEndPos;
	//작동시킬 풀의 프리팹
	public GameObject Item;
	//움직일 손의 본체
	public GameObject Hand;
	//enemy관련 싱글톤
	public static EnemyCtrl instance;
	SpriteRenderer renderer;
	public GameObject Player;
	//사운드
	public AudioSource sfx;
	//효과음
	public AudioClip[] ad;
	//하체
	public GameObject Leg_L;
	public GameObject Leg_R;
	//현재 스테이지
	public int stage;
	//아이템이 생성될 장소
	public GameObject Pos;
	//적이 아이템에 부여하는 레벨
	public float level;
	//공격 주기설정
	public float time;
	//적의 체력
	public float enegy;
	public Image img;
	//그림자 변수
	public GameObject Shadow;
	public float test;
	public bool isBossFinish;
	//head 스프라이트와 게임오브젝트
	public GameObject HEADObj;
	//body 스프라이트와 게임오브젝트
	public GameObject BODYObj;

	public float powerconst;
	public float head_offset;
	public float body_offset;

	public Text Menttxt;
	public GameObject MentObj;
	public bool isment;


	//싱글톤 배치
	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		isment = false;
		head_offset = 8f;
		body_offset = 2f;
		isBossFinish = false;
		powerconst = 3f;

		enegy = 1;
		img.fillAmount = enegy;

		sfx = gameObject.GetComponent<AudioSource>();

		stage = EncryptedPlayerPrefs.GetInt("STAGE", 0);
			
		//ITEM_E의 시작위치를 손의 위치로부터 받아옴
		HandPos = Hand.transform.position;

		if(GameObject.FindGameObjectWithTag("PLAYER") != null) {
			Player = GameObject.FindGameObjectWithTag("PLAYER_HEAD");

		}
		//레벨에 따른 시간변수 조절
		SetLevel();
		
		// Start makes a weapon only if Pos holds none, so a hand never holds two; one it already
		// holds is the one thrown.
		if(Pos.GetComponentInChildren<test_E>() == null && Pos.GetComponentInChildren<KnifeCtrl_E>() == null && Pos.GetComponentInChildren<StoneCtrl_E>() == null) {
			MakeItem();
		}
		else bullet = Pos.GetComponentInChildren<PolygonCollider2D>().gameObject;
		//무기 공격 코루틴
		StartCoroutine("Attack");
	}
	//에너미 대사
	IEnumerator MentTime(int index) {

		if(!GameCtrl.instance.isepisode)
		{
			// isment is set before the first yield so other callers see it at once and don't start
			// a second line. When isepisode is true, nothing is shown and isment is left as it
			// was.
			isment = true;
			iTween.PunchScale(MentObj, iTween.Hash("x", 0.3f, "y", 0.3f, "z", 0.3f, "time", 0.2f, "delay", 0));
			//게임 시작
			if(index == 0){
				if(GameCtrl.instance.isKor){
					
						string[] ment_start = {  "시작해보자구!"
												,"길을 비켜!"
												,"딱 헤드샷하기 좋은 날씨네"
												,"무기 업그레이드 해주세요ㅜㅜ"
												,"피나고 싶오??"
												,"나랑 싸우고 싶어?"};

						// Random.Range with ints never returns the upper bound, so every index
						// stays inside the array.
						int rnd = Random.Range(0, ment_start.Length);
						Menttxt.text = ment_start[rnd];
				}
			}
			//공격
			else if(index == 1){
				if(GameCtrl.instance.isKor){
					
						string[] ment_attack = {  "잘가라!"
							,"맛이 어떠냐"
							,"내 무기는 강력하지"
							,"넌 상대가 안되"
							,"헙!"
							,"히얏!"
							,"넌 거기까지다"
							,"까불지 마라"
							,"밥은 먹고 다니냐"
							,"혼구녕을 내주지"
							,"애송아!"};
						
						int rnd = Random.Range(0, ment_attack.Length);
						Menttxt.text = ment_attack[rnd];
				}
			}
			//위기
			else if(index == 2){
				if(GameCtrl.instance.isKor){
					
						string[] ment_danger = {  "잘못했어.."
							,"한번만 봐줘!"
							,"나 살려!"
							,"도와줘"
							,"안 까불게"
							,"때리지마ㅜㅜ"
							,"으악!"
							,"도망가자"};
						
						int rnd = Random.Range(0, ment_danger.Length);
						Menttxt.text = ment_danger[rnd];
				}
			}
			//죽음
			else if(index == 3){
				if(GameCtrl.instance.isKor){
					
						string[] ment_over = {  "우웩!"
							,"이게 끝이 아니다"
							,"강하군.."
							,"켁!"};
						
						int rnd = Random.Range(0, ment_over.Length);
						Menttxt.text = ment_over[rnd];
				}
			}
			else if(index == 4){
				if(GameCtrl.instance.isKor){
					
						string[] ment_shot = {  "으악! 꽂혔어ㅜㅜ"
							,"이거 뭐야! 빼줘ㅜㅜ"};
						
						int rnd = Random.Range(0, ment_shot.Length);
						Menttxt.text = ment_shot[rnd];
				}
			}

			// The line stays for 2 seconds, then the text is cleared and isment is released.
			yield return new WaitForSeconds(2f);
			Menttxt.text = string.Empty;
			isment = false;
		}
	}
	//레벨에 따른 시간 설정
	public void SetLevel() {
		//1~10스테이지는 레벨 1, prefab 시간 1.9초 단위
		if(stage <= 10) {
			level = 1;
			time = 1.9f;
		}
			//11~20스테이지는 레벨 2, prefab 시간 1.8초 단위
		else if(stage > 10 && stage <= 20) {
			level = 1.1f;
			time = 1.8f;
		}
			//21~30스테이지는 레벨 3, prefab 시간 1.7초 단위
		else if(stage > 20 && stage <= 30) {
			level = 1.2f;
			time = 1.7f;
		}

			//31~40스테이지는 레벨 4, prefab 시간 1.5초 단위
		else if(stage > 30 && stage <= 40) {
			level = 1.3f;
			time = 1.5f;
		}
			//41~50스테이지는 레벨 5, prefab 시간 1.3초 단위
		else if(stage > 40 && stage <= 50) {
			level = 1.4f;
			time = 1.3f;
		}
			//51~60스테이지는 레벨 6, prefab 시간 1.2초 단위
		else if(stage > 50 && stage <= 60) {
			level = 1.5f;
			time = 1.2f;
		}
			//61~스테이지는 레벨 7, prefab 시간 1초 단위
		else if(stage > 60) {
			// From stage 61 on, level and time stay fixed at 1.8 and 1.
			level = 1.8f;
			time = 1f;
		}
	}

	//적이 자신에게 데미지를 줌, 흔들림 효과
	public void Shake() {
		GameCtrl.instance.ShakeCam();
	}

	//적이 맞는 범위에 따른 에너지양 조절
	public void Damege_Etc() {
		Shake();
		sfx.clip = ad[0];

		int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
		if(sound == 1) sfx.Play();

		// Damage shrinks as the stage grows, and the offset keeps the divisor above zero even at
		// stage 0. At stage 5 with powerconst 3 the divisor is 5*3+2 = 17, so this hit removes
		// charac_power*0.03/17 of a full bar of 1.
		if(!GameCtrl.instance.isepisode) enegy -= GameCtrl.instance.charac_power * 0.03f * (1f/((stage)*powerconst+body_offset));
		else enegy -= GameCtrl.instance.charac_power * 0.03f * (1f/((70+EpiCtrl.instance.epinum * 10)*powerconst+body_offset));

		// Below 0.3 the danger line plays, but only if no line is already showing and the hit
		// doesn't finish the enemy, which gets the defeat line. isment stays true for the 2
		// seconds a line is shown.
		if (enegy < 0.3f && enegy > 0.04 && !isment)
			StartCoroutine(MentTime(2));

		// A bar at 0.04 or less counts as defeated, so the last hit doesn't have to bring it
		// exactly to zero.
		if(enegy <= 0.04) {
			if(!isment)
				StartCoroutine(MentTime(3));

			img.fillAmount = enegy;
			BodyShotStart();
		}
		else img.fillAmount = enegy;
	}

	public void Damege() {
		if(GameCtrl.instance.isgetHP && Player != null)
		{
			CharacCtrl1.instance.HP ();
		}
		Shake();
		sfx.clip = ad[0];

		int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
		if(sound == 1) sfx.Play();

		// Head hits use the larger head_offset, 8 against 2 for the body, so they are weakened
		// more at low stages. At stage 5 the divisor is 5*3+8 = 23, so this removes
		// charac_power*0.1/23.
		if(!GameCtrl.instance.isepisode) enegy -= GameCtrl.instance.charac_power * 0.1f * (1f/((stage)*powerconst+head_offset));
		else enegy -= GameCtrl.instance.charac_power * 0.1f * (1f/((70+EpiCtrl.instance.epinum * 10)*powerconst+head_offset));

		if (enegy < 0.3f && enegy > 0.04 && !isment)
			StartCoroutine(MentTime(2));

		if(enegy <= 0.04) {
			if(!isment)
				StartCoroutine(MentTime(3));

			img.fillAmount = enegy;
			HeadShotStart();
		}
		else img.fillAmount = enegy;
	}
	//적이 맞는 범위에 따른 에너지양 조절
	public void Damege_Body() {
		Shake();
		sfx.clip = ad[2];

		int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
		if(sound == 1) sfx.Play();

		// A body hit takes 0.05 against 0.1 for a head hit. At stage 5 that is
		// charac_power*0.05/17.
		if(!GameCtrl.instance.isepisode) enegy -= GameCtrl.instance.charac_power * 0.05f * (1f/((stage)*powerconst+body_offset));
		else enegy -= GameCtrl.instance.charac_power * 0.05f * (1f/((70+EpiCtrl.instance.epinum * 10)*powerconst+body_offset));

		if (enegy < 0.3f && enegy > 0.04 && !isment)
			StartCoroutine(MentTime(2));

		if(enegy <= 0.04) {
			if(!isment)
				StartCoroutine(MentTime(3));

			img.fillAmount = enegy;
			BodyShotStart();
		}
		else img.fillAmount = enegy;
	}

	public void Damege_Cri() {

		if(GameCtrl.instance.isgetHP && Player != null)
		{
			CharacCtrl1.instance.HP ();
		}
		Shake();
		sfx.clip = ad[0];

		int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
		if(sound == 1) sfx.Play();

		// A critical head hit takes twice a normal head hit. At stage 5 that is
		// charac_power*0.2/23.
		if(!GameCtrl.instance.isepisode) enegy -= GameCtrl.instance.charac_power * 0.2f * (1f/((stage)*powerconst+head_offset));
		else enegy -= GameCtrl.instance.charac_power * 0.2f * (1f/((70+EpiCtrl.instance.epinum * 10)*powerconst+head_offset));

		if (enegy < 0.3f && enegy > 0.04 && !isment)
			StartCoroutine(MentTime(2));

		if(enegy <= 0.04) {
			if(!isment) StartCoroutine(MentTime(3));

			img.fillAmount = enegy;
			HeadShotStart();

		}
		else img.fillAmount = enegy;
	}
	//적이 맞는 범위에 따른 에너지양 조절
	public void Damege_Cri_Body() {
		Shake();
		sfx.clip = ad[2];
		int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
		if(sound == 1) sfx.Play();

		if(!GameCtrl.instance.isepisode) enegy -= GameCtrl.instance.charac_power * 0.1f * (1f/((stage)*powerconst+body_offset));
		else enegy -= GameCtrl.instance.charac_power * 0.1f * (1f/((70+EpiCtrl.instance.epinum * 10) * powerconst+body_offset));

		if (enegy < 0.3f && enegy > 0.04 && !isment)
			StartCoroutine(MentTime(2));

		if(enegy <= 0.04) {
			if(!isment)
				StartCoroutine(MentTime(3));

			img.fillAmount = enegy;
			BodyShotStart();
		}
		else img.fillAmount = enegy;
	}
	//ShotEffect_Head 코루틴을 실행시킴
	public void Head_Eff() {
		StartCoroutine(ShotEffect_HEAD());
	}

	//ShotEffect_Body 코루틴을 실행시킴
	public void Body_Eff() {
		StartCoroutine(ShotEffect_BODY());

	}
	// 보스시작 위에서 적이 몇번 왔다갔다하는지 나타내는 코루틴
	IEnumerator MoveEnemy() {
		iTween.MoveTo(gameObject, iTween.Hash("y", Random.Range(0, 4), "time", 1f, "delay", 3f, "easetype", iTween.EaseType.easeOutElastic));
		yield return new WaitForSecondsRealtime(2f);
		iTween.MoveTo(gameObject, iTween.Hash("y", 2f, "time", 1f, "delay", 3f, "easetype", iTween.EaseType.easeOutElastic));
		yield return StartCoroutine(MoveEnemy());
	}

	//Head_Eff 맞았을 때 이펙트 처리
	IEnumerator ShotEffect_HEAD() {
		SpriteRenderer renderer = HEADObj.GetComponent<SpriteRenderer>();
		renderer.color = new Color(1f, 1f, 1f, 0.6f);
		// The hit sprite stays at 0.6 alpha for a single frame, then goes back to full.
		yield return new WaitForEndOfFrame();
		renderer.color = new Color(1f, 1f, 1f, 1);
	}

	//Body_Eff 맞았을 때 이펙트 처리
	IEnumerator ShotEffect_BODY() {
		SpriteRenderer renderer = BODYObj.GetComponent<SpriteRenderer>();
		renderer.color = new Color(1f, 1f, 1f, 0.6f);
		yield return new WaitForEndOfFrame();
		renderer.color = new Color(1f, 1f, 1f, 1);
	}

	//머리와 몸체의 충돌을 관통하도록 함
	public void SwitchToTrigger() {
		// As triggers, the head and body pass through other colliders while they fall or fly off.
		if(HEADObj.GetComponent<PolygonCollider2D>() != null) {
			HEADObj.GetComponent<PolygonCollider2D>().isTrigger = true;
		}
		if(BODYObj.GetComponent<PolygonCollider2D>() != null) {
			BODYObj.GetComponent<PolygonCollider2D>().isTrigger = true;
		}
	}

	IEnumerator TimeScale() {
		// Slow motion runs on a realtime wait, because a scaled wait would take twenty times
		// longer at 0.05.
		Time.timeScale = 0.05f;
		yield return new WaitForSecondsRealtime(1.1f);
		Time.timeScale = 1.0f;
	}

	//적의 머리가 떨어지는 코루틴
	IEnumerator HeadShot() {
		//현재 공격 코루틴을 중단시킴
		StopCoroutine("Attack");

		//적 처치 메시지를 띄워줌
		GameCtrl.instance.HeadShotTxt();
		//적이 움직이는 애니메이션을 중단시킴
		if(gameObject.GetComponent<Animator>() != null) {
			Destroy(gameObject.GetComponent<Animator>());
		}
		//머리와 손의 관절을 제거
		Destroy(HEADObj.GetComponent<HingeJoint2D>());
		Destroy(BODYObj.GetComponent<HingeJoint2D>());
		//머리에 떨어지는 효과를 줌( 3 )
		HEADObj.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
		HEADObj.GetComponent<Rigidbody2D>().gravityScale = 3;
		HEADObj.GetComponent<Rigidbody2D>().AddForce(new Vector2(1, 0) * 500f);

		SwitchToTrigger();
		// The realtime wait lets the pieces leave the screen even during slow motion.
		yield return new WaitForSecondsRealtime(10.5f);
		
		// Destroy only takes effect at the end of the frame, so the cleanup of thrown weapons
		// below still runs.
		Destroy(gameObject);
		//화면에 있는 모든 아이템을 파괴
		if(GameObject.FindGameObjectsWithTag("ITEM_E") != null) {
			GameObject[] Objs = GameObject.FindGameObjectsWithTag("ITEM_E");
			foreach(GameObject obj in Objs) {
				Destroy(obj);
			}
		}
	}

	//적의 몸체가 튕겨나가는 코루틴
	IEnumerator BodyShot() {
		StopCoroutine("Attack");
		if(gameObject.GetComponent<Animator>() != null) {
			Destroy(gameObject.GetComponent<Animator>());
		}
		Destroy(BODYObj.GetComponent<HingeJoint2D>());
		if(BODYObj.GetComponent<Rigidbody2D>() != null) {
			BODYObj.GetComponent<Rigidbody2D>().AddForce(new Vector2(1, 0) * 6000f);
		}
		SwitchToTrigger();
		yield return new WaitForSecondsRealtime(10.5f);
		Destroy(gameObject);
		if(GameObject.FindGameObjectsWithTag("ITEM_E") != null) {
			GameObject[] Objs = GameObject.FindGameObjectsWithTag("ITEM_E");
			foreach(GameObject obj in Objs) {
				Destroy(obj);
			}
		}
	}
	//적의 머리를 날릴 때 구현되는 기능들
	public void HeadShotStart() {
		// isBossFinish makes sure one defeat counts and plays only once, even if more hits land
		// after the finishing one. HEADINDEX goes up by one with each head finish.
		if(!isBossFinish) {
			isBossFinish = true;
			int index = EncryptedPlayerPrefs.GetInt("HEADINDEX", 0);
			index++;
			EncryptedPlayerPrefs.SetInt("HEADINDEX", index);

			GameCtrl.instance.HeadnumCheck();
		} else return;
		// The timer is stopped only when this is the last object tagged YOU.
		if(GameObject.FindGameObjectsWithTag("YOU").Length == 1) {
			EnemyGen.instance.StopTimer();
		}
		// 그림자 제거
		Shadow.SetActive(false);
		//적이 풀 이벤트를 생성
		EnemyGen.instance.GenManyItem();
		StartCoroutine(HeadShot());
	}

	//적의 몸체를 날릴 때 구현되는 기능들
	public void BodyShotStart() {
		if(!isBossFinish) {
			isBossFinish = true;

			// A body finish sets HEADINDEX back to 0, so it only counts head finishes in a row.
			EncryptedPlayerPrefs.SetInt("HEADINDEX", 0);

			if(GameObject.FindGameObjectsWithTag("YOU").Length == 1) {
				EnemyGen.instance.StopTimer();
			}

			GameCtrl.instance.HeadnumCheck();
		} else return;
		// 그림자 제거
		Shadow.SetActive(false);
		//적이 풀 이벤트를 생성

		EnemyGen.instance.GenManyItem();
		StartCoroutine(BodyShot());
	}

	//손이 아이템을 날려보내는 운동의 방향을 설정하는 값
	public static float GetAngle(Vector3 vStart, Vector3 vEnd) {
		// Atan2 gives radians in the range -π to π, which is turned into degrees for
		// Quaternion.Euler.
		Vector3 v = vEnd - vStart;
		Debug.Log("Before PI : " + Mathf.Atan2(v.y, v.x));
		return Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
	}

	//적이 들고있는 손에서 무기 인스턴스를 생성하는 함수
	public void MakeItem() {
		//Player의 위치
		Player = GameObject.FindGameObjectWithTag("PLAYER");

		if(Player != null) {
			// The angle points from the player toward the hand. If neither PLAYER nor PLAYER_HEAD
			// is found, -2 degrees is used.
			test = GetAngle(Player.transform.position, HandPos);
		}
		else if(GameObject.FindGameObjectWithTag("PLAYER_HEAD") != null) {
			Player = GameObject.FindGameObjectWithTag("PLAYER_HEAD");
			test = GetAngle(Player.transform.position, HandPos);
		}
		else test = -2;

		// The int overload returns only -2 or -1, so the weapon is tilted 1 or 2 degrees more than
		// the aim angle.
		float rand = Random.Range(-2, 0);
		bullet = Instantiate(Item, Pos.transform.position, Quaternion.Euler(0, 0, (test - rand)));
		// The weapon is parented to Pos so it follows the hand until it is thrown. As a trigger it
		// doesn't collide while it is held.
		bullet.transform.parent = Pos.transform;
		bullet.GetComponent<PolygonCollider2D>().isTrigger = true;
	}

	//무기를 던지는 코루틴
	IEnumerator Attack() {
		while(true) {
			//9스테이지
			if(stage % 10 == 8) {
				//1초동안 중지
				yield return new WaitForSecondsRealtime(1f);
			}
			else {
				// With time 1.9 (stage 10 or below) the three waits are 1.9, 1.33 and 3.42
				// seconds.
				int rand = Random.Range(0, 3);
				//1.9초동안 중지
				if(rand == 0) {
					// Realtime waits ignore Time.timeScale, so the 0.05 slow motion from TimeScale
					// doesn't stretch the throw intervals.
					yield return new WaitForSecondsRealtime(time);
				}
				//1.33초동안 중지
				else if(rand == 1) {
					yield return new WaitForSecondsRealtime(time * .7f);
				}

				//3.42초동안 중지
				else if(rand == 2) {
					yield return new WaitForSecondsRealtime(time * 1.8f);
				}
			}


			// While isesc is true no weapon is made or thrown, but the loop keeps waiting.
			if(Hand != null && GameCtrl.instance.isesc == false) {
				if(Pos.GetComponentInChildren<test_E>() == null && Pos.GetComponentInChildren<KnifeCtrl_E>() == null && Pos.GetComponentInChildren<StoneCtrl_E>() == null) {
					MakeItem();
				}

				//적의 손이 다시 칼을 들고 있음
				yield return new WaitForFixedUpdate();
				//3개의 숫자 중 1을 선택했을 때
				int rnd = Random.Range(0, 3);
				//적이 공격을 위해 움직일 때
				if(rnd == 1 && !isment) {
					StartCoroutine(MentTime(1));
				}
				if(GameCtrl.instance.isesc == false) {
					if(bullet != null) {
						if(bullet.GetComponent<test_E>() != null) {
							bullet.GetComponent<test_E>().ismove = true;
						}
						if(bullet.GetComponent<StoneCtrl_E>() != null) {
							bullet.GetComponent<StoneCtrl_E>().ismove = true;
						}
						if(bullet.GetComponent<KnifeCtrl_E>() != null) {
							bullet.GetComponent<KnifeCtrl_E>().ismove = true;
						}
						Debug.Log("Hand");
						//무기를 던지기 전에 적의 손을 먼저 회전시켜야 할 각도
						JointMotor2D motor = Hand.GetComponent<HingeJoint2D>().motor;
						//motorSpeed = 360 : 손을 1초만에 360도 회전시킴,
						//-1 : 손을 비행기 방향에 맞춰서 회전, 1 : 손을 비행기 반대 방향에 맞춰서 회전
						motor.motorSpeed = -350;
						//maxMotorTorque = 100 : 손에 회전의 영향을 받지 않음, 1000 : 손에 회전의 영향을 많이 받음
						motor.maxMotorTorque = 250;
						//회전을 활성화 시킴
						Hand.GetComponent<HingeJoint2D>().motor = motor;
						Hand.GetComponent<HingeJoint2D>().useMotor = true;
						//비행기가 손을 관통하지 않도록, 무기가 손에 튕기며 힘을 받을 수 있도록 무기의 트리거를 꺼줌
						bullet.GetComponent<PolygonCollider2D>().isTrigger = false;
						//무기가 운동할 방향
						//StartPos = 비행기 손잡이 부분, EndPos = 비행기 몸통
						//위치벡터값에서 벡터 차를 이용해 비행기가 운동할 방향 설정
						Vector2 dir = new Vector2(bullet.gameObject.transform.FindChild("StartPos_E").transform.position.x - bullet.gameObject.transform.FindChild("EndPos_E").transform.position.x,
														bullet.gameObject.transform.FindChild("StartPos_E").transform.position.y - bullet.gameObject.transform.FindChild("EndPos_E").transform.position.y);
						sfx.clip = ad[1];
						int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
						if(sound == 1) sfx.Play();
						// The weapon is taken off the hand before it gets a Rigidbody2D, so it
						// flies on its own and no longer follows the hand.
						bullet.transform.parent = null;
						bullet.AddComponent<Rigidbody2D>();
						//무기에 중력 효과 제거
						bullet.GetComponent<Rigidbody2D>().gravityScale = 0;
						//위에 설정한 방향과 레벨에 따라서 속도의 크기가 달라지도록 설정
						if(bullet.GetComponent<test_E>() != null) {
							if(stage % 10 == 8) {
								// Stages ending in 8 throw this weapon more than three times
								// faster, 25 against 7.
								bullet.GetComponent<Rigidbody2D>().velocity = dir * 25 * level;
							}
							else {
								bullet.GetComponent<Rigidbody2D>().velocity = dir * 7 * level;
							}
						}
						if(bullet.GetComponent<KnifeCtrl_E>() != null) {
							// Knives in stages ending in 9 fly at 190 times dir, against 17
							// elsewhere.
							if(stage % 10 == 9) {
								bullet.GetComponent<Rigidbody2D>().velocity = dir * 190 * level;
							}
							else {
								bullet.GetComponent<Rigidbody2D>().velocity = dir * 17 * level;
							}
						}
						if(bullet.GetComponent<StoneCtrl_E>() != null) {

							bullet.GetComponent<Rigidbody2D>().velocity = dir * 25 * level;
						}
						//1초동안 중지함
						yield return new WaitForSecondsRealtime(1.0f);
						//손의 회전상태를 해제함
						if(Hand.GetComponent<HingeJoint2D>() != null) {
							// The hand motor is stopped 1 second after the throw so the hand stops
							// spinning. The check is there because the joint may already be gone.
							Hand.GetComponent<HingeJoint2D>().useMotor = false;
						}
					}
				}
			}
		}
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		// Hitting a WALL removes the enemy at once.
		if(coll.gameObject.tag == "WALL")
		{
			Destroy(this.gameObject);
		}
	}

	void FixedUpdate() {
		
	}

	
	// Update is called once per frame
	void Update() {
	}
}
