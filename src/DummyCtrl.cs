/*
 * Drives a practice target's health bar. Each hit method plays a clip when the stored MUSIC
 * setting is 1, lowers enegy by a fixed amount and copies it into img. The first hit that brings
 * enegy to 0.04 or below starts the knock-away through BodyShotStart. The knock-away detaches and
 * flings the object tagged ENEMY_BODY2, unlocks this object's Rigidbody2D and removes its
 * Animator. One real-time second later it calls GameCtrl.instance.TutoComplete.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DummyCtrl : MonoBehaviour {

    /// <summary>
    /// Every DummyCtrl that wakes overwrites this, so with several in a scene only the last one is
    /// reachable.
    /// </summary>
    public static DummyCtrl instance;

    SpriteRenderer renderer;

    public AudioSource sfx;
    public AudioClip[] ad;

    public float time;

    /// <summary>
    /// Remaining health as a fraction. Start resets it to 1, and hits can push it below zero, which
    /// img shows as empty because fillAmount is clamped to 0–1.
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

    /// <summary>
    /// The lightest hit, at 0.05 per call. Both branches set the bar the same way; they differ only
    /// in starting the knock-away.
    /// </summary>
    public void Damege_Etc()
    {
        sfx.clip = ad[0];
        // The clip is assigned even when muted, and it plays only when the stored value is exactly
        // 1.
        var sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }

        enegy -= 0.05f;
        if (enegy <= 0.04f)
        {
            img.fillAmount = enegy;
            // Only the first hit to get here starts the knock-away and TutoComplete.
            BodyShotStart();
        }
        else
        {
            img.fillAmount = enegy;
        }
    }

    /// <summary>
    /// Costs 0.3, so from full the bar goes 1 → 0.7 → 0.4 → 0.1 → -0.2, and the fourth call is the
    /// first to pass the 0.04 check.
    /// </summary>
    public void Damege()
    {
        sfx.clip = ad[0];
        var sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }

        enegy -= 0.3f;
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

    /// <summary>
    /// Costs 0.15. The sixth call from full leaves about 0.1, and the seventh, at about -0.05,
    /// starts the knock-away.
    /// </summary>
    public void Damege_Body()
    {
        sfx.clip = ad[0];
        var sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }

        enegy -= 0.15f;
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

    /// <summary>
    /// Costs 0.5, so the second call from full leaves 0 and passes the check.
    /// </summary>
    public void Damege_Cri()
    {
        sfx.clip = ad[0];
        var sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }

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

    public void Damege_Cri_Body()
    {
        sfx.clip = ad[0];

        var sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }

        enegy -= 0.3f;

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
        // The sprite is looked up by tag on every flash; the renderer field only keeps the last
        // one found.
        renderer = GameObject.FindGameObjectWithTag("ENEMY_HEAD2").GetComponent<SpriteRenderer>();

        renderer.color = new Color(1f, 1f, 1f, 0.6f);

        // WaitForSeconds uses scaled time, so the flash lasts longer while timeScale is lowered.
        // The color is then reset to opaque white.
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
        // Slows the whole game to 5% speed. The real-time wait still ends after 0.7 s, and
        // timeScale is then set to 1 rather than back to an earlier value.
        Time.timeScale = 0.05f;
        yield return new WaitForSecondsRealtime(0.7f);
        GameCtrl.instance.HeadShot.SetActive(false);
        Time.timeScale = 1;
    }

    IEnumerator HeadShot()
    {
        Debug.Log("BodyShot");
        shadow.SetActive(false);
        // Removing the hinge frees the body from its joint. Destroy takes effect at the end of the
        // frame.
        if (GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<HingeJoint2D>() != null)
        {
            Destroy(GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<HingeJoint2D>());
        }

        if (GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>() != null)
        {
            // A push of 3000 along +x, and gravityScale 9 then makes the body drop fast.
            GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>().AddForce(new Vector2(1f, 0f) * 3000f);
        }

        GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>().gravityScale = 9;
        if (gameObject.GetComponent<Rigidbody2D>() != null)
        {
            gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        }
        // With the Animator gone, animation no longer drives this object, which leaves it to its
        // unconstrained Rigidbody2D.
        Destroy(gameObject.GetComponent<Animator>());

        // The real-time wait means a lowered timeScale does not delay TutoComplete.
        yield return new WaitForSecondsRealtime(1f);
        GameCtrl.instance.TutoComplete();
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
            GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>().AddForce(new Vector2(1f, 0f) * 3000f);
        }
        GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>().gravityScale = 9;
        if (gameObject.GetComponent<Rigidbody2D>() != null)
        {
            gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        }
        Destroy(gameObject.GetComponent<Animator>());

        yield return new WaitForSecondsRealtime(1f);
        GameCtrl.instance.TutoComplete();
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
            GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>().AddForce(new Vector2(1f, 0f) * 3000f);
        }
        GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>().gravityScale = 9;
        if (gameObject.GetComponent<Rigidbody2D>() != null)
        {
            gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        }
        Destroy(gameObject.GetComponent<Animator>());

        yield return new WaitForSecondsRealtime(1f);
        GameCtrl.instance.TutoComplete();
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
