using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Per-frame and start hooks are empty, so this component changes nothing at run time.
/// </summary>
public class EnemyMentCtrl : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
