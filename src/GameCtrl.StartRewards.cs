/*
 * Runs GameCtrl's stage flow: the stage-select labels, starting a campaign stage, the one-time
 * intro or a PvP match, granting and showing clear rewards, saving on pause or quit, and the
 * Escape key. A campaign stage goes StartStage → StartGame (or StartIntro on first run) → the
 * StartGameIE coroutine, which spawns the player and starts enemy generation. SetReward shows what
 * a clear is worth and freezes Time.timeScale, GetReward banks it, and StartGamePopup unfreezes
 * play and restarts enemy generation and HP checks. Progress is kept in EncryptedPlayerPrefs keys
 * such as STAGE, MAXSTAGE, COIN and DIAMOND, while the flags ispvp, isepisode and isfieldbattle
 * choose which reward and controller paths run. Update closes the topmost open panel in a fixed
 * priority order, pauses or resumes play, or opens the exit dialog.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
public partial class GameCtrl : MonoBehaviour
{
    /// <summary>
    /// Inside GameCtrl the simple name SystemLanguage resolves to this nested enum rather than
    /// UnityEngine.SystemLanguage.
    /// </summary>
    public enum SystemLanguage
    {
        Korean = 23,
        English = 10,
    }

    /// <summary>
    /// Fills the stage-select labels from stagenum: a tier label from which block of ten the stage
    /// falls in, and a boss name and image from its last digit, in Korean when isKor is set.
    /// </summary>
    public void setStageTxt()
    {


        string classstr = string.Empty;

        string bossstr = string.Empty;
     // Tiers cover 10 stages each with inclusive upper bounds, so stage 10 is BRONZE, 11 is
     // SILVER, and 0 or negative values also fall into BRONZE.
     if(stagenum<=10)
      {
          classstr="[ BRONZE ]";
      }

    else if(stagenum>10 && stagenum <=20)
    {
         classstr="[ SILVER ]";
    }
    else if(stagenum>20 && stagenum <=30)
    {
          classstr="[ GOLD ]";
    }
    else if(stagenum>30 && stagenum <=40)
    {
         classstr="[ PLATINUM ]";
    }
    else if(stagenum>40 && stagenum <=50)
    {
        classstr="[ DIAMOND ]";
    }
    else if(stagenum>50 && stagenum <=60)
    {
      classstr="[ CHALLENGER ]";
    }
    else if(stagenum>60)
    {
        // Every stage from 61 upward shares this label; the tiers do not keep counting.
        classstr= " [ INFINITE ]";
    }


    // All ten boss images are hidden first so that at most one stays active; Bossimgs needs at
    // least 10 entries or this loop throws.
    for(int i=0;i<=9;i++)
    {
        Bossimgs[i].SetActive(false);

    }

     // A last digit r from 1 to 9 selects Bossimgs[r-1] and digit 0 selects Bossimgs[9]. Stage 23
     // gives 23 % 10 = 3, so crab and Bossimgs[2] under GOLD. A negative stagenum yields a
     // negative remainder, so no image is shown and the boss label is empty.
     if(stagenum%10 == 0)
     {
  if(isKor)
{
       bossstr="석거인 부족";
  }
  else
  {
       bossstr="THREE HEAD TRIBE";
  }
       Bossimgs[9].SetActive(true);

     }

     else if(stagenum%10 == 1)
     {
         if(isKor)
{
       bossstr="피라냐 부족";
  }
  else
  {
      bossstr="PIRANHA TRIBE";
  }

  Bossimgs[0].SetActive(true);
     }
else if(stagenum%10 == 2)
     {
         if(isKor)
{
       bossstr="오징어 부족";
  }
  else
  {
         bossstr="CUTTLEFISH TRIBE";
  }

  Bossimgs[1].SetActive(true);
     }
else if(stagenum%10 == 3)
     {

         if(isKor)
{
       bossstr="꽃게 부족";
  }
  else
  {
         bossstr="CRAB TRIBE";
  }

        Bossimgs[2].SetActive(true);
     }

else if(stagenum%10 == 4)
     {
         if(isKor)
{
       bossstr="배신자 부족";
  }
  else
  {
        bossstr="BETRAYER TRIBE";
  }

       Bossimgs[3].SetActive(true);
     }

     else if(stagenum%10 == 5)
     {

         if(isKor)
{
     bossstr="사슴머리 부족";
  }
  else
  {
        bossstr="DEER HEAD TRIBE";
  }

      Bossimgs[4].SetActive(true);
     }


     else if(stagenum%10 == 6)
     {
         if(isKor)
{
       bossstr="자이언트거미 부족";
  }
  else
  {
        bossstr="SPIDER TRIBE";
  }

   Bossimgs[5].SetActive(true);
     }
     else if(stagenum%10 == 7)
     {
         if(isKor)
{
       bossstr="골렘 부족";
  }
  else
  {
      bossstr="GOLEM TRIBE";
  }

     Bossimgs[6].SetActive(true);
     }

     else if(stagenum%10 == 8)
     {
         if(isKor)
{
       bossstr="앤트 부족";
  }
  else
  {
      bossstr="ANT TRIBE";
  }

    Bossimgs[7].SetActive(true);
     }


     else if(stagenum%10 == 9)
     {
         if(isKor)
{
       bossstr="황소 부족";
  }
  else
  {
        bossstr="OX TRIBE";
  }

   Bossimgs[8].SetActive(true);
     }





   

        // All three labels are rewritten on every call, so a stage with no matching branch clears
        // any boss text left from before.
        StageScenestagetxt.text = "STAGE " + stagenum;
         StageSceneclasstxt.text = classstr;
           StageScenebosstxt.text = bossstr;

    }



      /// <summary>
      /// StartGameIE calls this after the player spawns, so each run begins with the storm, delay
      /// and healing cooldowns reset.
      /// </summary>
      public void ResetCoolTime()
    {
        CoolTimeCtrl_storm.instance.SetCooltime();
        CoolTimeCtrl_delay.instance.SetCooltime();
        CoolTimeCtrl_healing.instance.SetCooltime();

    }

    /// <summary>
    /// Counts stage starts in the persisted ADCOUNT key and shows an interstitial on every seventh
    /// one; once ADBUY is nonzero, nothing is counted or shown.
    /// </summary>
    public void CheckAD()
    {
       int adbuy =  EncryptedPlayerPrefs.GetInt("ADBUY",0);
       if( adbuy == 0)
       {
           int count = EncryptedPlayerPrefs.GetInt("ADCOUNT",0);
           count +=1;
           EncryptedPlayerPrefs.SetInt("ADCOUNT",count);
        // Because the counter survives restarts, ads land on counts 7, 14, 21 and so on across
        // sessions; a count going from 6 to 7 triggers ShowAd.
        if(count%7 == 0)
        {
           AdmobCtrl.instance.ShowAd();
        }
       }
    }




    /// <summary>
    /// Button handler for the stage-select play button; the ad check, quest stop and click sound
    /// run even when the stage turns out to be locked.
    /// </summary>
    public void StartStage()
    {
       CheckAD();
      StopQuestNew();
      SoundCtrl.instance.SFX_button();
        int smaxstage = EncryptedPlayerPrefs.GetInt("MAXSTAGE", 1);
       // MAXSTAGE defaults to 1, so on a new save only stage 1 (or lower) starts; a locked stage
       // returns silently.
       if(stagenum<=smaxstage)
       {
          // StartGameIE, GetRewardIE, SetReward and the Escape handler all read STAGE back from
          // prefs, so it must be saved before the game starts.
          EncryptedPlayerPrefs.SetInt("STAGE",stagenum);
          // Clearing the mode flags sends rewards down the campaign path and HP checks to
          // CharacCtrl1.
          ispvp = false;
          isfieldbattle=false;
          isepisode = false;
StageSceneObj.SetActive(false);
StartGame();
       }
    }





    /// <summary>
    /// Routes to the intro on the first ever start and to the gameplay coroutine otherwise; the
    /// episode panel is hidden in both cases.
    /// </summary>
    public void StartGame()
    {



        
      EpisodeObj.SetActive(false);
   
        int intro = EncryptedPlayerPrefs.GetInt("INTRO",0);


        // The INTRO key is 0 only until StartIntro has run once, so this branch can be taken a
        // single time per save.
        if(intro == 0)
        {

  StartIntro();

        }

        else
        {
          // The string form of StopCoroutine only stops a ShowMessage coroutine that was started
          // by name.
          StopCoroutine("ShowMessage");
           SoundCtrl.instance.SFX_button();
        StartCoroutine(StartGameIE());

        }
      
    }

    /// <summary>
    /// Marks the intro as seen and swaps the home screen for the first intro scene; the game itself
    /// is not started here.
    /// </summary>
    public void StartIntro()
    {
        // The flag is written before the intro opens, so quitting midway still skips the intro on
        // the next start.
        EncryptedPlayerPrefs.SetInt("INTRO",1);

        EventItem.SetActive(false);
        HomeObj.SetActive(false);
         AniCtrl.instance.Scene_1.SetActive(true);
        IntroObj.SetActive(true);
    }

    /// <summary>
    /// Records the cooldown purchase, applies it to GameCtrl and to all three skill cooldown
    /// controllers, and hides the purchase item straight away.
    /// </summary>
    public void BuyCoolTime()
    {

       // StartGameIE reads this key and keeps the cooldown item hidden in later runs.
       EncryptedPlayerPrefs.SetInt("COOLTIME",1);
        SetCooltime();
        CoolTimeCtrl_storm.instance.SetCooltime();
        CoolTimeCtrl_healing.instance.SetCooltime();
        CoolTimeCtrl_delay.instance.SetCooltime();

        CoolTimeItemObj.SetActive(false);
    }

    /// <summary>
    /// Shows the player's current power and defense in the PvP panel; StartPvpIE calls SetPower
    /// first so the values are fresh.
    /// </summary>
    public void SetPvPMyInfoTxt()
    {

        MyPowerTxt.text = "" + charac_power;
        MyDefenseTxt.text = ""+ charac_def;

    }


    /// <summary>
    /// Sets up a PvP match: a 2-second loading text, a switch of the UI to the stage view with
    /// PvP-specific panels, spawning both fighters, then a READY/GO countdown before either side
    /// may attack.
    /// </summary>
    IEnumerator StartPvpIE()
    {
   
   // ispvpstart stays false for the whole loading and countdown, roughly 3.6 seconds, and is set
   // to true only after GO.
   ispvpstart = false;
   SetPower();

   SetPvPMyInfoTxt();
 loadingtxt.text = "LOADING...";
 FieldLoadingTxt.text = "LOADING...";
    // WaitForSeconds uses scaled time, so this and the later waits do not finish while
    // Time.timeScale is 0.
    yield return new WaitForSeconds(2.0f);
      loadingtxt.text = "";
      FieldLoadingTxt.text = "";
    PVPPopup.SetActive(false);
        headnum = 0;
        Headshotnum.text = "" + headnum;
         CoolTimeItemObj.SetActive(false);

       Multobj.SetActive(false);
       FieldBattleObj.SetActive(false);
       FiledBossObj.SetActive(false);
       CreditPopup.SetActive(false);
        SettingObj.SetActive(false);
        HomeScene.SetActive(false);

     Headtxtobj.SetActive(false);
     Staritemobj.SetActive(false);
     Usernameobj.SetActive(true);
     EventItem.SetActive(false);
     HomeObj.SetActive(false);
     Component.SetActive(true);
        StageScene.SetActive(true);
        
         SkillObj.SetActive(false);
         StageBottom.SetActive(true);
  
        // Spawns one enemy and one player fighter per call; nothing here removes ones left from an
        // earlier match.
        GameObject man_enemy = Instantiate(Man_pvp_enemy);
        GameObject man = Instantiate(Man_pvp);

    readytxt.text = "READY";
    yield return new  WaitForSeconds(1.0f);
          readytxt.text = "GO";
  yield return new  WaitForSeconds(0.6f);

      readytxt.text = "";

    ispvpstart = true;
    // The player's side attacks by itself only in auto mode, while the enemy always starts
    // attacking.
    if(isauto)
    {
 CharacCtrl_pvp.instance.AtackStart();
    }
 
    CharacCtrl_enemy.instance.AtackStart();
    
     // Cleared only at the very end, after the countdown and the attack starts.
     isstartpvp = false;
}



/// <summary>
/// Starts another PvP round: fighters and countdown only, with no loading step, UI switch, SetPower
/// or isstartpvp reset.
/// </summary>
IEnumerator StartPvpAgainIE()
{
   
   ispvpstart = false;
 
    GameObject man_enemy = Instantiate(Man_pvp_enemy);
    GameObject man = Instantiate(Man_pvp);

    readytxt.text = "READY";
    yield return new  WaitForSeconds(1.0f);
          readytxt.text = "GO";
  yield return new  WaitForSeconds(0.6f);

      readytxt.text = "";

    ispvpstart = true;
        if(isauto)
    {
 CharacCtrl_pvp.instance.AtackStart();
    }
 
    CharacCtrl_enemy.instance.AtackStart();

}



    /// <summary>
    /// Sets up a campaign or episode run: refreshes power, resets the headshot counter, sets the
    /// double-coin and cooldown-item indicators, switches to the stage UI, spawns the player, then
    /// after one second resets cooldowns and starts enemy generation.
    /// </summary>
    IEnumerator StartGameIE()
    {
        SetPower();
        
        headnum = 0;
        Headshotnum.text = "" + headnum;
         isbest =false;
        // The DOUBLE key only toggles the indicator here; the doubling itself is not done in this
        // method.
        int doublecoin = EncryptedPlayerPrefs.GetInt("DOUBLE",0);
        if(doublecoin == 1)
        {
            DoubleTimeObj.SetActive(true);
        }
        else
        {
            DoubleTimeObj.SetActive(false);
        }
        
        // The cooldown item is offered only until BuyCoolTime has stored COOLTIME = 1.
        int cooltime =  EncryptedPlayerPrefs.GetInt("COOLTIME",0);
        if(cooltime == 1)
        {
 CoolTimeItemObj.SetActive(false);
        }

         else
        {
 CoolTimeItemObj.SetActive(true);
        }

      
       CreditPopup.SetActive(false);
        SettingObj.SetActive(false);
        HomeScene.SetActive(false);

     Headtxtobj.SetActive(true);
     Staritemobj.SetActive(true);
     Usernameobj.SetActive(false);
     EventItem.SetActive(false);
     HomeObj.SetActive(false);
     Component.SetActive(true);
        StageScene.SetActive(true);
        SkillObj.SetActive(true);
       
         StageBottom.SetActive(true);
        
        
        // The one-second wait after spawning comes before cooldowns are reset and enemies
        // generated.
        GameObject man = Instantiate(Man);
        yield return new  WaitForSeconds(1.0f);
        ResetCoolTime();
        // Cleared before enemies appear, so a reward can be claimed again in this run.
        isgetreward = false;
        EnemyGen.instance.GenEnemy();
        
        // GenEnemy runs for every stage, but CheckGen is skipped when STAGE is 0.
        int stage = EncryptedPlayerPrefs.GetInt("STAGE",0);
        if(stage != 0)
        {
             EnemyGen.instance.CheckGen();
        }
        
        
     
    }


    /// <summary>
    /// Closes the reward popup and resumes play: it undoes the freeze from SetReward and, outside
    /// stage 0, restarts enemy generation and the player's HP check.
    /// </summary>
    public void StartGamePopup()
    {
        SoundCtrl.instance.SFX_button();
        // Sets the saved HEADINDEX back to 0 every time play resumes from the popup.
        EncryptedPlayerPrefs.SetInt("HEADINDEX",0);
      RewardPopup.SetActive(false);
      // Needed because SetReward sets Time.timeScale to 0; without it the game and any
      // WaitForSeconds stay frozen.
      Time.timeScale = 1;
      CharacCtrl1.instance.StartMent(0);
    
      int stage = EncryptedPlayerPrefs.GetInt("STAGE",0);

      if(stage != 0)
      {
          // CheckGen is called again only when EnemyGen reports gencheck as false, which avoids
          // restarting a generator that is already running.
          if( EnemyGen.instance.gencheck == false)
       {



            isgetreward = false;
           EnemyGen.instance.CheckGen();

       }

       
         // The HP check is restarted only if a PLAYER-tagged object exists, on CharacCtrl_pvp in
         // PvP and on CharacCtrl1 otherwise.
         if(GameObject.FindGameObjectWithTag ("PLAYER") != null)
            {
                if(ispvp== false)
                {
                 CharacCtrl1.instance.StartCheckHP();
                }
                else
                {
                    CharacCtrl_pvp.instance.StartCheckHP();
                }
                
            }
      
      }


      
    }
    
    /// <summary>
    /// Starts the coroutine that pays out the current clear.
    /// </summary>
    public void GetReward()
    {
      StartCoroutine(GetRewardIE());
    }

    /// <summary>
    /// Adds the reward for the current clear to saved currency and refreshes the counters. Episodes
    /// pay coins, stage 0 only reopens the item reward popup, stages ending in 0 pay diamonds, and
    /// all other stages pay coins. SetReward repeats these tables for display, so any change must
    /// be made in both places.
    /// </summary>
    IEnumerator GetRewardIE()
    {
        if(isepisode == false)
        {
         if(isKor == false)
      {
          ShowInfo("STAGE CLEAR");
      }
      else
      {
          ShowInfo("스테이지 클리어");
      }
        }
      
      
         int stage = EncryptedPlayerPrefs.GetInt("STAGE",0);
        // A save with no COIN or DIAMOND key starts from 30 coins and 10 diamonds before the
        // reward is added.
        int star = EncryptedPlayerPrefs.GetInt("COIN",30);
        int diamond = EncryptedPlayerPrefs.GetInt("DIAMOND",10);
        

         // Episode pay is 2000 coins per episode number, so episode 3 adds 6000. Episodes also
         // skip the STAGE CLEAR message above.
         if(isepisode== true)
         {
             star += (EpiCtrl.instance.epinum * 2000);
             
EncryptedPlayerPrefs.SetInt("COIN",star);
         SetCoinTxt();
         }
         else
         {
// Stage 0 adds no currency; it reopens the popup with item sprite 2.
if(stage == 0)
      {
        ItemRewardImg.sprite = Item_clip[2];

        ItemReward.SetActive(true);

        RewardPopup.SetActive(true);
              
      }

       else if(stage%10 == 0)
        {
            // Diamond tiers rise with each block of ten: 20, 30, 50, 70, 100, 200, 300, 500, then
            // 1000 for stages above 80, so stage 30 pays 50 and stage 90 pays 1000.
            int reward=0;
            if(stage<=10)
            {
                reward = 20;
            }

            else if(stage>10 && stage <=20)
            {
                 reward = 30;

            }
            else if(stage>20 && stage <=30)
            {
                reward = 50;

            }
            else if(stage>30 && stage <=40)
            {
                reward = 70;

            }
            else if(stage>40 && stage <=50)
            {
                reward = 100;

            }
            else if(stage>50 && stage <=60)
            {
                reward = 200;

            }
            else if(stage>60 && stage <=70)
            {
                reward = 300;

            }
            else if(stage>70 && stage <=80)
            {
                reward = 500;

            }
            else if(stage>80)
            {
                reward = 1000;

            }
            
            diamond += reward;
         
         EncryptedPlayerPrefs.SetInt("DIAMOND",diamond);

         SetDiamondTxt();

        }

        else
        {
            // Coin tiers run 1000, 2000, 3000, 5000, 10000, 20000, 50000, 70000, then 100000 above
            // stage 80, so stage 23 pays 3000 and stage 65 pays 50000.
            int reward=0;
            if(stage<=10)
            {
                reward = 1000;
            }

            else if(stage>10 && stage <=20)
            {
                 reward = 2000;

            }
            else if(stage>20 && stage <=30)
            {
                reward = 3000;

            }
            else if(stage>30 && stage <=40)
            {
                reward = 5000;

            }
            else if(stage>40 && stage <=50)
            {
                reward = 10000;

            }
            else if(stage>50 && stage <=60)
            {
                reward = 20000;

            }
            else if(stage>60 && stage <=70)
            {
                reward = 50000;

            }
            else if(stage>70 && stage <=80)
            {
                reward = 70000;

            }
            else if(stage>80)
            {
                reward = 100000;

            }
            
            star += reward;
         
         EncryptedPlayerPrefs.SetInt("COIN",star);

         SetCoinTxt();

        }
         }
      

              // The short wait comes only after everything has been saved.
              yield return new  WaitForSeconds(0.1f);
    }
    

    /// <summary>
    /// Advances the saved episode counter and shows a line of story text picked by the episode just
    /// played.
    /// </summary>
    public void ShowEpiReseult()
    {

 // A missing EPISODE key counts as 1, so the first call stores 2.
 int epinum = EncryptedPlayerPrefs.GetInt("EPISODE",1);
        epinum +=1;
        EncryptedPlayerPrefs.SetInt("EPISODE",epinum);
      if(isKor == false)
      {
          // The message depends on EpiCtrl.instance.epinum rather than the counter just saved; any
          // number outside 1 to 6 shows no text.
          if(EpiCtrl.instance.epinum==1)
          {
              ShowInfo("REVENGE IS START!!!");
          }
          else if(EpiCtrl.instance.epinum==2)
          {
              ShowInfo("GOOD BYE BETRAYER...");
          }
          else if(EpiCtrl.instance.epinum==3)
          {
              ShowInfo("DAD, I WILL TAKE YOUR ARMOR!!");
          }
          else if(EpiCtrl.instance.epinum==4)
          {
              ShowInfo("DAD, KEEP YOUR BODY...");
          }
          else if(EpiCtrl.instance.epinum==5)
          {
              ShowInfo("NO TIME.. LET'S HURRY");
          }
          else if(EpiCtrl.instance.epinum==6)
          {
              ShowInfo("DAD, I HAVE TO FIND MOM FIRST..");
          }
      }
      else
      {
          if(EpiCtrl.instance.epinum==1)
          {
              ShowInfo("복수는 지금부터 시작이다!!!");
          }
          else if(EpiCtrl.instance.epinum==2)
          {
              ShowInfo("잘가라 배신자야...");
          }
          else if(EpiCtrl.instance.epinum==3)
          {
              ShowInfo("아버지 갑옷 잠깐 빌리겠습니다!!");
          }
          else if(EpiCtrl.instance.epinum==4)
          {
              ShowInfo("아버지 조금만 더 버텨주세요...");
          }
          else if(EpiCtrl.instance.epinum==5)
          {
              ShowInfo("시간이 없다.. 서두르자");
          }
          else if(EpiCtrl.instance.epinum==6)
          {
              ShowInfo("아버지, 어머니 먼저 찾아야 겠습니다..");
          }
      }
      
    }

   /// <summary>
   /// Shows the reward popup for the current clear and pauses play. The amounts shown match what
   /// GetRewardIE pays for the same stage and mode. Whatever the branch, enemy generation and HP
   /// checks are stopped and Time.timeScale is set to 0 until StartGamePopup resumes.
   /// </summary>
   public void SetReward()
   {
        isgetreward = false;
       // Any info message still on screen is closed so it does not overlap the popup.
       if(InfoObj.active)
       {
           InfoObj.SetActive(false);
       }
    // All three reward panels are hidden first, so only the one chosen below is shown.
    ItemReward.SetActive(false);
    StarReward.SetActive(false);
    DiamondReward.SetActive(false);
    int stage = EncryptedPlayerPrefs.GetInt("STAGE",0);

    // For stage 0 the popup opens even if the game-over screen is up, and no skill sound plays.
    if(stage == 0)
    {
        ItemRewardImg.sprite = Item_clip[2];

        ItemReward.SetActive(true);

        RewardPopup.SetActive(true);
    }
    else
    {
        
// Episodes show 2000 coins per episode number, the same sum GetRewardIE adds.
if(isepisode == true)
    {
        int star = EpiCtrl.instance.epinum * 2000;
      StarRewardTxt.text = "" + star;
        StarReward.SetActive(true);
    }
    else
    {
        int reward=0;

        // Stages ending in 0 show the diamond table, all others the coin table; both tiers stop
        // rising above stage 80.
        if(stage%10==0)
        {
          if(stage<=10)
            {
                reward = 20;
            }

            else if(stage>10 && stage <=20)
            {
                 reward = 30;

            }
            else if(stage>20 && stage <=30)
            {
                reward = 50;

            }
            else if(stage>30 && stage <=40)
            {
                reward = 70;

            }
            else if(stage>40 && stage <=50)
            {
                reward = 100;

            }
            else if(stage>50 && stage <=60)
            {
                reward = 200;

            }
            else if(stage>60 && stage <=70)
            {
                reward = 300;

            }
            else if(stage>70 && stage <=80)
            {
                reward = 500;

            }
            else if(stage>80)
            {
                reward = 1000;

            }
          
          DiamondRewardTxt.text = "" + reward;

        DiamondReward.SetActive(true);
        }
        else
        {
            if(stage<=10)
            {
                reward = 1000;
            }

            else if(stage>10 && stage <=20)
            {
                 reward = 2000;

            }
            else if(stage>20 && stage <=30)
            {
                reward = 3000;

            }
            else if(stage>30 && stage <=40)
            {
                reward = 5000;

            }
            else if(stage>40 && stage <=50)
            {
                reward = 10000;

            }
            else if(stage>50 && stage <=60)
            {
                reward = 20000;

            }
            else if(stage>60 && stage <=70)
            {
                reward = 50000;

            }
            else if(stage>70 && stage <=80)
            {
                reward = 70000;

            }
            else if(stage>80)
            {
                reward = 100000;

            }
            
         StarRewardTxt.text = "" + reward;

        StarReward.SetActive(true);
        }

 
    }
   
  
    

      // Only non-zero stages reach this sound and the game-over guard below.
      SoundCtrl.instance.SFX_skill();
        // The popup is not opened over a game-over screen, and isStart is set only when it does
        // open.
        if(GameOverobj.active == false)
        {
               RewardPopup.SetActive(true);
        isStart = true;
        }
 
           
    }


        // Runs for every stage, including stage 0.
        EnemyGen.instance.StopGen();
         if(GameObject.FindGameObjectWithTag ("PLAYER") != null)
            {
                if(ispvp== false)
                {
                 CharacCtrl1.instance.StopCheckHP();
                }
                else
                {
                    CharacCtrl_pvp.instance.StopCheckHP();
                }
                    
            }
        // Freezes physics, animation and scaled coroutines until StartGamePopup or the Escape
        // handler sets the scale back to 1.
        Time.timeScale = 0;
   }
   
   /// <summary>
   /// Clears the arena by destroying the PLAYER-tagged object and every object tagged YOU, ITEM,
   /// ITEM_E or ITEM_E2; objects with other tags are left alone.
   /// </summary>
   public void DestroyObj()
   {
        GameObject man = GameObject.FindGameObjectWithTag("PLAYER");
        Destroy(man);
        
        GameObject [] enemies = GameObject.FindGameObjectsWithTag("YOU");
        foreach(var enemy in enemies)
        {
            Destroy(enemy);
        }
        
        GameObject [] weapons = GameObject.FindGameObjectsWithTag("ITEM");
        foreach(var weapon in weapons)
        {
            Destroy(weapon);
        }
        
        GameObject [] enemyWeapons = GameObject.FindGameObjectsWithTag("ITEM_E");
        foreach(var enemyWeapon in enemyWeapons)
        {
            Destroy(enemyWeapon);
        }
        
        GameObject [] enemyWeapons2 = GameObject.FindGameObjectsWithTag("ITEM_E2");
        foreach(var enemyWeapon2 in enemyWeapons2)
        {
            Destroy(enemyWeapon2);
        }
   }
   
   /// <summary>
   /// Shakes the camera 0.1 units on x and 0.08 on y for half a second using iTween.
   /// </summary>
   public void ShakeCam()
   {
        iTween.ShakePosition(Cam, iTween.Hash("x", 0.1f, "y", 0.08f, "time", 0.5f));
   }

    /// <summary>
    /// Plays the click sound and opens the game's store listing in the platform browser.
    /// </summary>
    public void ReviewinExit()
    {
        SoundCtrl.instance.SFX_button();

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.CALROLIA.SticWarrior");
    }

   /// <summary>
   /// Starts the connection report with argument 0 and then asks the application to quit.
   /// </summary>
   public void ExitGame()
   {
       SoundCtrl.instance.SFX_button();
        StartCoroutine(SendConnectIE(0));
        Application.Quit();
   }


    /// <summary>
    /// On pause, saves progress (the main save is skipped while the shop is open) and item prefs.
    /// On resume, reports the connection with argument 1, but only if a pause was recorded.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if(pause)
        {
              bPaused = true;
        // SaveData is skipped while the shop popup is open; SaveItemPrefIE still runs.
        if(Popup_Shop.active==false)
            {
                SaveData();
            }
           
             StartCoroutine(SaveItemPrefIE());
        }
        else if (bPaused == true) //focus back in
        {
            // The flag is cleared so one pause leads to exactly one resume report.
            bPaused = false;
            StartCoroutine(SendConnectIE(1));
        }
    }
    /// <summary>
    /// Sets both UNCONNECT flags to 1 and saves on quit, under the same shop condition as the pause
    /// handler.
    /// </summary>
    void OnApplicationQuit()
    {
        EncryptedPlayerPrefs.SetInt("UNCONNECT",1);
        EncryptedPlayerPrefs.SetInt("UNCONNECT2",1);
       if(Popup_Shop.active==false)
            {
                SaveData();
            }
        StartCoroutine(SaveItemPrefIE());
    }


    /// <summary>
    /// Handles taps that close the credits popup and the Escape (Android back) key, which closes
    /// the topmost panel or pauses and resumes play.
    /// </summary>
    void Update()
    {
        // A tap anywhere closes the credits popup, except in debug mode.
        if(isdebug==false)
        {
             if(Input.GetMouseButtonDown(0))
        {
             if(CreditPopup.active==true)
             {
                 SoundCtrl.instance.SFX_button();
            CreditPopup.SetActive(false);
        }
        }
        }
       
            
   
      

        // Branches are tested in a fixed order: the shop first, then the stage scene, then the
        // home scene. Within each, the first open panel found is the one acted on, so nested
        // panels must be checked before the panels that hold them.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Inner shop panels close one at a time before the shop itself.
            if(Popup_Shop.active==true)
            {
if(CouponBox.active == true)
{
     CouponBox.SetActive(false);
}

else if(StaticUpgradePopup.active == true)
{
     StaticUpgradePopup.SetActive(false);
}

else if(RandomBoxObj.active == true)
{
     RandomBoxObj.SetActive(false);
}

else if(HomeScene.active == true)
{
    // When the shop was opened from home, closing it shows the home UI again.
    EventItem.SetActive(true);
    HomeObj.SetActive(true);
    Popup_Shop.SetActive(false);
}

else
{
    
    // Otherwise the shop closes and itemnum is set back to the saved ITEM value.
    itemnum = EncryptedPlayerPrefs.GetInt("ITEM",0);
    Popup_Shop.SetActive(false);
}
               
            }
            else if(StageScene.active == true)
            {
                        // Back while paused saves the sensitivity setting and closes the pause
                        // popup.
                        if (PausePopup.active==true) {
                            EncryptedPlayerPrefs.SetFloat("SENS", sensval);
                         PausePopup.SetActive(false);
                         
                         
                         // If the reward popup is also open, time stays frozen until
                         // StartGamePopup is used.
                         if(RewardPopup.active == true)
                         { 
                         }
                        else if(ispvp == false)
                        {
                        // In campaign mode play resumes, and for non-zero stages enemy generation
                        // and HP checks restart as StartGamePopup does.
                        isesc = false;
                          Time.timeScale = 1;
                          int stage = EncryptedPlayerPrefs.GetInt("STAGE", 0);
                          
                          if(stage != 0)
	                       {
	                       
	                         EnemyGen.instance.CheckGen();
	                       
                         
                         if(GameObject.FindGameObjectWithTag ("PLAYER") != null)
                         {
                             if(ispvp== false)
                             {
                             CharacCtrl1.instance.StartCheckHP();
                             }
                             else
                             {
                                 CharacCtrl_pvp.instance.StartCheckHP();
                             }
                        }
	                       }
                        }
                        
                        else
                        {
                                            // PvP resume only unfreezes time; no generator or HP
                                            // check is restarted here.
                                            isesc = false;
                          Time.timeScale = 1;
                        }
                        }
                        else if(GameOverobj.active == true)
                        {
                            // Back on the game-over screen reloads the game scene.
                            Application.LoadLevel("GameScene");
                            
                        }
                         else if( RewardPopup.active == true)
                        {
                            // Back on the reward popup acts like its start button.
                            StartGamePopup();
                        }
                         else
                        {
                             // Pausing is refused while EnemyGen's timer or count popup is
                             // showing.
                             if(EnemyGen.instance.TimerPopupObj.active == false && EnemyGen.instance.CountPopupObj.active == false)
                             {
                             isesc = true;
                        EnemyGen.instance.StopGen();
                         
                        
                         if(GameObject.FindGameObjectWithTag ("PLAYER") != null)
                         {
                             if(ispvp== false)
                             {
                             CharacCtrl1.instance.StopCheckHP();
                             }
                             else
                             {
                                 CharacCtrl_pvp.instance.StopCheckHP();
                             }
                        }
                        // Freezes time after stopping the generator and HP check, then shows the
                        // pause popup.
                        Time.timeScale = 0;
                        PausePopup.SetActive(true);
                             }
                         
                        }
                        
                    
            }
            else if(HomeScene.active == true)
            {


                // Home-scene back key: closes the highest-priority open panel, and with none open,
                // shows the exit dialog.
                if(CreditPopup.active == true)
                {
                    CreditPopup.SetActive(false);
                }
                
                else if(CharacInfoObj.active == true)
                {
                    // Closing the character info also closes settings if they were opened from it.
                    if(SettingObj.active== true)
                    {
                        SettingObj.SetActive(false);
                    }
                    CharacInfoObj.SetActive(false);
                    
                }
                               else if(SettingObj.active == true)
                {
                   // Help pages close before the settings panel they sit on.
                   if(HelpObj.active == true || HelpObj_E.active == true)
                   {
                  HelpObj.SetActive(false);
                   HelpObj_E.SetActive(false);
                   }
                   else
                   {
                    SettingObj.SetActive(false);
                   }
                  
                }

                    else if(MakeIDPopup.active == true)
                {
// The back key quits here only in Korean, and at the first press: ShowInfo has just shown
// InfoObj, so the check below is always true.
if(isKor == true)
                    {
                        ShowInfo("한번 더 누르면 종료됩니다");
                        if(InfoObj.active == true)
                        {
                        Application.Quit();
                         
                        }
                       
                    }
                  
                }

                else if(CheckVersionPopup.active == true)
                {
                     // Same Korean-only quit as the MakeIDPopup branch; in English nothing
                     // happens.
                     if(isKor == true)
                    {
                        ShowInfo("한번 더 누르면 종료됩니다");

                         if(InfoObj.active == true)
                        {
                        Application.Quit();
                        }
                       
                    }                    
                }

                else if(PVPPopup.active == true)
                {
                     PVPPopup.SetActive(false);
                }
                  else if(Multobj.active == true)
                {
                    // Nested field screens close innermost first: the boss view returns to the
                    // map, then the field battle closes, then the multiplayer panel.
                    if(FieldBattleObj.active == true)
                    {
if(FiledBossObj.active==true)
{
    FiledBossObj.SetActive(false);
    MapTxtObj.SetActive(true);
}

else
{
     FieldBattleObj.SetActive(false);
}
                       
                    }
                    else
                    {
  Multobj.SetActive(false);
                    }
                    
                }

                  else if(StageSceneObj.active == true)
                {
    StageSceneObj.SetActive(false);
   
  // Leaving stage select resets stagenum to the highest unlocked stage, so it reopens there.
  stagenum = EncryptedPlayerPrefs.GetInt("MAXSTAGE", 1);
  EventItem.SetActive(true);
    HomeObj.SetActive(true);
                }

                 else if(QuestObj.active == true)
                {
    QuestObj.SetActive(false);
     
                }

                else if(ServerCouponPopup.active == true)
                {
                    ServerCouponPopup.SetActive(false);
                }

                else if(DailyCheckobj.active == true)
                {
                    DailyCheckobj.SetActive(false);
                }
                else if(RandomBoxObj.active == true)
                {
                    RandomBoxObj.SetActive(false);
                }
                 

                 else if(SpecialChancePopup.active == true)
                {
                    SpecialChancePopup.SetActive(false);
                }
                else if(ExitObj.active == true)
                {
                    ExitObj.SetActive(false);

                }

                   
                
                else
                {

                    // With no panel open, any info message is hidden and the exit dialog is shown.
                    if(InfoObj.active==true)
            {
                  InfoObj.SetActive(false);             
            }
            SoundCtrl.instance.SFX_button();
        ExitObj.SetActive(true);
                }
                
            }
            
        }
    }
}
