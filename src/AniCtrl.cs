/*
 * Steps through an intro cutscene one caption per tap, showing Korean or English dialogue and
 * swapping which of nine scene objects is visible at fixed points. Update watches for a release of
 * the primary mouse button while the game controller's intro object is active. Depending on that
 * controller's language flag, it calls NextMent or NextMent_E. Both methods share one index, so
 * each tap advances one line and the scene switches key off that index. When the final caption
 * (index 18) is reached, the intro object is hidden and the game is started, which also stops
 * Update from advancing further.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class AniCtrl : MonoBehaviour
{
    public Text ment;
    /// <summary>
    /// Korean captions, shown in order from entry 0; the scene thresholds in NextMent assume these
    /// 19 entries (indices 0 to 18).
    /// </summary>
    public string[] ments;
    /// <summary>
    /// English captions; they must line up entry for entry with ments because NextMent_E uses the
    /// same index and the same scene thresholds.
    /// </summary>
    public string[] ments_E;

    public int maxindex;
    /// <summary>
    /// Caption currently on screen; -1 means none yet, so the first tap shows entry 0. It runs from
    /// -1 up to 18.
    /// </summary>
    public int index;

    public GameObject Scene_1;
    public GameObject Scene_2;
    public GameObject Scene_3;
    public GameObject Scene_4;
    public GameObject Scene_5;
    public GameObject Scene_6;
    public GameObject Scene_7;
    public GameObject Scene_8;
    public GameObject Scene_9;

    /// <summary>
    /// Set by the most recent Awake; other code reaches the intro through this.
    /// </summary>
    public static AniCtrl instance;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Only Scene_1 is switched on here. Later steps only hide the scene just before them, so
        // Scenes 2 to 9 stay visible if they start active.
        Scene_1.SetActive(true);
        index = -1;
        maxindex = 12;
        ments = new string[] {
            "[ 아마존 최강전사 ]\n\n아들아 너는 나보다 더 강한 전사가 되어야 한다",
            "<color=#fcff0f>[ 나 ]\n\n무기부터 좀 사주세요…숟가락이라니…</color>",
            "<color=#4ee759>[ 아마존 부족들 ]\n\n으악!!! 사람 살려 , 살려주세요 으아아악</color>",
            "<color=#fcff0f>[ 나 ]\n\n아버지 이게 도대체 무슨…</color>",
            "[ 아마존 최강전사 ]\n\n어머니를 데리고 삼촌집으로 가서 아마존 전쟁이 다시 시작되었다고 전해라",
            "<color=#fcff0f>[ 나 ]\n\n아버지…저도 함께 싸우겠습니다!!!</color>",
            "[ 아마존 최강전사 ]\n\n명령이다 어서 가거라",
            "<color=#fcff0f>[ 나 ]\n\n아버지..꼭 오늘 저녁 같이 먹어요..</color>",
            "[ 아마존 최강전사 ]\n\n저번에 그렇게 맞고도 정신을 못 차렸구나",
            "<color=#36CDFF>[ 가시부족 대장 ]\n\n허허 이 놈이 나이가 들더니 감이 떨어졌구만</color>",
            "[ 아마존 최강전사 ]\n\n??? !!!",
            "<color=#36CDFF>[ 아마존 부족 연합 ]\n\n하하하하하하하 아마존 최강의 전사?? 웃기고 있네</color>",
            "[ 아마존 최강전사 ]\n\n아들아 저녁은 다음에 하자구나…",
            "[ 다음날 ]\n\n",
            "<color=#fcff0f>[ 나 ]\n\n아버지 투구가…이 자식들 가만두지 않겠어!!!!!!</color>",
            "[ 안내 ]\n\n스테이지를 통해 아마존 전사를 성장시키고 복수를 시작해 주세요…",
            "[ 안내 ]\n\n드래그로 각도를 조절하고 손을 떼면 공격 합니다",
            "[ 안내 ]\n\n두 곳을 터치하면 방어동작을 합니다",
            "[ 안내 ]\n\n두 곳을 터치하면 방어동작을 합니다"
        };
        ments_E = new string[] {
            "[ KING OF AMAZON ]\n\nSon, You have to be the best warrior of AMAZON",
            "<color=#fcff0f>[ ME ]\n\nFirst give me some new weapon...the spoon..</color>",
            "<color=#4ee759>[ AMAZON FAMILY ]\n\nUgh!!! Somebody help me , Oh noooo</color>",
            "<color=#fcff0f>[ ME ]\n\nWhat is happening, Father!!</color>",
            "[ KING OF AMAZON ]\n\nJust go to uncle's house with your mom and let him know Amazon war start again",
            "<color=#fcff0f>[ ME ]\n\nFather I will also fight with you!!!</color>",
            "[ KING OF AMAZON ]\n\nThis is command, Go now!!",
            "<color=#fcff0f>[ ME ]\n\nFather,,,I hope to have a dinner with you tonight...</color>",
            "[ KING OF AMAZON ]\n\nWhy are you come here again",
            "<color=#36CDFF>[ Enemy1 ]\n\nWow You are still brave but this time I will beat you!!</color>",
            "[ KING OF AMAZON ]\n\n??? !!!",
            "<color=#36CDFF>[ Enemies ]\n\nOhhh you are the best Warrior of Amazon? You make me laugh</color>",
            "[ KING OF AMAZON ]\n\nSon.. have a dinner later...",
            "[ NEXT DAY ]\n\n",
            "<color=#fcff0f>[ ME ]\n\nThis is my father's helmet...I will beat them right now!!!!!</color>",
            "[ INFORMATION ]\n\nGrow warrior through the stage and revenge...",
            "[ INFORMATION ]\n\nYou can attack with one touch and drage",
            "[ INFORMATION ]\n\nYou can defense with two touch",
            "[ INFORMATION ]\n\nYou can defense with two touch"
        };
    }

    public void NextMent()
    {
        SoundCtrl.instance.SFX_button();

        // With 19 entries this advances only while index is below 18; after that a tap just plays
        // the button sound.
        if (index < ments.Length - 1)
        {
            index++;
            ment.text = ments[index];

            // A scene swap happens as the caption at that index appears. For example, the fourth
            // tap shows entry 3 and replaces Scene_1 with Scene_2, while Scene_9 stays on from
            // entry 17 until the end.
            if (index == 3)
            {
                Scene_1.SetActive(false);
                Scene_2.SetActive(true);
            }
            else if (index == 5)
            {
                Scene_2.SetActive(false);
                Scene_3.SetActive(true);
            }
            else if (index == 8)
            {
                Scene_3.SetActive(false);
                Scene_4.SetActive(true);
            }
            else if (index == 10)
            {
                Scene_4.SetActive(false);
                Scene_5.SetActive(true);
            }
            else if (index == 12)
            {
                Scene_5.SetActive(false);
                Scene_6.SetActive(true);
            }
            else if (index == 13)
            {
                Scene_6.SetActive(false);
                Scene_7.SetActive(true);
            }
            else if (index == 16)
            {
                Scene_7.SetActive(false);
                Scene_8.SetActive(true);
            }
            else if (index == 17)
            {
                Scene_8.SetActive(false);
                Scene_9.SetActive(true);
            }
            else if (index == 18)
            {
                // At entry 18 the caption is written first, then the intro is hidden. Because
                // Update checks IntroObj, later taps no longer reach this class.
                GameCtrl.instance.IntroObj.SetActive(false);
                GameCtrl.instance.StartGame();
            }
        }
    }
    public void NextMent_E()
    {
        SoundCtrl.instance.SFX_button();

        // Same steps as NextMent, but over ments_E, so both languages switch scenes at identical
        // indices.
        if (index < ments_E.Length - 1)
        {
            index++;
            ment.text = ments_E[index];

            if (index == 3)
            {
                Scene_1.SetActive(false);
                Scene_2.SetActive(true);
            }
            else if (index == 5)
            {
                Scene_2.SetActive(false);
                Scene_3.SetActive(true);
            }
            else if (index == 8)
            {
                Scene_3.SetActive(false);
                Scene_4.SetActive(true);
            }
            else if (index == 10)
            {
                Scene_4.SetActive(false);
                Scene_5.SetActive(true);
            }
            else if (index == 12)
            {
                Scene_5.SetActive(false);
                Scene_6.SetActive(true);
            }
            else if (index == 13)
            {
                Scene_6.SetActive(false);
                Scene_7.SetActive(true);
            }
            else if (index == 16)
            {
                Scene_7.SetActive(false);
                Scene_8.SetActive(true);
            }
            else if (index == 17)
            {
                Scene_8.SetActive(false);
                Scene_9.SetActive(true);
            }
            else if (index == 18)
            {
                GameCtrl.instance.IntroObj.SetActive(false);
                GameCtrl.instance.StartGame();
            }
        }
    }

    void Update()
    {
        // Acts on the button's release rather than its press, giving one advance per release while
        // the intro is shown.
        if (GameCtrl.instance.IntroObj.active && Input.GetMouseButtonUp(0))
        {
            // isKor is read on every tap, so switching language mid-intro continues at the same
            // index in the other array.
            if (GameCtrl.instance.isKor) { NextMent(); }
            else { NextMent_E(); }
        }
    }
}
