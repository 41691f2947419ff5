/*
 * Handles a player-thrown knife launched rightward at 20 units per second. Its first contact of
 * any kind switches on gravity. While the knife is still tagged "ITEM" and has no HingeJoint2D, it
 * sorts what it hit by tag: fake enemies, enemy heads, bodies and other parts each get the
 * matching damage and effect calls on the controllers found on the hit object or its parents. An
 * enemy hit or a clash with another knife retags it "COLL_ITEM" and moves it to that layer, which
 * closes the tag check, so the knife deals damage at most once. Clashes and stars play different
 * clips from ad, and a wall destroys the knife outright.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class KnifeGroup : MonoBehaviour
{


    public bool setgravity;
    public bool iscoll;

    /// <summary>
    /// Set in Awake, so it refers to the most recently woken knife when several exist.
    /// </summary>
    public static KnifeGroup instance;

    public GameObject Particle;
    public GameObject Particle1;
    public AudioSource sfx;
    public AudioClip[] ad;

    public TrailRenderer trail;
    void Awake()
    {

        instance = this;
    }
    void Start()
    {
        trail.sortingLayerName = "Background";
        trail.sortingOrder = 2;
        iscoll = false;

        setgravity = false;

        // Set once at spawn; after that, motion is left to physics, with gravity added after the
        // first contact.
        this.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(1, 0, 0) * 20;
    }

    // Update is called once per frame
    void Update()
    {


    }
    void FixedUpdate()
    {

    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Set on every contact, including ones that hit nothing damageable.
        iscoll = true;
        // Gravity is raised on the first contact of any kind, so even a bump against a star makes
        // the knife start falling.
        if (setgravity == false)
        {
            setgravity = true;
            this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1.5f;
        }
        Debug.Log("Coll");
        if (this.gameObject.GetComponent<HingeJoint2D>() == null)
        {
            // This is the only gate to all damage: once any block below retags the knife
            // "COLL_ITEM", later collisions skip everything except the wall check.
            if (this.gameObject.tag == "ITEM")
            {
                Debug.Log("ITEM CollVel" + coll.relativeVelocity.magnitude);
                // "ENEMY_FAKE2" and "ENEMY_FAKE3" hits are dispatched by their own blocks below.
                if (coll.gameObject.tag == "ENEMY_FAKE")
                {
                    Particle.SetActive(true);
                    this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                    this.gameObject.tag = "COLL_ITEM";
                    // The three component checks are independent, so an object carrying more than
                    // one fake controller receives every matching Damege and Eff call.
                    if (coll.gameObject.GetComponent<EnemyCtrl_fake>() != null)
                    {
                        coll.gameObject.GetComponent<EnemyCtrl_fake>().Damege();
                        coll.gameObject.GetComponent<EnemyCtrl_fake>().Eff();
                    }
                    if (coll.gameObject.GetComponent<EnemyCtrl_fake2>() != null)
                    {
                        coll.gameObject.GetComponent<EnemyCtrl_fake2>().Damege();
                        coll.gameObject.GetComponent<EnemyCtrl_fake2>().Eff();
                    }
                    if (coll.gameObject.GetComponent<EnemyCtrl_fake3>() != null)
                    {
                        coll.gameObject.GetComponent<EnemyCtrl_fake3>().Damege();
                        coll.gameObject.GetComponent<EnemyCtrl_fake3>().Eff();
                    }
                }

                if (coll.gameObject.tag == "ENEMY_FAKE2")
                {
                    Particle.SetActive(true);
                    this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                    this.gameObject.tag = "COLL_ITEM";


                    if (coll.gameObject.GetComponent<EnemyCtrl_fake2>() != null)
                    {
                        coll.gameObject.GetComponent<EnemyCtrl_fake2>().Damege();
                        coll.gameObject.GetComponent<EnemyCtrl_fake2>().Eff();
                    }
                }
                if (coll.gameObject.tag == "ENEMY_FAKE3")
                {
                    Particle.SetActive(true);
                    this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                    this.gameObject.tag = "COLL_ITEM";


                    if (coll.gameObject.GetComponent<EnemyCtrl_fake3>() != null)
                    {
                        coll.gameObject.GetComponent<EnemyCtrl_fake3>().Damege();
                        coll.gameObject.GetComponent<EnemyCtrl_fake3>().Eff();
                    }
                }

                // Starts an else-if chain separate from the fake-enemy checks above; at most one
                // branch of this chain runs per contact.
                if (coll.gameObject.tag == "ENEMY_BODY" || coll.gameObject.tag == "ENEMY_BODY3")
                {
                    Particle.SetActive(true);
                    this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                    this.gameObject.tag = "COLL_ITEM";
                    // GetComponentInParent looks at the hit object first and then its ancestors,
                    // so a collider on a limb finds the controller on the character root.
                    if (coll.gameObject.GetComponentInParent<EnemyCtrl>() != null)
                    {
                        coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege_Body();


                        coll.gameObject.GetComponentInParent<EnemyCtrl>().Body_Eff();
                    }
                    // EnemyCtrl and EnemyCtrl_3head are both checked, so a hierarchy holding both
                    // receives both damage calls.
                    if (coll.gameObject.GetComponentInParent<EnemyCtrl_3head>() != null)
                    {
                        coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege_Body();
                        coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Body_Eff();

                    }
                }
                else if (coll.gameObject.tag == "ENEMY_HEAD" || coll.gameObject.tag == "ENEMY_HEAD3")
                {
                    Particle.SetActive(true);
                    this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                    this.gameObject.tag = "COLL_ITEM";
                    if (coll.gameObject.GetComponentInParent<EnemyCtrl>() != null)
                    {
                        coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege();
                        coll.gameObject.GetComponentInParent<EnemyCtrl>().Head_Eff();
                    }
                    if (coll.gameObject.GetComponentInParent<EnemyCtrl_3head>() != null)
                    {
                        coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege();
                        coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Head_Eff();
                    }

                }
                else if (coll.gameObject.tag == "ENEMY_HEAD2")
                {
                    Particle.SetActive(true);
                    this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                    this.gameObject.tag = "COLL_ITEM";
                    if (coll.gameObject.GetComponentInParent<EnemyCtrl2>() != null)
                    {
                        coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege();
                        coll.gameObject.GetComponentInParent<EnemyCtrl2>().Head_Eff();
                    }

                    // Dummies hit on this tag get the critical damage call plus the head effect.
                    if (coll.gameObject.GetComponentInParent<DummyCtrl>() != null)
                    {
                        coll.gameObject.GetComponentInParent<DummyCtrl>().Damege_Cri();
                        coll.gameObject.GetComponentInParent<DummyCtrl>().Head_Eff();
                    }
                    if (coll.gameObject.GetComponentInParent<DummyCtrl1>() != null)
                    {
                        coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege_Cri();
                        coll.gameObject.GetComponentInParent<DummyCtrl1>().Head_Eff();
                    }
                }
                else if (coll.gameObject.tag == "ENEMY_BODY2")
                {
                    Particle.SetActive(true);
                    this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                    this.gameObject.tag = "COLL_ITEM";
                    if (coll.gameObject.GetComponentInParent<EnemyCtrl2>() != null)
                    {
                        coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege_Body();
                        coll.gameObject.GetComponentInParent<EnemyCtrl2>().Body_Eff();
                    }
                    // Dummies here receive the same Damege_Cri and Head_Eff pair as on a head hit.
                    if (coll.gameObject.GetComponentInParent<DummyCtrl>() != null)
                    {
                        coll.gameObject.GetComponentInParent<DummyCtrl>().Damege_Cri();
                        coll.gameObject.GetComponentInParent<DummyCtrl>().Head_Eff();
                    }
                    if (coll.gameObject.GetComponentInParent<DummyCtrl1>() != null)
                    {
                        coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege_Cri();
                        coll.gameObject.GetComponentInParent<DummyCtrl1>().Head_Eff();
                    }

                }
                else if (coll.gameObject.tag == "ENEMY_ETC3" || coll.gameObject.tag == "ENEMY_ETC2" || coll.gameObject.tag == "ENEMY_ETC")
                {
                    Particle.SetActive(true);
                    this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                    this.gameObject.tag = "COLL_ITEM";
                    // ETC and ETC3 hits go to EnemyCtrl or EnemyCtrl_3head, while ETC2 hits go to
                    // dummies and EnemyCtrl2; neither route calls an effect method.
                    if (coll.gameObject.tag == "ENEMY_ETC3" || coll.gameObject.tag == "ENEMY_ETC")
                    {
                        if (coll.gameObject.GetComponentInParent<EnemyCtrl>() != null)
                        {
                            coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege_Etc();
                        }
                        if (coll.gameObject.GetComponentInParent<EnemyCtrl_3head>() != null)
                        {
                            coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege_Etc();
                        }
                    }
                    else
                    {
                        if (coll.gameObject.GetComponentInParent<DummyCtrl>() != null)
                        {
                            coll.gameObject.GetComponentInParent<DummyCtrl>().Damege_Cri();
                        }
                        if (coll.gameObject.GetComponentInParent<DummyCtrl1>() != null)
                        {
                            coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege_Cri();
                        }
                        if (coll.gameObject.GetComponentInParent<EnemyCtrl2>() != null)
                        {
                            coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege_Cri();
                        }
                    }
                }
                // A knife-on-knife clash also retags the knife as spent, so it can no longer
                // damage an enemy afterwards.
                if (coll.gameObject.tag == "COLL_ITEM" || coll.gameObject.tag == "ITEM_E" || coll.gameObject.tag == "ITEM_E2")
                {
                    Particle1.SetActive(true);
                    this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                    this.gameObject.tag = "COLL_ITEM";
                    // ad needs at least three clips: index 2 is the clash sound and index 1,
                    // below, the star sound.
                    sfx.clip = ad[2];
                    // Sound plays only when the saved MUSIC value is 1, and a missing key counts
                    // as 1.
                    int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
                    if (sound == 1)
                    {
                        sfx.Play();
                    }

                }
                else if (coll.gameObject.tag == "STAR")
                {
                    // A star leaves the tag as "ITEM", so the knife can still hit an enemy after
                    // touching a star.
                    sfx.clip = ad[1];
                    int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
                    if (sound == 1)
                    {
                        sfx.Play();
                    }
                }
            }
        }


        // This check sits outside the tag gate, so even a spent knife is removed as soon as it
        // reaches a wall.
        if (coll.gameObject.tag == "WALL")
        {
            Destroy(this.gameObject);
        }



    }
}
