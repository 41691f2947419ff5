/*
 * Shows either the Korean or the English text object depending on the device's system language;
 * every language other than Korean gets English. This runs in Awake, so the choice is in place
 * before the first frame is drawn.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangCtrl : MonoBehaviour
{

    public static LangCtrl instance;
    public Text KOR_txt;
    public Text ENG_txt;

    public bool isKor;
    void Awake()
    {
        instance = this;

        // Compares against the name of the SystemLanguage enum value.
        if (Application.systemLanguage.ToString() == "Korean")
        {
            isKor = true;
        }
        else
        {
            isKor = false;

        }

        if (isKor == true)
        {
            KOR_txt.gameObject.SetActive(true);
            ENG_txt.gameObject.SetActive(false);
        }
        else
        {
            KOR_txt.gameObject.SetActive(false);
            ENG_txt.gameObject.SetActive(true);
        }
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
