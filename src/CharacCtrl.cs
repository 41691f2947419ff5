/*
 * Drives a player character that holds one throwable item at its hand, throws it on a touch
 * release or the Space key, and tracks a health bar that enemy hits drain. Start reads the saved
 * helmet and item choices, finds the CRI text and IMG bar by name, and spawns the first item at
 * the hand through MakeItem. A throw runs Punch, or now and then Punch_Cri, as a coroutine that
 * launches the item along the line between its StartPos and EndPos children, waits, returns the
 * hand and then calls MakeItem again. The isitemmade flag links these steps: MakeItem sets it, a
 * throw clears it, and input throws only while it is set. The damage methods lower the bar and, at
 * zero or below, free the body joint and call GameOver on GameCtrl.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Holds all player state in public fields so the scene and other scripts can set or read them;
/// other scripts reach the live copy through the static instance field.
/// </summary>
public class CharacCtrl : MonoBehaviour
{
    
    public GameObject testObj;
    public Vector3 Pos;
    public Vector3 HandPos;
    public GameObject bullet;
    public Vector3 TouchStartPos;
    public Vector3 TouchEndPos;
    public Vector3 TouchEndPos2;
    public Vector3 TargetPos;
    public GameObject Hand;
    public int rnd;

    public GameObject BodyIK;

    /// <summary>
    /// MakeItem indexes this array with the saved ITEM value, so every index that can be stored
    /// needs an entry here or the lookup throws.
    /// </summary>
    public GameObject[] Item = new GameObject[6];
    public int itemnum;

    /// <summary>
    /// True while an item sits in the hand ready to throw; MakeItem sets it and each throw path in
    /// Update clears it, so a second throw cannot start until the coroutine has spawned the next
    /// item.
    /// </summary>
    public bool isitemmade;
    public bool isbodyturned;

    /// <summary>
    /// Set in Awake to the most recent CharacCtrl to wake, so with one per scene it is the player.
    /// </summary>
    public static CharacCtrl instance;

    public Text Critxt;
    /// <summary>
    /// The CRI object and its Text; the text reads Critical during a critical throw and is blank
    /// otherwise.
    /// </summary>
    public GameObject Cri;
    public bool isCri;

    public Image img;
    public float demage;
    /// <summary>
    /// Health from 0 to 1; Start fills it, HP raises it and each damage method lowers it, and every
    /// change is copied into img.fillAmount so the bar follows it.
    /// </summary>
    public float enegy;

    public GameObject BodyObj;
    public GameObject HeadObj;
    
    public AudioSource sfx;
    public AudioClip[] ad;

	public GameObject Ref_Pos;
	public GameObject Shadow;

	public bool iscollbyenemy;
	/// <summary>
	/// Direction of the latest throw, the StartPos child minus the EndPos child of the held item.
	/// </summary>
	public Vector2 dir;

    public GameObject[] Helmets;

    public GameObject target;
    
    void Awake()
    {
     // Set in Awake rather than Start so other scripts' Start methods can already use
     // CharacCtrl.instance.
     instance = this;   
    }
    
    void Start()
    {
        // Runs first because it assigns HeadObj, which later lines of Start read.
        SetHelmet();
        sfx = gameObject.GetComponent<AudioSource>();
        
        // Found by object name, so the scene needs objects named CRI and IMG with a Text and an
        // Image below them, or the next lines throw.
        Cri = GameObject.Find("CRI");
        Critxt = Cri.GetComponentInChildren<Text>();
        
        GameObject ImgObj = GameObject.Find("IMG");
        img = ImgObj.GetComponentInChildren<Image>();
        
        // A full bar; with the damage amounts below, two boss head hits end the game: 1 minus 0.7
        // leaves 0.3, and a second 0.7 leaves about -0.4.
        enegy = 1;
        img.fillAmount = enegy;
		
        rnd = 0;
        
        Critxt.text = string.Empty;
        
        isitemmade = false;
        iscollbyenemy = false;
        isCri = false;
        
        Pos = testObj.transform.position;
        // HandPos is captured here, before MakeItem, because the item spawns at it and both throw
        // coroutines return the hand to it.
        HandPos = Hand.transform.position;
        Mathf.Clamp(HeadObj.transform.rotation.z, -1, 1.5f);
        
        MakeItem();
    }

    public void SetHelmet()
    {
        // The saved helmet index, with 0 as the default argument, picks which entry of Helmets is
        // shown; an index past the array's end throws.
        int helmet = EncryptedPlayerPrefs.GetInt("HELMET", 0);
        Helmets[helmet].SetActive(true);

        HeadObj = GameObject.FindGameObjectWithTag("PLAYER_HEAD");
    }

    public void Shake()
    {
        // Shakes this object sideways by 0.05 units over half a second through iTween.
        iTween.ShakePosition(gameObject, iTween.Hash("x", 0.05f, "time", 0.5f));
    }

    public void MakeItem()
    {
        // Reads the equipped item index on every spawn, so a choice saved since the last throw
        // takes effect on the next item; the same value then steers the branches of both throw
        // coroutines.
        itemnum = EncryptedPlayerPrefs.GetInt("ITEM", 0);
        // The spawned object becomes bullet, the one the next throw launches.
        bullet = Instantiate(Item[itemnum], HandPos, Quaternion.identity);

        isitemmade = true;
    }

    public void ChangeItem()
    {
        // Removes every object tagged ITEM, not just bullet, before spawning the item saved now.
        GameObject[] Items = GameObject.FindGameObjectsWithTag("ITEM");
        foreach(GameObject i in Items)
        {
            Destroy(i);
        }

        MakeItem();
    }

    // 기본 공격
    IEnumerator Punch()
    {
        
        // Clip index 0 is played for a throw, and only when the saved MUSIC value is 1, with 1 as
        // the default argument.
        sfx.clip = ad[0];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if(sound == 1)
        {
            sfx.Play();
        }

        if(bullet.gameObject != null)
        {

            // Subtracts EndPos from StartPos, both children of the held item, so the item's own
            // rotation sets the throw line; for StartPos at (1, 2) and EndPos at (0, 1), dir is
            // (1, 1), the hand moves at (15, 15) and item 0 flies at (50, 50).
            dir = new Vector2(bullet.gameObject.transform.FindChild("StartPos").transform.position.x - bullet.gameObject.transform.FindChild("EndPos").transform.position.x, bullet.gameObject.transform.FindChild("StartPos").transform.position.y - bullet.gameObject.transform.FindChild("EndPos").transform.position.y);

     		// 손이 움직이는 속도
            Hand.GetComponent<Rigidbody2D>().velocity = dir * 15f;
            
            // Items fall into four groups by index, each setting ismove on the instance of its own
            // controller; every group but 6 to 9 also gets a gravity scale of 0.5 so the thrown
            // item arcs down.
            if(itemnum == 1 || itemnum == 4 || itemnum == 5)
            {
                stoneCtrl.instance.ismove = true;
                bullet.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
            }
            else if(itemnum == 0 || itemnum == 2 || itemnum ==3)
            {
                KnifeCtrl.instance.ismove = true;
                bullet.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
            }
            else if(itemnum == 6 || itemnum == 7 || itemnum ==8 || itemnum == 9)
            {
                test.instance.ismove = true;
            }
            else if(itemnum == 10 || itemnum == 11)
            {
                AxeCtrl.instance.ismove = true;
                bullet.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
            }
            
            // Turning off kinematic mode hands the item to the physics engine, so the velocity set
            // next moves it.
            bullet.GetComponent<Rigidbody2D>().isKinematic = false;
            // Speed per item is a multiple of dir; an index outside 0 to 11 gets no speed at all.
            if(itemnum == 0 || itemnum == 1)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = dir * 50f;
            }
            else if(itemnum == 2)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = dir * 70f;
            }
            else if(itemnum == 3)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = dir * 60f;
            }
            else if(itemnum == 4)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = dir * 50f;
            }
            else if(itemnum == 5)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = dir * 50f;
            }
            else if(itemnum == 6)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = dir * 10f;
            }
            else if(itemnum == 7)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = dir * 10f;
            }
            else if(itemnum == 8)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = dir * 10f;
            }
            else if(itemnum == 9)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = dir * 10f;
            }
            else if(itemnum == 10)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = dir * 50f;
            }
            else if(itemnum == 11)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = dir * 55f;
            }

        }

        // Real-time waits keep this delay independent of Time.timeScale, which Punch_Cri changes.
        yield return new WaitForSecondsRealtime(0.6f);
        
        // Stops the hand, then a Lerp with t of 1 puts it straight back at HandPos.
        Hand.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f) * 0f;
        Hand.transform.position = Vector3.Lerp(Hand.transform.position, HandPos, 1f);
		
        // Each branch waits GameCtrl's Item_Delay for its own index; for an index outside 0 to 11
        // no wait happens and the next item appears at once.
        if(itemnum == 0 || itemnum == 1)
        {
            yield return new WaitForSecondsRealtime(GameCtrl.instance.Item_Delay[itemnum]);
        }
        else if(itemnum == 2)
        {
            yield return new WaitForSecondsRealtime(GameCtrl.instance.Item_Delay[itemnum]);
        }
        else if(itemnum == 3)
        {
            yield return new WaitForSecondsRealtime(GameCtrl.instance.Item_Delay[itemnum]);
        }
        else if(itemnum == 4)
        {
            yield return new WaitForSecondsRealtime(GameCtrl.instance.Item_Delay[itemnum]);
        }
        else if(itemnum == 5)
        {
            yield return new WaitForSecondsRealtime(GameCtrl.instance.Item_Delay[itemnum]);
        }
        else if(itemnum == 6)
        {
            yield return new WaitForSecondsRealtime(GameCtrl.instance.Item_Delay[itemnum]);
        }
        else if(itemnum == 7)
        {
            yield return new WaitForSecondsRealtime(GameCtrl.instance.Item_Delay[itemnum]);
        }
        else if(itemnum == 8)
        {
            yield return new WaitForSecondsRealtime(GameCtrl.instance.Item_Delay[itemnum]);
        }
        else if(itemnum == 9)
        {
            yield return new WaitForSecondsRealtime(GameCtrl.instance.Item_Delay[itemnum]);
        }
        else if(itemnum == 10)
        {
            yield return new WaitForSecondsRealtime(GameCtrl.instance.Item_Delay[itemnum]);
        }
        else if(itemnum == 11)
        {
            yield return new WaitForSecondsRealtime(GameCtrl.instance.Item_Delay[itemnum]);
        }

        // Spawning the next item sets isitemmade again, which reopens throwing in Update.
        MakeItem();
    }

    /// <summary>
    /// Each call adds 0.3 but only while the bar is below 1, and the result is clamped at full. For
    /// example, 0.9 becomes 1.
    /// </summary>
    public void HP()
    {
        if(enegy < 1)
        {
            enegy = Mathf.Clamp(enegy + 0.3f * 1.0f, 0f, 1f);
            
            img.fillAmount = enegy;
        }
    }

    public void Head_Boss()
    {
        // Clip index 1 is played for a hit, with the same MUSIC check as a throw.
        sfx.clip = ad[1];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if(sound == 1)
        {
            sfx.Play();
        }
        
        // Boss head hits cost 0.7 of the bar, the largest amount among the damage methods.
        enegy -= 0.7f * 1.0f;

        // At zero or below, the body is freed from its joint and GameCtrl ends the game; the bar
        // is updated on both paths.
        if(enegy <= 0.0f)
        {
            img.fillAmount = enegy;
          	// 플레이어와 Body Joint 끊음
            DestroyHingeInBody();
            
            GameCtrl.instance.GameOver();

        }
        else
        {
            img.fillAmount = enegy;
        }
    }

    public void Body_Boss()
    {
        sfx.clip = ad[1];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if(sound == 1)
        {
            sfx.Play();
        }

        // Two boss body hits from full leave exactly 0.0, since 0.5 is exact in floating point,
        // and so end the game.
        enegy -= 0.5f * 1.0f;

        if(enegy <= 0.0f)
        {
            img.fillAmount = enegy;
          	// 플레이어와 Body Joint 끊음
            DestroyHingeInBody();
            
            GameCtrl.instance.GameOver();
        }
        else
        {
            img.fillAmount = enegy;
        }
    }

    public void Etc_Boss()
    {
        sfx.clip = ad[1];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if(sound == 1)
        {
            sfx.Play();
        }

        // From full, three hits of 0.3 leave about 0.1 and the fourth ends the game.
        enegy -= 0.3f * 1.0f;

        if(enegy <= 0.0f)
        {
            img.fillAmount = enegy;
          	// 플레이어와 Body Joint 끊음
            DestroyHingeInBody();
            
            GameCtrl.instance.GameOver();
        }
        else
        {
            img.fillAmount = enegy;
        }
    }

    public void Head()
    {
        sfx.clip = ad[1];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if(sound == 1)
        {
            sfx.Play();
        }

        // Same 0.3 cost as Etc_Boss, so four hits from full end the game.
        enegy -= 0.3f * 1.0f;

        if(enegy <= 0.0f)
        {
            img.fillAmount = enegy;
          	// 플레이어와 Body Joint 끊음
            DestroyHingeInBody();

            GameCtrl.instance.GameOver();
        }
        else
        {
            img.fillAmount = enegy;
        }
    }

    public void Body()
    {
        sfx.clip = ad[1];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if(sound == 1)
        {
            sfx.Play();
        }
        
        // Body hits cost 0.2, so four from full leave about 0.2 of the bar.
        enegy -= 0.2f * 1.0f;

        if(enegy <= 0.0f)
        {
            img.fillAmount = enegy;
          	// 플레이어와 Body Joint 끊음
            DestroyHingeInBody();
            
            GameCtrl.instance.GameOver();
        }
        else
        {
            img.fillAmount = enegy;
        }
    }

    public void Etc()
    {
        sfx.clip = ad[1];
      
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
      
        if(sound == 1)
        {
            sfx.Play();
        }

        // The smallest hit, 0.1; about ten from full empty the bar.
        enegy -= 0.1f * 1.0f;

        if(enegy <= 0.0f)
        {
            img.fillAmount = enegy;
          	
             // 플레이어와 Body Joint 끊음
            DestroyHingeInBody();
            
            GameCtrl.instance.GameOver();
        }
        else
        {
            img.fillAmount = enegy;
        }
    }

    public void DestroyHingeInBody()
    {
        // Hides the shadow and makes BodyObj dynamic so gravity can move it once the joint is
        // gone.
        Shadow.SetActive(false);
        BodyObj.GetComponent<Rigidbody2D>().isKinematic = false;
        // Acts only when an object tagged PLAYER_BODY exists; freeing its constraints and
        // destroying its HingeJoint2D let it fall and rotate freely.
        if(GameObject.FindGameObjectWithTag("PLAYER_BODY") != null)
        {
            GameObject.FindGameObjectWithTag("PLAYER_BODY").GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            Destroy(GameObject.FindGameObjectWithTag("PLAYER_BODY").GetComponent<HingeJoint2D>());
        }
    }

    IEnumerator Punch_Cri()
    {
        // CriText Scale
        Critxt.text = "Critical";
        // Punches the CRI object's scale by 1.1 on each axis over 0.2 seconds.
        iTween.PunchScale(Cri.gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "z", 1.1f, "time", 0.2f, "delay", 0));
        // 텀
        Time.timeScale = 0.01f;
        // With the game slowed to 1 percent, this pause lasts half a real second while physics and
        // animation nearly stop; the lines after it restore normal speed.
        yield return new WaitForSecondsRealtime(0.5f);

        sfx.clip = ad[0];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if(sound == 1)
        {
            sfx.Play();
        }
        Time.timeScale = 1.0f;
        Critxt.text = string.Empty;
        
        if(bullet.gameObject != null)
        {
            
            // The same four controller groups as in Punch, written one index per branch.
            if(itemnum == 1)
            {
                stoneCtrl.instance.ismove = true;
                bullet.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
            }
            else if(itemnum == 0)
            {
                KnifeCtrl.instance.ismove = true;
                bullet.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
            }
            else if(itemnum == 2)
            {
                KnifeCtrl.instance.ismove = true;
                bullet.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
            }
            else if(itemnum == 3)
            {
                KnifeCtrl.instance.ismove = true;
                bullet.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
            }
            else if(itemnum == 4)
            {
                stoneCtrl.instance.ismove = true;
                bullet.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
            }
            else if(itemnum == 5)
            {
                stoneCtrl.instance.ismove = true;
                bullet.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
            }

            else if(itemnum == 6)
            {
                test.instance.ismove = true;
            }
            else if(itemnum == 7)
            {
                test.instance.ismove = true;
            }
            else if(itemnum == 8)
            {
                test.instance.ismove = true;
            }
            else if(itemnum == 9)
            {
                test.instance.ismove = true;
            }
            else if(itemnum == 10)
            {
                AxeCtrl.instance.ismove = true;
                bullet.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
            }
            else if(itemnum == 11)
            {
                AxeCtrl.instance.ismove = true;
                bullet.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
            }

            
            bullet.GetComponent<Rigidbody2D>().isKinematic = false;

            // The throw line is taken only after the pause, from the item's position at that
            // moment.
            dir = new Vector2(bullet.gameObject.transform.FindChild("StartPos").transform.position.x - bullet.gameObject.transform.FindChild("EndPos").transform.position.x, bullet.gameObject.transform.FindChild("StartPos").transform.position.y - bullet.gameObject.transform.FindChild("EndPos").transform.position.y);

     		// 손이 움직이는 속도
            Hand.GetComponent<Rigidbody2D>().velocity = dir * 15f;

            // Critical speed is a smaller base times 3; for index 2 that is 50 times 3, or 150 per
            // unit of dir, against 70 in a normal throw.
            float cri_vel = 3;

            if(itemnum == 0)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = dir * 25f * cri_vel;
            }
            else if(itemnum == 1)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = dir * 25f * cri_vel;
            }
            else if(itemnum == 2)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = dir * 50f * cri_vel;
            }
            else if(itemnum == 3)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = dir * 45f * cri_vel;
            }
            else if(itemnum == 4)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = dir * 30f * cri_vel;
            }
            else if(itemnum == 5)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = dir * 20f * cri_vel;
            }
            else if(itemnum == 6)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = dir * 7f * cri_vel;
            }
            else if(itemnum == 7)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = dir * 7f * cri_vel;
            }
            else if(itemnum == 8)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = dir * 7f * cri_vel;
            }
            else if(itemnum == 9)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = dir * 7f * cri_vel;
            }
            else if(itemnum == 10)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = dir * 30f * cri_vel;
            }
            else if(itemnum == 11)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = dir * 30f * cri_vel;
            }
        }

        yield return new WaitForSecondsRealtime(0.6f);
        
        Hand.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f) * 0f;
        Hand.transform.position = Vector3.Lerp(Hand.transform.position, HandPos, 1f);
		// 주먹이 다시 돌아올 때까지 딜레이
        if(itemnum == 0)
        {
            // Critical throws use fixed delays here rather than GameCtrl's Item_Delay: 0.5 seconds
            // for 0 and 1, rising to 1.5 for 10 and 11.
            yield return new WaitForSecondsRealtime(0.5f);
        }
        else if(itemnum == 1)
        {
            yield return new WaitForSecondsRealtime(0.5f);
        }
        else if(itemnum == 2)
        {
            yield return new WaitForSecondsRealtime(0.6f);
        }
        else if(itemnum == 3)
        {
            yield return new WaitForSecondsRealtime(0.6f);
        }
        else if(itemnum == 4)
        {
            yield return new WaitForSecondsRealtime(0.8f);
        }
        else if(itemnum == 5)
        {
            yield return new WaitForSecondsRealtime(0.8f);
        }
        else if(itemnum == 6)
        {
            yield return new WaitForSecondsRealtime(1f);
        }
        else if(itemnum == 7)
        {
            yield return new WaitForSecondsRealtime(1f);
        }
        else if(itemnum == 8)
        {
            yield return new WaitForSecondsRealtime(1f);
        }
        else if(itemnum == 9)
        {
            yield return new WaitForSecondsRealtime(1f);
        }
        else if(itemnum == 10)
        {
            yield return new WaitForSecondsRealtime(1.5f);
        }
        else if(itemnum == 11)
        {
            yield return new WaitForSecondsRealtime(1.5f);
        }


        // As in Punch, the new item reopens throwing.
        MakeItem();
    }
    
    /// <summary>
    /// After two real seconds, destroys the joint on the object tagged ENEMY_BODY and lifts the
    /// angle limits on the eight limb hinges so the enemy goes limp; any tag with no object makes a
    /// line throw.
    /// </summary>
    IEnumerator MoveBody()
    {
        yield return new WaitForSecondsRealtime(2f);
        Destroy(GameObject.FindGameObjectWithTag("ENEMY_BODY").GetComponent<HingeJoint2D>());
        GameObject.FindGameObjectWithTag("ENEMY_LEG_L").GetComponent<HingeJoint2D>().useLimits = false;
        GameObject.FindGameObjectWithTag("ENEMY_LEG_R").GetComponent<HingeJoint2D>().useLimits = false;
        GameObject.FindGameObjectWithTag("ENEMY_LEG_Low_L").GetComponent<HingeJoint2D>().useLimits = false;
        GameObject.FindGameObjectWithTag("ENEMY_LEG_Low_R").GetComponent<HingeJoint2D>().useLimits = false;

        GameObject.FindGameObjectWithTag("ENEMY_AM_L").GetComponent<HingeJoint2D>().useLimits = false;
        GameObject.FindGameObjectWithTag("ENEMY_AM_R").GetComponent<HingeJoint2D>().useLimits = false;
        GameObject.FindGameObjectWithTag("ENEMY_AM_Low_L").GetComponent<HingeJoint2D>().useLimits = false;
        GameObject.FindGameObjectWithTag("ENEMY_AM_Low_R").GetComponent<HingeJoint2D>().useLimits = false;
    }

    void FixedUpdate()
    {
        Debug.Log("Euler " + HeadObj.transform.eulerAngles.z);
        Debug.Log("Rotation " + HeadObj.transform.rotation.z);
        // Runs every physics step: once two or more objects tagged ITEM exist, all of them are
        // destroyed, the held one included.
        GameObject[] Items = GameObject.FindGameObjectsWithTag("ITEM");
        if(Items.Length >= 2)
        {
            foreach(GameObject i in Items)
            {
                Destroy(i);
            }
        }
    }
    
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space) && isitemmade)
        {
            // The Space key throws, as a release does, only with a weapon in hand. A critical
            // throw here happens 1 time in 100.
            int rnd = Random.Range(0, 100);
            if(rnd == 0)
            {
                isCri = true;
                StartCoroutine(Punch_Cri());
            }
            else
            {
                isCri = false;
                StartCoroutine(Punch());
            }
            isitemmade = false;
        }

        // A mouse press lowers the hand 0.2 below HandPos and turns the head 5 and the body 10
        // degrees about z; the release sets the hand 0.2 above HandPos and turns both back by the
        // same angles.
        if(Input.GetMouseButtonDown(0))
        {
            Debug.Log("Dwon");
            Hand.transform.position = new Vector3(HandPos.x, HandPos.y - 0.2f, HandPos.z);
            HeadObj.transform.Rotate(new Vector3(0, 0, 1) * 5f);
            BodyObj.transform.Rotate(new Vector3(0, 0, 1) * 10f);
        }

        if(Input.GetMouseButtonUp(0))
        {
            Debug.Log("Up");
            Hand.transform.position = new Vector3(HandPos.x, HandPos.y + 0.2f, HandPos.z);
            HeadObj.transform.Rotate(new Vector3(0, 0, -1f) * 5f);
            BodyObj.transform.Rotate(new Vector3(0, 0, -1f) * 10f);

        }

        // Touch aiming and throwing work only while neither the pause popup nor the shop popup is
        // active, and only with exactly one finger down.
        if(GameCtrl.instance.PausePopup.active == false && GameCtrl.instance.Popup_Shop.active == false)
        {
            if(Input.touchCount == 1)
            {
     
                Touch touch = Input.GetTouch(0);

                if(Input.GetTouch(0).phase == TouchPhase.Stationary) 
                {
                    
                    TargetPos = touch.position;
                    TouchEndPos = touch.position; // End position of the Touch.
                    // D becomes the sign of vertical finger movement since the last stationary
                    // frame, 1 for up, -1 for down and 0 for none; TouchEndPos2 holds that
                    // previous position.
                    float D = TouchEndPos.y - TouchEndPos2.y;
                    if(D > 0) D = 1;
                    else if(D < 0) D = -1;

                    if(isitemmade)
                    {
                        // Turns the held item to look along the vector from the origin to the
                        // touch's screen coordinates.
                        bullet.transform.rotation
                            = Quaternion.LookRotation(new Vector3(touch.position.x, touch.position.y, 0));
                        if(HeadObj.transform.eulerAngles.z < 0.0f)
                        {
                            if(HeadObj.transform.eulerAngles.z < 90f)
                            {
                                HeadObj.transform.Rotate(new Vector3(0, 0, 1) * D / 1f);
                            }
                        }
                        // The body turns once per hold; the release turns it back.
                        if(!isbodyturned)
                        {
                            BodyObj.transform.Rotate(new Vector3(0, 0, 1) * 10f);
                            isbodyturned = true;
                        }

                    }

                    TouchEndPos2 = TouchEndPos;
                }

                // Lifting the finger undoes the hold's body turn and, with an item in hand, throws
                // it.
                if(Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    if(isbodyturned)
                    {
                        BodyObj.transform.Rotate(new Vector3(0, 0, -1) * 10f);
                        isbodyturned = false;
                    }
                    HeadObj.transform.Rotate(new Vector3(0, 0, 1) * 0f);
                    if(isitemmade)
                    {

                        // A touch throw is critical when the draw from 0 to 9 lands on 6, one time
                        // in ten.
                        int rnd = Random.Range(0, 10);
                        if(rnd == 6)
                        {
                            Debug.Log("CRITICAL");
                            isCri = true;
                            StartCoroutine(Punch_Cri());
                        
                        }
                        else
                        {
                        
                            isCri = false;
                            StartCoroutine(Punch());
                        }

                        isitemmade = false;
                    }
                    
                }
            }
        }
    }
}
