/*
 * Every time the object is enabled, it bounces from y = 10 to its current position over 0.7
 * seconds.
 */
using UnityEngine;

public class MoveUpFromAni : MonoBehaviour
{
    void Start()
    {
        
    }

    private void OnEnable()
    {
        iTween.MoveFrom(gameObject, iTween.Hash("y", 10f, "time", 0.7f, "delay", 0f, "easetype", iTween.EaseType.easeOutBounce));
    }

    // Update is called once per frame
    void Update()
    {
      
        
    }
}
