/*
 * Applies the same language switch to paired lists of texts: entry i of KOR_txt and entry i of
 * ENG_txt are shown or hidden together, according to whether the system language is Korean.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangCtrl_pvp : MonoBehaviour
{
    public static LangCtrl_pvp instance;
    public Text[] KOR_txt;
    public Text[] ENG_txt;

    public bool isKor;
    void Awake()
    {
        instance = this;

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
            // The loop length comes from KOR_txt, so ENG_txt needs at least as many entries; any
            // extra English entries are left unchanged.
            for (int i = 0; i < KOR_txt.Length; i++)
            {
                KOR_txt[i].gameObject.SetActive(true);
                ENG_txt[i].gameObject.SetActive(false);
            }

        }
        else
        {
            for (int i = 0; i < KOR_txt.Length; i++)
            {
                KOR_txt[i].gameObject.SetActive(false);
                ENG_txt[i].gameObject.SetActive(true);
            }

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
