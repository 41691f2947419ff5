/*
 * Spawns enemies stage by stage and runs each stage's rules (tutorial, episodes, limited-weapon
 * and timer modes, boss rounds) for the game scene. GenEnemy reads the saved stage and this
 * object's sub_stage. It sets the walls and camera, fills the obj fields with new instances and
 * then calls a setPos method to place them on the tagged spawn points cached in Start. CheckGenIE
 * polls for the moment no "YOU" or "YOU2" object is left, then advances the stage, shows the
 * episode result or calls GenEnemy again. The countdown and weapon counters write their state into
 * the two condition texts.
 */
using UnityEngine;
using System.Collections;
using System;

public class EnemyGen : MonoBehaviour {

	/// <summary>
	/// Spawn points; Start replaces any assigned array with 24 entries, index i holding the object
	/// tagged "Gen_Pos_" + (i + 1).
	/// </summary>
	public GameObject[] pos;
    /// <summary>
    /// Spawn points for episodes 4 and up; setPos_episode reads indices 1 to 9, so this needs at
    /// least ten entries.
    /// </summary>
    public GameObject[] pos_ep;
	public GameObject Emenmy;
	public GameObject Emenmy2;
    
    public GameObject Dummy;
    public GameObject Dummy1;
    public GameObject Dummy2;

    public GameObject Dummy_f;
    public GameObject Dummy1_f;
    public GameObject Dummy2_f;

    /// <summary>
    /// Indexed by the stage number modulo 10 on boss rounds, so it needs entries 0 to 9, and by
    /// fixed indices in episodes.
    /// </summary>
    public GameObject[] Emenmy_Boss;

	/// <summary>
	/// The obj fields hold the most recent instances, so each must be assigned before the setPos
	/// method that moves it is called.
	/// </summary>
	public GameObject obj;
	public GameObject obj2;
	public GameObject obj3;
	public GameObject obj4;
	public GameObject obj5;
	public GameObject obj6;
	public GameObject obj7;
	public GameObject obj8;
    public GameObject obj9;
    public GameObject obj10;
    public GameObject obj11;
    public GameObject obj12;
    public GameObject obj13;
    public GameObject obj14;
    public GameObject obj15;

	public GameObject obj_boss;
    

    /// <summary>
    /// Set in Awake; other code reaches this spawner through it.
    /// </summary>
    public static EnemyGen instance;
	/// <summary>
	/// True while the current wave is a boss round; CheckGenIE grants the stage reward only when it
	/// is true.
	/// </summary>
	public bool isBoss;

    /// <summary>
    /// Records the first random slot picked by setPos, setPos2 or setPos3.
    /// </summary>
    public int posnum;
    /// <summary>
    /// Runs 1 to 9 within a stage; GenEnemy reads it to pick the wave, then moves it on and saves
    /// it as "SUBSTAGE".
    /// </summary>
    private int sub_stage;
    private int stage;

    public UnityEngine.GameObject Item_HP;
    public UnityEngine.GameObject Item_Diamond;

	public GameObject BossStage;
    public UnityEngine.GameObject LeftWall;
    public UnityEngine.GameObject TopWall;
    public UnityEngine.GameObject BottomWall;
    public UnityEngine.GameObject EnemyWall;
    public UnityEngine.GameObject RightWall;
    public UnityEngine.UI.Image StageBar;
    public UnityEngine.GameObject StageObj;
    public UnityEngine.UI.Text Infotxt;

    /// <summary>
    /// Indices 0 to 2 are the regular enemies; indices 3, 4 and 10 are spawned as pickups by
    /// GenItem and GenManyItem.
    /// </summary>
    public UnityEngine.GameObject[] Minions;
    public int rnd;

    //Tutorial
    public UnityEngine.GameObject Skipbtn;

	/// <summary>
	/// True while CheckGenIE is meant to run; StartWeapon and StartTimer restart it only when it is
	/// false.
	/// </summary>
	public bool gencheck;
	public GameObject Player;

    //stage condition
    public UnityEngine.GameObject GamecondObj;
    public UnityEngine.UI.Text GameCondTxt;
	public UnityEngine.UI.Text GameCondTxt_ENG;
    public GameObject TimerPopupObj;
	public GameObject CountPopupObj;
	public bool isTimemode;
	public bool isCountmode;
	/// <summary>
	/// Shots left in limited-weapon mode; StartWeapon sets it and UseWeapon lowers it.
	/// </summary>
	public int weaponnum;
	/// <summary>
	/// Seconds left on the countdown; StartTimer sets it and StartTimerIE counts it down.
	/// </summary>
	public int Timertime;

	private void Awake ()
	{
        // Awake runs before any Start, so the keys are in place before Start-time reads through
        // EncryptedPlayerPrefs.
        Encrypt();
        instance = this;
	}

	void Start () {
		weaponnum = 10;
		isTimemode = false;
		isCountmode = false;
        Player = UnityEngine.GameObject.FindGameObjectWithTag("PLAYER");
		gencheck = false;
		StageBar.fillAmount = 0;
		posnum = 0;
        // The lookups fill indices 0 to 23, which are the only valid indices for every later pos
        // access.
        pos = new UnityEngine.GameObject[24];
        pos[0] = GameObject.FindGameObjectWithTag("Gen_Pos_1");
        pos[1] = GameObject.FindGameObjectWithTag("Gen_Pos_2");
        pos[2] = GameObject.FindGameObjectWithTag("Gen_Pos_3");
        pos[3] = GameObject.FindGameObjectWithTag("Gen_Pos_4");
        pos[4] = GameObject.FindGameObjectWithTag("Gen_Pos_5");
        pos[5] = GameObject.FindGameObjectWithTag("Gen_Pos_6");
        pos[6] = GameObject.FindGameObjectWithTag("Gen_Pos_7");
        pos[7] = GameObject.FindGameObjectWithTag("Gen_Pos_8");
        pos[8] = GameObject.FindGameObjectWithTag("Gen_Pos_9");
        pos[9] = GameObject.FindGameObjectWithTag("Gen_Pos_10");
        pos[10] = GameObject.FindGameObjectWithTag("Gen_Pos_11");
        pos[11] = GameObject.FindGameObjectWithTag("Gen_Pos_12");
        pos[12] = GameObject.FindGameObjectWithTag("Gen_Pos_13");
        pos[13] = GameObject.FindGameObjectWithTag("Gen_Pos_14");
        pos[14] = GameObject.FindGameObjectWithTag("Gen_Pos_15");
        pos[15] = GameObject.FindGameObjectWithTag("Gen_Pos_16");
        pos[16] = GameObject.FindGameObjectWithTag("Gen_Pos_17");
        pos[17] = GameObject.FindGameObjectWithTag("Gen_Pos_18");
        pos[18] = GameObject.FindGameObjectWithTag("Gen_Pos_19");
        pos[19] = GameObject.FindGameObjectWithTag("Gen_Pos_20");
        pos[20] = GameObject.FindGameObjectWithTag("Gen_Pos_21");
        pos[21] = GameObject.FindGameObjectWithTag("Gen_Pos_22");
        pos[22] = GameObject.FindGameObjectWithTag("Gen_Pos_23");
        pos[23] = GameObject.FindGameObjectWithTag("Gen_Pos_24");
        // Every scene load begins at the first sub-stage.
        sub_stage = 1;

	}

    /// <summary>
    /// Fills the five-entry key array that EncryptedPlayerPrefs uses for every later read and
    /// write.
    /// </summary>
    public void Encrypt()
    {
        EncryptedPlayerPrefs.keys = new string[5];
        EncryptedPlayerPrefs.keys[0] = "PREFS_KEY_PLACEHOLDER_1";
        EncryptedPlayerPrefs.keys[1] = "PREFS_KEY_PLACEHOLDER_2";
        EncryptedPlayerPrefs.keys[2] = "PREFS_KEY_PLACEHOLDER_3";
        EncryptedPlayerPrefs.keys[3] = "PREFS_KEY_PLACEHOLDER_4";
        EncryptedPlayerPrefs.keys[4] = "PREFS_KEY_PLACEHOLDER_5";
    }
    /// <summary>
    /// Places two Dummy copies at spawn points 13 and 12, reusing obj for each because setPos_Dummy
    /// moves obj.
    /// </summary>
    public void GenDummy()
    {
        Time.timeScale = 1f;
        obj = Instantiate(Dummy);
        setPos_Dummy(13);
        obj = Instantiate(Dummy);
        setPos_Dummy(12);
    }

	/// <summary>
	/// One wave per call: it picks walls, camera, mode and enemies from the saved stage and
	/// sub_stage, and CheckGenIE calls it again each time the field is clear.
	/// </summary>
	public void GenEnemy(){

        GameCtrl.instance.ResetPos();
		int _stage = EncryptedPlayerPrefs.GetInt("STAGE", 0);

		// Outside the tutorial and episodes, every wave adds one to the saved "GENNUM" float.
		if (_stage != 0)
		{
			if (!(GameCtrl.instance.isepisode))
			{
				float _gennum = EncryptedPlayerPrefs.GetFloat("GENNUM", 0);
				_gennum++;
				
				EncryptedPlayerPrefs.SetFloat("GENNUM", _gennum);
			}
		}
		

		Time.timeScale = 1;
        // Stage 0 is the tutorial; only sub_stage 1 spawns anything, a single Dummy at pos[17].
        if (_stage == 0)
        {
            Skipbtn.SetActive(true);
            GameCtrl.instance.Besttxt.text = "TUTORIAL";
			CharacCtrl1.instance.isitemmade = false;
            // With sub_stage 1 the bar shows 1/2 = 0.5; after the increment, later calls show 2/2
            // = 1.
            float _cal = sub_stage / 2f;
            StageBar.fillAmount = _cal;
            if (sub_stage == 1)
            {
                GameCtrl.instance.SetReward();
                StartCoroutine(TutorialMessage());
                isBoss = false;
                obj = Instantiate(Dummy);
                setPos_Dummy(17);
                sub_stage++;
                EncryptedPlayerPrefs.SetInt("SUBSTAGE",sub_stage);
            }
        }
        else if (GameCtrl.instance.isepisode)
        {
            GameCtrl.instance.SetReward();
            int _epistage = EpiCtrl.instance.epinum;
            GameCtrl.instance.Besttxt.text = "EPISODE " + _epistage;
            // Episodes 1 to 3 use the mid-size arena with ZoomOut_2; episode 4 and later use the
            // widest one with ZoomOut_3.
            if (_epistage < 4)
            {
                TopWall.transform.localPosition = new Vector3(0, 10.8f, 0);
                BottomWall.transform.localPosition = new Vector3(0, -11f, 0);
                EnemyWall.transform.localPosition = new Vector3(0, -9.8f, 0);
                RightWall.transform.localPosition = new Vector3(43.9f, 0, 0);
                LeftWall.transform.localPosition = new Vector3(7, 0, 0);
                CamCtrl.instance.ZoomOut_2();
            }
            else
            {
                TopWall.transform.localPosition = new Vector3(0, 15.3f, 0);
                BottomWall.transform.localPosition = new Vector3(0, -14.3f, 0);
                EnemyWall.transform.localPosition = new Vector3(0, -13.8f, 0);
                RightWall.transform.localPosition = new Vector3(51f, 0, 0);
                LeftWall.transform.localPosition = new Vector3(7, 0, 0);
                CamCtrl.instance.ZoomOut_3();
            }
			CharacCtrl1.instance.isitemmade = false;
			// obj takes the leading boss placed by setPos_Boss, and obj2 to obj10 take nine more
			// enemies placed by setPos_episode.
			if (EpiCtrl.instance.epinum == 1)
			{
				obj = Instantiate(Emenmy_Boss[1]);
				setPos_Boss();
				obj2 = Instantiate(Minions[1]);
				obj3 = Instantiate(Minions[2]);
				obj4 = Instantiate(Minions[0]);
				obj5 = Instantiate(Minions[1]);
				obj6 = Instantiate(Minions[2]);
				obj7 = Instantiate(Minions[0]);
				obj8 = Instantiate(Minions[1]);
				obj9 = Instantiate(Minions[2]);
				obj10 = Instantiate(Minions[1]);
                setPos_episode();    
			}
			else if (EpiCtrl.instance.epinum == 2)
			{
				obj = Instantiate(Emenmy_Boss[5]);
				setPos_Boss();
				obj2 = Instantiate(Minions[1]);
				obj3 = Instantiate(Minions[2]);
				obj4 = Instantiate(Minions[0]);
				obj5 = Instantiate(Minions[1]);
				obj6 = Instantiate(Minions[2]);
				obj7 = Instantiate(Minions[0]);
				obj8 = Instantiate(Minions[1]);
				obj9 = Instantiate(Minions[2]);
				obj10 = Instantiate(Emenmy_Boss[1]);
                setPos_episode();     
			}
			else if (EpiCtrl.instance.epinum == 3)
			{
				obj = Instantiate(Emenmy_Boss[3]);
				setPos_Boss();
				obj2 = Instantiate(Minions[1]);
				obj3 = Instantiate(Minions[2]);
				obj4 = Instantiate(Minions[0]);
				obj5 = Instantiate(Minions[1]);
				obj6 = Instantiate(Minions[2]);
				obj7 = Instantiate(Minions[0]);
				obj8 = Instantiate(Minions[1]);
				obj9 = Instantiate(Emenmy_Boss[1]);
				obj10 = Instantiate(Emenmy_Boss[5]);
                setPos_episode();     
			}
			else if (EpiCtrl.instance.epinum == 4)
			{
				obj = Instantiate(Emenmy_Boss[7]);
				setPos_Boss();
				obj2 = Instantiate(Minions[1]);
				obj3 = Instantiate(Minions[2]);
				obj4 = Instantiate(Minions[0]);
				obj5 = Instantiate(Minions[1]);
				obj6 = Instantiate(Emenmy_Boss[7]);
				obj7 = Instantiate(Emenmy_Boss[7]);
				obj8 = Instantiate(Emenmy_Boss[1]);
				obj9 = Instantiate(Emenmy_Boss[5]);
				obj10 = Instantiate(Emenmy_Boss[3]);
                setPos_episode();     
			}
			else if (EpiCtrl.instance.epinum == 5)
			{
				obj = Instantiate(Emenmy_Boss[9]);
				setPos_Boss();
				obj2 = Instantiate(Minions[2]);
				obj3 = Instantiate(Minions[2]);
				obj4 = Instantiate(Minions[0]);
				obj5 = Instantiate(Minions[1]);
				obj6 = Instantiate(Minions[2]);
				obj6 = Instantiate(Emenmy_Boss[7]);
				obj7 = Instantiate(Emenmy_Boss[7]);
				obj8 = Instantiate(Emenmy_Boss[1]);
				obj9 = Instantiate(Emenmy_Boss[5]);
				obj10 = Instantiate(Emenmy_Boss[3]);
                setPos_episode();     
			}
			else if (EpiCtrl.instance.epinum == 6)
			{
				obj = Instantiate(Emenmy_Boss[8]);
				setPos_Boss();
				obj2 = Instantiate(Minions[2]);
				obj3 = Instantiate(Minions[2]);
				obj4 = Instantiate(Minions[0]);
				obj5 = Instantiate(Emenmy_Boss[8]);
				obj6 = Instantiate(Emenmy_Boss[8]);
				obj6 = Instantiate(Emenmy_Boss[7]);
				obj7 = Instantiate(Emenmy_Boss[8]);
				obj8 = Instantiate(Emenmy_Boss[1]);
				obj9 = Instantiate(Emenmy_Boss[5]);
				obj10 = Instantiate(Emenmy_Boss[3]);
				setPos_episode();
			}
			
        }
        else
        {
            // Regular stages: the condition panel is hidden unless a mode below turns it back on.
            GamecondObj.SetActive(false);
			isBoss = false;
            // The first wave of a stage clears both modes and sets the reward.
            if (sub_stage == 1)
            {
				isTimemode = false;
				isCountmode = false;
                GameCtrl.instance.SetReward();
            }
            else if (sub_stage >= 3 && sub_stage <= 5)
            {
				isTimemode = false;
				isCountmode = true;
				GameCondTxt.text = "무기개수제한";
				GameCondTxt_ENG.text = "LIMITED WEAPON";
                GamecondObj.SetActive(true);
				// On entering the mode it stops the clear check, pauses time and shows the count
				// popup; StartWeapon resumes. The wave is still spawned below while paused.
				if (sub_stage == 3)
				{
					instance.StopGen();
					if (GameObject.FindGameObjectWithTag ("PLAYER") != null) {
						CharacCtrl1.instance.StopCheckHP ();
					}
					SoundCtrl.instance.SFX_button ();
					if (!(GameCtrl.instance.GameOverobj.active))
					{
						CountPopupObj.SetActive (true);
					}
					Time.timeScale = 0f;
				}
				else
				{
					// Sub-stages 4 and 5 refill the weapon count at once.
					StartWeapon ();
				}

            }
			else if (sub_stage >= 6 && sub_stage <= 8)
			{
				isTimemode = true;
				isCountmode = false;
				GameCondTxt.text = "시간제한";
				GameCondTxt_ENG.text = "TIMER";
				GamecondObj.SetActive(true);
				if (sub_stage == 6)
				{
					instance.StopGen();
					if (GameObject.FindGameObjectWithTag ("PLAYER") != null) {
						CharacCtrl1.instance.StopCheckHP ();
					}
					SoundCtrl.instance.SFX_button ();
					if (!(GameCtrl.instance.GameOverobj.active))
					{
						TimerPopupObj.SetActive (true);
					}
					Time.timeScale = 0f;
				}
				else
				{
					// Stopping first keeps a second countdown from running beside the old one.
					StopTimer();
					StartTimer ();
				}

			}
			else if (sub_stage == 9)
			{
					isBoss = true;
					isTimemode = true;
					isCountmode = false;
					GameCondTxt.text = "시간제한";
					GameCondTxt_ENG.text = "TIMER";
					GamecondObj.SetActive(true);
					StopTimer();
					StartTimer ();
			}
           
            GameCtrl.instance.Besttxt.text = "STAGE " + _stage;
            // Stage 27 at sub_stage 9 gives 27 % 10 = 7, so its boss wave uses the widest layout
            // and ZoomOut_1; stage 15 falls to the next branch.
            if ((_stage % 10 == 7 || _stage % 10 == 0)&&(sub_stage==9))
            {
                TopWall.transform.localPosition = new Vector3(0, 12.8f, 0);
                BottomWall.transform.localPosition = new Vector3(0, -14, 0);
                EnemyWall.transform.localPosition = new Vector3(0, -12, 0);
                RightWall.transform.localPosition = new Vector3(47.6f, 0, 0);
                LeftWall.transform.localPosition = new Vector3(3, 0, 0);
                CamCtrl.instance.ZoomOut_1();
            }
            else if (_stage > 10 && _stage <= 20)
            {
                TopWall.transform.localPosition = new Vector3(0, 10.8f, 0);
                BottomWall.transform.localPosition = new Vector3(0, -11f, 0);
                EnemyWall.transform.localPosition = new Vector3(0, -9.8f, 0);
                RightWall.transform.localPosition = new Vector3(43.9f, 0, 0);
                LeftWall.transform.localPosition = new Vector3(7, 0, 0);
                CamCtrl.instance.ZoomOut_2();
            }
            //50~60
            else if (_stage > 50 && _stage <= 60)
            {
                TopWall.transform.localPosition = new Vector3(0, 10.8f, 0);
                BottomWall.transform.localPosition = new Vector3(0, -11f, 0);
                EnemyWall.transform.localPosition = new Vector3(0, -9.8f, 0);
                RightWall.transform.localPosition = new Vector3(43.9f, 0, 0);
                LeftWall.transform.localPosition = new Vector3(7, 0, 0);
                CamCtrl.instance.ZoomOut_2();
            }
            else
            {
                TopWall.transform.localPosition = new Vector3(0, 9.8f, 0);
                BottomWall.transform.localPosition = new Vector3(0, -10.2f, 0);
                EnemyWall.transform.localPosition = new Vector3(0, -7.35f, 0);
                RightWall.transform.localPosition = new Vector3(39, 0, 0);
                LeftWall.transform.localPosition = new Vector3(9.7f, 0, 0);
                CamCtrl.instance.Reset();
            }
			CharacCtrl1.instance.isitemmade = false;

            // The stage bar fills in ninths: sub_stage 3 shows 3/9, about 0.33.
            float _gencal = sub_stage / 9f;
            StageBar.fillAmount = _gencal;

            // The ninth wave spawns a boss and sends sub_stage back to 1.
            if (sub_stage == 9)
            {
                // The last digit of the stage picks the boss: stage 34 spawns Emenmy_Boss[4].
                int _subboss = _stage % 10;
                obj = Instantiate(Emenmy_Boss[_subboss]);
                setPos_Boss();
                isBoss = true;
                sub_stage = 1;
                EncryptedPlayerPrefs.SetInt("SUBSTAGE", 1);

                // Escorts spawned beside the boss reuse obj, so setPos moves the escort and the
                // boss keeps the spot from setPos_Boss.
                if (_stage > 10 && _stage <= 20)
                {
                    obj = Instantiate(Minions[0]);
                    obj.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
                    setPos();
                }
                else if (_stage > 20 && _stage <= 30)
                {
                    obj = Instantiate(Minions[0]);
                    obj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    obj2 = Instantiate(Minions[1]);
                    obj2.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    setPos2();
                }
                else if (_stage > 30 && _stage <= 40)
                {
                    obj = Instantiate(Minions[0]);
                    obj2 = Instantiate(Minions[1]);
                    obj3 = Instantiate(Minions[2]);
                    setPos3();
                }
                else if (_stage > 40 && _stage <= 50)
                {
                    obj = Instantiate(Minions[0]);
                    obj2 = Instantiate(Minions[1]);
                    obj3 = Instantiate(Minions[2]);
                    setPos3();
                }
                else if (_stage > 50 && _stage <= 60)
                {
                    obj = Instantiate(Minions[0]);
                    obj2 = Instantiate(Minions[1]);
                    obj3 = Instantiate(Minions[2]);
                    obj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    obj2.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    obj3.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    setPos3();
                }
                else if (_stage > 60)
                {
                    obj = Instantiate(Minions[0]);
                    obj2 = Instantiate(Minions[1]);
                    obj3 = Instantiate(Minions[2]);
                    obj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    obj2.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    obj3.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    setPos3();
                }
            }
            else
            {
                isBoss = false;
                if (_stage <= 10)
                {
                    obj = Instantiate(Minions[0]);    
                    setPos();                    
                }
                else if (_stage > 10 && _stage <= 20)
                {
                    obj = Instantiate(Minions[1]);
                    obj.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
                    setPos();
                }
                else if (_stage > 20 && _stage <= 30)
                {
                    obj = Instantiate(Minions[2]);
                    obj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    setPos();
                }
                else if (_stage > 30 && _stage <= 40)
                {
                    obj = Instantiate(Minions[0]);
                    obj2 = Instantiate(Minions[2]);                  
                    setPos2();
                }
                else if (_stage > 40 && _stage <= 50)
                {
                    obj = Instantiate(Minions[0]);
                    obj2 = Instantiate(Minions[1]);
                    obj3 = Instantiate(Minions[2]);
                    setPos3();
                }
                else if (_stage > 50 && _stage <= 60)
                {
                    obj = Instantiate(Minions[0]);
                    obj2 = Instantiate(Minions[1]);
                    obj3 = Instantiate(Minions[2]);
                    obj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    obj2.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    obj3.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    setPos3();
                }
                else
                {
                    obj = Instantiate(Minions[0]);
                    obj2 = Instantiate(Minions[1]);
                    obj3 = Instantiate(Minions[2]);
                    obj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    obj2.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    obj3.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    setPos3();
                }
                // Saved after the wave so that the next call spawns the following sub-stage.
                sub_stage++;
                EncryptedPlayerPrefs.SetInt("SUBSTAGE", sub_stage);  
            }
        }


		// All three branches set this false first and back to true once the wave is placed.
		CharacCtrl1.instance.isitemmade = true;

		// While logged in, any wave of these stages reports the matching achievement as complete;
		// the callback ignores the result.
		if (GPGSCtrl.instance.isLogin) {
			if (_stage == 2) {
				Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_1".ToString(), 100.0f, (bool success) => {
                });
			}
			else if(_stage == 6){
				Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_2".ToString(), 100.0f, (bool success) => {
                });
			}
			else if(_stage == 11){
				Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_3".ToString(), 100.0f, (bool success) => {
                });
			}
			else if(_stage == 16){
				Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_4".ToString(), 100.0f, (bool success) => {
                });
			}
			else if(_stage == 21){
				Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_5".ToString(), 100.0f, (bool success) => {
                });
			}
			else if(_stage == 26){
				Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_6".ToString(), 100.0f, (bool success) => {
                });
			}
			else if(_stage == 31){
				Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_7".ToString(), 100.0f, (bool success) => {
                });
			}
			else if(_stage == 51){
				Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_8".ToString(), 100.0f, (bool success) => {
                });
			}
			else if(_stage == 81){
				Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_9".ToString(), 100.0f, (bool success) => {
                });
			}
		}
	}

	/// <summary>
	/// Closes the count popup and unpauses, restarts the clear check if StopGen stopped it, then
	/// sets the weapon count by stage.
	/// </summary>
	public void StartWeapon()
	{
		CountPopupObj.SetActive (false);
		Time.timeScale = 1f;
		CharacCtrl1.instance.StartMent (0);
		int _stage = EncryptedPlayerPrefs.GetInt ("STAGE", 0);
		// The tutorial stage skips the clear check and the HP check.
		if (_stage != 0) {
			if (!(gencheck)) {
				GameCtrl.instance.isgetreward = false;
				CheckGen ();
			}
			if (GameObject.FindGameObjectWithTag ("PLAYER") != null) {
				CharacCtrl1.instance.StartCheckHP ();
			}
		}
		// By stage band: stage 25 falls in 11 to 30 and gets 12; above 50 gets 8.
		weaponnum = 60;
		if (_stage <= 10) {
			weaponnum = 15;
		}
		else if (_stage > 10 && _stage <= 30) {
			weaponnum = 12;
		}
		else if (_stage > 30 && _stage <= 50) {
			weaponnum = 10;
		}
		else {
			weaponnum = 8;
		}
		GameCondTxt.text = "무기개수 : " + weaponnum;
		GameCondTxt_ENG.text = "WEAPON NUMBER : " + weaponnum;
	}

	/// <summary>
	/// Closes the timer popup, unpauses, restarts the clear check if needed, then sets the
	/// countdown length and starts it.
	/// </summary>
	public void StartTimer()
	{
		TimerPopupObj.SetActive (false);
		Time.timeScale = 1f;
		CharacCtrl1.instance.StartMent (0);
		int _stage = EncryptedPlayerPrefs.GetInt ("STAGE", 0);
		if (_stage != 0) {
			if (!(gencheck)) {
				GameCtrl.instance.isgetreward = false;
				CheckGen ();
			}
			if (GameObject.FindGameObjectWithTag ("PLAYER") != null) {
				CharacCtrl1.instance.StartCheckHP ();
			}
		}

		// Boss waves get 30 seconds; otherwise stage 8 gets 12 and stage 18 gets 8.
		if (isBoss) {
			Timertime = 30;
		} else {
			if (_stage <= 3) {
				Timertime = 15;
			} else if (_stage > 3 && _stage <= 10) {
				Timertime = 12;
			} else if (_stage > 10 && _stage <= 15) {
				Timertime = 10;
			} else if (_stage > 15 && _stage <= 20) {
				Timertime = 8;
			} else {
				Timertime = 7;
			}
		}
		// Started by name so that StopTimer can stop it by the same string.
		StartCoroutine ("StartTimerIE");
	}

	/// <summary>
	/// Ends the countdown; CheckGenIE calls this once the field is clear so the time cannot run out
	/// between waves.
	/// </summary>
	public void StopTimer()
	{
		StopCoroutine ("StartTimerIE");
	}
	    
	/// <summary>
	/// One tick per run: it shows the time, waits a second, counts down and starts itself again
	/// until it reaches 0.
	/// </summary>
	IEnumerator StartTimerIE () {
		GameCondTxt.text = "시간제한 : " + Timertime;
		GameCondTxt_ENG.text = "TIMER : " + Timertime;
		// Scaled time, so the countdown freezes while timeScale is 0 behind a popup.
		yield return new WaitForSeconds (1.0f);
		Timertime--;
		GameCondTxt.text = "시간제한 : " + Timertime;
		GameCondTxt_ENG.text = "TIMER : " + Timertime;
		// Starting from 12, the twelfth tick shows 0 and ends the game with a time-over message.
		if (Timertime <= 0) {
			GameCtrl.instance.ShowInfo ("TIME OVER");
			GameCtrl.instance.GameOver ();
			yield return new WaitForEndOfFrame ();
		}
		else {
			StartCoroutine("StartTimerIE");
		}
	}

	/// <summary>
	/// Lowers the count by one and refreshes both texts; at 0 it does nothing, so the count never
	/// goes negative.
	/// </summary>
	public void UseWeapon()
	{
		if (weaponnum > 0) {
			weaponnum--;
			GameCondTxt.text = "무기개수 : " + weaponnum;
			GameCondTxt_ENG.text = "WEAPON NUMBER : " + weaponnum;
		}
	}

    //tutorial
    public void SkipTuto()
    {
        // Ignored while the reward popup is showing; otherwise it jumps to stage 1, clears every
        // DUMMY-tagged object and starts the clear check.
        if (!(GameCtrl.instance.RewardPopup.active))
        {
            Skipbtn.SetActive(false);
            EncryptedPlayerPrefs.SetInt("STAGE", 1);
            sub_stage = 1;
            if (GameObject.FindGameObjectsWithTag("DUMMY") != null)
            {
                GameObject[] dummies = GameObject.FindGameObjectsWithTag("DUMMY");
                foreach (GameObject dummy in dummies)
                {
                    Destroy(dummy);
                }
            }
            CheckGen();
        }
    }

    /// <summary>
    /// Flags the check as running and starts it by name, which lets StopGen stop it.
    /// </summary>
    public void CheckGen()
    {
		gencheck = true;		
        StartCoroutine("CheckGenIE");
    }
	/// <summary>
	/// Clears the flag so that StartWeapon and StartTimer know to restart the check.
	/// </summary>
	public void StopGen()
	{
		gencheck = false;
		StopCoroutine ("CheckGenIE");
	}

    IEnumerator TutorialMessage()
    {
        Infotxt.text = "TUTORIAL";
        BossStage.SetActive(true);
        // Real time, so the banner hides after two seconds even while the game is paused.
        yield return new WaitForSecondsRealtime(2f);
        BossStage.SetActive(false);
    }

    /// <summary>
    /// Loops until stopped; each pass waits, then when the game has started and no "YOU" or "YOU2"
    /// object is left it rewards, reloads or spawns the next wave.
    /// </summary>
    IEnumerator CheckGenIE()
    {
        while (true)
        {
            // Real-time polling keeps checking while timeScale is 0.
            yield return new WaitForSecondsRealtime(0.1f);
            if (UnityEngine.GameObject.FindGameObjectWithTag("YOU") == null && UnityEngine.GameObject.FindGameObjectWithTag("YOU2") == null && GameCtrl.instance.isStart)
            {
				StopTimer ();
                // Only a cleared non-episode boss wave reaches the reward: GenEnemy has already
                // set sub_stage back to 1 and isBoss to true.
                if (GameCtrl.instance.isgetreward==false && (sub_stage==1))
                {
                    if ((isBoss==true) && !(GameCtrl.instance.isepisode))
                    {
                        GameCtrl.instance.isgetreward = true;
                        GameCtrl.instance.GetReward();
                        // Advances the saved stage and raises "MAXSTAGE" when reached: clearing
                        // stage 9 with a max of 9 saves 10 for both.
                        int _stage = EncryptedPlayerPrefs.GetInt("STAGE", 0);
                        _stage++;
                        EncryptedPlayerPrefs.SetInt("STAGE", _stage);
                        int max = EncryptedPlayerPrefs.GetInt("MAXSTAGE", 1);
                        if (max <= _stage)
                        {
                            EncryptedPlayerPrefs.SetInt("MAXSTAGE", _stage);
                        }
                        // continue skips GenEnemy for this pass; on the next pass isgetreward is
                        // true, so the flow falls through and spawns the new stage's first wave.
                        yield return new WaitForSeconds(1.3f);
                        continue;
                    }
                }


                // The wave about to be spawned is the boss wave, so the banner appears first.
                if (sub_stage == 9)
                {
                    Infotxt.text = "BOSS STAGE";
                    BossStage.SetActive(true);
                }
                // The 0.5 second gap between a cleared field and the next wave.
                yield return new WaitForSecondsRealtime(0.5f);
                BossStage.SetActive(false);
                // Episodes have a single wave, so clearing it shows the result and reloads the
                // scene instead of spawning.
                if (GameCtrl.instance.isepisode)
                {
                    if (!(GameCtrl.instance.isgetreward))
                    {
                        GameCtrl.instance.GetReward();
                        GameCtrl.instance.ShowEpiReseult();
                        yield return new WaitForSeconds(2f);
                        Application.LoadLevel("GameScene");
                    }
                   
                }
                else
                {
                    GenEnemy();
                }
            }
        }
    }

	/// <summary>
	/// Runs 31 passes (0 to 30); each one spawns a pickup at a random spawn point from 5 to 23.
	/// </summary>
	public void GenManyItem()
	{
		for (int lp=0;lp<=30;lp++)
		{
			// Values 0 to 19: 6 spawns Minions[4], 8 spawns Minions[3], and the other 18 of 20
			// spawn Minions[10].
			int rn = UnityEngine.Random.Range(0,20);
			
			if (rn == 6)
			{
                GameObject _fever = Instantiate(Minions[4]);
				int fever_pos = UnityEngine.Random.Range(5,24);
				_fever.transform.position = pos[fever_pos].transform.position;
			}
			else if(rn == 8)
			{
                GameObject _infi = Instantiate(Minions[3]);
				int infi_pos = UnityEngine.Random.Range(5,24);
				_infi.transform.position = pos[infi_pos].transform.position;
			}
			else
			{
                GameObject _diamond = Instantiate(Minions[10]);
				int diamond_pos = UnityEngine.Random.Range(5,24);
				_diamond.transform.position = pos[diamond_pos].transform.position;
			}


		}
	}

	/// <summary>
	/// Rolls for an HP item and for a second pickup, each only when none with its tag exists.
	/// </summary>
	public void GenItem()
	{
        if (GameObject.FindGameObjectWithTag("PLAYER").GetComponent<CharacCtrl1>() != null)
        {
            if (UnityEngine.GameObject.FindGameObjectWithTag("HP") == null)
            {
                // A player at or below 0.3 energy gets a 1-in-10 chance per call instead of
                // 1-in-20.
                if (UnityEngine.GameObject.FindGameObjectWithTag("PLAYER").GetComponent<CharacCtrl1>().enegy <= 0.3f)
                {
                    int rnd = UnityEngine.Random.Range(0, 10);
                    if (rnd == 1)
                    {
                        GameObject _hp = Instantiate(Item_HP);
                        // The integer Random.Range excludes its top value, so x is -2 to 9 and y
                        // is -4 to 4.
                        _hp.transform.position = new Vector3(UnityEngine.Random.Range(-2, 10), UnityEngine.Random.Range(-4, 5), -36);
                    }
                }
                else
                {
                    int rnd = UnityEngine.Random.Range(0, 20);
                    if (rnd == 2)
                    {
                        GameObject _hp = Instantiate(Item_HP);
                        _hp.transform.position = new Vector3(UnityEngine.Random.Range(-2, 10), UnityEngine.Random.Range(-4, 5), -36);
                    }
                }

            }
        }
        if (GameObject.FindGameObjectWithTag("PLAYER").GetComponent<CharacCtrl1>() != null)
        {
            // Half the calls roll again: 1 in 10 gives Minions[4] and the rest Minions[3], at
            // spawn points 20 to 23.
            if (UnityEngine.GameObject.FindGameObjectWithTag("DIAMOND") == null)
            {
                int rnd = UnityEngine.Random.Range(0, 2);
                if (rnd == 1)
                {
                    int rnd2 = UnityEngine.Random.Range(0, 10);
                    if (rnd2 == 6)
                    {
                        GameObject _fever = Instantiate(Minions[4]);
                        int fever_pos = UnityEngine.Random.Range(20, 24);
                        _fever.transform.position = pos[fever_pos].transform.position;
                    }
                    else
                    {
                        GameObject _infi = Instantiate(Minions[3]);
                        int infi_pos = UnityEngine.Random.Range(20, 24);
                        _infi.transform.position = pos[infi_pos].transform.position;
                    }
                }
            }
        }
	}

	/// <summary>
	/// Puts obj on a random spawn point 0 to 10; the top bound of 11 is excluded.
	/// </summary>
	public void setPos()
	{
		int r = UnityEngine.Random.Range (0, 11);
		posnum = r;
		obj.transform.position = pos [r].transform.position;
	}

    /// <summary>
    /// The caller passes an index from 0 to 23.
    /// </summary>
    public void setPos_Dummy(int _pos)
    {
        obj.transform.position = pos[_pos].transform.position;
    }
	
	/// <summary>
	/// Picks the boss point from the last digit of the stage: 2 gives pos[14], 6 gives pos[15], 8
	/// gives pos[16], 0 gives pos[18], any other digit pos[13].
	/// </summary>
	public void setPos_Boss()
	{
		int _stage = EncryptedPlayerPrefs.GetInt("STAGE", 0);
		
		if (_stage % 10 == 2)
		{
            obj.transform.position = pos[14].transform.position;
        }
		else if (_stage % 10 == 6)
		{
            obj.transform.position = pos[15].transform.position;;
        }
		else if (_stage % 10 == 8)
		{
            obj.transform.position = pos[16].transform.position;
        }
		else if (_stage % 10 == 0)
		{
            obj.transform.position = pos[18].transform.position;
        }
		else
		{
            obj.transform.position = pos[13].transform.position;
        }
	}


    /// <summary>
    /// Fixed spots 1 and 2 for obj and obj2.
    /// </summary>
    public void setPos_Boss_epi()
    {
        obj.transform.position = pos[1].transform.position;
        obj2.transform.position = pos[2].transform.position;
    }

	/// <summary>
	/// obj goes to 0 to 5 and obj2 to 7 to 9, so the two never share a point.
	/// </summary>
	public void setPos2()
	{
		int r1 = UnityEngine.Random.Range (0, 6);
		int r2 = UnityEngine.Random.Range (7, 10);
		posnum = r1;
		obj.transform.position = pos [r1].transform.position;
		obj2.transform.position = pos [r2].transform.position;
	}

	/// <summary>
	/// Draws from three separate ranges (0 to 1, 4 to 5, 8 to 9) so the three enemies never
	/// overlap.
	/// </summary>
	public void setPos3()
	{
		int r1 = UnityEngine.Random.Range (0, 2);
		int r2 = UnityEngine.Random.Range (4, 6);
		int r3 = UnityEngine.Random.Range (8, 10);
		posnum = r1;
		obj.transform.position = pos [r1].transform.position;
		obj2.transform.position = pos [r2].transform.position;
		obj3.transform.position = pos [r3].transform.position;
	}

	/// <summary>
	/// Places obj2 to obj10 only; obj has already been placed by setPos_Boss.
	/// </summary>
	public void setPos_episode()
	{
        if (EpiCtrl.instance.epinum <= 2)
        {
            obj2.transform.position = pos[1].transform.position;
            obj3.transform.position = pos[2].transform.position;
            obj4.transform.position = pos[3].transform.position;
            obj5.transform.position = pos[4].transform.position;
            obj6.transform.position = pos[5].transform.position;
            obj7.transform.position = pos[6].transform.position;
            obj8.transform.position = pos[7].transform.position;
            obj9.transform.position = pos[8].transform.position;
            obj10.transform.position = pos[9].transform.position;
        }
        else if (EpiCtrl.instance.epinum == 3)
        {
            obj2.transform.position = pos[1].transform.position;
            obj3.transform.position = pos[2].transform.position;
            obj4.transform.position = pos[3].transform.position;
            obj5.transform.position = pos[4].transform.position;
            obj6.transform.position = pos[5].transform.position;
            obj7.transform.position = pos[6].transform.position;
            obj8.transform.position = pos[8].transform.position;
            obj9.transform.position = pos[7].transform.position;
            obj10.transform.position = pos[9].transform.position;
        }
        else if (EpiCtrl.instance.epinum>=4)
        {
            // Episodes 4 and later use the pos_ep points, which match the wider walls GenEnemy
            // sets for them.
            obj2.transform.position = pos_ep[1].transform.position;
            obj3.transform.position = pos_ep[2].transform.position;
            obj4.transform.position = pos_ep[3].transform.position;
            obj5.transform.position = pos_ep[4].transform.position;
            obj6.transform.position = pos_ep[5].transform.position;
            obj7.transform.position = pos_ep[6].transform.position;
            obj8.transform.position = pos_ep[8].transform.position;
            obj9.transform.position = pos_ep[7].transform.position;
            obj10.transform.position = pos_ep[9].transform.position;

        }
	}

	// Update is called once per frame
	void Update () {
	} 

}
