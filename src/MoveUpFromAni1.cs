using UnityEngine;

public class MoveUpFromAni1 : MonoBehaviour
{
    void Start()
    {
        // Runs only once, in Start, so re-enabling the object does not replay it.
        iTween.MoveFrom(gameObject, iTween.Hash("y", 10f, "time", 0.7f, "delay", 0f, "easetype", iTween.EaseType.easeOutBounce));
    }

    // Update is called once per frame
    void Update()
    {
      
        
    }
}
