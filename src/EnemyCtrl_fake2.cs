/*
 * Keeps a health value for a decoy enemy tagged ENEMY_FAKE2 and mirrors it in a UI Image fill.
 * Each Damege call plays a sound if music is on, then lowers the value by an amount that shrinks
 * as the stage or episode grows. At 0.04 or below, HeadShot drops the tagged object under gravity
 * and destroys it after four realtime seconds. Eff gives a short flash, and a WALL collision
 * destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class EnemyCtrl_fake2 : MonoBehaviour
{
    public static EnemyCtrl_fake2 instance;
    SpriteRenderer renderer;
    public AudioSource sfx;



    public float enegy;
    public Image img;

    public int stage;
    public float powerconst;
    public float head_offset;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // A missing STAGE key counts as stage 0, which gives the fastest drain.
        stage = EncryptedPlayerPrefs.GetInt("STAGE", 0);
        powerconst = 3;
        head_offset = 13;
        enegy = 1;
        
        img.fillAmount = enegy;
        
        sfx = gameObject.GetComponent<AudioSource>();


        


    }

    public void Damege()
    {
        int music = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (music == 1)
        {
            sfx.Play();
        }
        // Divisor example: stage 0 gives 0 * 3 + 13 = 13, stage 5 gives 28, and episode epinum 2
        // gives (70 + 20) * 3 + 13 = 283. A larger divisor means a smaller loss per hit for the
        // same charac_power.
        if (!GameCtrl.instance.isepisode)
            enegy = enegy - GameCtrl.instance.charac_power * 0.1f * (1f / ((stage * powerconst) + head_offset));
        else
            enegy = enegy - GameCtrl.instance.charac_power * 0.1f * (1f / (((70 + EpiCtrl.instance.epinum * 10) * powerconst) + head_offset));
        if (enegy <= 0.04)
        {
            img.fillAmount = enegy;
            HeadShotStart();
        }
        else
        {
            img.fillAmount = enegy;
        }

    }


    public void Eff()
    {
        StartCoroutine(ShotEffect());
    }

    IEnumerator ShotEffect()
    {
        renderer = GameObject.FindGameObjectWithTag("ENEMY_FAKE2").GetComponent<SpriteRenderer>();
        renderer.color = new Color(1f, 1f, 1f, 0.6f);
        yield return new WaitForSeconds(0.01f);
        renderer.color = new Color(1f, 1f, 1f, 1f);

    }

    
    IEnumerator HeadShot()
    {
        GameObject.FindGameObjectWithTag("ENEMY_FAKE2").GetComponent<Rigidbody2D>().gravityScale = 3;
        Destroy(GameObject.FindGameObjectWithTag("ENEMY_FAKE2").GetComponent<HingeJoint2D>());

        // A realtime wait, so the 4 seconds run even when Time.timeScale is changed.
        yield return new WaitForSecondsRealtime(4f);      
        Destroy(GameObject.FindGameObjectWithTag("ENEMY_FAKE2"));
    }
    public void HeadShotStart()
    {
        StartCoroutine(HeadShot());
    }
    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "WALL")
        {
            Destroy(this.gameObject);
        }

    }
    
    // Update is called once per frame
    void Update()
    {

    }
}
