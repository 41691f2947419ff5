/*
 * Every time the object is enabled, a coroutine punches its scale by 0.1 on each axis and then
 * starts a fresh copy of itself each second, so the pulse keeps repeating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PunchScaleAnim_coment1 : MonoBehaviour
{
    void Start()
    {
        

    }

    private void OnEnable()
    {
        StartCoroutine(PunchAgain());


    }
    IEnumerator PunchAgain()
    {
        // Each punch waits one second before it starts, so it begins when the next pass queues the
        // following punch.
        iTween.PunchScale(gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "z", 0.1f, "time", 1f, "delay", 1f));
       
        yield return new WaitForSeconds(1f);
        StartCoroutine(PunchAgain());
    }

    // Update is called once per frame
    void Update()
    {
      
        
    }
}
