/*
 * Every time the object is enabled, it bounces in from x = 2000 to its current position over one
 * second.
 */
using UnityEngine;

public class MoveRightFromAni : MonoBehaviour
{
    void Start()
    {
        
    }

    private void OnEnable()
    {
        iTween.MoveFrom(gameObject, iTween.Hash("x",2000f,"time", 1f, "delay", 0f, "easetype", iTween.EaseType.easeOutBounce));
    }

    // Update is called once per frame
    void Update()
    {
      
        
    }
}
