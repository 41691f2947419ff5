/*
 * Each Space press swings a hinge-jointed part. Its motor drives forward at speed 700 for 0.2 real
 * seconds, then reverses at -500 and keeps that setting until the next press.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PunchCtrl : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    IEnumerator Punch2()
    {
        // JointMotor2D is a struct, so the modified copy must be written back to the joint for
        // each change to take effect.
        JointMotor2D _motor = this.gameObject.GetComponent<HingeJoint2D>().motor;
        _motor.motorSpeed = 700;
        _motor.maxMotorTorque = 700;
        this.gameObject.GetComponent<HingeJoint2D>().motor = _motor;
        yield return new WaitForSecondsRealtime(0.2f);
        _motor.motorSpeed = -500;
        _motor.maxMotorTorque = 500;
        this.gameObject.GetComponent<HingeJoint2D>().motor = _motor;

    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Presses less than 0.2 seconds apart start overlapping coroutines, and the last write
            // decides the motor.
            StartCoroutine(Punch2());

        }

    }
}
