using UnityEngine;
using UnityEngine.Advertisements;
using System;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SceneManagement;


using Boomlagoon.JSON;
using UnityEngine.Networking;
using UnityEngine.Purchasing;

#if UNITY_EDITOR
using UnityEditor;
#endif

using UnityEngine.Purchasing.Security;


public partial class GameCtrl : MonoBehaviour {
    public static GameCtrl instance;

    public GameObject Man;

    public GameObject StartBtn;


    public GameObject ItemBtn;
    public GameObject BuyBtn;
    public GameObject Popup_Shop;

    public int itemnum;
    public int helmetnum;

    public int skillnum;
    public int defensenum;

    public int bodynum;
    public Image Item_img;
    public Image Item_img_random;

    public GameObject LockIMG;


    public int[] Item_Price;
    public float[] Item_Power;
    public float[] Item_Delay;
    public float[] Item_Cri;
    public float[] Item_Defense;
    public string[] Item_Explain;
    public string[] Item_Explain_Kor;
    public string[] Messages;
    public string[] Messages_E;


    public Text Item_Price_txt;

    public Text CoinTxt;

    public Text CoinTxt2;
    public Text CoinTxt3;
    public Text CoinTxt4;
    public Text CoinTxt5;
    public Text CoinTxt6;


    public Text stagetxt;

    public Text btntxt1;
    public Text btntxt2;

    public GameObject Stage;
    public GameObject HP;

    public Text Besttxt;
    public Text contxt;

    public bool isbuy;

    public GameObject HomeBtn;
    public bool isesc;

    public GameObject HeadShot;

    public float headratio;
    public int headnum;

    public Text HeadRatioTxt;

    public AudioSource sfx;
    public AudioClip[] ad;

    public GameObject NewItem;
    public Sprite[] Item_clip = new Sprite[10];
    public Sprite[] Item_shop = new Sprite[2];

    public GameObject HomeScene;
    public GameObject StageScene;

    public GameObject SoundOnIMG;
    public GameObject SoundOffIMG;

    public GameObject GameOverobj;
    public GameObject Componentobj;
    public GameObject SkillObj;

    public GameObject CheckBuy;

    public GameObject StageBottom;
    public GameObject PausePopup;
    public GameObject RateCoin;

    public GameObject CreditPopup;

    public GameObject TutoObj;

    public Text Powertxt;
    public Text Delaytxt;
    public Text Critxt;
    public Text Defensetxt;

    public GameObject DefenseSpec;
    public GameObject PowerSpec;

    public GameObject ItemSpecObj;

    public GameObject Special;

    public int itemsection;
    public Text ItemSectiontxt;

    public int rightlimit;
    public int leftlimit;

    public GameObject ItemIMGObj;
    public GameObject Buttons;
    public Image ItemImgs;

    public Text Gradetxt;

    public Text Diamondtxt;
    public Text Diamondtxt2;
    public Text Diamondtxt3;
    public Text Diamondtxt4;
    public Text Diamondtxt5;
    public Text Diamondtxt6;

    public GameObject Cam;

    public Text Headshotnum;
    public Text TotalScore;
    public Text BestScore;
    public bool isbest;

    public GameObject BestObj;
    public GameObject Headshotnumobj;
    public bool isskill;

    public GameObject InfoObj;
    public Text InfoTxt;

    public GameObject StarObj;
    public GameObject DiamondObj;

    public GameObject StarObj2;
    public GameObject DiamondObj2;
    public GameObject StarObj3;

    public GameObject StarObj4;
    public GameObject StarObj5;
    public GameObject StarObj6;
    public GameObject DiamondObj3;
    public GameObject DiamondObj4;
    public GameObject DiamondObj5;
    public GameObject DiamondObj6;

    public int eventcount1;
    public int eventcount2;
    public int eventcount3;
    public int eventcount4;
    public int eventcount5;

    public Slider Sens;
    public float sensval;

    public GameObject InappBuyBtn;

    public Text InappBuyTxt;


    public GameObject RewardPopup;
    public GameObject ItemReward;
    public GameObject StarReward;
    public GameObject DiamondReward;

    public Text StarRewardTxt;
    public Text DiamondRewardTxt;
    public Image ItemRewardImg;

    public RectTransform m_Button;
    public GameObject NewItemObj;

    public Text soundtxt;
    public GameObject SampleObj;

    public int sampleuselimit;

    public GameObject SampleItemObj;
    public Text samplitemnumtxt;

    public InputField CouponInput;
    public GameObject CouponBox;

    public bool isKor;

    public Text MyRankTxt;

    public bool isgetRank;

    public RectTransform storm_Button;
    public RectTransform healing_Button;
    public RectTransform delay_Button;
    public RectTransform Cooltime_Button;
    public RectTransform PvPButton;
    public RectTransform RegionButton;
    public RectTransform PvPStartBtn;
    public RectTransform PvPStartManualBtn;
    public RectTransform PvPBuyDiamondBtn;
    public RectTransform PvPBuyStarBtn;
    public RectTransform GetDailyCheckBtn;
    public RectTransform GetDiamondVideoBtnD;
    public RectTransform GetDiamondVideoBtnQ;
    public RectTransform GetDailyBuyStar;
    public RectTransform GetDailyBuyDiamond;
    public RectTransform QuestBuyStar;
    public RectTransform QuestBuyDiamond;
    public RectTransform QuestBtn1;
    public RectTransform QuestBtn2;
    public RectTransform QuestBtn3;
    public RectTransform QuestBtn4;
    public RectTransform QuestBtn5;

    public RectTransform TimerBtn;
    public RectTransform CounterBtn;

    public Text stormnumtxt;
    public Text healingnumtxt;
    public Text delaynumtxt;

    public int stormnum;
    public int healingnum;
    public int delaynum;
    public float cooltimeconst_healing; //회복
    public float cooltimeconst_storm; //총알난사
    public float cooltimeconst_delay; //슬로우모션
    public Text ItemExplaintxt;
    public GameObject DelayImage;

    public GameObject EventItem;

    public bool isdebug;

    public Text messagetxt;

    public GameObject CoolTimeItemObj;

    public Text scalptxt;

    public GameObject Component;

    public Text shotcounttxt;
    public int shotnum;

    public Text debugtxt;

    public GameObject IntroObj;
    public GameObject SelectObj;

    public bool isepisode;
    public GameObject EpisodeObj;

    public GameObject InformTimeItemObj;

    public GameObject continueobj_1;
    public GameObject continueobj_2;

    public bool isgetreward;

    public GameObject[] jewel = new GameObject[7];

    public GameObject CharacInfoObj;

    public GameObject SettingObj;

    public Text spec_powertxt;
    public Text spec_deftxt;
    public Text spec_critxt;
    public Text spec_delaytxt;

    public GameObject ChracHelmet_img;
    public GameObject ChracArmor_img;
    public GameObject ChracItem_img;

    public GameObject FieldChracHelmet_img;
    public GameObject FieldChracArmor_img;
    public GameObject FieldChracItem_img;

    public GameObject UpgradeBtn;
    public Text upgradefeetxt;
    public Text itemupgradetxt;
    public int upindex;
    public int upgradefee;
    public float charac_power;
    public float charac_def;

    public Text charac_classtxt;
    public Text charac_stagetxt;
    public Text charac_headshottxt;

    public GameObject UpgradeParticle;

    public float criconst;
    public float delayconst;
    public float powerconst;
    public float defconst;

    public bool isgetHP;

    public GameObject HelpObj;
    public GameObject HelpObj_E;

    public GameObject MakeIDPopup;
    public GameObject PVPPopup;
    public InputField IDInput;

    private string urlSave = "http://game-server.example/amazon/MakeID.php";
    private string urlMyInfo = "http://game-server.example/amazon/SaveMyInfo.php";
    private string urlLoad = "http://game-server.example/amazon/GetInfo.php";
    private string urlServerCoupon = "http://game-server.example/amazon/GetServerCoupon.php";
    private string urlUpdateServerCoupon = "http://game-server.example/amazon/UpdateServerCoupon.php";
    private string urlRank = "http://game-server.example/amazon/GetRank.php";
    private string urlEnemy = "http://game-server.example/amazon/GetEnemyInfo.php";
    private string urlSavePvPResult = "http://game-server.example/amazon/SavePvPResult.php";
    private string urlCheckCon = "http://game-server.example/amazon/UpdateConnection.php";
    private string urlGetDate = "http://game-server.example/amazon/GetDate.php";
    private string urlGetVersion = "http://game-server.example/amazon/GetVersion.php";
    private string urlUpdateFieldInfo = "http://game-server.example/amazon/UpdateFieldInfo.php";
    private string urlGetFieldInfo = "http://game-server.example/amazon/GetFieldInfo.php";
    private string urlGetFieldBossInfo = "http://game-server.example/amazon/GetFieldBossInfo.php";
    private string urlUpdateDefenseCount = "http://game-server.example/amazon/UpdateDefenseCount.php";
    private string urlGetFieldBossList = "http://game-server.example/amazon/GetFieldBossList.php";
    private string urlGetFieldBossName = "http://game-server.example/amazon/GetFieldBossName.php";
    private string urlResetItemPref = "http://game-server.example/amazon/ResetItemPref.php";
    private string urlSaveItemPref = "http://game-server.example/amazon/SaveItemPref.php";

    public GameObject Man_pvp;
    public GameObject Man_pvp_enemy;

    public bool ispvp;

    public GameObject Headtxtobj;
    public GameObject Staritemobj;
    public GameObject Usernameobj;

    public Text MyPower;
    public Text MyDefense;
    public Text MyCritical;
    public Text MyDelay;

    public Text YouPower;
    public Text YouDefense;
    public Text YouCritical;
    public Text YouDelay;

    public Text TopRankIDtxt;
    public Text TopRankWintxt;

    public Text Top2RankIDtxt;
    public Text Top2RankWintxt;

    public Text Top3RankIDtxt;
    public Text Top3RankWintxt;

    public Text MyInfotxt;

    public int pvp_itemnum;
    public int pvp_helmetnum;
    public int pvp_bodynum;

    public float pvp_power;
    public float pvp_defense;
    public float pvp_critical;
    public float pvp_delay;

    public float pvp_con;
    public float pvp_exact;
    public string pvp_jewel;

    public Text loadingtxt;
    public Text readytxt;

    public GameObject[] PvpPos;

    public Text MyNametxt;
    public Text YouNameTxt;

    public Text MyPVPRankTxt;

    public Button TimeItemBtn;

    public GameObject GameOver_PVP;
    public int pvpresult;

    private bool bPaused = false;

    public GameObject Multobj;

    public GameObject StaticUpgradePopup;
    public Text LuxuryUpgradeTxt;

    public int unconnectreward;

    public int after_win;
    public int pre_win;
    public int const_head;
    public int const_body;
    public int const_etc;

    public Text CharacNameTxt;
    public GameObject[] MyJewel;
    public GameObject[] YouJewel;

    public Text MyPowerTxt, MyDefenseTxt;
    public Text YouPowerTxt, YouDefenseTxt;


    public GameObject StageSceneObj;
    public Text StageScenestagetxt;
    public Text StageSceneclasstxt;
    public Text StageScenebosstxt;
    public GameObject[] Bossimgs;

    public int stagenum;
    public GameObject StageLockimg;

    public Image Quest_Stage_Bar;
    public Text Quest_Stage_txt;
    public Text Quest_Stage_reward_txt;

    public Image Quest_Headshot_Bar;
    public Text Quest_Headshot_txt;
    public Text Quest_Headshot_reward_txt;

    public Image Quest_Pvp_Bar;
    public Text Quest_Pvp_txt;
    public Text Quest_Pvp_reward_txt;

    public Image Quest_Pvp2_Bar;
    public Text Quest_Pvp2_txt;
    public Text Quest_Pvp2_reward_txt;

    public Image Quest_Video_Bar;
    public Text Quest_Video_txt;
    public Text Quest_Video_reward_txt;

    public GameObject QuestObj;

    public GameObject NewQuestObj;

    public bool isluxury;

    public bool isstartpvp;

    public GameObject ServerCouponPopup;

    public Text ServerCouponTitletxt;
    public Text ServerCouponBodytxt;

    public GameObject DailyCheckobj;
    public GameObject[] CheckImages;

    public int day_pref;
    public int month_pref;
    public int year_pref;

    public bool isauto;

    public int version;

    public Text Versiontxt;

    public GameObject CheckVersionPopup;

    public GameObject RandomBoxObj;
    public GameObject RandomBoxIMGObj;
    public GameObject RandomBoxItemObj;
    public Text RandomItemnametxt;

    public bool ispvpstart;

    public GameObject FieldBattleObj;

    //FieldBattle
    public GameObject FiledBossObj;

    public Text FieldLoadingTxt;
    public Text FieldBoss_nametxt;
    public Text FieldBoss_powertxt;
    public Text FieldBoss_deftxt;
    public Text FieldBoss_timetxt;
    public Text FieldBoss_counttxt;

    public Text FieldBonustxt;

    public bool isfieldbattle;
    public bool isfieldbattlestart;

    public GameObject MapTxtObj;

    public Text[] FiledBossTxt;
    public Text[] FieldBonusTxt;

    public Text[] FieldBattleFeeTxt;

    public int fee_auto;
    public int fee_manual;

    public Text FieldBossTalkTxt;

    public GameObject HomeObj;
    public GameObject ExitObj;

    public Text tmpShieldTxt;

    public Image FiledEnegyimg;

    public GameObject InfromPopup;
    public Text InformPouptxt;

    public GameObject SpecialChancePopup;

    public bool isStart;

    public GameObject DoubleTimeButtnObj;
    public GameObject DoubleTimeObj;
    public Text DoubleTimertxt;

    public int DoubleTime;
    

    private void Awake()
    {
        instance = this;
        

        if(Application.systemLanguage.ToString() == "Korean")
        {
            isKor = true;
        }
        else
        {
            isKor = false;
        }

        SetLang();
    }

static Action<bool> ux;

}
