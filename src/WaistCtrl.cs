/*
 * Each Space press twists a hinge-jointed part: its motor turns at 700 with torque 700 for 0.2
 * seconds, then switches to -500 and keeps that setting until the next press.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WaistCtrl : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    IEnumerator Punch2()
    {
        JointMotor2D _motor = this.gameObject.GetComponent<HingeJoint2D>().motor;
        _motor.motorSpeed = 700;
        _motor.maxMotorTorque = 700;
        this.gameObject.GetComponent<HingeJoint2D>().motor = _motor;
        // The wait is unscaled, so the forward phase lasts 0.2 real seconds even when the game is
        // slowed or paused.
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
            StartCoroutine(Punch2());

        }

    }
}
