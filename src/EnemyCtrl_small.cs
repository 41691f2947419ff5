/*
 * Drives a ragdoll enemy that throws an item every five realtime seconds and falls apart when
 * shot. Start records the hand position, spawns the first item and begins the Attack loop. Each
 * Punch2 swings the hand joint and launches the current item, then spawns the next one. Damege
 * only flashes the head and counts hits. HeadShot and BodyShot loosen the tagged joints and
 * destroy this object after a realtime delay, and only BodyShot restores time scale and asks
 * EnemyGen for a new enemy.
 */
using System.Collections;
using UnityEngine;

public class EnemyCtrl_small : MonoBehaviour
{
    public Vector3 HandPos;
    public GameObject bullet;
    public Vector3 TouchStartPos;
    public Vector3 TouchEndPos;
    public GameObject Item;
    public GameObject Hand;
    public int rnd;
    public int hpcount;
    // True while Punch2 throws, so a second throw doesn't start over it.
    public bool ispunching;
    public static EnemyCtrl_small instance;
    SpriteRenderer renderer;

    void Awake()
    {
        instance = this;
    }

    
    void Start()
    {
        hpcount = 0;
        
        HandPos = Hand.transform.position;
        MakeItem();
        StartCoroutine(Attack());

    }

    public void Damege()
    {
        StartCoroutine(ShotEffect());
        hpcount++;
        
    }

    public void setZero()
    {
        hpcount = 0;
    }

    IEnumerator ShotEffect()
    {
        renderer = GameObject.FindGameObjectWithTag("ENEMY_HEAD").GetComponent<SpriteRenderer>();
        renderer.color = new Color(1f,1f,1f,0.6f);
        yield return new WaitForSeconds(0.01f);
        renderer.color = new Color(1f, 1f, 1f, 1f);

    }

    IEnumerator HeadShot()
    {
        // The head gets gravity and loses its hinge along with the body's, and all eight limb
        // joints lose their angle limits, so the whole figure collapses.
        GameObject.FindGameObjectWithTag("ENEMY_HEAD").GetComponent<Rigidbody2D>().gravityScale = 3;
        Destroy(GameObject.FindGameObjectWithTag("ENEMY_HEAD").GetComponent<HingeJoint2D>());
        Destroy(GameObject.FindGameObjectWithTag("ENEMY_BODY").GetComponent<HingeJoint2D>());
        GameObject.FindGameObjectWithTag("ENEMY_LEG_L").GetComponent<HingeJoint2D>().useLimits = false;
        GameObject.FindGameObjectWithTag("ENEMY_LEG_R").GetComponent<HingeJoint2D>().useLimits = false;
        GameObject.FindGameObjectWithTag("ENEMY_LEG_Low_L").GetComponent<HingeJoint2D>().useLimits = false;
        GameObject.FindGameObjectWithTag("ENEMY_LEG_Low_R").GetComponent<HingeJoint2D>().useLimits = false;
        GameObject.FindGameObjectWithTag("ENEMY_AM_L").GetComponent<HingeJoint2D>().useLimits = false;
        GameObject.FindGameObjectWithTag("ENEMY_AM_R").GetComponent<HingeJoint2D>().useLimits = false;
        GameObject.FindGameObjectWithTag("ENEMY_AM_Low_L").GetComponent<HingeJoint2D>().useLimits = false;
        GameObject.FindGameObjectWithTag("ENEMY_AM_Low_R").GetComponent<HingeJoint2D>().useLimits = false;


        yield return new WaitForSecondsRealtime(3f);    
        Destroy(this.gameObject);
    }

    IEnumerator BodyShot()
    {

        Destroy(GameObject.FindGameObjectWithTag("ENEMY_BODY").GetComponent<HingeJoint2D>());
        GameObject.FindGameObjectWithTag("ENEMY_LEG_L").GetComponent<HingeJoint2D>().useLimits = false;
        GameObject.FindGameObjectWithTag("ENEMY_LEG_R").GetComponent<HingeJoint2D>().useLimits = false;
        GameObject.FindGameObjectWithTag("ENEMY_LEG_Low_L").GetComponent<HingeJoint2D>().useLimits = false;
        GameObject.FindGameObjectWithTag("ENEMY_LEG_Low_R").GetComponent<HingeJoint2D>().useLimits = false;
        GameObject.FindGameObjectWithTag("ENEMY_AM_L").GetComponent<HingeJoint2D>().useLimits = false;
        GameObject.FindGameObjectWithTag("ENEMY_AM_R").GetComponent<HingeJoint2D>().useLimits = false;
        GameObject.FindGameObjectWithTag("ENEMY_AM_Low_L").GetComponent<HingeJoint2D>().useLimits = false;
        GameObject.FindGameObjectWithTag("ENEMY_AM_Low_R").GetComponent<HingeJoint2D>().useLimits = false;
        yield return new WaitForSecondsRealtime(0.7f);
        Time.timeScale = 1f;
        yield return new WaitForSecondsRealtime(3f);
        // Destroy takes effect at the end of the frame, so the GenEnemy call below still runs.
        Destroy(this.gameObject);
        EnemyGen.instance.GenEnemy();
    }

    public void HeadShotStart()
    {
        StartCoroutine(HeadShot());
    }
    public void BodyShotStart()
    {
        setZero();
        StartCoroutine(BodyShot());
    }


    public void MakeItem()
    {
        bullet = Instantiate(Item);
        

        // A random float tilt from -20 to 20 degrees about Z. It rotates the StartPos_E and
        // EndPos_E children too, so each throw leaves at a slightly different angle.
        float tilt = Random.Range(-20f, 20f);
        bullet.transform.Rotate(new Vector3(0, 0, tilt), Space.Self);

    }

    IEnumerator Attack()
    {
        yield return new WaitForSecondsRealtime(5f);


        // Punch2 is started but not awaited. Attack then waits on a fresh copy of itself, so
        // throws repeat every five seconds for as long as this object lives.
        StartCoroutine(Punch2());
        yield return StartCoroutine(Attack());
    }

    IEnumerator Punch2()
    {
        if (ispunching) yield break;
        ispunching = true;
        bullet.GetComponent<test_E>().ismove = true;

        // JointMotor2D is a struct, so the copy is edited and then assigned back. Changing its
        // fields without the reassignment would not reach the joint.
        JointMotor2D motor = Hand.GetComponent<HingeJoint2D>().motor;
        motor.motorSpeed = -500f;
        motor.maxMotorTorque = 5000f;
        Hand.GetComponent<HingeJoint2D>().motor = motor;
        Hand.GetComponent<HingeJoint2D>().useMotor = true;

        bullet.GetComponent<Rigidbody2D>().isKinematic = false;
        // The direction runs from EndPos_E to StartPos_E. For example, StartPos_E at (1,2) and
        // EndPos_E at (0,1) give dir (1,1), and the factor of 5 makes the velocity (5,5).
        Vector2 dir = new Vector2(bullet.gameObject.transform.FindChild("StartPos_E").transform.position.x - bullet.gameObject.transform.FindChild("EndPos_E").transform.position.x,
                    bullet.gameObject.transform.FindChild("StartPos_E").transform.position.y - bullet.gameObject.transform.FindChild("EndPos_E").transform.position.y);

        bullet.GetComponent<Rigidbody2D>().velocity = dir * 5f;
        yield return new WaitForSecondsRealtime(1f);
 
        // After one realtime second the motor is released and bullet is pointed at a newly spawned
        // item.
        Hand.GetComponent<HingeJoint2D>().useMotor = false;
        MakeItem();
        ispunching = false;

    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "WALL")
        {
            Destroy(this.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Space fires an extra throw outside the timer, unless a throw is already under way.
            StartCoroutine(Punch2());
        }

    }

}
