/*
 * A slice of the game controller that talks to a web server through WWW form posts, toggles music,
 * opens the help and shop panels, prices and rolls item upgrades, and returns to the home scene.
 * Progress is kept in EncryptedPlayerPrefs under keys such as "COIN", "ITEM" and "ITEMUP" plus the
 * item number. The upgrade flow shares the fields itemnum, upindex and upgradefee. SetUpgrade
 * reloads upindex and upgradefee for the current itemnum, so it must run after itemnum changes and
 * before UpgradeItem or a luxury roll reads them. The isluxury flag keeps a second luxury roll
 * from starting while one is still waiting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;


public partial class GameCtrl : MonoBehaviour
{
    /// <summary>
    /// Posts rank=1 to urlEnemy and fills the PvP opponent panel and stored opponent stats from a
    /// comma-separated reply of at least 14 fields; index 1 of the reply is never read.
    /// </summary>
    public IEnumerator LoadEnemyInfoIE()
    {


        var form = new WWWForm();

        form.AddField("rank", 1);

        WWW www = new WWW(urlEnemy, form);


        yield return www;


        // The error test comes first in the condition, so a failed request leaves before any field
        // is read, and a short reply leaves before any index above 13 is touched.
        string[] data = www.text.Split(',');

        if (!string.IsNullOrEmpty(www.error) || data.Length < 14)
        {
            yield break;
        }

        string _pid = EncryptedPlayerPrefs.GetString("ID", "DEFAULT");


        // With no saved ID the player is compared as "DEFAULT". A reply naming the player's own ID
        // is not shown as an opponent.
        if (string.Compare(data[0], _pid) == 0)
        {
            // A new coroutine sends a fresh request and this one ends, so the panel is filled only
            // once a reply names someone else.
            StartCoroutine(LoadEnemyInfoIE());
        }
        else
        {
        


            // The opponent name goes on screen and into ENEMY_NAME, which BackHome's PvP loss path
            // sits beside via ENEMY_WIN.
            YouNameTxt.text = data[0];

            EncryptedPlayerPrefs.SetString("ENEMY_NAME", data[0]);

            // int.Parse and float.Parse throw if the reply has a field that is not a number, so the
            // panel stays half filled.
            int enemy_win = int.Parse(data[2]);
            int enemy_lose = int.Parse(data[3]);
            EncryptedPlayerPrefs.SetInt("ENEMY_WIN", enemy_win);
            EncryptedPlayerPrefs.SetInt("ENEMY_LOSE", enemy_lose);


            // Fields 4 to 6 are whole item numbers, fields 7 to 12 are decimal stats, and field 13
            // is kept as raw text in pvp_jewel.
            pvp_itemnum = int.Parse(data[4]);
            pvp_helmetnum = int.Parse(data[5]);
            pvp_bodynum = int.Parse(data[6]);

            pvp_power = float.Parse(data[7]);
            pvp_defense = float.Parse(data[8]);
            pvp_critical = float.Parse(data[9]);
            pvp_delay = float.Parse(data[10]);

            pvp_con = float.Parse(data[11]);
            pvp_exact = float.Parse(data[12]);

            pvp_jewel = data[13];

            // Only power and defense are shown; the other parsed values stay in the pvp_ fields
            // for later use.
            YouPowerTxt.text = "" + pvp_power;
            YouDefenseTxt.text = "" + pvp_defense;




            if (string.IsNullOrEmpty(www.error))
            {
            }
        }

    }

    public void LoadRank()
    {
        StartCoroutine(LoadRankIE());
    }

    /// <summary>
    /// Posts rank=1 to urlRank and expects at least nine fields, read as three records of ID, wins
    /// and losses at offsets 0, 3 and 6. For example "a,5,2,b,4,3,c,1,0" shows a first with "( 5
    /// WIN 2 LOSE )" in English.
    /// </summary>
    public IEnumerator LoadRankIE()
    {


        var form = new WWWForm();

        form.AddField("rank", 1);

        WWW www = new WWW(urlRank, form);


        yield return www;


        string[] data = www.text.Split(',');

        if (!string.IsNullOrEmpty(www.error) || data.Length < 9)
        {
            yield break;
        }
        

        
        TopRankIDtxt.text = data[0];
        Top2RankIDtxt.text = data[3];
        Top3RankIDtxt.text = data[6];



        // isKor only picks the words around the numbers; the same reply fields fill both
        // languages.
        if (isKor == true)
        {
            TopRankWintxt.text = "( " + data[1] + " 승 " + data[2] + " 패 )";
            Top2RankWintxt.text = "( " + data[4] + " 승 " + data[5] + " 패 )";
            Top3RankWintxt.text = "( " + data[7] + " 승 " + data[8] + " 패 )";
        }
        else
        {
            TopRankWintxt.text = "( " + data[1] + " WIN " + data[2] + " LOSE )";
            Top2RankWintxt.text = "( " + data[4] + " WIN " + data[5] + " LOSE )";
            Top3RankWintxt.text = "( " + data[7] + " WIN " + data[8] + " LOSE )";

        }

        Debug.Log(www.text);

        if (string.IsNullOrEmpty(www.error))
        {
        }
    }



    public void LoadData()
    {
        StartCoroutine(LoadScore());
    }



    /// <summary>
    /// Posts the saved ID, or "DEFAULT" when none is stored, as pid to urlLoad.
    /// </summary>
    public IEnumerator LoadScore()
    {

        string _id = EncryptedPlayerPrefs.GetString("ID", "DEFAULT");

        var form = new WWWForm();
        form.AddField("pid", _id);

        WWW www = new WWW(urlLoad, form);

        

        yield return www;

       

        string[] data = www.text.Split(',');



        if (string.IsNullOrEmpty(www.error))
        {




        }
    }

    /// <summary>
    /// Reads the first three comma-separated fields. A string with fewer than three fields throws
    /// on indexing. The empty check stops int.Parse from seeing an empty field, but other text that
    /// is not a number still throws.
    /// </summary>
    public void SplitData(string www)
    {
        string[] data = www.Split(',');

        if (data[0] != string.Empty && int.Parse(data[0]) != 0)
        {
        }

        if (data[1] != string.Empty && int.Parse(data[1]) != 0)
        {
        }

        if (data[2] != string.Empty && int.Parse(data[2]) != 0)
        {
        }

       


    }


    /// <summary>
    /// MUSIC defaults to 1, meaning on, and this flips it between 0 and 1; any other stored value
    /// leaves it and the label unchanged.
    /// </summary>
    public void SoundClick_Pause()
    {
       
        SoundCtrl.instance.SFX_button();

        int music = EncryptedPlayerPrefs.GetInt("MUSIC", 1);

        if (music == 0)
        {
            EncryptedPlayerPrefs.SetInt("MUSIC", 1);
            soundtxt.text = "ON";

            // PlayMusic reads MUSIC again, so it must come after the write of 1 or it would see
            // the old 0 and stay silent.
            PlayMusic();
        }
        else if (music == 1)
        {
            EncryptedPlayerPrefs.SetInt("MUSIC", 0);
            soundtxt.text = "OFF";
            StopMusic();
        }
    }

    /// <summary>
    /// Stop before Play restarts the clip from its start instead of leaving a running one alone;
    /// nothing plays while MUSIC is not 1.
    /// </summary>
    public void PlayMusic()
    {
        int music = EncryptedPlayerPrefs.GetInt("MUSIC", 1);

        if (music == 1)
        {
            sfx.Stop();
            sfx.Play();
        }
    }

    
    public void StopMusic()
    {
        sfx.Stop();
    }

   

    

    /// <summary>
    /// Closes the info popup first so it is not left over the help panel, then opens the Korean or
    /// English help object.
    /// </summary>
    public void OpenHelp()
    {
        if(InfoObj.active == true)
        {
            InfoObj.SetActive(false);
        }

        SoundCtrl.instance.SFX_button();

        if (isKor == true)
            HelpObj.SetActive(true);
        else
            HelpObj_E.SetActive(true);
    }

    /// <summary>
    /// Sets the upgrade label, reloads upindex, prices the next upgrade from item tier and level,
    /// then applies a discount from the FIELD1, FIELD4 and FIELD10 flags.
    /// </summary>
    public void SetUpgrade()
    {
        UpgradeBtn.SetActive(true);


        // Items up to 43 get POWER UP, 44 to 57 and 61 to 77 get DEFENSE UP, and 58 to 60 or above
        // 77 hide the button; the fee below is still computed for them.
        if(itemnum <= 43)
        {
            itemupgradetxt.text = "POWER UP";
        }
        else if(itemnum > 43 && itemnum <= 57)
        {
            itemupgradetxt.text = "DEFENSE UP";
        }
        else if(itemnum > 60 && itemnum <= 77)
        {
            itemupgradetxt.text = "DEFENSE UP";
        }
        else
        {
            UpgradeBtn.SetActive(false);
        }




        // upindex is reloaded from storage here, which is what UpgradeItem and both luxury rolls
        // later add one to.
        upindex = EncryptedPlayerPrefs.GetInt("ITEMUP" + itemnum, 0);

        

        // Fee is (base + itemnum × step) × (upindex + 1); e.g. item 5 at level 2 costs (100 + 50)
        // × 3 = 450. Items 44 to 69 and above 77 use the last branch, so item 50 at level 0 costs
        // 500 + 5000 = 5500.
        if(itemnum <= 11)
        {
            upgradefee = ((100 + (itemnum * 10)) * (upindex + 1));
        }
        else if (itemnum >= 12 && itemnum <= 19)
        {
            upgradefee = ((1000 + (itemnum * 20)) * (upindex + 1));
        }
        else if (itemnum >= 20 && itemnum <= 27)
        {
            upgradefee = ((3000 + (itemnum * 30)) * (upindex + 1));
        }
        else if (itemnum >= 28 && itemnum <= 35)
        {
            upgradefee = ((5000 + (itemnum * 100)) * (upindex + 1));
        }
        else if (itemnum >= 36 && itemnum <= 43)
        {
            upgradefee = ((10000 + (itemnum * 1000)) * (upindex + 1));
        }
        else if (itemnum >= 70 && itemnum <= 77)
        {
            upgradefee = ((20000 + (itemnum * 300)) * (upindex + 1));
        }
        else
        {
            upgradefee = ((500 + (itemnum * 100)) * (upindex + 1));
        }







        // Each flag counts only when it equals 1. All three give ×0.4, FIELD1 and FIELD4 ×0.5,
        // FIELD1 and FIELD10 ×0.6, FIELD4 and FIELD10 ×0.7, FIELD1 alone ×0.7, FIELD4 alone ×0.8,
        // FIELD10 alone ×0.9, and none leaves the fee whole. Round to hundredths, then the int
        // cast drops the fraction; e.g. 450 with all three gives 180.
        int _field1 = EncryptedPlayerPrefs.GetInt("FIELD1", 0);
        int _field4 = EncryptedPlayerPrefs.GetInt("FIELD4", 0);
        int _field10 = EncryptedPlayerPrefs.GetInt("FIELD10", 0);

        if(_field1 == 1 && _field4 == 1 && _field10 == 1)
        {
            upgradefee = (int)(Mathf.Round((upgradefee * (0.4f)) / 0.01f) * 0.01f);
        }
        else if(_field1 == 1 && _field4 == 1 && _field10 == 0)
        {
            upgradefee = (int)(Mathf.Round((upgradefee * (0.5f)) / 0.01f) * 0.01f);
        }
        else if (_field1 == 1 && _field4 == 0 && _field10 == 1)
        {
            upgradefee = (int)(Mathf.Round((upgradefee * (0.6f)) / 0.01f) * 0.01f);
        }
        else if (_field1 == 0 && _field4 == 1 && _field10 == 1)
        {
            upgradefee = (int)(Mathf.Round((upgradefee * (0.7f)) / 0.01f) * 0.01f);
        }
        else if (_field1 == 1 && _field4 == 0 && _field10 == 0)
        {
            upgradefee = (int)(Mathf.Round((upgradefee * (0.7f)) / 0.01f) * 0.01f);
        }
        else if (_field1 == 0 && _field4 == 1 && _field10 == 0)
        {
            upgradefee = (int)(Mathf.Round((upgradefee * (0.8f)) / 0.01f) * 0.01f);
        }
        else if (_field1 == 0 && _field4 == 0 && _field10 == 1)
        {
            upgradefee = (int)(Mathf.Round((upgradefee * (0.9f)) / 0.01f) * 0.01f);
        }

        upgradefeetxt.text = "" + upgradefee;
    }

    /// <summary>
    /// Realtime waiting keeps the 0.28-second flash working even when Time.timeScale is 0.
    /// </summary>
    private IEnumerator ShowUpgradeParticle()
    {
        UpgradeParticle.SetActive(true);
        yield return new WaitForSecondsRealtime(0.28f);
        UpgradeParticle.SetActive(false);
       
    }

    /// <summary>
    /// Refused while StageScene is active. Otherwise, if no roll is running, it takes the fee from
    /// the last SetUpgrade call out of COIN, which defaults to 30, before the roll. The fee is
    /// spent whether the roll then succeeds or fails.
    /// </summary>
    public void LuxuryUpgradeItem()
    {
        if (StageScene.active == true)
        {
            if (isKor == true)
            {
                ShowInfo("게임 중 고급강화는 불가합니다");
            }
            else
            {
                ShowInfo("YOU CAN'T LUXURY UPGRADE IN GAME");
            }
        }
        else
        {
            if (isluxury == false)
            {

                int _coin = EncryptedPlayerPrefs.GetInt("COIN", 30);

                _coin -= upgradefee;

                EncryptedPlayerPrefs.SetInt("COIN", _coin);

                SetCoinTxt();


                StartCoroutine(LoadUpgradeItemIE());

            }
        }
       
    }

    /// <summary>
    /// Same guard and charge as LuxuryUpgradeItem, but it starts the roll whose success chance is
    /// doubled.
    /// </summary>
    public void LuxuryUpgradeItem_Video()
    {
        if (StageScene.active == true)
        {
            if (isKor == true)
            {
                ShowInfo("게임 중 고급강화는 불가합니다");
            }
            else
            {
                ShowInfo("YOU CAN'T LUXURY UPGRADE IN GAME");
            }
        }
        else
        {
            if (isluxury == false)
            {

                int _coin = EncryptedPlayerPrefs.GetInt("COIN", 30);

                _coin -= upgradefee;

                EncryptedPlayerPrefs.SetInt("COIN", _coin);

                SetCoinTxt();


                StartCoroutine(LoadUpgradeItemVideoIE());

            }
        }

    }

    /// <summary>
    /// isluxury is set at once so a second call during the 3.5-second wait is ignored until the end
    /// of this coroutine.
    /// </summary>
    private IEnumerator LoadUpgradeItemVideoIE()
    {
        isluxury = true;

        int statitic = 0;

        int up = EncryptedPlayerPrefs.GetInt("ITEMUP" + itemnum, 0);

        // Levels 10 to 25 start at 80% and lose 5 per level, so 10 gives 80 and 25 gives 5; any
        // other level, such as 26 and up, gets a flat 3.
        if (up >= 10 && up <= 25)
        {
            statitic = 80 - ((up - 10) * 5);
        }
        else
        {
            statitic = 3;
        }

        int _field3 = EncryptedPlayerPrefs.GetInt("FIELD3", 0);
        int _field7 = EncryptedPlayerPrefs.GetInt("FIELD7", 0);
        int _field11 = EncryptedPlayerPrefs.GetInt("FIELD11", 0);

        // FIELD3, FIELD7 and FIELD11 add a bonus by combination, from 35 for all three down to 5
        // for FIELD11 alone, and nothing when none equals 1.
        if (_field3 == 1 && _field7 == 1 && _field11 == 1)
        {
            statitic += 35;
        }
        else if (_field3 == 1 && _field7 == 1 && _field11 == 0)
        {
            statitic += 30;
        }
        else if (_field3 == 1 && _field7 == 0 && _field11 == 1)
        {
            statitic += 25;
        }
        else if (_field3 == 0 && _field7 == 1 && _field11 == 1)
        {
            statitic += 15;
        }
        else if (_field3 == 1 && _field7 == 0 && _field11 == 0)
        {
            statitic += 20;
        }
        else if (_field3 == 0 && _field7 == 1 && _field11 == 0)
        {
            statitic += 10;
        }
        else if (_field3 == 0 && _field7 == 0 && _field11 == 1)
        {
            statitic += 5;
        }


        // The popup shakes for 2.5 seconds while the wait lasts 3.5 seconds of scaled time, so the
        // roll stalls if timeScale is 0.
        iTween.ShakePosition(StaticUpgradePopup, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 2.5f));

        yield return new WaitForSeconds(3.5f);

      

        // Random.Range with ints excludes the top, giving 0 to 99. A roll below the chance
        // succeeds, so a chance of 100 always wins.
        int rnd = UnityEngine.Random.Range(0, 100);

        // Doubling happens before the cap; e.g. level 12 with only FIELD3 is 70 + 20 = 90, doubled
        // to 180, capped to 100.
        statitic *= 2;

        if (statitic >= 100)
        {
            statitic = 100;
        }

        if (rnd >= statitic)
        {
            // Failure sets the level back to 10, not 0. The SetUpgrade call below reloads upindex,
            // so the field matches the stored 10.
            EncryptedPlayerPrefs.SetInt("ITEMUP" + itemnum, 10);

            SetItemUpgradeTxt();
            SetUpgrade();
            SetItemSpec();

            StaticUpgradePopup.SetActive(false);
            if (isKor == true)
            {
                ShowInfo("강화 실패...");
            }
            else
            {
                ShowInfo("UPGRADE FAIL...");
            }




        }
        else
        {
            // Success builds on upindex rather than the stored level read above, so it relies on
            // SetUpgrade having loaded upindex for this itemnum.
            upindex += 1;
            EncryptedPlayerPrefs.SetInt("ITEMUP" + itemnum, upindex);

            SetItemUpgradeTxt();
            SetUpgrade();
            SetItemSpec();

            StaticUpgradePopup.SetActive(false);
            

            if (isKor == true)
            {
                ShowInfo(""+upindex+"강화 성공!!!");
                
            }
            else
            {
                ShowInfo(""+upindex+"UPGRADE SUCCESS!!!");
            }

        }

        // isluxury is cleared only after the end of the frame, once the refreshed UI and message
        // are in place.
        yield return new WaitForEndOfFrame();

        isluxury = false;


    }

    /// <summary>
    /// The same roll as the video variant but without doubling, and the 100 cap is applied before
    /// the wait; e.g. level 10 with all three flags is 80 + 35 = 115, capped to 100.
    /// </summary>
    private IEnumerator LoadUpgradeItemIE()
    {
        isluxury = true;

        int statitic = 0;

        int up = EncryptedPlayerPrefs.GetInt("ITEMUP" + itemnum, 0);

        if(up >= 10 && up <= 25)
        {
            statitic = 80 - ((up - 10) * 5);
        }
        else
        {
            statitic = 3;
        }

        int _field3 = EncryptedPlayerPrefs.GetInt("FIELD3", 0);
        int _field7 = EncryptedPlayerPrefs.GetInt("FIELD7", 0);
        int _field11 = EncryptedPlayerPrefs.GetInt("FIELD11", 0);

        if (_field3 == 1 && _field7 == 1 && _field11 == 1)
        {
            statitic += 35;
        }
        else if (_field3 == 1 && _field7 == 1 && _field11 == 0)
        {
            statitic += 30;
        }
        else if (_field3 == 1 && _field7 == 0 && _field11 == 1)
        {
            statitic += 25;
        }
        else if (_field3 == 0 && _field7 == 1 && _field11 == 1)
        {
            statitic += 15;
        }
        else if (_field3 == 1 && _field7 == 0 && _field11 == 0)
        {
            statitic += 20;
        }
        else if (_field3 == 0 && _field7 == 1 && _field11 == 0)
        {
            statitic += 10;
        }
        else if (_field3 == 0 && _field7 == 0 && _field11 == 1)
        {
            statitic += 5;
        }



       
        if(statitic >=100)
        {
            statitic = 100;
        }

        iTween.ShakePosition(StaticUpgradePopup, iTween.Hash("x",0.1f,"y",0.1f, "time", 2.5f));

        yield return new WaitForSeconds(3.5f);

        int rnd = UnityEngine.Random.Range(0, 100);

        if(rnd >= statitic)
        {
            EncryptedPlayerPrefs.SetInt("ITEMUP" + itemnum, 10);

            SetItemUpgradeTxt();
            SetUpgrade();
            SetItemSpec();

            StaticUpgradePopup.SetActive(false);
            if (isKor == true)
            {
                ShowInfo("강화 실패...");
            }
            else
            {
                ShowInfo("UPGRADE FAIL...");
            }




        }
        else
        {
            upindex += 1;
            EncryptedPlayerPrefs.SetInt("ITEMUP" + itemnum, upindex);

            SetItemUpgradeTxt();
            SetUpgrade();
            SetItemSpec();

            StaticUpgradePopup.SetActive(false);
            if (isKor == true)
            {
                ShowInfo("" + upindex + "강화 성공!!!");
               
            }
            else
            {
                ShowInfo("" + upindex + "UPGRADE SUCCESS!!!");
            }
        }

        yield return new WaitForEndOfFrame();

        isluxury = false;

    }

    /// <summary>
    /// Coins are tested before level, so a player short of coins at level 50 or more sees the STAR
    /// message, not MAX. Levels below 10 are bought directly for one level each. Levels 10 to 49
    /// only open the luxury popup here, and the charge comes later from the luxury methods.
    /// </summary>
    public void UpgradeItem()
    {

        SoundCtrl.instance.SFX_button();

        int _coin = EncryptedPlayerPrefs.GetInt("COIN", 30);

        int up = EncryptedPlayerPrefs.GetInt("ITEMUP" + itemnum, 0);

        if (_coin >= upgradefee && up < 10)
        {

            _coin -= upgradefee;

            EncryptedPlayerPrefs.SetInt("COIN", _coin);

            SetCoinTxt();

            // Adds to the field, not to up, so the stored level moves on from whatever SetUpgrade
            // last loaded.
            upindex += 1;
            EncryptedPlayerPrefs.SetInt("ITEMUP" + itemnum, upindex);

            SetItemUpgradeTxt();
            SetUpgrade();
            SetItemSpec();
        }
        else if(_coin >= upgradefee && up >= 10 && up < 50)
        {
            if (InfoObj.active == true)
            {
                InfoObj.SetActive(false);
            }

            if (StageScene.active == true)
            {
                if (isKor == true)
                {
                    ShowInfo("게임 중 고급강화는 불가합니다");
                }
                else
                {
                    ShowInfo("YOU CAN'T LUXURY UPGRADE IN GAME");
                }
            }

            else
            {



                // Uses the same chance formula and bonus table as LoadUpgradeItemIE. The displayed
                // percentage is therefore the plain roll's chance; the video roll doubles it.
                if (up >= 10 && up <= 25)
                {
                    int statitic = 80 - ((up - 10) * 5);

                    int _field3 = EncryptedPlayerPrefs.GetInt("FIELD3", 0);
                    int _field7 = EncryptedPlayerPrefs.GetInt("FIELD7", 0);
                    int _field11 = EncryptedPlayerPrefs.GetInt("FIELD11", 0);

                    if (_field3 == 1 && _field7 == 1 && _field11 == 1)
                    {
                        statitic += 35;
                    }
                    else if (_field3 == 1 && _field7 == 1 && _field11 == 0)
                    {
                        statitic += 30;
                    }
                    else if (_field3 == 1 && _field7 == 0 && _field11 == 1)
                    {
                        statitic += 25;
                    }
                    else if (_field3 == 0 && _field7 == 1 && _field11 == 1)
                    {
                        statitic += 15;
                    }
                    else if (_field3 == 1 && _field7 == 0 && _field11 == 0)
                    {
                        statitic += 20;
                    }
                    else if (_field3 == 0 && _field7 == 1 && _field11 == 0)
                    {
                        statitic += 10;
                    }
                    else if (_field3 == 0 && _field7 == 0 && _field11 == 1)
                    {
                        statitic += 5;
                    }


                    if (statitic >= 100)
                    {
                        statitic = 100;
                    }

                    LuxuryUpgradeTxt.text = "강화확률 : " + statitic + "%";


                }
                else
                {
                    int statitic = 3;


                    int _field3 = EncryptedPlayerPrefs.GetInt("FIELD3", 0);
                    int _field7 = EncryptedPlayerPrefs.GetInt("FIELD7", 0);
                    int _field11 = EncryptedPlayerPrefs.GetInt("FIELD11", 0);

                    if (_field3 == 1 && _field7 == 1 && _field11 == 1)
                    {
                        statitic += 35;
                    }
                    else if (_field3 == 1 && _field7 == 1 && _field11 == 0)
                    {
                        statitic += 30;
                    }
                    else if (_field3 == 1 && _field7 == 0 && _field11 == 1)
                    {
                        statitic += 25;
                    }
                    else if (_field3 == 0 && _field7 == 1 && _field11 == 1)
                    {
                        statitic += 15;
                    }
                    else if (_field3 == 1 && _field7 == 0 && _field11 == 0)
                    {
                        statitic += 20;
                    }
                    else if (_field3 == 0 && _field7 == 1 && _field11 == 0)
                    {
                        statitic += 10;
                    }
                    else if (_field3 == 0 && _field7 == 0 && _field11 == 1)
                    {
                        statitic += 5;
                    }

                    if (statitic >= 100)
                    {
                        statitic = 100;
                    }

                    LuxuryUpgradeTxt.text = "강화확률 : " + statitic + "%";
                }

                // The popup opens only outside a stage; inside one, the message above is shown
                // instead.
                StaticUpgradePopup.SetActive(true);
            }
        }

        else if (_coin < upgradefee)
        {
            if (isKor != true)
                ShowInfo("YOU NEED MORE STAR");
            else
                ShowInfo("STAR가 부족 합니다");
        }
        else if(up >= 50)
        {
            if(isKor != true)
            {
                ShowInfo("MAX UPGRADE");
            }
            else
            {
                ShowInfo("업그레이드 최대치 초과");
            }
        }

       

    }

    public void OpenShop()
    {
        StartCoroutine(OpenShopIE());
    }

    /// <summary>
    /// When MAKEID is 1, it waits for LoadFieldBossListIE to finish before building the shop panel.
    /// </summary>
    private IEnumerator OpenShopIE()
    {
        if (InfoObj.active == true)
        {
            InfoObj.SetActive(false);
        }

        int makeid = EncryptedPlayerPrefs.GetInt("MAKEID", 0);

        if(makeid == 1)
        {
            yield return StartCoroutine(LoadFieldBossListIE());
        }

        EventItem.SetActive(false);
        HomeObj.SetActive(false);
        SoundCtrl.instance.SFX_button();

        // Opening the shop clears the new-item flag and hides its marker.
        int newitem = EncryptedPlayerPrefs.GetInt("NEWITEM", 0);

        if (newitem == 1)
        {
            EncryptedPlayerPrefs.SetInt("NEWITEM", 0);
            NewItemObj.SetActive(false);
        }

        // The shop resets to section 0, labelled as the weapon section.
        itemsection = 0;

        // The shop always opens on the weapon section, and browsing reaches items 0 to 43.
        leftlimit = 1;
        rightlimit = 43;

        if (isKor == true)
        {
            ItemSectiontxt.text = "무기";
        }
        else
        {
            ItemSectiontxt.text = "WEAPON";
        }

       

        // The stored item number indexes Item_clip directly, so it must be within that array or
        // the sprite line throws.
        itemnum = EncryptedPlayerPrefs.GetInt("ITEM", 0);

        SetCoinTxt();
        SetDiamondTxt();


        DefenseSpec.SetActive(false);
        PowerSpec.SetActive(true);


        Item_img.sprite = Item_clip[itemnum];

        // SetUpgrade runs before SetItemSection so the fee and label already belong to the stored
        // item when the panel opens.
        SetUpgrade();

        contxt.text = "USE";

        tmpShieldTxt.text = "";
        LockIMG.SetActive(false);
        BuyBtn.SetActive(false);

        InappBuyBtn.SetActive(false);

        CheckBuy.SetActive(true);


        SetItemSection();

        Popup_Shop.SetActive(true);
        Buttons.SetActive(true);
        ItemSpecObj.SetActive(true);
        ItemIMGObj.SetActive(true);
        HomeBtn.SetActive(false);
        StartBtn.SetActive(false);
        ItemBtn.SetActive(false);
    }

  


    /// <summary>
    /// Saves sensitivity, adds this run's headnum to HEADTOTAL and reports it to the Social
    /// leaderboard, whose callback does nothing either way. It then counts an unfinished PvP match
    /// as a loss and reloads GameScene.
    /// </summary>
    public void BackHome()
    {

        EncryptedPlayerPrefs.SetFloat("SENS", sensval);

        int headtotal = EncryptedPlayerPrefs.GetInt("HEADTOTAL", 0);
        headtotal += headnum;

        EncryptedPlayerPrefs.SetInt("HEADTOTAL", headtotal);
        UnityEngine.Social.ReportScore(headtotal, "YOUR_LEADERBOARD_ID", (bool success) =>
        {
            if (success)
            {

            }
        });



        // timeScale goes back to 1 so a paused game does not carry a frozen clock into the
        // reloaded scene.
        Time.timeScale = 1;

        // Leaving during PvP adds one to the player's LOSE and the opponent's ENEMY_WIN before
        // SavePvPResult runs.
        if (ispvpstart == true)
        {
            int lose = EncryptedPlayerPrefs.GetInt("LOSE", 0);
            lose += 1;
            EncryptedPlayerPrefs.SetInt("LOSE", lose);

            int enemy_win = EncryptedPlayerPrefs.GetInt("ENEMY_WIN", 0);
            enemy_win += 1;
            EncryptedPlayerPrefs.SetInt("ENEMY_WIN", enemy_win);

            SavePvPResult();
            

        }

        Application.LoadLevel("GameScene");
    }


}
