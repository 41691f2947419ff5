using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class collctrl : MonoBehaviour
{

    public GameObject Player;
    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Touching "MARGIN" teleports the Player back to CharacCtrl1's StartPos; the velocity is left
    /// unchanged.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "MARGIN")
        {
            Debug.Log("MARGIN COLL");
            Player.transform.position = CharacCtrl1.instance.StartPos;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
