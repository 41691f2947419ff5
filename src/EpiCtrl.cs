/*
 * Shows an episode's intro dialogue before gameplay, then starts the game once the player has
 * tapped through that episode's lines. Start reads the stored episode number, turns on that
 * episode's scene and writes its title. It also sets index just before the episode's block of
 * lines and fills parallel Korean and English line arrays. In Update, each tap outside the skip
 * button advances index in the array that matches GameCtrl's language flag. CheckGameStart then
 * hides the episode panel and calls StartGame when index reaches the episode's end point, and
 * SkipEpisode does the same hiding and starting at once. GameCtrl.instance must exist before Start
 * and Update run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;


public class EpiCtrl : MonoBehaviour
{
    //대사를 출력하는 텍스트
    public Text ment;
    //대사를 저장하는 스트링 배열
    public string[] ments;
    /// <summary>
    /// English lines sit at the same positions as the Korean ones in ments, so one index serves
    /// both languages. The two arrays must keep the same length and order.
    /// </summary>
    public string[] ments_E;
    //대사를 구분하기 위한 변수
    public int index;

    /// <summary>
    /// Start turns on one of Scene_1 to Scene_6, chosen by the stored episode, whichever language
    /// is active.
    /// </summary>
    public GameObject Scene_1;
    public GameObject Scene_2;
    public GameObject Scene_3;
    public GameObject Scene_4;
    public GameObject Scene_5;
    public GameObject Scene_6;
    public GameObject Scene_7;
    public GameObject Scene_8;
    public GameObject Scene_9;

    public GameObject Scene_1_E;
    public GameObject Scene_2_E;
    public GameObject Scene_3_E;
    public GameObject Scene_4_E;
    public GameObject Scene_5_E;
    public GameObject Scene_6_E;
    public GameObject Scene_7_E;
    public GameObject Scene_8_E;
    public GameObject Scene_9_E;

    //싱글톤 할당을 위한 인스턴스
    public static EpiCtrl instance;

    /// <summary>
    /// Taps inside this screen area are ignored by Update, so pressing the skip control does not
    /// also advance the dialogue.
    /// </summary>
    public RectTransform skip_Button;
    /// <summary>
    /// Assigns the shared instance in Awake, which Unity runs before Start, so other scripts can
    /// reach this object through EpiCtrl.instance from their own Start.
    /// </summary>
    void Awake()
    {
        //싱글톤 변수(자기 자신)에 데이터 넣기 
        instance = this;
    }

    /// <summary>
    /// Episode number read from saved prefs in Start. It selects the scene, the title and where in
    /// the line arrays the dialogue begins.
    /// </summary>
    public int epinum;

     void Start()
    {

        // Falls back to 1 when no EPISODE value is saved. Any value other than 1 to 6 leaves
        // index, the scenes and the title text unchanged.
        epinum =  EncryptedPlayerPrefs.GetInt("EPISODE", 1);
        if(epinum == 1)
        {
            // Index starts one before the episode's first line because NextMent increments before
            // displaying, so the first tap shows ments[0]. The title stays on screen until that
            // tap.
            index = -1;
            Scene_1.SetActive(true);
            if (!GameCtrl.instance.isKor)
            {
                ment.text = "EPISODE #1 START OF REVENGE";
            }
            else
            {
                ment.text = "EPISODE #1 복수의 시작";
            }
        }
        else if(epinum == 2)
        {
            index = 2;
            Scene_2.SetActive(true);
            if (!GameCtrl.instance.isKor)
            {
                ment.text = "EPISODE #2 BETRAYER";
            }
            else
            {
                ment.text = "EPISODE #2 배신자";
            }
        }
        else if (epinum == 3)
        {
            index = 5;
            Scene_3.SetActive(true);
            if (!GameCtrl.instance.isKor)
            {
                ment.text = "EPISODE #3 TRACE OF FATHER";
            }
            else
            {
                ment.text = "EPISODE #3 아버지의 흔적";
            }
        }

        else if (epinum == 4)
        {
            index = 8;
            Scene_4.SetActive(true);
            if (!GameCtrl.instance.isKor)
            {
                ment.text = "EPISODE #4 GIANT TRIBAL";
            }
            else
            {
                ment.text = "EPISODE #4 거인 부족";
            }
        }

        else if (epinum == 5)
        {
            index = 11;
            Scene_5.SetActive(true);
            if (!GameCtrl.instance.isKor)
            {
                ment.text = "EPISODE #5 UNCLE'S BETRAY";
            }
            else
            {
                ment.text = "EPISODE #5 삼촌의 배신";
            }
        }
        else if (epinum == 6)
        {
            index = 14;
            Scene_6.SetActive(true);
            if (!GameCtrl.instance.isKor)
            {
                ment.text = "EPISODE #6 DWARF";
            }
            else
            {
                ment.text = "EPISODE #6 난쟁이 부족";
            }
        }
            // Nineteen lines in blocks of three per episode (0 to 2 for episode 1, 3 to 5 for
            // episode 2, up to 15 to 17 for episode 6). The last entry, at 18, is written by the
            // tap that starts episode 6.
            ments = new string[]{"<color=#fcff0f>[ 나 ]\n\n드디어 만났군, 너 이자식 가만두지 않겠어!!!</color>",
                                "<color=#36CDFF>[ 가시부족 대장 ]\n\n허허 어디서 많이 보던 헬멧이구나</color>",
                                "<color=#fcff0f>[ 나 ]\n\n지금 당장 니 놈 머리통을 날려버릴거야!!!</color>",
                                "<color=#fcff0f>[ 나 ]\n\n아니! 봉삼아!!! 이 배신자...</color>",
                                "<color=#36CDFF>[ 배신자 봉삼이 ]\n\n지금이라도 늦지 않았어…우리 함께하자..</color>",
                                "<color=#fcff0f>[ 나 ]\n\n헛소리하지마! 아마존 부족에 배신은 용서하지 않는다!!</color>",
                                "<color=#fcff0f>[ 나 ]\n\n영광스러운 갑옷에서 그 더러운 손 떼</color>",
                                "<color=#36CDFF>[ 꽃게부족장 ]\n\n이 갑옷 주인은 지금 뭐하고 있을까?? 크크크</color>",
                                "<color=#fcff0f>[ 나 ]\n\n( 아버지께서 살아계신건가..??!! )</color>",
                                "<color=#fcff0f>[ 나 ]\n\n덩치 !! 우리 아버지는 지금 어디에 계신거야!!!</color>",
                                "<color=#36CDFF>[ 거인족장 ]\n\n그걸 내가 왜 알려줘야하지?? 애송이 녀석, 돌아가거라</color>",
                                "<color=#fcff0f>[ 나 ]\n\n( 살아 계신게 분명해 !!! )</color>",
                                "<color=#fcff0f>[ 나 ]\n\n삼촌 !! 거기서 뭐하는거에요 !!! 어머니는??</color>",
                                "<color=#36CDFF>[ 삼촌 ]\n\n삼촌?? 삼촌같은 소리하고 있네, 니 엄마는 내가 팔아넘겼지 크크</color>",
                                "<color=#fcff0f>[ 나 ]\n\n거기가 어딘지 당장 말해!!! 자비란 없다!!</color>",
                                "<color=#fcff0f>[ 나 ]\n\n파리같은 녀석 너랑 상대할 시간이 없어 비켜!!!</color>",
                                "<color=#36CDFF>[ 난쟁이족장 ]\n\n파리?? 오늘 파리의 무서움을 보여주지!!!</color>",
                                "<color=#fcff0f>[ 나 ]\n\n( 어머니 조금만 기다리세요 곧 구하러 갈게요…죄송해요 )</color>",
                                "<color=#fcff0f>[ 나 ]\n\n아버지께서 살아계신건가..??!!</color>"};

            ments_E = new string[]{"<color=#fcff0f>[ ME ]\n\nI will beat you right now!!!</color>",
                                "<color=#36CDFF>[ ENEMY BOSS 1 ]\n\nWow You are also brave man like him</color>",
                                "<color=#fcff0f>[ ME ]\n\nI will shot your head!!!</color>",
                                "<color=#fcff0f>[ ME ]\n\nOMG!!! MIKE!!! What a betrayer!!!</color>",
                                "<color=#36CDFF>[ BETRAYER FRIEND ]\n\nIt is not too late... Would you go with me..?</color>",
                                "<color=#fcff0f>[ ME ]\n\nAre you kidding?? Amazon never forgive betrayer!</color>",
                                "<color=#fcff0f>[ ME ]\n\nTake off your dirty hand from the glorious armor</color>",
                                "<color=#36CDFF>[ CRAB KING ]\n\nWhere is the owner of this armor?? Ha Haa</color>",
                                "<color=#fcff0f>[ ME ]\n\n( Father is alive..??!! )</color>",
                                "<color=#fcff0f>[ ME ]\n\nHey Bigboy, Where is my father now!!!</color>",
                                "<color=#36CDFF>[ GIANT KING ]\n\nI can't tell you, Go back rookie</color>",
                                "<color=#fcff0f>[ ME ]\n\n( I am sure he is alive !!! )</color>",
                                "<color=#fcff0f>[ ME ]\n\nUncle !! What are you doing now !!! Where is my mother??</color>",
                                "<color=#36CDFF>[ UNCLE ]\n\nUncle?? What a silly, I can't tell you Hahahah</color>",
                                "<color=#fcff0f>[ ME ]\n\nTell me right now, There is no mercy!!</color>",
                                "<color=#fcff0f>[ ME ]\n\nFly , I have no time to fight with you go away!!!</color>",
                                "<color=#36CDFF>[ DWARF KING ]\n\nFly?? I will show you the power of fly!!!</color>",
                                "<color=#fcff0f>[ ME ]\n\n(Mom, I will go there soon.. Sorry...</color>",
                                "<color=#fcff0f>[ ME ]\n\nAre you kidding?? Amazon never forgive betrayer!</color>"};
    }

    /// <summary>
    /// Called after every advance. It compares index with the episode's end point and, on a match,
    /// hides GameCtrl's episode panel and starts play; otherwise it does nothing.
    /// </summary>
    public void CheckGameStart()
    {
        // For episodes 1 to 8 play starts on the tap after the block's third line, when index
        // reaches epinum*3; episode 2 ends at 6.
        if(epinum <= 8)
        {
            // Example for episode 3: index starts at 5, taps move it to 6, 7 and 8, and the tap
            // that sets 9 equals 3*3 and starts the game.
            if (index == epinum * 3)
            {
                GameCtrl.instance.EpisodeObj.SetActive(false);
                GameCtrl.instance.StartGame();
            }
        }
        else
        {

            // Episodes above 8 use a fixed end point of 6.
            if (index == 6)
            {
                //에피소드 숨김
                GameCtrl.instance.EpisodeObj.SetActive(false);
                //게임 시작
                GameCtrl.instance.StartGame();
            }
        }

    }

    //다음 대사로 넘어가는 함수
    public void NextMent()
    {
        // The click sound plays on every tap, even when the guard below stops the advance.
        SoundCtrl.instance.SFX_button();
        // Stops at the last entry so index never runs past the array. Once index is at 18, further
        // taps change nothing.
        if (index < ments.Length - 1)
        {
            //다음 대사가 있는지 인덱스로 확인
            index++;
            ment.text = ments[index];
            // The check runs after the line is set, so the tap that starts play has already
            // written the next block's first line.
            CheckGameStart();
        }

    }

    public void NextMent_E()
    {
        SoundCtrl.instance.SFX_button();
        // Bounded by ments_E, which has the same length as ments, so switching language
        // mid-dialogue keeps index valid in either array.
        if (index < ments_E.Length - 1)
        {
            //다음 대사가 있는지 인덱스로 확인
            index++;
            ment.text = ments_E[index];
            CheckGameStart();
        }
    }

    /// <summary>
    /// Skips the remaining lines without touching index, hiding the panel and starting play
    /// directly.
    /// </summary>
    public void SkipEpisode()
    {
        //에피소드 숨김
        GameCtrl.instance.EpisodeObj.SetActive(false);
        //게임 시작
        GameCtrl.instance.StartGame();
    }

    // Update is called once per frame
    void Update()
    {
        //창이 떠있고 터치를 하면
        if (GameCtrl.instance.EpisodeObj.active && Input.GetMouseButtonUp(0))
        {
            //정해진 영역(skip_Button) 밖이면
            if (!RectTransformUtility.RectangleContainsScreenPoint(skip_Button, Input.mousePosition, Camera.main))
            {
                // The language flag is read on each tap, so the array used follows GameCtrl's
                // isKor value at that moment rather than its value at Start.
                if (GameCtrl.instance.isKor)
                {
                    //다음대사로 넘어감
                    NextMent();
                }
                else
                {
                    NextMent_E();
                }
            }
        }



    }
}
