/*
 * Drives a practice target's health bar. Each hit plays a clip when the stored MUSIC setting is 1,
 * lowers enegy by a fixed amount and mirrors it into img. The first hit that brings enegy to 0.04
 * or below starts BodyShot once. The knock-aways first remove this object's Animator, then unhinge
 * the object tagged ENEMY_BODY2 and push it with a force of 1000. They also unlock this object's
 * Rigidbody2D and call GameCtrl.instance.TutoComplete one real second later. Body hits read ad[2],
 * so ad needs at least three clips.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DummyCtrl1 : MonoBehaviour
{
    public static DummyCtrl1 instance;

    SpriteRenderer renderer;

    public AudioSource sfx;
    public AudioClip[] ad;

    public float time;

    /// <summary>
    /// Health as a fraction. Start resets it to 1, and a value below zero shows as an empty bar
    /// because fillAmount is clamped to 0–1.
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
    void Start()
    {
        enegy = 1;
        img.fillAmount = enegy;

        sfx = gameObject.GetComponent<AudioSource>();
    }

    public void Damege_Etc()
    {
        sfx.clip = ad[0];
        // The clip is assigned even when muted, and it plays only when the stored MUSIC value is
        // exactly 1.
        var sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }

        // Costs 0.3, like Damege and Damege_Body, so from full the bar goes 1 → 0.7 → 0.4 → 0.1 →
        // -0.2, and the fourth call starts the knock-away.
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

    public void Damege_Body()
    {
        // Body hits use the third clip, while the other hits use the first.
        sfx.clip = ad[2];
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

    public void Damege_Cri()
    {
        sfx.clip = ad[0];
        var sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }

        // Costs 0.6, so from full 1 → 0.4 → -0.2, and the second call passes the 0.04 check.
        enegy -= 0.6f;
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

        enegy -= 0.6f;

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
        // The tagged sprite is found anew on each flash; the renderer field holds only the latest
        // lookup.
        renderer = GameObject.FindGameObjectWithTag("ENEMY_HEAD2").GetComponent<SpriteRenderer>();
        renderer.color = new Color(1f, 1f, 1f, 0.6f);
        // The wait is on scaled time, so a slowed game lengthens the 0.6-alpha flash. The color
        // then returns to opaque white.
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
        // Slows the game to 5%. The real-time wait still ends after 0.7 s, and timeScale is then
        // forced to 1.
        Time.timeScale = 0.05f;
        yield return new WaitForSecondsRealtime(0.7f);
        GameCtrl.instance.HeadShot.SetActive(false);
        Time.timeScale = 1;
    }

    IEnumerator HeadShot()
    {


        Debug.Log("BodyShot");
        shadow.SetActive(false);
        // The Animator is removed before the physics changes, so animation stops driving this
        // object before its Rigidbody2D is unlocked.
        Destroy(gameObject.GetComponent<Animator>());
        if (GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<HingeJoint2D>() != null)
        {
            Destroy(GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<HingeJoint2D>());
        }

        if (GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>() != null)
        {
            // A push of 1000 along +x. gravityScale 9 then pulls the body down fast.
            GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>().AddForce(new Vector2(1f, 0f) * 1000f);
        }

        GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>().gravityScale = 9;
        if (gameObject.GetComponent<Rigidbody2D>() != null)
        {
            gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        }
        

        yield return new WaitForSecondsRealtime(1f);
        GameCtrl.instance.TutoComplete();
    }

    /// <summary>
    /// Unlike the other two knock-aways, this one leaves the body's gravityScale unchanged.
    /// </summary>
    IEnumerator CriShot()
    {


        Debug.Log("BodyShot");
        shadow.SetActive(false);
        Destroy(gameObject.GetComponent<Animator>());
        if (GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<HingeJoint2D>() != null)
        {
            Destroy(GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<HingeJoint2D>());
        }

        if (GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>() != null)
        {
            GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>().AddForce(new Vector2(1f, 0f) * 1000f);
        }
        
        if (gameObject.GetComponent<Rigidbody2D>() != null)
        {
            gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        }


        // The real-time wait keeps the one-second delay fixed even if timeScale is lowered.
        yield return new WaitForSecondsRealtime(1f);
        GameCtrl.instance.TutoComplete();
    }
    IEnumerator BodyShot()
    {
        Debug.Log("BodyShot");
        shadow.SetActive(false);
        Destroy(gameObject.GetComponent<Animator>());
        if (GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<HingeJoint2D>() != null)
        {
            Destroy(GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<HingeJoint2D>());
        }

        if (GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>() != null)
        {
            GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>().AddForce(new Vector2(1f, 0f) * 1000f);
        }
        GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>().gravityScale = 9;
        if (gameObject.GetComponent<Rigidbody2D>() != null)
        {
            gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        }
        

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
    void Update()
    {
    }
}
