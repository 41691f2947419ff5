/*
 * Controls the player character in a touch-driven throwing game. After a cooldown it spawns a
 * weapon at the hand. A one-finger drag turns the weapon and tilts head and body, and lifting the
 * finger rolls for a critical, then launches the weapon with a powered swing of the hand joint.
 * The hit handlers lower energy by amounts set by stage or episode and defense, update the fill
 * image, and at 0.04 or below let the body fall and call GameOver. Flags shared through the static
 * instance decide which step may run next: ismaking, ispunching, isitemmade, isTouchbegan and
 * istwotouch.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Scene controller reached by other scripts through the static instance that Awake assigns.
/// </summary>
public class CharacCtrl1 : MonoBehaviour {
    public GameObject testObj;

    public int rnd;
    /// <summary>
    /// Index of the held weapon type. It picks the prefab from Item, the cooldown from
    /// GameCtrl.instance.Item_Delay and the speed branch in Punch. MakeItemIE reloads it from the
    /// ITEM pref once its wait ends.
    /// </summary>
    public int itemnum;
    /// <summary>
    /// Instantiate indexes this array with the stored ITEM value, so its length set in the
    /// inspector must exceed any value that pref can hold, up to 43 if the Punch branches are to be
    /// reached.
    /// </summary>
    public GameObject[] Item = new GameObject[6];

    /// <summary>
    /// Captured once in Start from the hand's position; every weapon is spawned at this point,
    /// wherever the hand is later.
    /// </summary>
    public Vector3 HandPos;
    /// <summary>
    /// The weapon currently held. Update turns it while dragging, and Punch reads its StartPos and
    /// EndPos children and releases its Rigidbody2D.
    /// </summary>
    public GameObject bullet;
    /// <summary>
    /// TouchEndPos2 holds the previous move position, so each Moved frame compares against the last
    /// one; only the sign of the y change is used.
    /// </summary>
    public Vector3 TouchStartPos;
    public Vector3 TouchEndPos;
    public Vector3 TouchEndPos2;
    public GameObject Hand;

    public static CharacCtrl1 instance;
    public Text Critxt;
    /// <summary>
    /// Critxt is found inside this object in Start, and ShowCriTxt punch-scales it when a critical
    /// is thrown.
    /// </summary>
    public GameObject Cri;
    /// <summary>
    /// Set true by a critical roll in Update and cleared by ShowCriTxt after one second.
    /// </summary>
    public bool isCri;

    public Image img;
    public float demage;
    /// <summary>
    /// Energy as a 0 to 1 fraction that mirrors img.fillAmount: it starts at 1 in Start, HP adds
    /// 0.3, and the hit handlers subtract.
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

    /// <summary>
    /// Set by MakeItemCrash and cleared when MakeItemIE starts; while true, Punch releases the
    /// weapon to physics but gives it no velocity and skips UseWeapon.
    /// </summary>
    public bool isweaponcrash;

    public bool iscollbyenemy;

    public Vector2 dir;

    public GameObject[] Helmets;
    public GameObject target;

    /// <summary>
    /// True from the moment a weapon spawns until a finger release uses it for a throw; ChangeItem
    /// acts only while it is true.
    /// </summary>
    public bool isitemmade;
    /// <summary>
    /// The aiming pose is used while isTouchbegan is set and the two-finger pose while istwotouch
    /// is set. FixedUpdate reads both flags, and Update clears one whenever it sets the other.
    /// </summary>
    public bool isTouchbegan;
    public Sprite[] Bodys = new Sprite[10];
    public int helmet;
    public int helmet_pre;
    public int body;

    public GameObject HPEffect;
    public GameObject DefenseHand;

    public bool isonetouch;
    public bool istwotouch;

    public int sampleuse;
    public bool issampleover;  

    /// <summary>
    /// ispunching stops a new release from starting a second swing; ismaking stops MakeItem from
    /// starting a second spawn coroutine.
    /// </summary>
    public bool ispunching;
    public bool ismaking;

    /// <summary>
    /// Body position, sampled in Start after SetBody has swapped the collider.
    /// </summary>
    public Vector3 StartPos;

    /// <summary>
    /// Multiplier on the weapon cooldown, set to 1 in Start.
    /// </summary>
    public float delayskill;
    public int tutocheck;
    public float touchangle;
    public GameObject ItemPos;
    /// <summary>
    /// Stage number read from prefs; the hit handlers use stage * 2 + 5 as the damage scale outside
    /// episode mode.
    /// </summary>
    public int stage;

    public GameObject MentObj;
    public Text Menttxt;
    /// <summary>
    /// True while a speech line is on screen; StartMent and the other callers check it so only one
    /// MentTime shows at a time.
    /// </summary>
    public bool isment;


    void Awake()
    {
        // Assigned in Awake so other scripts can use instance from their own Start.
        instance = this;
    }
    
    void Start () {
       
        this.isment = false;
        // Loaded before any hit can arrive, since every non-episode damage formula divides by a
        // value built from it.
        this.stage = EncryptedPlayerPrefs.GetInt("STAGE", 0);
        this.isweaponcrash = false;
        this.delayskill = 1;
        this.ispunching = false;
        this.ismaking = false;
        this.isTouchbegan = false;
        this.isitemmade = false;
        this.isonetouch = false;
        this.istwotouch = false;
        // Helmet and body are set first, because SetHelmet assigns HeadObj, which is read below,
        // and SetBody rebuilds the collider before StartPos is sampled.
        this.SetHelmet();
        this.SetBody();


        // Replaces any inspector value with the AudioSource on this object; Punch and the hit
        // handlers swap its clip before playing.
        sfx = this.gameObject.GetComponent<AudioSource>();
        this.Cri = GameObject.Find("CRI");
        // Requires an object named CRI in the scene; the critical text is the first Text found in
        // its children.
        this.Critxt = Cri.GetComponentInChildren<Text>();
        enegy = 1;
        // The IMG object is optional. If it is missing, img keeps its inspector value, which HP,
        // HP_FULL and the hit handlers still write to.
        if (GameObject.Find("IMG") != null)
        {
            GameObject IMG = GameObject.Find("IMG");
            this.img = IMG.GetComponentInChildren<Image>();
            this.img.fillAmount = this.enegy;
        }

        this.StartPos = GameObject.FindGameObjectWithTag("PLAYER_BODY").transform.position;

        this.rnd = 0;
        this.Critxt.text = "";

        this.iscollbyenemy = false;
        this.isCri = false;
        // The hand position is taken once here, before any swing moves the hand.
        this.HandPos = Hand.transform.position;
        float headAngle = Mathf.Clamp(HeadObj.transform.eulerAngles.z, 0, 30);
        // Starts the 5.5-second item timer, then begins the first weapon spawn, which appears only
        // after the cooldown in MakeItemIE.
        this.StartCheckHP();
        this.MakeItem();
    }

    /// <summary>
    /// Public way to show a speech line; it does nothing while another line is still showing.
    /// </summary>
    public void StartMent(int index)
    {
        if (!isment)
            StartCoroutine(MentTime(index));
    }

    /// <summary>
    /// Shows one random line for two seconds, chosen by index: 0 start, 1 attack, 2 low energy, 3
    /// defeat, 4 hit by a projectile. In episode mode nothing happens. If isKor is false, no text
    /// is set, but isment still stays true for the two seconds.
    /// </summary>
    IEnumerator MentTime(int index)
    {
        if (!GameCtrl.instance.isepisode)
        {
            this.isment = true;
            iTween.PunchScale(MentObj, iTween.Hash("x", 0.3f, "y", 0.3f, "z", 0.3f, "time", 0.2f, "delay", 0));
            if (index == 0)
            {
                if (GameCtrl.instance.isKor)
                {
                    string[] ment_start = new string[] { "시작해보자구!", "길을 비켜!", "딱 헤드샷하기 좋은 날씨네", "무기 업그레이드 해주세요ㅜㅜ", "피나고 싶오??", "나랑 싸우고 싶어?", "혼구녕을 내주지" };
                    // The integer Random.Range excludes its upper bound, so the index always falls
                    // inside the array.
                    int rnd = UnityEngine.Random.Range(0, ment_start.Length);
                    Menttxt.text = ment_start[rnd];
                }
            }
            else if (index == 1)
            {
                if (GameCtrl.instance.isKor)
                {
                    string[] ment_attack = new string[] { "이거나 먹어라", "좀 더 신중하게 던지자", "내 무기는 넘 무거워", "으랏차차", "얍!", "잘가라!", "넌 한방이야", "까불지 마라", "어이가 없네!", "깝죽거리지마라!" };
                    int rnd = UnityEngine.Random.Range(0, ment_attack.Length);
                    Menttxt.text = ment_attack[rnd];
                }
            }
            else if (index == 2)
            {
                if (GameCtrl.instance.isKor)
                {
                    string[] ment_danger = new string[] { "지금 내 피 실화야?", "체력보충 스킬 써주세요ㅜㅜ", "살려줘요!", "이대로 포기할 수 없어", "할수있다!", "아직 끝이 아니다", "힘을내요 슈퍼파워", "지금 뭣이 중헌디", "이라믄 안돼", "이거레알?" };
                    int rnd = UnityEngine.Random.Range(0, ment_danger.Length);
                    Menttxt.text = ment_danger[rnd];
                }
            }
            else if (index == 3)
            {
                if (GameCtrl.instance.isKor)
                {
                    string[] ment_over = new string[] { "으아악!", "이렇게 지다니...", "복수할 거야", "아이템이 약해ㅜㅜ", "더욱 강해질거야", "다시 하지 말입니다" };
                    int rnd = UnityEngine.Random.Range(0, ment_over.Length);
                    Menttxt.text = ment_over[rnd];
                }
            }
            else if (index == 4 && GameCtrl.instance.isKor)
            {
                string[] ment_shot = new string[] { "으악! 꽂혔어ㅜㅜ", "이거 뭐야! 빼줘ㅜㅜ" };
                int rnd = UnityEngine.Random.Range(0, ment_shot.Length);
                Menttxt.text = ment_shot[rnd];
            }
            // After two seconds the text is cleared and isment reset, which lets the next
            // StartMent or handler show a line.
            yield return new WaitForSeconds(2);
            Menttxt.text = "";
            this.isment = false;
        }
    }


    /// <summary>
    /// Turns on the helmet object stored in the HELMET pref and remembers its index so ChangeHelmet
    /// can hide it later. HeadObj is looked up after SetActive because FindGameObjectWithTag
    /// returns only active objects.
    /// </summary>
    public void SetHelmet()
    {
        helmet = EncryptedPlayerPrefs.GetInt("HELMET", 0);
        helmet_pre = helmet;
        Helmets[helmet].SetActive(true);
        this.HeadObj = GameObject.FindGameObjectWithTag("PLAYER_HEAD");
    }

    /// <summary>
    /// Swaps the body sprite to the one stored in the BODY pref. It removes the PolygonCollider2D
    /// from the object tagged PLAYER_BODY and adds a new one to BodyObj, so the new collider takes
    /// its shape from the new sprite.
    /// </summary>
    public void SetBody()
    {
        body = EncryptedPlayerPrefs.GetInt("BODY", 0);
        this.BodyObj.GetComponent<SpriteRenderer>().sprite = this.Bodys[this.body];
        Destroy(GameObject.FindGameObjectWithTag("PLAYER_BODY").GetComponent<PolygonCollider2D>());
        this.BodyObj.AddComponent<PolygonCollider2D>();
    }

    public void Shake()
    {
        // Shakes this object sideways by 0.08 for half a second; each hit handler calls it
        // together with a camera shake.
        iTween.ShakePosition(this.gameObject, iTween.Hash("x", 0.08f, "time", 0.5f));
    }

    /// <summary>
    /// Marks the held weapon as broken at once, so a release in the next half second launches it
    /// without speed, then asks for a new weapon after 0.5 seconds.
    /// </summary>
    public void MakeItemCrash()
    {
        this.isweaponcrash = true;
        StartCoroutine(MakeItemCrashIE());
    }

    IEnumerator MakeItemCrashIE()
    {
        yield return new WaitForSeconds(0.5f);
        this.MakeItem();
    }

    /// <summary>
    /// Only one spawn coroutine runs at a time; a call made while one is waiting is dropped, not
    /// queued.
    /// </summary>
    public void MakeItem()
    {
        if(!ismaking)
        StartCoroutine(MakeItemIE());
    }

    /// <summary>
    /// Runs the spawn cycle: it clears the broken flag, starts the on-screen cooldown, waits for
    /// that same time, reloads itemnum, then instantiates the weapon and marks it ready.
    /// </summary>
    IEnumerator MakeItemIE()
    {
        this.isweaponcrash = false;
        // Cooldown = delayskill × base delay of the weapon × (1 − (helmet percent + body percent)
        // / 100) / delayconst. The helmet and body entries sit in Item_Delay at helmet + 44 and
        // body + 61. Example: delayskill 1, base 2, helmet 10, body 15, delayconst 1 gives 2 ×
        // 0.75 = 1.5 seconds.
        CoolTimeCtrl_punch.instance.cooltime = delayskill * GameCtrl.instance.Item_Delay[itemnum]  * (1 - (GameCtrl.instance.Item_Delay[helmet+44] + GameCtrl.instance.Item_Delay[body + 61]) * 0.01f)  / GameCtrl.instance.delayconst;
        CoolTimeCtrl_punch.instance.ResetCooltime();
        // Set after the cooldown starts; MakeItem calls during the wait are ignored until the
        // weapon exists.
        this.ismaking = true;
        // The wait must use the same expression as the cooldown above, so the on-screen cooldown
        // and the actual respawn end together. It uses itemnum before ITEM is read again below, so
        // the delay comes from the weapon held until now.
        yield return new WaitForSeconds(delayskill * GameCtrl.instance.Item_Delay[itemnum] * (1 - (GameCtrl.instance.Item_Delay[helmet+44] + GameCtrl.instance.Item_Delay[body + 61]) * 0.01f) / GameCtrl.instance.delayconst);
        // Read only here, so a changed ITEM pref takes effect on the next spawn rather than on the
        // weapon already held.
        this.itemnum = EncryptedPlayerPrefs.GetInt("ITEM", 0);
       
        // The new weapon appears at HandPos with no rotation and replaces the bullet reference;
        // Update and Punch act on this instance from now on.
        bullet = Instantiate(this.Item[itemnum], HandPos, Quaternion.identity);
        this.isitemmade = true;
        this.ismaking = false;
    }

    /// <summary>
    /// Start and Stop both use the method name, because StopCoroutine with a string only stops
    /// coroutines started by that same string.
    /// </summary>
    public void StopCheckHP()
    {
        StopCoroutine("CheckHP");
    }
    public void StartCheckHP()
    {
        StartCoroutine("CheckHP");
    }
    /// <summary>
    /// Loops until StopCheckHP is called, asking EnemyGen to generate an item every 5.5 seconds.
    /// </summary>
    IEnumerator CheckHP()
    {
        while (true)
        {
            yield return new WaitForSeconds(5.5f);
            EnemyGen.instance.GenItem();
        }

    }


    /// <summary>
    /// Works only while an unthrown weapon is held. It destroys every object tagged ITEM, then
    /// starts a new spawn, which waits a full cooldown and reads the ITEM pref again.
    /// </summary>
    public void ChangeItem()
    {
        if (CharacCtrl1.instance.isitemmade)
        {
            GameObject[] clones = GameObject.FindGameObjectsWithTag("ITEM");
            foreach (GameObject clone in clones)
            {
                Destroy(clone);
            }
            this.isitemmade = false;
            MakeItem();
        }
    }

    /// <summary>
    /// The previous helmet is hidden before SetHelmet loads the new index and overwrites
    /// helmet_pre.
    /// </summary>
    public void ChangeHelmet()
    {
        Helmets[helmet_pre].SetActive(false);

        SetHelmet();
    }



    /// <summary>
    /// SetBody reloads the BODY pref and rebuilds the collider for the new sprite.
    /// </summary>
    public void ChangeBody()
    {
        SetBody();

    }



    /// <summary>
    /// Normal throw, started by a finger release in Update. It swings the hand motor, sets a
    /// controller's move flag, releases the weapon to physics with a per-type speed, then after 0.2
    /// seconds reverses the motor and spawns the next weapon.
    /// </summary>
    IEnumerator Punch()
    {   
        // Random.Range(0, 2) returns 0 or 1, so an attack line is tried on about half of the
        // throws.
        int rnd = UnityEngine.Random.Range(0, 2);
        if (rnd == 1 && !isment)
        {
            StartCoroutine(MentTime(1));
        }
        
        this.ispunching = true;
        sfx.clip = this.ad[0];
        // Sound plays only when the MUSIC pref is 1; the clip is assigned either way.
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }

        if (bullet.gameObject != null)
        {

            // Direction = StartPos child minus EndPos child, with no normalising, so the distance
            // between the two children also scales the speed. Example: StartPos (1, 0.5), EndPos
            // (0.8, 0.5) gives dir (0.2, 0), and × 50 gives velocity (10, 0).
            this.dir = new Vector2((bullet.gameObject.transform.FindChild("StartPos").transform.position.x - bullet.gameObject.transform.FindChild("EndPos").transform.position.x), (bullet.gameObject.transform.FindChild("StartPos").transform.position.y - bullet.gameObject.transform.FindChild("EndPos").transform.position.y));
            JointMotor2D motor = Hand.GetComponent<HingeJoint2D>().motor;
            // The hand motor spins forward for the swing. The end of Punch reverses it after 0.2
            // seconds to bring the arm back.
            motor.motorSpeed = 600;
            motor.maxMotorTorque = 300;
            Hand.GetComponent<HingeJoint2D>().motor = motor;
            Hand.GetComponent<HingeJoint2D>().useMotor = true;
            // A weapon with no Rigidbody2D still gets the hand swing and the respawn, but is not
            // launched.
            if (bullet.GetComponent<Rigidbody2D>() != null)

            {
                // Each group of weapon indexes sets the move flag on a different controller
                // through that controller's static instance, so the matching controller has to
                // exist for the held weapon.
                if (itemnum == 1 || itemnum == 4 || itemnum == 5)
                {
                    stoneCtrl.instance.ismove = true;
                }
                else if (itemnum == 0 || itemnum == 2 || itemnum == 3 || itemnum == 12 || itemnum == 13 || itemnum == 20 || itemnum == 21 || itemnum == 28 || itemnum == 29 || itemnum == 36 || itemnum == 37 || itemnum == 38 || itemnum == 39)
                {
                    KnifeCtrl.instance.ismove = true;
                }
                else if (itemnum == 6 || itemnum == 7 || itemnum == 8 || itemnum == 9 || itemnum == 14 || itemnum == 15 || itemnum == 16 || itemnum == 17 || itemnum == 22 || itemnum == 23 || itemnum == 24 || itemnum == 25 || itemnum == 30 || itemnum == 31 || itemnum == 32 || itemnum == 33 || itemnum == 40)
                {
                    test.instance.ismove = true;
                }
                else if (itemnum == 10 || itemnum == 11 || itemnum == 18 || itemnum == 19 || itemnum == 26 || itemnum == 27 || itemnum == 34 || itemnum == 35 || itemnum == 41 || itemnum == 42 || itemnum == 43)
                {
                    AxeCtrl.instance.ismove = true;
                }

                // Turning kinematic off hands the weapon to the physics engine; the velocity below
                // then sets its flight.
                bullet.GetComponent<Rigidbody2D>().isKinematic = false;

                // With a broken weapon the body falls under gravity with no launch speed, and
                // count mode does not record a use.
                if (!isweaponcrash)
                {
                    // Speed factors by group: 50 for 0, 1, 4 and 5; 70 and 60 for the two knife
                    // pairs; 15 for 6 to 9 and their tiers; 60 and 75 for the axe pairs; 85, 25
                    // and 95 for the higher tiers. An index outside every list gets no velocity
                    // here.
                    if (itemnum == 0 || itemnum == 1)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 50;
                    }
                    else if (itemnum == 2 || itemnum == 12 || itemnum == 20)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 70;
                    }
                    else if (itemnum == 3 || itemnum == 13 || itemnum == 21)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 60;
                    }
                    else if (itemnum == 4)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 50;
                    }
                    else if (itemnum == 5)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 50;
                    }
                    else if (itemnum == 6 || itemnum == 14 || itemnum == 22)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 15;
                    }
                    else if (itemnum == 7 || itemnum == 15 || itemnum == 23)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 15;
                    }
                    else if (itemnum == 8 || itemnum == 16 || itemnum == 24)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 15;
                    }
                    else if (itemnum == 9 || itemnum == 17 || itemnum == 25)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 15;
                    }
                    else if (itemnum == 10 || itemnum == 18 || itemnum == 26)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 60;
                    }
                    else if (itemnum == 11 || itemnum == 19 || itemnum == 27)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 75;
                    }
                    else if (itemnum == 28 || itemnum == 29 || itemnum == 36 || itemnum == 37 || itemnum == 38 || itemnum == 39)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 85;
                    }
                    else if (itemnum == 30 || itemnum == 31 || itemnum == 32 || itemnum == 33 || itemnum == 40)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 25;
                    }
                    else if (itemnum == 34 || itemnum == 35 || itemnum == 41 || itemnum == 42 || itemnum == 43)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 95;
                    }


                    // In count mode a use is recorded only for a throw that actually received a
                    // velocity.
                    if (EnemyGen.instance.isCountmode)
                    {
                        EnemyGen.instance.UseWeapon();
                    }
                }
            }
           
        }
        // After 0.2 seconds the motor turns at −600 to bring the arm back. MakeItem then starts
        // the next cooldown, and ispunching is cleared last so a new release can throw.
        yield return new WaitForSeconds(0.2f);
        JointMotor2D motor2 = Hand.GetComponent<HingeJoint2D>().motor;
        motor2.motorSpeed = -600;
        motor2.maxMotorTorque = 300;
        Hand.GetComponent<HingeJoint2D>().motor = motor2;
        this.MakeItem();
        this.ispunching = false;
    }


    /// <summary>
    /// Plays the skill sound and the green-up effect, then adds 0.3 energy, up to 1. Example: 0.85
    /// becomes 1.0 and 0.4 becomes 0.7.
    /// </summary>
    public void HP()
    {
        SoundCtrl.instance.SFX_skill();
        StartCoroutine(HPEffectIE());
        // 0.3 is added, up to full, only while energy is below full.
        if (this.enegy < 1)
        {
            this.enegy = Mathf.Clamp(this.enegy + 0.3f, 0, 1);
            img.fillAmount = this.enegy;
        }
    }

    /// <summary>
    /// Sets energy straight to full and refreshes the fill, with the same effect as HP but without
    /// its sound.
    /// </summary>
    public void HP_FULL()
    {
        StartCoroutine(HPEffectIE());
        this.enegy = 1;
        img.fillAmount = this.enegy;
    }

    /// <summary>
    /// Shows HPEffect for 0.8 seconds; overlapping calls each hide it when their own timer ends.
    /// </summary>
    IEnumerator HPEffectIE()
    {
        HPEffect.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        HPEffect.SetActive(false);
    }

    /// <summary>
    /// Shows the critical text with a punch-scale for one second, then clears it and isCri.
    /// </summary>
    IEnumerator ShowCriTxt()
    {
        Critxt.text = "Critical";
        iTween.PunchScale(Cri.gameObject, iTween.Hash("x", 0.3f, "y", 0.3f, "z", 0.3f, "time", 0.2f, "delay", 0));
        yield return new WaitForSeconds(1);
        Critxt.text = "";
        isCri = false;

    }
    /// <summary>
    /// Critical version of Punch. It has no speech roll, shows the critical text and sets
    /// gravityScale 0.5 on stone, knife and axe weapons, and multiplies its speeds by 1.5. Some
    /// base factors differ from Punch: weapon 34 uses 75 × 1.5 = 112.5 here against 95 in a normal
    /// throw.
    /// </summary>
    IEnumerator Punch_Cri()
    {
        this.ispunching = true;
        StartCoroutine(ShowCriTxt());
        sfx.clip = this.ad[0];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }

        if (bullet.gameObject != null)
        {
            this.dir = new Vector2((bullet.gameObject.transform.FindChild("StartPos").transform.position.x - bullet.gameObject.transform.FindChild("EndPos").transform.position.x), (bullet.gameObject.transform.FindChild("StartPos").transform.position.y - bullet.gameObject.transform.FindChild("EndPos").transform.position.y));
            JointMotor2D motor = Hand.GetComponent<HingeJoint2D>().motor;
            motor.motorSpeed = 600;
            motor.maxMotorTorque = 300;
            Hand.GetComponent<HingeJoint2D>().motor = motor;
            Hand.GetComponent<HingeJoint2D>().useMotor = true;

            if (bullet.GetComponent<Rigidbody2D>() != null)

            {
                if (itemnum == 1 || itemnum == 4 || itemnum == 5)
                {
                    stoneCtrl.instance.ismove = true;
                    bullet.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
                }
                else if (itemnum == 0 || itemnum == 2 || itemnum == 3 || itemnum == 12 || itemnum == 13 || itemnum == 20 || itemnum == 21 || itemnum == 28 || itemnum == 29 || itemnum == 36 || itemnum == 37 || itemnum == 38 || itemnum == 39)
                {
                    KnifeCtrl.instance.ismove = true;
                    // Knife gravity is scaled by Time.timeScale: at timeScale 1 it is 0.5, and at
                    // 0.5 it is 0.25.
                    bullet.GetComponent<Rigidbody2D>().gravityScale = 0.5f * Time.timeScale;
                }
                else if (itemnum == 6 || itemnum == 7 || itemnum == 8 || itemnum == 9 || itemnum == 14 || itemnum == 15 || itemnum == 16 || itemnum == 17 || itemnum == 22 || itemnum == 23 || itemnum == 24 || itemnum == 25 || itemnum == 30 || itemnum == 31 || itemnum == 32 || itemnum == 33 || itemnum == 40)
                {
                    test.instance.ismove = true;
                }
                else if (itemnum == 10 || itemnum == 11 || itemnum == 18 || itemnum == 19 || itemnum == 26 || itemnum == 27 || itemnum == 34 || itemnum == 35 || itemnum == 41 || itemnum == 42 || itemnum == 43)
                {
                    AxeCtrl.instance.ismove = true;
                    bullet.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
                }

                bullet.GetComponent<Rigidbody2D>().isKinematic = false;
                // The 1.5 factor multiplies each branch's base speed; for weapons 0 and 1, 50 ×
                // 1.5 = 75.
                float cri_vel = 1.5f;
                if (!isweaponcrash)
                {
                    if (itemnum == 0 || itemnum == 1)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 50 * cri_vel;
                    }
                    else if (itemnum == 2 || itemnum == 12 || itemnum == 20)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 70 * cri_vel;
                    }
                    else if (itemnum == 3 || itemnum == 13 || itemnum == 21)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 60 * cri_vel;
                    }
                    else if (itemnum == 4)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 50 * cri_vel;
                    }
                    else if (itemnum == 5)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 50 * cri_vel;
                    }
                    else if (itemnum == 6 || itemnum == 14 || itemnum == 22)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 15 * cri_vel;
                    }
                    else if (itemnum == 7 || itemnum == 15 || itemnum == 23)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 15 * cri_vel;
                    }
                    else if (itemnum == 8 || itemnum == 16 || itemnum == 24)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 15 * cri_vel;
                    }
                    else if (itemnum == 9 || itemnum == 17 || itemnum == 25)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 15 * cri_vel;
                    }
                    else if (itemnum == 10 || itemnum == 18 || itemnum == 26)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 60 * cri_vel;
                    }
                    else if (itemnum == 11 || itemnum == 19 || itemnum == 27)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 65 * cri_vel;
                    }
                    else if (itemnum == 28 || itemnum == 29 || itemnum == 36 || itemnum == 37 || itemnum == 38 || itemnum == 39)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 75 * cri_vel;
                    }
                    else if (itemnum == 30 || itemnum == 31 || itemnum == 32 || itemnum == 33 || itemnum == 40)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 20 * cri_vel;
                    }
                    else if (itemnum == 34 || itemnum == 35 || itemnum == 41 || itemnum == 42 || itemnum == 43)
                    {
                        bullet.GetComponent<Rigidbody2D>().velocity = dir * 75 * cri_vel;
                    }
                    if (EnemyGen.instance.isCountmode)
                    {
                        EnemyGen.instance.UseWeapon();
                    }
                }

            }
        }

        yield return new WaitForSeconds(0.2f);
        JointMotor2D motor2 = Hand.GetComponent<HingeJoint2D>().motor;
        motor2.motorSpeed = -600;
        motor2.maxMotorTorque = 300;
        Hand.GetComponent<HingeJoint2D>().motor = motor2;

        this.MakeItem();
        this.ispunching = false;
    }


    /// <summary>
    /// Boss hit to the head. Outside episodes, damage = (stage × 2 + 5) / (def × 0.4 + 30), ten
    /// times smaller while two fingers are down. Example: stage 0 and defense 0 give 5 / 30 ≈
    /// 0.167, or 0.0167 with two fingers. In episodes it is epinum / (def × 0.1 + 5).
    /// </summary>
    public void Head_Boss()
    {
        this.Shake();
        GameCtrl.instance.ShakeCam();
        sfx.clip = ad[1];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }
        if (!GameCtrl.instance.isepisode)
        {
            if (this.istwotouch)
            {
                enegy -= 1 / (10 * (GameCtrl.instance.charac_def * 0.4f + 30) / (stage * 2 + 5));
            }
            else
            {
                enegy -= 1 / ((GameCtrl.instance.charac_def * 0.4f + 30) / (stage * 2 + 5));
            }

        }
        else if (this.istwotouch)
        {
            this.enegy -= 1 / (10 * (GameCtrl.instance.charac_def * 0.1f + 5) / EpiCtrl.instance.epinum);
        }
        else
        {
            this.enegy -= 1 / ((GameCtrl.instance.charac_def * 0.1f + 5) / EpiCtrl.instance.epinum);
        }
        // Below half energy a low-energy line is tried; at 0.04 or less the hit ends the game.
        if (enegy < 0.5f && !isment)
        {
            StartCoroutine(MentTime(2));
        }
        if (enegy <= 0.04)
        {
            if (!isment)
            {
                StartCoroutine(MentTime(3));
            }
            // The fill is updated in both branches, so the bar shows the final value before
            // GameOver runs.
            img.fillAmount = this.enegy;
            // The body is freed first so it falls loose as the game-over sequence begins.
            DestroyHingeInBody();
            GameCtrl.instance.GameOver();
        }
        else
            img.fillAmount = this.enegy;
    }

    /// <summary>
    /// Boss hit to the body. It uses the same formula as Head_Boss with the divisor doubled (×2, or
    /// ×20 with two fingers), so stage 0 and defense 0 cost 5 / 60 ≈ 0.083. The episode base is def
    /// × 0.1 + 7.
    /// </summary>
    public void Body_Boss()
    {
        this.Shake();
        GameCtrl.instance.ShakeCam();
        sfx.clip = ad[1];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }
        if (!GameCtrl.instance.isepisode)
        {
            if (this.istwotouch)
            {
                enegy -= 1 / (20 * (GameCtrl.instance.charac_def * 0.4f + 30) / (stage * 2 + 5));
            }
            else
            {
                enegy -= 1 / (2 * (GameCtrl.instance.charac_def * 0.4f + 30) / (stage * 2 + 5));
            }

        }
        else if (this.istwotouch)
        {
            this.enegy -= 1 / (10 * (GameCtrl.instance.charac_def * 0.1f + 7) / EpiCtrl.instance.epinum);
        }
        else
        {
            this.enegy -= 1 / ((GameCtrl.instance.charac_def * 0.1f + 7) / EpiCtrl.instance.epinum);
        }
        if (enegy < 0.5f && !isment)
        {
            StartCoroutine(MentTime(2));
        }
        if (enegy <= 0.04)
        {
            if (!isment)
            {
                StartCoroutine(MentTime(3));
            }
            img.fillAmount = this.enegy;

           
            DestroyHingeInBody();
            GameCtrl.instance.GameOver();

        }
        else
            img.fillAmount = this.enegy;
    }


    /// <summary>
    /// Boss hit to any other part, with divisors of ×5 and ×50 with two fingers: stage 0 and
    /// defense 0 cost 5 / 150 ≈ 0.033. The episode base is def × 0.1 + 25.
    /// </summary>
    public void Etc_Boss()
    {
        this.Shake();
        GameCtrl.instance.ShakeCam();
        sfx.clip = ad[1];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }
        if (!GameCtrl.instance.isepisode)
        {
            if (this.istwotouch)
            {
                enegy -= 1 / (50 * (GameCtrl.instance.charac_def * 0.4f + 30) / (stage * 2 + 5));
            }
            else
            {
                enegy -= 1 / (5 * (GameCtrl.instance.charac_def * 0.4f + 30) / (stage * 2 + 5));
            }

        }
        else if (this.istwotouch)
        {
            this.enegy -= 1 / (10 * (GameCtrl.instance.charac_def * 0.1f + 25) / EpiCtrl.instance.epinum);
        }
        else
        {
            this.enegy -= 1 / ((GameCtrl.instance.charac_def * 0.1f + 25) / EpiCtrl.instance.epinum);
        }
        if (enegy < 0.5f && !isment)
        {
            StartCoroutine(MentTime(2));
        }
        if (enegy <= 0.04)
        {
            if (!isment)
            {
                StartCoroutine(MentTime(3));
            }
            img.fillAmount = this.enegy;
            DestroyHingeInBody();


            GameCtrl.instance.GameOver();

        }
        else
            img.fillAmount = this.enegy;

    }

    /// <summary>
    /// Normal enemy hit to the head, with base def × 0.5 + 50: stage 0 and defense 0 cost 5 / 50 =
    /// 0.1, or 0.01 with two fingers. The episode base is def × 0.1 + 7.
    /// </summary>
    public void Head()
    {
        this.Shake();
        GameCtrl.instance.ShakeCam();
        sfx.clip = ad[1];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }
        if (!GameCtrl.instance.isepisode)
        {
            if (this.istwotouch)
            {
                enegy -= 1 / (10 * (GameCtrl.instance.charac_def * 0.5f + 50) / (stage * 2 + 5));
            }
            else
            {
                enegy -= 1 / ((GameCtrl.instance.charac_def * 0.5f + 50) / (stage * 2 + 5));
            }

        }
        else if (this.istwotouch)
        {
            this.enegy -= 1 / (10 * (GameCtrl.instance.charac_def * 0.1f + 7) / EpiCtrl.instance.epinum);
        }
        else
        {
            this.enegy -= 1 / ((GameCtrl.instance.charac_def * 0.1f + 7) / EpiCtrl.instance.epinum);
        }

        if (enegy < 0.5f && !isment)
        {
            StartCoroutine(MentTime(2));
        }
        if (enegy <= 0.04)
        {
            if (!isment)
            {
                StartCoroutine(MentTime(3));
            }
            img.fillAmount = this.enegy;
            DestroyHingeInBody();
            GameCtrl.instance.GameOver();

        }
        else
            img.fillAmount = this.enegy;
    }

    /// <summary>
    /// Normal enemy hit to the body, with divisors ×2 and ×20: stage 0 and defense 0 cost 5 / 100 =
    /// 0.05. The episode base is def × 0.1 + 10.
    /// </summary>
    public void Body()
    {
        this.Shake();
        GameCtrl.instance.ShakeCam();
        sfx.clip = ad[1];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }
        if (!GameCtrl.instance.isepisode)
        {
            if (this.istwotouch)
            {
                enegy -= 1 / (20 * (GameCtrl.instance.charac_def * 0.5f + 50) / (stage * 2 + 5));
            }
            else
            {
                enegy -= 1 / (2 * (GameCtrl.instance.charac_def * 0.5f + 50) / (stage * 2 + 5));
            }

        }
        else if (this.istwotouch)
        {
            this.enegy -= 1 / (10 * (GameCtrl.instance.charac_def * 0.1f + 10) / EpiCtrl.instance.epinum);
        }
        else
        {
            this.enegy -= 1 / ((GameCtrl.instance.charac_def * 0.1f + 10) / EpiCtrl.instance.epinum);
        }
        if (enegy < 0.5f && !isment)
        {
            StartCoroutine(MentTime(2));
        }
        if (enegy <= 0.04)
        {
            if (!isment)
            {
                StartCoroutine(MentTime(3));
            }
            img.fillAmount = this.enegy;
            DestroyHingeInBody();
            GameCtrl.instance.GameOver();

        }
        else
            img.fillAmount = this.enegy;
    }

    /// <summary>
    /// Normal enemy hit to any other part, with divisors ×5 and ×50: stage 0 and defense 0 cost 5 /
    /// 250 = 0.02. The episode base is def × 0.1 + 35.
    /// </summary>
    public void Etc()
    {
        this.Shake();
        GameCtrl.instance.ShakeCam();
        sfx.clip = ad[1];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }
        if (!GameCtrl.instance.isepisode)
        {
            if (this.istwotouch)
            {
                enegy -= 1 / (50 * (GameCtrl.instance.charac_def * 0.5f + 50) / (stage * 2 + 5));
            }
            else
            {
                enegy -= 1 / (5 * (GameCtrl.instance.charac_def * 0.5f + 50) / (stage * 2 + 5));
            }

        }
        else if (this.istwotouch)
        {
            this.enegy -= 1 / (10 * (GameCtrl.instance.charac_def * 0.1f + 35) / EpiCtrl.instance.epinum);
        }
        else
        {
            this.enegy -= 1 / ((GameCtrl.instance.charac_def * 0.1f + 35) / EpiCtrl.instance.epinum);
        }
        if (enegy < 0.5f && !isment)
        {
            StartCoroutine(MentTime(2));
        }
        if (enegy <= 0.04)
        {
            if (!isment)
            {
                StartCoroutine(MentTime(3));
            }
            img.fillAmount = this.enegy;
            DestroyHingeInBody();

            GameCtrl.instance.GameOver();

        }
        else
            img.fillAmount = this.enegy;

    }


    /// <summary>
    /// Lets the body fall as a ragdoll. It hides the shadow, makes BodyObj dynamic, clears all
    /// constraints on the body tagged PLAYER_BODY and removes its hinge; the tag lookup is guarded
    /// because that object may already be gone.
    /// </summary>
    public void DestroyHingeInBody()
    {
        Shadow.SetActive(false);
        BodyObj.GetComponent<Rigidbody2D>().isKinematic = false;
        if (GameObject.FindGameObjectWithTag("PLAYER_BODY") != null)
        {
            GameObject.FindGameObjectWithTag("PLAYER_BODY").GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            Destroy(GameObject.FindGameObjectWithTag("PLAYER_BODY").GetComponent<HingeJoint2D>());
        }
    }


    /// <summary>
    /// Every physics step it sets the limb angles directly: the aiming pose while one finger aims,
    /// the two-finger pose otherwise. The two poses differ only in the right hand, −80 against 25;
    /// with neither flag set the joints move freely.
    /// </summary>
    void FixedUpdate()
    {

        if (isTouchbegan && !istwotouch)
        {
            RightLegObj.transform.eulerAngles = new Vector3(0, 0, 130);
            RightLegLowObj.transform.eulerAngles = new Vector3(0, 0, -10);
            RightHandObj.transform.eulerAngles = new Vector3(0, 0, -80);
            LeftHandObj.transform.eulerAngles = new Vector3(0, 0, 70);
            LeftLegObj.transform.eulerAngles = new Vector3(0, 0, -40);
            LeftLegLowObj.transform.eulerAngles = new Vector3(0, 0, -20);
        }
        if (!isTouchbegan && istwotouch)
        {
            LeftHandObj.transform.eulerAngles = new Vector3(0, 0, 70);
            LeftLegObj.transform.eulerAngles = new Vector3(0, 0, -40);
            LeftLegLowObj.transform.eulerAngles = new Vector3(0, 0, -20);
            RightHandObj.transform.eulerAngles = new Vector3(0, 0, 25);
            RightLegObj.transform.eulerAngles = new Vector3(0, 0, 130);
            RightLegLowObj.transform.eulerAngles = new Vector3(0, 0, -10);
        }
    }




    /// <summary>
    /// Returns the angle of the vector from vStart to vEnd in radians, in the range −π to π.
    /// Example: (0,0) to (1,1) gives π/4 ≈ 0.785.
    /// </summary>
    public static float GetAngle(Vector3 vStart, Vector3 vEnd)
    {
        Vector3 m_v3 = (vEnd - vStart);
        return Mathf.Atan2(m_v3.y, m_v3.x);
    }



    void Update()
    {

        // When GameCtrl.instance.isdebug is set, a left mouse click starts Punch directly, with no
        // ispunching or isitemmade check.
        if (Input.GetMouseButtonDown(0) && GameCtrl.instance.isdebug)
        {
            StartCoroutine(Punch());
        }


        // Touch input is read only while the pause, shop, timer, count and reward popups are all
        // hidden.
        if (!GameCtrl.instance.PausePopup.active && !GameCtrl.instance.Popup_Shop.active && !EnemyGen.instance.TimerPopupObj.active && !EnemyGen.instance.CountPopupObj.active && !GameCtrl.instance.RewardPopup.active)
        {
            // Each nested test checks the position of the first touch against one button
            // rectangle. A touch that begins on any of the seven buttons is left for the button;
            // with no touches every test passes, so the zero-touch reset below still runs.
            if (Input.touchCount == 0 || !RectTransformUtility.RectangleContainsScreenPoint(GameCtrl.instance.m_Button, Input.GetTouch(0).position, Camera.main))
            {
                if (Input.touchCount == 0 || !RectTransformUtility.RectangleContainsScreenPoint(GameCtrl.instance.storm_Button, Input.GetTouch(0).position, Camera.main))
                {
                    if (Input.touchCount == 0 || !RectTransformUtility.RectangleContainsScreenPoint(GameCtrl.instance.TimerBtn, Input.GetTouch(0).position, Camera.main))
                    {
                        if (Input.touchCount == 0 || !RectTransformUtility.RectangleContainsScreenPoint(GameCtrl.instance.CounterBtn, Input.GetTouch(0).position, Camera.main))
                        {
                            if (Input.touchCount == 0 || !RectTransformUtility.RectangleContainsScreenPoint(GameCtrl.instance.healing_Button, Input.GetTouch(0).position, Camera.main))
                            {
                                if (Input.touchCount == 0 || !RectTransformUtility.RectangleContainsScreenPoint(GameCtrl.instance.delay_Button, Input.GetTouch(0).position, Camera.main))
                                {
                                    if (Input.touchCount == 0 || !RectTransformUtility.RectangleContainsScreenPoint(GameCtrl.instance.Cooltime_Button, Input.GetTouch(0).position, Camera.main))
                                    {
                                        if (Input.touchCount == 1)
                                        {
                                            // Going from two fingers to one enters aiming at once,
                                            // without waiting for a Began phase, and releases the
                                            // same joints as the Began branch.
                                            if (istwotouch)
                                            {
                                                istwotouch = false;
                                                this.isTouchbegan = true;
                                                // Gravity on the lower right leg and the limits and
                                                // motors of the limb joints are switched off so the
                                                // angles FixedUpdate sets are not fought by the
                                                // joints.
                                                RightLegLowObj.GetComponent<Rigidbody2D>().gravityScale = 0;

                                                RightLegObj.GetComponent<HingeJoint2D>().useLimits = false;
                                                RightLegLowObj.GetComponent<HingeJoint2D>().useLimits = false;
                                                RightLegObj.GetComponent<HingeJoint2D>().useMotor = false;
                                                RightLegLowObj.GetComponent<HingeJoint2D>().useMotor = false;
                                                LeftHandObj.GetComponent<HingeJoint2D>().useLimits = false;
                                                LeftHandObj.GetComponent<HingeJoint2D>().useMotor = false;
                                                LeftLegObj.GetComponent<HingeJoint2D>().useLimits = false;
                                                LeftLegObj.GetComponent<HingeJoint2D>().useMotor = false;
                                                LeftLegLowObj.GetComponent<HingeJoint2D>().useLimits = false;
                                                LeftLegLowObj.GetComponent<HingeJoint2D>().useMotor = false;
                                            }


                                            Touch touch = Input.GetTouch(0);
                                            if (Input.GetTouch(0).phase == TouchPhase.Began)
                                            {
                                                this.isTouchbegan = true;
                                                RightLegLowObj.GetComponent<Rigidbody2D>().gravityScale = 0;

                                                RightLegObj.GetComponent<HingeJoint2D>().useLimits = false;
                                                RightLegLowObj.GetComponent<HingeJoint2D>().useLimits = false;
                                                RightLegObj.GetComponent<HingeJoint2D>().useMotor = false;
                                                RightLegLowObj.GetComponent<HingeJoint2D>().useMotor = false;
                                                LeftHandObj.GetComponent<HingeJoint2D>().useLimits = false;
                                                LeftHandObj.GetComponent<HingeJoint2D>().useMotor = false;
                                                LeftLegObj.GetComponent<HingeJoint2D>().useLimits = false;
                                                LeftLegObj.GetComponent<HingeJoint2D>().useMotor = false;
                                                LeftLegLowObj.GetComponent<HingeJoint2D>().useLimits = false;
                                                LeftLegLowObj.GetComponent<HingeJoint2D>().useMotor = false;
                                            }

                                            else if (Input.GetTouch(0).phase == TouchPhase.Moved && this.isTouchbegan)
                                            {
                                                // Each Moved frame turns by a fixed step of sensval
                                                // degrees in the direction of the vertical finger
                                                // motion; its size is ignored. Example: sensval 2
                                                // and a finger moving up give +2, moving down −2,
                                                // and no vertical change gives 0.
                                                SoundCtrl.instance.SFX_drag();

                                                TouchEndPos = touch.position;
                                                float angel = TouchEndPos.y - TouchEndPos2.y;
                                                if (angel > 0)
                                                {
                                                    angel = 1 * GameCtrl.instance.sensval;

                                                }
                                                else if (angel < 0)
                                                {
                                                    angel = -1 * GameCtrl.instance.sensval;
                                                }

                                                if (this.isitemmade)
                                                {
                                                    // The weapon turns by the full step, but only once
                                                    // it exists; a drag during the cooldown moves
                                                    // nothing.
                                                    bullet.transform.Rotate(new Vector3(0, 0, 1) * angel);

                                                    // Head and body follow only while the head's z angle
                                                    // lies in (0, 30) or (340, 360]. The head turns 1.25
                                                    // times the step and the body one twentieth: a
                                                    // 2-degree step gives 2.5 and 0.1.
                                                    if ((HeadObj.transform.eulerAngles.z > 0 && HeadObj.transform.eulerAngles.z < 30) || (HeadObj.transform.eulerAngles.z > 340 && HeadObj.transform.eulerAngles.z <= 360))
                                                    {
                                                         HeadObj.transform.Rotate(new Vector3(0, 0, 1) * angel / 0.8f);
                                                        this.BodyObj.transform.Rotate(new Vector3(0, 0, 1) * angel / 20);

                                                    }
                                                    else
                                                    {
                                                        HeadObj.transform.Rotate(new Vector3(0, 0, 1) * 0);
                                                        this.BodyObj.transform.Rotate(new Vector3(0, 0, 1) * 0);

                                                    }


                                                }


                                                // Stored after use so the next Moved frame compares
                                                // against this position.
                                                TouchEndPos2 = TouchEndPos;
                                            }
                                            else if (Input.GetTouch(0).phase == TouchPhase.Ended && this.isTouchbegan && isitemmade)
                                            {
                                                // A release counts only if aiming began and a weapon
                                                // is held. Both flags are cleared first, then
                                                // gravity 2 and the joint limits and motors are
                                                // restored so the limbs return to rest.
                                                this.isitemmade = false;
                                                this.isTouchbegan = false;
                                                HeadObj.transform.Rotate(new Vector3(0, 0, 1) * 0);
                                                this.BodyObj.transform.Rotate(new Vector3(0, 0, 1) * 0);

                                                this.RightLegLowObj.GetComponent<Rigidbody2D>().gravityScale = 2;
                                                RightLegObj.GetComponent<HingeJoint2D>().useLimits = true;
                                                RightLegLowObj.GetComponent<HingeJoint2D>().useLimits = true;
                                                RightLegObj.GetComponent<HingeJoint2D>().useMotor = true;
                                                RightLegLowObj.GetComponent<HingeJoint2D>().useMotor = true;
                                                LeftHandObj.GetComponent<HingeJoint2D>().useLimits = true;
                                                LeftHandObj.GetComponent<HingeJoint2D>().useMotor = true;
                                                LeftLegObj.GetComponent<HingeJoint2D>().useLimits = true;
                                                LeftLegObj.GetComponent<HingeJoint2D>().useMotor = true;
                                                LeftLegLowObj.GetComponent<HingeJoint2D>().useLimits = true;
                                                LeftLegLowObj.GetComponent<HingeJoint2D>().useMotor = true;
                                                // Critical roll: an integer truncated from
                                                // Random.Range(0, 100 / total), where total =
                                                // criconst × the weapon's Item_Cri entry (indexed by
                                                // GameCtrl.instance.itemnum) + the helmet and body
                                                // entries. A critical is thrown when the result is
                                                // 0. Example: total 20 gives a range of 0 to 5, and
                                                // 0 comes up 20% of the time; any total over 100
                                                // makes every throw critical.
                                                int criproba = (int)Random.Range(0f, 100f / (GameCtrl.instance.criconst * GameCtrl.instance.Item_Cri[GameCtrl.instance.itemnum] + GameCtrl.instance.Item_Cri[helmet + 44]+GameCtrl.instance.Item_Cri[body + 61]));


                                                if (criproba == 0)
                                                {
                                                    this.isCri = true;
                                                    if (!this.ispunching)
                                                    {
                                                        StartCoroutine(Punch_Cri());
                                                    }

                                                }
                                                else
                                                {
                                                    this.isCri = false;
                                                    if (!this.ispunching)
                                                    {

                                                        StartCoroutine(Punch());
                                                    }

                                                }



                                            }
                                        }

                                        // Two fingers switch to the two-finger pose and drop
                                        // aiming; going back to one finger re-enters aiming
                                        // through the check at the top of the one-touch branch.
                                        if (Input.touchCount == 2)
                                        {
                                            istwotouch = true;
                                            this.isTouchbegan = false;
                                        }

                                        // A lifted finger is still reported for one frame with
                                        // phase Ended while touchCount is 1, so the release above
                                        // runs before a later frame with no touches clears both
                                        // pose flags.
                                        if (Input.touchCount == 0)
                                        {
                                            istwotouch = false;
                                            this.isTouchbegan = false;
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
}
