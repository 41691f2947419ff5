using UnityEngine;

public class Shake : MonoBehaviour
{
    void Start()
    {
        // Shakes only once, in Start, more vertically (0.3) than horizontally (0.1).
        iTween.ShakePosition(gameObject, iTween.Hash("x", 0.1f, "y", 0.3f, "time", 0.5f));
    }

    // Update is called once per frame
    void Update()
    {
      
        
    }
}
