/*
 * Controls a knife thrown at the player character. In flight it spins, and on its first contact it
 * stops spinning and falls under light gravity. A free knife (one with no HingeJoint2D) reports
 * hits on the player's head, body or other parts to CharacCtrl1, retags itself "COLL_ITEM_E" and
 * shakes the player if one is present. Clashes with other knives play an effect and sound, and a
 * wall destroys the knife.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class KnifeCtrl_E : MonoBehaviour
{


    public Rigidbody2D body;
    public GameObject Pos;

    public bool ismove;
    public bool setgravity;
    public bool iscoll;

    public static KnifeCtrl_E instance;

    public GameObject Particle;
    public GameObject Particle1;
    public AudioSource sfx;

    public TrailRenderer trail;
    public bool iscollbyenemy;

    void Awake()
    {

        instance = this;
    }
    void Start()
    {

        trail.sortingLayerName = "Background";
        trail.sortingOrder = 2;

        iscollbyenemy = false;
        ismove = false;
        setgravity = false;
    }

    // Update is called once per frame
    void Update()
    {


    }
    void FixedUpdate()
    {

        if (iscoll == false && ismove == true)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the knife turns 400
            // degrees per second of game time.
            this.gameObject.transform.Rotate(Vector3.forward * 400 * Time.deltaTime);
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Setting this on the first contact stops the spin in FixedUpdate from then on.
        iscoll = true;
        if (setgravity == false)
        {
            setgravity = true;
            this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
        }

        // A knife still waiting to be thrown that is struck by a player's ITEM is knocked loose;
        // because this runs after the 0.5 change above, its gravity scale ends at 1.5.
        if (ismove == false)
        {
            if (coll.gameObject.tag == "ITEM")
            {
                iscollbyenemy = true;
                this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1.5f;
            }
        }

        if (this.gameObject.GetComponent<HingeJoint2D>() == null)
        {
            // The knife is retagged on every contact and no tag check guards the hit branches, so
            // a free knife reports again each time it touches a player part.
            this.gameObject.tag = "COLL_ITEM_E";

            if (coll.gameObject.tag == "PLAYER_HEAD")
            {
                Particle.SetActive(true);
                CharacCtrl1.instance.Head();

            }
            else if (coll.gameObject.tag == "PLAYER_BODY")
            {
                Particle.SetActive(true);
                CharacCtrl1.instance.Body();

            }
            else if (coll.gameObject.tag == "PLAYER_ETC")
            {
                Particle.SetActive(true);
                CharacCtrl1.instance.Etc();

            }

            Debug.Log("ITEM_E Coll");
            this.gameObject.layer = LayerMask.NameToLayer("COLL_ITEM_E");
            if (GameObject.FindGameObjectWithTag("PLAYER") != null)
            {
                CharacCtrl1.instance.Shake();
            }

        }

        if (coll.gameObject.tag == "ITEM_E" || coll.gameObject.tag == "ITEM" || coll.gameObject.tag == "COLL_ITEM_E")
        {
            Particle1.SetActive(true);
            int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
            if (sound == 1)
            {
                sfx.Play();
            }


        }

        if (coll.gameObject.tag == "WALL")
        {

            Destroy(this.gameObject);
        }



    }
}
