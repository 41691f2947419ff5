/*
 * Drives a target's health bar. Each hit plays a clip when the stored MUSIC setting is 1, lowers
 * enegy and mirrors it into img. The first hit that brings enegy to 0.04 or below starts BodyShot
 * once. The knock-aways unhinge the object tagged ENEMY_BODY2, push it with a force of 1000,
 * unlock this object's Rigidbody2D and drop its Animator. After one real second they destroy this
 * object together with the objects tagged ENEMY_HEAD2, ENEMY_BODY2 and ENEMY_ETC2, and call no
 * tutorial step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DummyCtrl2 : MonoBehaviour {

    public static DummyCtrl2 instance;

    SpriteRenderer renderer;

    public AudioSource sfx;
    public AudioClip[] ad;

    public float time;

    /// <summary>
    /// Health fraction, reset to 1 by Start. Negative values show as an empty bar because
    /// fillAmount is clamped to 0–1.
    /// </summary>
    public float enegy;
    public Image img;

    public GameObject shadow;

    // Set by the hit that empties the bar, so later hits start no second knock-away.
    bool isdead;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start () {
        enegy = 1;
        img.fillAmount = enegy;

        sfx = gameObject.GetComponent<AudioSource>();
    }

    public void Damege_Etc()
    {
        sfx.clip = ad[0];
        // The clip is set even when muted, and it plays only when the stored MUSIC value is
        // exactly 1.
        var sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }

        // Costs 0.1. Nine calls from full leave about 0.1, and the tenth reaches about 0, which
        // passes the check.
        enegy -= 0.1f;
        if (enegy <= 0.04f)
        {
            img.fillAmount = enegy;
            BodyShotStart();
        }
        else
        {
            img.fillAmount = enegy;
        }
    }

    public void Damege()
    {
        sfx.clip = ad[0];
        var sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }

        // Costs 0.4, so from full 1 → 0.6 → 0.2 → -0.2, and the third call starts the knock-away.
        enegy -= 0.4f;
        if (enegy <= 0.04f)
        {
            img.fillAmount = enegy;
            BodyShotStart();
        }
        else
        {
            img.fillAmount = enegy;
        }
    }

    public void Damege_Body()
    {
        sfx.clip = ad[2];
        var sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }

        // Costs 0.2, so from full 1 → 0.8 → 0.6 → 0.4 → 0.2 → about 0, and the fifth call passes.
        enegy -= 0.2f;
        if (enegy <= 0.04f)
        {
            img.fillAmount = enegy;
            BodyShotStart();
        }
        else
        {
            img.fillAmount = enegy;
        }
    }

    public void Damege_Cri()
    {
        sfx.clip = ad[0];
        var sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }

        // Costs the whole bar, so a single call from full leaves 0 and starts the knock-away.
        enegy -= 1f;
        if (enegy <= 0.04f)
        {
            img.fillAmount = enegy;
            BodyShotStart();
        }
        else
        {
            img.fillAmount = enegy;
        }
    }

    public void Damege_Cri_Body()
    {
        sfx.clip = ad[2];

        var sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }

        // Costs 0.5, so the second call from full leaves 0.
        enegy -= 0.5f;

        if (enegy <= 0.04f)
        {
            img.fillAmount = enegy;
            BodyShotStart();
        }
        else
        {
            img.fillAmount = enegy;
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

    IEnumerator ShotEffect_HEAD()
    {
        // The tagged sprite is found on every flash; renderer keeps only the latest one.
        renderer = GameObject.FindGameObjectWithTag("ENEMY_HEAD2").GetComponent<SpriteRenderer>();

        renderer.color = new Color(1f, 1f, 1f, 0.6f);

        // The wait is in scaled time, so a lowered timeScale stretches the flash. The color then
        // returns to opaque white.
        yield return new WaitForSeconds(0.01f);

        renderer.color = new Color(1f, 1f, 1f, 1f);
    }


    IEnumerator ShotEffect_BODY()
    {
        renderer = GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<SpriteRenderer>();
        renderer.color = new Color(1f, 1f, 1f, 0.6f);
        yield return new WaitForSeconds(0.01f);
        renderer.color = new Color(1f, 1f, 1f, 1f);
    }

    IEnumerator TimeScale()
    {
        // Slows the game to 5% for 0.7 real seconds, then sets timeScale to 1 rather than any
        // earlier value.
        Time.timeScale = 0.05f;
        yield return new WaitForSecondsRealtime(0.7f);
        GameCtrl.instance.HeadShot.SetActive(false);
        Time.timeScale = 1;
    }

    IEnumerator HeadShot()
    {
        Debug.Log("BodyShot");
        shadow.SetActive(false);
        if (GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<HingeJoint2D>() != null)
        {
            Destroy(GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<HingeJoint2D>());
        }

        if (GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>() != null)
        {
            GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>().AddForce(new Vector2(1f, 0f) * 1000f);
        }

        // gravityScale 9 makes the unhinged body fall fast after the push along +x.
        GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>().gravityScale = 9;
        gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;

        // With the Animator gone, this object is left to its unconstrained Rigidbody2D.
        Destroy(gameObject.GetComponent<Animator>());
        yield return new WaitForSecondsRealtime(1f);
        // Destroy is deferred to the end of the frame, so the lines below still run after this
        // object is marked for removal.
        Destroy(gameObject);
        // FindGameObjectWithTag returns one object, so only one object per tag is removed.
        Destroy(GameObject.FindGameObjectWithTag("ENEMY_HEAD2"));
        Destroy(GameObject.FindGameObjectWithTag("ENEMY_BODY2"));
        Destroy(GameObject.FindGameObjectWithTag("ENEMY_ETC2"));
    }

    IEnumerator CriShot()
    {
        Debug.Log("BodyShot");
        shadow.SetActive(false);
        if (GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<HingeJoint2D>() != null)
        {
            Destroy(GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<HingeJoint2D>());
        }

        if (GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>() != null)
        {
            GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>().AddForce(new Vector2(1f, 0f) * 1000f);
        }

        GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>().gravityScale = 9;
        gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;

        Destroy(gameObject.GetComponent<Animator>());
        yield return new WaitForSecondsRealtime(1f);
        Destroy(gameObject);
        Destroy(GameObject.FindGameObjectWithTag("ENEMY_HEAD2"));
        Destroy(GameObject.FindGameObjectWithTag("ENEMY_BODY2"));
        Destroy(GameObject.FindGameObjectWithTag("ENEMY_ETC2"));
    }
    IEnumerator BodyShot()
    {
        Debug.Log("BodyShot");
        shadow.SetActive(false);
        if (GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<HingeJoint2D>() != null)
        {
            Destroy(GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<HingeJoint2D>());
        }

        if (GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>() != null)
        {
            GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>().AddForce(new Vector2(1f, 0f) * 1000f);
        }
        // This knock-away leaves the body's gravityScale unchanged.
        gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;

        Destroy(gameObject.GetComponent<Animator>());
        yield return new WaitForSecondsRealtime(1f);
        Destroy(gameObject);
        Destroy(GameObject.FindGameObjectWithTag("ENEMY_HEAD2"));
        Destroy(GameObject.FindGameObjectWithTag("ENEMY_BODY2"));
        Destroy(GameObject.FindGameObjectWithTag("ENEMY_ETC2"));
    }
    public void HeadShotStart()
    {
        StartCoroutine(HeadShot());

    }
    public void CriShotStart()
    {
        StartCoroutine(CriShot());

    }
    public void BodyShotStart()
    {
        if (!isdead)
        {
            isdead = true;
            StartCoroutine(BodyShot());
        }

    }
    // Update is called once per frame
    void Update () {
	}
}
