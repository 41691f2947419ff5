/*
 * Drives one knife in a player-versus-player round. Until it is launched or knocked loose, it is
 * pinned each frame to the object tagged "ITEMPOS_E2". Once free, it reports its first hit on a
 * player part to CharacCtrl_pvp. A hit is accepted only while the knife is still tagged "ITEM_E",
 * and the hit retags it "COLL_ITEM_E", so later contacts skip the damage branch and each knife
 * scores at most once. Contact with another item or a spent knife plays a clash effect and sound
 * and schedules removal after destroytime seconds, while a wall removes the knife at once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class KnifeCtrl1 : MonoBehaviour
{


    public Rigidbody2D body;
    public GameObject Pos;

    public bool ismove;
    public bool setgravity;
    public bool iscoll;

    /// <summary>
    /// Set in Awake, so with several knives alive it refers to whichever one woke last.
    /// </summary>
    public static KnifeCtrl1 instance;

    public GameObject Particle;
    public GameObject Particle1;
    public GameObject Arrow;
    public int HP_H;
    public int HP_B;
    public int itemnum;
    public AudioSource sfx;
    public AudioClip[] ad;
    public int stage;
    public TrailRenderer trail;
    public bool iscollbyenemy;
    public float destroytime;

    public bool iscricheck;
    void Awake()
    {

        instance = this;
    }
    void Start()
    {
        // One second between a hit and removal; every delayed Destroy below reads this value, so
        // it must be set before any collision.
        destroytime = 1;

        trail.sortingLayerName = "Background";
        trail.sortingOrder = 2;

        iscollbyenemy = false;
        ismove = false;
        iscoll = false;
        setgravity = false;
        // Returns null when nothing carries the tag, and Update then leaves the knife where it is.
        Pos = GameObject.FindGameObjectWithTag("ITEMPOS_E2");
        Arrow.SetActive(true);
        itemnum = EncryptedPlayerPrefs.GetInt("ITEM");
        // Copied once at spawn; the hit code below reads CharacCtrl_enemy.instance.isCri again at
        // impact rather than this copy.
        iscricheck = CharacCtrl_enemy.instance.isCri;
    }

    // Update is called once per frame
    void Update()
    {

        // Either flag means the knife has left its holder, so it stops following Pos and the
        // aiming arrow is hidden.
        if (ismove == false && iscollbyenemy == false)
        {
            if (Pos != null)
            {
                this.gameObject.transform.position = Pos.transform.position;
            }
        }
        else
        {
            Arrow.SetActive(false);
        }


    }
    void FixedUpdate()
    {

        if (iscoll == false && ismove == true)
        {
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {

        // A HingeJoint2D means the knife is still attached; only a free knife changes layer or can
        // deal damage.
        if (this.gameObject.GetComponent<HingeJoint2D>() == null)
        {
            // The layer switches on any contact of a free knife, before the tag checks, so even a
            // miss moves it to the spent-knife layer.
            this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM_E");
            if (this.gameObject.tag == "ITEM_E")
            {
                if (coll.gameObject.tag == "PLAYER_HEAD")
                {
                    CharacCtrl_enemy.instance.iscoll = true;
                    // setgravity makes sure the scale is raised to 1.5 only on the first contact,
                    // whichever branch reaches it first.
                    if (setgravity == false)
                    {
                        setgravity = true;
                        this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1.5f;
                    }

                    this.gameObject.tag = "COLL_ITEM_E";
                    Destroy(this.gameObject, destroytime);
                    Particle.SetActive(true);

                    // The critical variant is chosen from the enemy character's flag at the moment
                    // of impact, so a crit set after the throw still applies.
                    if (CharacCtrl_enemy.instance.isCri)
                    {
                        CharacCtrl_pvp.instance.Head_Cri();
                    }
                    else
                    {
                        CharacCtrl_pvp.instance.Head();
                    }

                }
                else if (coll.gameObject.tag == "PLAYER_BODY")
                {

                    CharacCtrl_enemy.instance.iscoll = true;
                    if (setgravity == false)
                    {
                        setgravity = true;
                        this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1.5f;
                    }



                    this.gameObject.tag = "COLL_ITEM_E";
                    Destroy(this.gameObject, destroytime);
                    Particle.SetActive(true);


                    if (CharacCtrl_enemy.instance.isCri)
                    {
                        CharacCtrl_pvp.instance.Body_Cri();
                    }
                    else
                    {
                        CharacCtrl_pvp.instance.Body();
                    }
                }
                else if (coll.gameObject.tag == "PLAYER_ETC")
                {

                    CharacCtrl_enemy.instance.iscoll = true;
                    if (setgravity == false)
                    {
                        setgravity = true;
                        this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1.5f;
                    }


                    this.gameObject.tag = "COLL_ITEM_E";
                    Destroy(this.gameObject, destroytime);
                    Particle.SetActive(true);

                    if (CharacCtrl_enemy.instance.isCri)
                    {
                        CharacCtrl_pvp.instance.Etc_Cri();
                    }
                    else
                    {
                        CharacCtrl_pvp.instance.Etc();
                    }

                }

            }


        }

        // This check is independent of the hit branch, so a knife that has already retagged itself
        // still matches here on a later contact with another spent knife.
        if (coll.gameObject.tag == "ITEM" || coll.gameObject.tag == "COLL_ITEM_E")
        {
            Destroy(this.gameObject, destroytime);
            if (setgravity == false)
            {
                setgravity = true;
                this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1.5f;
            }
            Particle1.SetActive(true);
            // Sound plays only when the stored MUSIC value is 1, and a missing key counts as 1.
            int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
            if (sound == 1)
            {
                sfx.Play();
            }


        }
        if (coll.gameObject.tag == "WALL")
        {
            // Destroys immediately, ahead of any delayed destroy scheduled earlier.
            Destroy(this.gameObject);
        }



    }
}
