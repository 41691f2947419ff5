/*
 * Controls one thrown weapon in a 2D physics game: before launch it sits on the object tagged
 * ITEMPOS with its aiming arrow shown, and once moving it spins until its first contact.
 * OnCollisionEnter2D does the gameplay work. A contact with an item while the weapon is still
 * waiting counts as a clash and is reported to the player controller, and the first contact turns
 * on gravity. While the weapon is still tagged ITEM and has no HingeJoint2D, the struck object's
 * tag picks which enemy, dummy or player-controller method takes damage, and which effect, sound
 * and delayed destroy follow. Whether the critical variants are called is fixed in Start, and a
 * WALL contact destroys the weapon at once and can end the game.
 */
using UnityEngine;

public class stoneCtrl : MonoBehaviour
{
    public Rigidbody2D body;

    /// <summary>
    /// Anchor the weapon follows while it waits. Start finds it by the ITEMPOS tag, so it is null
    /// when no such object exists, and the weapon then stays where it was placed.
    /// </summary>
    public GameObject Pos;
    /// <summary>
    /// Launch flag; this class only ever sets it false. While it is false, Update pins the weapon
    /// to Pos, and contacts with items count as clashes.
    /// </summary>
    public bool ismove;
    public bool setgravity;
    /// <summary>
    /// Set on the first contact of any kind and never cleared in this class, which stops the spin
    /// in FixedUpdate for good.
    /// </summary>
    public bool iscoll;
    /// <summary>
    /// Effect turned on for a hit against an enemy or dummy part; Particle1 is the one turned on
    /// when the weapon strikes another item or a defending part.
    /// </summary>
    public GameObject Particle;
    public GameObject Particle1;
    /// <summary>
    /// Aiming indicator, shown in Start and hidden by Update from the first frame the weapon is
    /// launched or knocked by an enemy item.
    /// </summary>
    public GameObject Arrow;

    /// <summary>
    /// Static handle set in Awake; with several weapons alive it points at whichever one woke last.
    /// </summary>
    public static stoneCtrl instance;
    /// <summary>
    /// HP_H is written to the log on every physics step.
    /// </summary>
    public int HP_H, HP_B;

    /// <summary>
    /// Loaded from the ITEM key in Start, and 0 when the key is missing.
    /// </summary>
    public int itemnum;
    public AudioSource sfx;
    /// <summary>
    /// Sound clips are indexed directly, ad[1] for pickup contacts and ad[2] for item or defence
    /// contacts, so the array needs at least three entries.
    /// </summary>
    public AudioClip[] ad;

    public int stage;

    public TrailRenderer trail;

    /// <summary>
    /// Set when an item strikes the weapon before launch. Like ismove, it stops Update from pulling
    /// the weapon back to Pos, so the knocked weapon can fall freely.
    /// </summary>
    public bool iscollbyenemy;

    /// <summary>
    /// Delay in seconds before a hit weapon is removed, set to 1 in Start; the particle and sound
    /// of the hit play on the still-living object during that time.
    /// </summary>
    public float destroytime;

    /// <summary>
    /// Critical-hit flag copied once in Start, so a later change on the player controller does not
    /// reach a weapon that already exists.
    /// </summary>
    public bool iscricheck;

    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Every flag is reset here, so values set on the prefab in the Inspector for these fields
        // do not carry over; destroytime is overwritten the same way.
        destroytime = 1;
        // Sorts the trail into the Background layer at order 2, so its draw order follows that
        // layer and not the weapon's own renderer.
        trail.sortingLayerName = "Background";
        trail.sortingOrder = 2;
        ismove = false;
        iscoll = false;
        setgravity = false;
        iscollbyenemy = false;
        // Looked up once here, not every frame.
        Pos = GameObject.FindGameObjectWithTag("ITEMPOS");
        Arrow.SetActive(true);
        itemnum = EncryptedPlayerPrefs.GetInt("ITEM", 0);

        // GameCtrl.instance.ispvp picks which player controller supplies isCri, and the singleton
        // for the chosen mode must exist when Start runs.
        if (!GameCtrl.instance.ispvp)
            iscricheck = CharacCtrl1.instance.isCri;
        else
            iscricheck = CharacCtrl_pvp.instance.isCri;
    }

    // Update is called once per frame
    void Update()
    {
        // While waiting, the weapon is snapped to Pos every frame, overriding any movement from
        // physics; once launched or clashed it is left to the Rigidbody2D.
        if (!ismove && !iscollbyenemy)
        {

            if (Pos != null)
            {
                transform.position = Pos.transform.position;
            }

        }
        else
        {
            // Runs every frame after launch or a clash. It only hides the arrow, and nothing in
            // this class shows it again.
            Arrow.SetActive(false);
        }
    }

    void FixedUpdate()
    {
        Debug.Log("HP : " + HP_H);

        if (!iscoll)
        {

            if (ismove)
            {
                // Spins clockwise at 400 degrees per second about the z axis. Inside FixedUpdate,
                // Time.deltaTime returns the fixed step, so with a 0.02 s step each step turns 8
                // degrees.
                transform.Rotate(Vector3.forward * -400 * Time.deltaTime);

            }
        }

    }

    /// <summary>
    /// Handles every contact in a fixed order: the clash check, contact bookkeeping, damage
    /// dispatch, and then the wall check. The wall check runs for every contact, whatever the
    /// earlier steps did.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {
        // Only a weapon still waiting can be clashed; after launch, ITEM_E and ITEM_E2 contacts
        // are handled only by the deflect branch further down.
        if (!ismove)
        {
            if (coll.gameObject.tag == "ITEM_E" || coll.gameObject.tag == "ITEM_E2" || coll.gameObject.tag == "ITEM")
            {
                iscollbyenemy = true;
                // Gravity 10 makes the knocked weapon drop quickly.
                gameObject.GetComponent<Rigidbody2D>().gravityScale = 10f;
                setgravity = true;
                // The crash is reported to the controller for the current mode; in PvP the
                // isweaponcrash flag is raised before MakeItemCrash is called.
                if (!GameCtrl.instance.ispvp)
                    CharacCtrl1.instance.MakeItemCrash();
                else
                {
                    CharacCtrl_pvp.instance.isweaponcrash = true;
                    CharacCtrl_pvp.instance.MakeItemCrash();
                }
            }

        }

        // Marks that a contact happened, which stops the spin from the next physics step.
        iscoll = true;

        // The setgravity flag applies the 1.5 gravity only on the first collision, and not after
        // a clash just above has set 10. From then on, later collisions leave gravityScale alone.
        if (!setgravity)
        {
            setgravity = true;
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 1.5f;
        }

        Debug.Log("Coll");

        // A weapon with a HingeJoint2D attached skips the whole damage dispatch, though the WALL
        // check at the end still applies to it.
        if (gameObject.GetComponent<HingeJoint2D>() == null)
        {
            if (gameObject.tag == "ITEM")
            {

                // Logs the impact speed; the speed plays no part in which branch runs.
                Debug.Log("ITEM CollVel" + coll.relativeVelocity.magnitude);
                {

                    // The critical and normal branches test the same tags in the same order. They
                    // differ only in the target methods: the _Cri damage methods and Head_Cri,
                    // Body_Cri and Etc_Cri here, and the plain ones in the else branch, so a
                    // change to one branch must be matched in the other.
                    if (iscricheck)
                    {
                        // Fake enemies are looked up with GetComponent on the struck object
                        // itself, not on its parents, and get the same Damege and Eff calls in
                        // both branches. This if stands alone, so the body and head chain below is
                        // still tested, though no tag matches both.
                        if (coll.gameObject.tag == "ENEMY_FAKE" || coll.gameObject.tag == "ENEMY_FAKE2" || coll.gameObject.tag == "ENEMY_FAKE3")
                        {

                            // The weapon is scheduled for removal destroytime seconds later, so
                            // the particle and the rest of this handler still run on a live
                            // object.
                            Destroy(gameObject, destroytime);

                            Particle.SetActive(true);

                            gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                            // Changing the tag away from "ITEM" means the ITEM check above fails on
                            // every later collision, so each weapon deals damage at most once. The
                            // same retagging is repeated in every hit branch below, and keeping
                            // the one-hit rule depends on it.
                            gameObject.tag = "COLL_ITEM";

                            // Each controller type is tried in turn; if the struck object carried
                            // more than one of them, every one would take the hit.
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

                        // Body and head parts may be child colliders, so GetComponentInParent
                        // searches the struck object and its ancestors for the controller.
                        if (coll.gameObject.tag == "ENEMY_BODY" || coll.gameObject.tag == "ENEMY_BODY3")
                        {

                            Destroy(gameObject, destroytime);

                            Particle.SetActive(true);

                            gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                            gameObject.tag = "COLL_ITEM";

                            if (coll.gameObject.GetComponentInParent<EnemyCtrl>() != null)
                            {
                                coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege_Cri_Body();
                                coll.gameObject.GetComponentInParent<EnemyCtrl>().Body_Eff();
                            }


                            if (coll.gameObject.GetComponentInParent<EnemyCtrl_3head>() != null)
                            {
                                coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege_Cri_Body();
                                coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Body_Eff();
                            }

                            // A CharacCtrl_enemy target gets only the single Body_Cri call, with
                            // no separate effect call, unlike the two enemy controllers above.
                            if (coll.gameObject.GetComponentInParent<CharacCtrl_enemy>() != null)
                            {
                                coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Body_Cri();
                            }
                        }
                        else if (coll.gameObject.tag == "ENEMY_HEAD" || coll.gameObject.tag == "ENEMY_HEAD3")
                        {

                            // ENEMY_HEAD and ENEMY_HEAD3 hits call Damege_Cri and Head_Eff, the
                            // head counterparts of the critical body calls above.
                            Destroy(gameObject, destroytime);

                            Particle.SetActive(true);

                            gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                            gameObject.tag = "COLL_ITEM";

                            if (coll.gameObject.GetComponentInParent<EnemyCtrl>() != null)
                            {
                                coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege_Cri();
                                coll.gameObject.GetComponentInParent<EnemyCtrl>().Head_Eff();
                            }


                            if (coll.gameObject.GetComponentInParent<EnemyCtrl_3head>() != null)
                            {
                                coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege_Cri();
                                coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Head_Eff();
                            }

                            if (coll.gameObject.GetComponentInParent<CharacCtrl_enemy>() != null)
                            {
                                coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Head_Cri();
                            }

                        }
                        else if (coll.gameObject.tag == "ENEMY_HEAD2")
                        {

                            Destroy(gameObject, destroytime);

                            Particle.SetActive(true);

                            gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                            gameObject.tag = "COLL_ITEM";

                            // Tags ending in 2 serve both dummies and EnemyCtrl2. The presence of
                            // any object tagged DUMMY anywhere in the scene switches the target to
                            // the dummy controllers; this is a scene-wide search on each such hit,
                            // not a check on the struck object.
                            if (GameObject.FindGameObjectWithTag("DUMMY") != null)
                            {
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

                                if (coll.gameObject.GetComponentInParent<DummyCtrl2>() != null)
                                {
                                    coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege_Cri();
                                    coll.gameObject.GetComponentInParent<DummyCtrl2>().Head_Eff();
                                }

                                if (coll.gameObject.GetComponentInParent<DummyBossCtrl>() != null)
                                {
                                    coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege_Cri();
                                    coll.gameObject.GetComponentInParent<DummyBossCtrl>().Head_Eff();
                                }


                            }
                            else
                            {
                                // With no DUMMY object in the scene, the hit goes straight to the
                                // EnemyCtrl2 found on the struck object or its parents.
                                coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege_Cri();
                                coll.gameObject.GetComponentInParent<EnemyCtrl2>().Head_Eff();
                            }

                        }
                        else if (coll.gameObject.tag == "ENEMY_BODY2")
                        {

                            Destroy(gameObject, destroytime);

                            Particle.SetActive(true);

                            gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                            gameObject.tag = "COLL_ITEM";

                            if (GameObject.FindGameObjectWithTag("DUMMY") != null)
                            {
                                if (coll.gameObject.GetComponentInParent<DummyCtrl>() != null)
                                {
                                    coll.gameObject.GetComponentInParent<DummyCtrl>().Damege_Cri_Body();
                                    coll.gameObject.GetComponentInParent<DummyCtrl>().Body_Eff();
                                }

                                if (coll.gameObject.GetComponentInParent<DummyCtrl1>() != null)
                                {
                                    coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege_Cri_Body();
                                    coll.gameObject.GetComponentInParent<DummyCtrl1>().Body_Eff();
                                }

                                if (coll.gameObject.GetComponentInParent<DummyCtrl2>() != null)
                                {
                                    coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege_Cri_Body();
                                    coll.gameObject.GetComponentInParent<DummyCtrl2>().Body_Eff();
                                }

                                if (coll.gameObject.GetComponentInParent<DummyBossCtrl>() != null)
                                {
                                    coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege_Cri_Body();
                                    coll.gameObject.GetComponentInParent<DummyBossCtrl>().Body_Eff();
                                }


                            }
                            else
                            {
                                coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege_Cri_Body();
                                coll.gameObject.GetComponentInParent<EnemyCtrl2>().Body_Eff();
                            }
                        }
                        else if (coll.gameObject.tag == "ENEMY_ETC3" || coll.gameObject.tag == "ENEMY_ETC2" || coll.gameObject.tag == "ENEMY_ETC")
                        {

                            Destroy(gameObject, destroytime);

                            Particle.SetActive(true);

                            gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                            gameObject.tag = "COLL_ITEM";

                            // ETC and ETC3 parts route to the same three controllers as head and
                            // body hits, while ETC2 takes the dummy or EnemyCtrl2 path. Every
                            // target uses Damege_Etc here, and no effect method is called.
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

                                if (coll.gameObject.GetComponentInParent<CharacCtrl_enemy>() != null)
                                {
                                    // Etc_Cri is the critical form; the normal branch calls Etc
                                    // instead.
                                    coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Etc_Cri();
                                }


                            }
                            else
                            {
                                if (GameObject.FindGameObjectWithTag("DUMMY") != null)
                                {
                                    if (coll.gameObject.GetComponentInParent<DummyCtrl>() != null)
                                    {
                                        coll.gameObject.GetComponentInParent<DummyCtrl>().Damege_Etc();
                                    }

                                    if (coll.gameObject.GetComponentInParent<DummyCtrl1>() != null)
                                    {
                                        coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege_Etc();
                                    }

                                    if (coll.gameObject.GetComponentInParent<DummyCtrl2>() != null)
                                    {
                                        coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege_Etc();
                                    }

                                    if (coll.gameObject.GetComponentInParent<DummyBossCtrl>() != null)
                                    {
                                        coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege_Etc();
                                    }


                                }
                                else
                                {
                                    coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege_Etc();
                                }
                            }


                        }

                        // This chain is tested after the damage chain. A contact with another
                        // item, an enemy item or an ENEMY_DEF part removes the weapon after the
                        // delay, with Particle1 and the ad[2] sound instead of a damage call. A
                        // pre-launch clash with ITEM_E or ITEM_E2 also lands here, so the clashed
                        // weapon is removed too.
                        if (coll.gameObject.tag == "COLL_ITEM" || coll.gameObject.tag == "ITEM_E" || coll.gameObject.tag == "ITEM_E2" || coll.gameObject.tag == "ENEMY_DEF")
                        {
                            Destroy(gameObject, destroytime);

                            Particle1.SetActive(true);

                            gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                            gameObject.tag = "COLL_ITEM";

                            sfx.clip = ad[2];

                            // The sound plays only when the MUSIC setting is 1, which is also the
                            // default when the key is missing; the clip is assigned either way.
                            int Sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
                            if (Sound == 1)
                            {
                                sfx.Play();
                            }

                        }
                        else if (coll.gameObject.tag == "STAR" || coll.gameObject.tag == "DIAMOND" || coll.gameObject.tag == "HP")
                        {

                            // STAR, DIAMOND and HP contacts only retag the weapon and play ad[1].
                            // With no Destroy call, the weapon keeps moving but can no longer deal
                            // damage.
                            gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                            gameObject.tag = "COLL_ITEM";

                            sfx.clip = ad[1];

                            int Sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
                            if (Sound == 1)
                            {
                                sfx.Play();
                            }

                        }
                    }
                    else
                    {
                        // Normal hit path, mirroring the critical one above tag for tag.
                        if (coll.gameObject.tag == "ENEMY_FAKE" || coll.gameObject.tag == "ENEMY_FAKE2" || coll.gameObject.tag == "ENEMY_FAKE3")
                        {

                            Destroy(gameObject, destroytime);

                            Particle.SetActive(true);

                            gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                            gameObject.tag = "COLL_ITEM";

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

                        if (coll.gameObject.tag == "ENEMY_BODY" || coll.gameObject.tag == "ENEMY_BODY3")
                        {

                            Destroy(gameObject, destroytime);

                            Particle.SetActive(true);

                            gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                            gameObject.tag = "COLL_ITEM";

                            if (coll.gameObject.GetComponentInParent<EnemyCtrl>() != null)
                            {
                                coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege_Body();
                                coll.gameObject.GetComponentInParent<EnemyCtrl>().Body_Eff();
                            }


                            if (coll.gameObject.GetComponentInParent<EnemyCtrl_3head>() != null)
                            {
                                coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege_Body();
                                coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Body_Eff();
                            }

                            // Normal hits on CharacCtrl_enemy call Body, Head or Etc, the
                            // non-critical counterparts of Body_Cri, Head_Cri and Etc_Cri.
                            if (coll.gameObject.GetComponentInParent<CharacCtrl_enemy>() != null)
                            {
                                coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Body();
                            }
                        }
                        else if (coll.gameObject.tag == "ENEMY_HEAD" || coll.gameObject.tag == "ENEMY_HEAD3")
                        {

                            Destroy(gameObject, destroytime);

                            Particle.SetActive(true);

                            gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                            gameObject.tag = "COLL_ITEM";

                            if (coll.gameObject.GetComponentInParent<EnemyCtrl>() != null)
                            {
                                // Plain Damege for a head hit, against Damege_Body for body parts
                                // and Damege_Etc for other parts.
                                coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege();
                                coll.gameObject.GetComponentInParent<EnemyCtrl>().Head_Eff();
                            }


                            if (coll.gameObject.GetComponentInParent<EnemyCtrl_3head>() != null)
                            {
                                coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege();
                                coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Head_Eff();
                            }

                            if (coll.gameObject.GetComponentInParent<CharacCtrl_enemy>() != null)
                            {
                                coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Head();
                            }

                        }
                        else if (coll.gameObject.tag == "ENEMY_HEAD2")
                        {

                            Destroy(gameObject, destroytime);

                            Particle.SetActive(true);

                            gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                            gameObject.tag = "COLL_ITEM";

                            // Same scene-wide DUMMY switch as in the critical branch.
                            if (GameObject.FindGameObjectWithTag("DUMMY") != null)
                            {
                                if (coll.gameObject.GetComponentInParent<DummyCtrl>() != null)
                                {
                                    coll.gameObject.GetComponentInParent<DummyCtrl>().Damege();
                                    coll.gameObject.GetComponentInParent<DummyCtrl>().Head_Eff();
                                }
                                if (coll.gameObject.GetComponentInParent<DummyCtrl1>() != null)
                                {
                                    coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege();
                                    coll.gameObject.GetComponentInParent<DummyCtrl1>().Head_Eff();
                                }

                                if (coll.gameObject.GetComponentInParent<DummyCtrl2>() != null)
                                {
                                    coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege();
                                    coll.gameObject.GetComponentInParent<DummyCtrl2>().Head_Eff();
                                }

                                if (coll.gameObject.GetComponentInParent<DummyBossCtrl>() != null)
                                {
                                    coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege();
                                    coll.gameObject.GetComponentInParent<DummyBossCtrl>().Head_Eff();
                                }


                            }
                            else
                            {
                                coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege();
                                coll.gameObject.GetComponentInParent<EnemyCtrl2>().Head_Eff();
                            }

                        }
                        else if (coll.gameObject.tag == "ENEMY_BODY2")
                        {

                            Destroy(gameObject, destroytime);

                            Particle.SetActive(true);

                            gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                            gameObject.tag = "COLL_ITEM";

                            if (GameObject.FindGameObjectWithTag("DUMMY") != null)
                            {
                                if (coll.gameObject.GetComponentInParent<DummyCtrl>() != null)
                                {
                                    coll.gameObject.GetComponentInParent<DummyCtrl>().Damege_Body();
                                    coll.gameObject.GetComponentInParent<DummyCtrl>().Body_Eff();
                                }

                                if (coll.gameObject.GetComponentInParent<DummyCtrl1>() != null)
                                {
                                    coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege_Body();
                                    coll.gameObject.GetComponentInParent<DummyCtrl1>().Body_Eff();
                                }

                                if (coll.gameObject.GetComponentInParent<DummyCtrl2>() != null)
                                {
                                    coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege_Body();
                                    coll.gameObject.GetComponentInParent<DummyCtrl2>().Body_Eff();
                                }

                                if (coll.gameObject.GetComponentInParent<DummyBossCtrl>() != null)
                                {
                                    coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege_Body();
                                    coll.gameObject.GetComponentInParent<DummyBossCtrl>().Body_Eff();
                                }


                            }
                            else
                            {
                                coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege_Body();
                                coll.gameObject.GetComponentInParent<EnemyCtrl2>().Body_Eff();
                            }
                        }
                        else if (coll.gameObject.tag == "ENEMY_ETC3" || coll.gameObject.tag == "ENEMY_ETC2" || coll.gameObject.tag == "ENEMY_ETC")
                        {

                            Destroy(gameObject, destroytime);

                            Particle.SetActive(true);

                            gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                            gameObject.tag = "COLL_ITEM";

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

                                if (coll.gameObject.GetComponentInParent<CharacCtrl_enemy>() != null)
                                {
                                    coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Etc();
                                }


                            }
                            else
                            {
                                if (GameObject.FindGameObjectWithTag("DUMMY") != null)
                                {
                                    if (coll.gameObject.GetComponentInParent<DummyCtrl>() != null)
                                    {
                                        coll.gameObject.GetComponentInParent<DummyCtrl>().Damege_Etc();
                                    }

                                    if (coll.gameObject.GetComponentInParent<DummyCtrl1>() != null)
                                    {
                                        coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege_Etc();
                                    }

                                    if (coll.gameObject.GetComponentInParent<DummyCtrl2>() != null)
                                    {
                                        coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege_Etc();
                                    }

                                    if (coll.gameObject.GetComponentInParent<DummyBossCtrl>() != null)
                                    {
                                        coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege_Etc();
                                    }


                                }
                                else
                                {
                                    coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege_Etc();
                                }
                            }


                        }

                        // Same deflect handling as in the critical branch, so contacts with items
                        // and defending parts do not depend on isCri.
                        if (coll.gameObject.tag == "COLL_ITEM" || coll.gameObject.tag == "ITEM_E" || coll.gameObject.tag == "ITEM_E2" || coll.gameObject.tag == "ENEMY_DEF")
                        {
                            Destroy(gameObject, destroytime);

                            Particle1.SetActive(true);

                            gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                            gameObject.tag = "COLL_ITEM";

                            sfx.clip = ad[2];

                            int Sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
                            if (Sound == 1)
                            {
                                sfx.Play();
                            }

                        }
                        else if (coll.gameObject.tag == "STAR" || coll.gameObject.tag == "DIAMOND" || coll.gameObject.tag == "HP")
                        {

                            // Pickup contact, again without destroying the weapon.
                            gameObject.layer = LayerMask.NameToLayer("COLL_ITEM");
                            gameObject.tag = "COLL_ITEM";

                            sfx.clip = ad[1];

                            int Sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
                            if (Sound == 1)
                            {
                                sfx.Play();
                            }

                        }
                    }


                }

            }
        }

        // Runs for every contact, whatever the weapon's tag or joint, so a WALL contact always
        // removes the weapon at once, with no delay or effect.
        if (coll.gameObject.tag == "WALL")
        {

            // Game over needs every one of these: count mode on EnemyGen, weaponnum at 0 or below,
            // a YOU-tagged object still present, and isBossFinish false on EnemyCtrl2.instance.
            // With weaponnum at 1, or with count mode off, only the weapon is destroyed.
            if ((EnemyGen.instance.isCountmode && EnemyGen.instance.weaponnum <= 0)
            && GameObject.FindGameObjectWithTag("YOU") != null && !EnemyCtrl2.instance.isBossFinish)
            {
                // isKor picks the Korean message, and the English one is used otherwise; either is
                // shown before GameOver is called.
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
            // Removal is immediate here, unlike the delayed destroy used on enemy hits.
            Destroy(gameObject);
        }
    }

}
