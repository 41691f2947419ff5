using UnityEngine;

public class ShakeCombo : MonoBehaviour
{
    void Start()
    {
        // Shakes only once, in Start: 0.1 each way for 0.3 seconds.
        iTween.ShakePosition(gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.3f));
    }

    // Update is called once per frame
    void Update()
    {
      
        
    }
}
