/*
 * Holds a thrown stone at the object tagged ITEMPOS_E2 until ismove or iscollbyenemy becomes true,
 * then spins it while it flies. On its first contact with a player part tagged head, body or
 * other, it reports that hit to CharacCtrl_pvp, using the critical or normal variant according to
 * CharacCtrl_enemy's current isCri. After that first hit it drops under gravity and is destroyed
 * after destroytime. Contact with another item plays a particle and a sound, and a wall removes it
 * at once.
 */
using UnityEngine;

public class stoneCtrl1 : MonoBehaviour
{
    public Rigidbody2D body;
    public GameObject Pos;
    public bool ismove;
    public bool setgravity;
    public bool iscoll;
    public GameObject Particle;
    public GameObject Particle1;
    public GameObject Arrow;
    /// <summary>
    /// Each Awake overwrites this, so with several stones alive it points at the last one to wake.
    /// </summary>
    public static stoneCtrl1 instance;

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


	void Start ()
    {
        // Delay in seconds used by every delayed Destroy after a hit.
        destroytime = 1f;
        trail.sortingLayerName = "Background";
        trail.sortingOrder = 2;
        ismove = false;
        iscoll = false;
        setgravity = false;
        iscollbyenemy = false;
        // If no object has this tag, Pos stays null and Update leaves the stone where it is.
        Pos = GameObject.FindGameObjectWithTag("ITEMPOS_E2");
        Arrow.SetActive(true);
        itemnum = EncryptedPlayerPrefs.GetInt("ITEM", 0);
        // Snapshot taken once at Start; the collision code reads the live isCri instead.
        iscricheck = CharacCtrl_enemy.instance.isCri;
    }

	void Update ()
    {
        // Before launch the stone follows the anchor every frame. Once either flag is set, the aim
        // arrow is hidden on each frame.
        if (!ismove && !iscollbyenemy)
        {
            if (Pos != null)
            {
                gameObject.transform.position = Pos.transform.position;            
            }
        }
        else
        {
            Arrow.SetActive(false);
        }
    }

    void FixedUpdate()
    {
        if (!iscoll && ismove && !iscollbyenemy)
        {
            // Turns clockwise about z at 400 degrees per second. Inside FixedUpdate,
            // Time.deltaTime returns the fixed step, so a 0.02 s step turns it by 8 degrees.
            gameObject.transform.Rotate(Vector3.forward * -400 * Time.deltaTime);
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {

        // Scoring runs only when no HingeJoint2D is attached. The layer switch happens on any such
        // contact, even one that scores nothing.
        if (gameObject.GetComponent<HingeJoint2D>() == null)
        {
            gameObject.layer = LayerMask.NameToLayer("COLL_ITEM_E");

            // After a scoring hit the tag becomes COLL_ITEM_E, so later contacts skip this block
            // and each stone scores at most once.
            if (gameObject.tag == "ITEM_E")
            {
                if (coll.gameObject.tag == "PLAYER_HEAD")
                {
                    CharacCtrl_enemy.instance.iscoll = true;
                    iscoll = true;
                    // Gravity is set only once, even if several collision branches run.
                    if (!setgravity)
                    {
                        setgravity = true;
                        gameObject.GetComponent<Rigidbody2D>().gravityScale = 1.5f;
                    }

                    gameObject.tag = "COLL_ITEM_E";
                    Destroy(gameObject, destroytime);
                    Particle.SetActive(true);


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
                    iscoll = true;
                    if (!setgravity)
                    {
                        setgravity = true;
                        gameObject.GetComponent<Rigidbody2D>().gravityScale = 1.5f;
                    }

                    gameObject.tag = "COLL_ITEM_E";
                    Destroy(gameObject, destroytime);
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
                    iscoll = true;
                    if (!setgravity)
                    {
                        setgravity = true;
                        gameObject.GetComponent<Rigidbody2D>().gravityScale = 1.5f;
                    }

                    gameObject.tag = "COLL_ITEM_E";
                    Destroy(gameObject, destroytime);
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

        // Checked whether or not a joint exists. A stone that has already scored carries the
        // COLL_ITEM_E tag, so it also triggers this branch in other stones.
        if (coll.gameObject.tag == "ITEM" || coll.gameObject.tag == "COLL_ITEM_E")
        {
            Destroy(gameObject, destroytime);
            if (!setgravity)
            {
                setgravity = true;
                gameObject.GetComponent<Rigidbody2D>().gravityScale = 1.5f;
            }
            Particle1.SetActive(true);

            int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
            // Sound plays only when the stored MUSIC value is exactly 1, which is also the default
            // when none is saved.
            if (sound == 1)
            {
                sfx.Play();
            }

        }

        if (coll.gameObject.tag == "WALL")
        {
            // Removal is immediate, with no destroytime delay.
            Destroy(gameObject);
        }
 

    }

   

}
