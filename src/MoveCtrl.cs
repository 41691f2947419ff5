using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveCtrl : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(MoveAr());
    }
    /// <summary>
    /// Toggles the hinge motor off and on, about five seconds each, for as long as the object
    /// lives.
    /// </summary>
    IEnumerator MoveAr()
    {
        while (true)
        {
            if (this.gameObject.GetComponent<HingeJoint2D>() != null)
            {
                this.gameObject.GetComponent<HingeJoint2D>().useMotor = false;
            }
            // The realtime wait is multiplied by the current timeScale, so it shortens as the game
            // slows: at timeScale 0.5 it waits 2.5 real seconds, and at 0 the loop spins every frame.
            yield return new WaitForSecondsRealtime(5 * Time.timeScale);
            if (this.gameObject.GetComponent<HingeJoint2D>() != null)
            {
                this.gameObject.GetComponent<HingeJoint2D>().useMotor = true;
            }

            yield return new WaitForSecondsRealtime(5 * Time.timeScale);
        }

    }
    // Update is called once per frame
    void Update()
    {

    }
}
