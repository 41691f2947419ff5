/*
 * Swings a HingeJoint2D motor when Space is pressed: forward at speed 700 and torque 700, then
 * after 0.2 real-time seconds back at -500 and 500.
 */
using UnityEngine;
using System.Collections;

public class HeadCtrl : MonoBehaviour
{
    void Start()
    {
    
    }

    IEnumerator Punch2()//2단계 펀치
    {
        JointMotor2D motor = gameObject.GetComponent<HingeJoint2D>().motor;
        motor.motorSpeed = 700;
        motor.maxMotorTorque = 700;
        // JointMotor2D is a struct, so the edited copy must be assigned back to the joint to take
        // effect.
        gameObject.GetComponent<HingeJoint2D>().motor = motor;

        yield return new WaitForSecondsRealtime(0.2f);

        motor.motorSpeed = -500;
        motor.maxMotorTorque = 500;
        gameObject.GetComponent<HingeJoint2D>().motor = motor;
    }

    
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            StartCoroutine(Punch2());
        }
    }
}
