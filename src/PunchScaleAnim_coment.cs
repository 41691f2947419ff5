/*
 * Every time the object is enabled, its scale is punched by 1.3 on each axis for one second, and
 * THIS is destroyed 0.9 seconds later.
 */
using UnityEngine;

public class PunchScaleAnim_coment : MonoBehaviour
{
    public float delay;
    public GameObject THIS;
    void Start()
    {
        
    }

    private void OnEnable()
    {
       
        // This resets on every enable, so any value set in the Inspector is ignored.
        delay = 0f;
        

        iTween.PunchScale(gameObject, iTween.Hash("x", 1.3f, "y", 1.3f, "z", 1.3f, "time", 1f, "delay", delay));

        Destroy(THIS, 0.9f);
    }
    // Update is called once per frame
    void Update()
    {
      
        
    }
}
