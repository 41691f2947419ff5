/*
 * Handles the menu-side features of the game controller: the character sheet, five repeating
 * quests, the settings and info popups, a random item box, coupon redemption, sample-item unlocks
 * and a hidden click reward. Nearly all state is kept in EncryptedPlayerPrefs under string keys,
 * so the methods cooperate through those keys rather than through fields. For example, each
 * GetQuest_ method raises the stored quest target that its SetQuest_ partner and the CheckQuest_
 * polling coroutine read back. Rewards are paid by reading COIN or DIAMOND, adding to it and
 * writing it back, then calling SetCoinTxt or SetDiamondTxt to refresh the display. Coupons and
 * box rolls unlock an item by writing 1 to an ITEM key followed by the item index, the same index
 * used into Item_clip and the item text arrays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public partial class GameCtrl : MonoBehaviour
{
    //CharacInfoObj
    #region GetCharacSpec
    public void SetCharacSpec()
    {
        // The stored values are indices relative to their slot; the default of 0 selects the first
        // entry of each range used below.
        helmetnum = EncryptedPlayerPrefs.GetInt ("HELMET", 0);
        bodynum = EncryptedPlayerPrefs.GetInt ("BODY", 0);
        itemnum = EncryptedPlayerPrefs.GetInt ("ITEM", 0);

        // Item_clip holds all item sprites in one array: helmets start at offset 44 and armor at
        // 61, while the carried item uses its own index, so helmetnum 1 shows Item_clip[45], which
        // matches the helmet indices rolled by GenRandomBoxIE.
        ChracHelmet_img.GetComponent<SpriteRenderer> ().sprite = Item_clip [helmetnum + 44];
        ChracArmor_img.GetComponent<SpriteRenderer> ().sprite = Item_clip [bodynum + 61];
        ChracItem_img.GetComponent<SpriteRenderer> ().sprite = Item_clip [itemnum];

        // All seven jewel slots are hidden first so a slot stays visible only while its flag is
        // currently set; jewel must hold at least seven objects.
        for (int i = 1; i <= 7; i++)
        {
            jewel [i - 1].SetActive (false);
        }
        for (int k = 1; k <= 7; k++)
        {
            // Jewel keys are numbered 1 to 7 while the array is 0-based, hence k - 1; any stored
            // value other than 1 leaves the slot hidden.
            int jew = EncryptedPlayerPrefs.GetInt ("JEWEL" + k, 0);
            if (jew == 1) {
                jewel [k - 1].SetActive (true);
            } 
        }

        SetUpgradeItemSpec ();
    }
    #endregion

    #region CheckQuest
    /// <summary>
    /// Polls every 2 seconds for as long as the coroutine runs, and shows the NewQuestObj badge
    /// once the best stage reaches the current target, e.g. MAXSTAGE 5 over QUESTSTAGE 5 gives 1.0;
    /// the badge is not shown while the quest popup is open and only OpenQuestPopup hides it again.
    /// </summary>
    IEnumerator CheckQuest_Stage()
    {
        while (true) {
            float ratio = 0;
            int stage = EncryptedPlayerPrefs.GetInt ("MAXSTAGE", 1);
            int total = EncryptedPlayerPrefs.GetInt ("QUESTSTAGE", 5);
            // Both operands are cast to float so the ratio is not truncated by integer division,
            // e.g. 4 / 5 gives 0.8 rather than 0.
            ratio = (float)stage / (float)total;
            if (ratio >= 1f && !QuestObj.active) {
                NewQuestObj.SetActive (true);
            }
            yield return new WaitForSeconds (2f);
        }
    }
    /// <summary>
    /// Same polling as CheckQuest_Stage, comparing the headshot total against the QUESTHEAD target,
    /// which starts at 50.
    /// </summary>
    IEnumerator CheckQuest_Headshot()
    {
        while (true) {
            float ratio = 0;
            int head = EncryptedPlayerPrefs.GetInt ("HEADTOTAL", 1);
            int total = EncryptedPlayerPrefs.GetInt ("QUESTHEAD", 50);
            ratio = (float)head / (float)total;
            if (ratio >= 1f && !QuestObj.active) {
                NewQuestObj.SetActive (true);
            }
            yield return new WaitForSeconds (2f);
        }
    }
    /// <summary>
    /// Same polling on the PvP win count against QUESTPVP, which starts at 10.
    /// </summary>
    IEnumerator CheckQuest_Pvp()
    {
        while (true) {
            float ratio = 0;
            int win = EncryptedPlayerPrefs.GetInt ("WIN", 0);
            int total = EncryptedPlayerPrefs.GetInt ("QUESTPVP", 10);
            ratio = (float)win / (float)total;
            if (ratio >= 1f && !QuestObj.active) {
                NewQuestObj.SetActive (true);
            }
            yield return new WaitForSeconds (2f);
        }
    }
    /// <summary>
    /// Same polling on the PvP loss count against QUESTPVP2, which starts at 10.
    /// </summary>
    IEnumerator CheckQuest_Pvp2()
    {
        while (true) {
            float ratio = 0;
            int lose = EncryptedPlayerPrefs.GetInt ("LOSE", 0);
            int total = EncryptedPlayerPrefs.GetInt ("QUESTPVP2", 10);
            ratio = (float)lose / (float)total;
            if (ratio >= 1f && !QuestObj.active) {
                NewQuestObj.SetActive (true);
            }
            yield return new WaitForSeconds (2f);
        }
    }
    /// <summary>
    /// The video quest has a fixed target of 20 rather than a stored one, because claiming it
    /// resets the VIDEO count to 0 instead of raising a target.
    /// </summary>
    IEnumerator CheckQuest_Video()
    {
        while (true) {
            float ratio = 0;
            int video = EncryptedPlayerPrefs.GetInt ("VIDEO", 0);
            ratio = (float)video / 20f;
            if (ratio >= 1f && !QuestObj.active) {
                NewQuestObj.SetActive (true);
            }
            yield return new WaitForSeconds (2f);
        }
    }
    #endregion

    #region OpenQuestPopup
    public void CloseQuestPopup()
    {
        QuestObj.SetActive (false);
    }

    /// <summary>
    /// Hides the info popup, clears the new-quest badge and rebuilds every quest row from the
    /// stored counts before the popup appears, so the rows match current progress when shown.
    /// </summary>
    public void OpenQuestPopup()
    {
        if (InfoObj.active)
        {
            InfoObj.SetActive (false);
        }

        NewQuestObj.SetActive (false);

        SetQuest_Stage ();
        SetQuest_Headshot ();
        SetQuest_Pvp ();
        SetQuest_Pvp2 ();
        SetQuest_Video ();

        SoundCtrl.instance.SFX_button ();
        QuestObj.SetActive (true);
    }

    public void SetQuest_Stage()
    {
        float barfill = 0f;

        int stage = EncryptedPlayerPrefs.GetInt ("MAXSTAGE", 1);
        int total = EncryptedPlayerPrefs.GetInt ("QUESTSTAGE", 5);
        // The coin reward scales with the target, so the first target of 5 pays 500 and the next
        // one, 10, pays 1000.
        int reward = total * 100;

        // Targets grow in steps of 5, so the bar shows progress through the last step only: with
        // total 10 and stage 7, forbar is 5 - 3 = 2 and the fill is 0.4; once stage passes the
        // target the fill is pinned at 1.
        if (total - stage >= 0) {
            int forbar = 5 - (total - stage);
            barfill = forbar * 0.2f;
        }
        else {
            barfill = 1f;
        }

        // The row shows the target stage, not the current stage.
        Quest_Stage_txt.text = "" + total;
        Quest_Stage_reward_txt.text = "" + reward;
        Quest_Stage_Bar.fillAmount = barfill;
    }

    /// <summary>
    /// Pays only when the stored progress has reached the target; otherwise the click just plays
    /// the button sound. After paying it raises QUESTSTAGE by 5 and redraws the row, so one stage
    /// count cannot be claimed twice against the same target.
    /// </summary>
    public void GetQuest_Stage()
    {
        SoundCtrl.instance.SFX_button ();

        float barfill = 0f;
        int stage = EncryptedPlayerPrefs.GetInt ("MAXSTAGE", 1);
        int total = EncryptedPlayerPrefs.GetInt ("QUESTSTAGE", 5);
        barfill = (float)stage / (float)total;

        if (barfill >= 1f)
        {
            int star = EncryptedPlayerPrefs.GetInt ("COIN", 30);
            star += total * 100;
            EncryptedPlayerPrefs.SetInt ("COIN", star);
            SetCoinTxt ();
            total += 5;
            EncryptedPlayerPrefs.SetInt ("QUESTSTAGE", total);

            SetQuest_Stage ();
        }
    }

    public void SetQuest_Headshot()
    {
        float barfill = 0f;

        int head = EncryptedPlayerPrefs.GetInt ("HEADTOTAL", 1);
        int total = EncryptedPlayerPrefs.GetInt ("QUESTHEAD", 50);
        // Integer division: a target of 50 pays 5 diamonds, a target of 100 pays 10.
        int reward = total/10;

        // Headshot targets step by 50, so each headshot is 0.02 of the bar: total 100 with 80
        // headshots gives forbar 30 and a fill of 0.6.
        if (total - head >= 0) {
            int forbar = 50 - (total - head);
            barfill = forbar * 0.02f;
        }
        else {
            barfill = 1f;
        }

        Quest_Headshot_txt.text = "" + total;
        Quest_Headshot_reward_txt.text = "" + reward;
        Quest_Headshot_Bar.fillAmount = barfill;
    }

    /// <summary>
    /// Pays total / 10 diamonds and raises QUESTHEAD by 50 once the headshot total has reached it,
    /// e.g. claiming at target 50 pays 5 and the next target becomes 100.
    /// </summary>
    public void GetQuest_Headshot()
    {
        SoundCtrl.instance.SFX_button ();

        float barfill = 0f;
        int head = EncryptedPlayerPrefs.GetInt ("HEADTOTAL", 1);
        int total = EncryptedPlayerPrefs.GetInt ("QUESTHEAD", 50);
        barfill = (float)head / (float)total;

        if (barfill >= 1f)
        {
            int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
            diamond += total/10;
            EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
            SetDiamondTxt ();
            total += 50;
            EncryptedPlayerPrefs.SetInt ("QUESTHEAD", total);

            SetQuest_Headshot ();
        }
    }

    public void SetQuest_Pvp()
    {
        float barfill = 0f;

        int win = EncryptedPlayerPrefs.GetInt ("WIN", 0);
        int total = EncryptedPlayerPrefs.GetInt ("QUESTPVP", 10);
        // Wins pay 150 coins per unit of target, so the first target of 10 pays 1500.
        int reward = total * 150;

        // Win targets step by 10, so each win adds 0.1: total 20 with 14 wins gives forbar 4 and a
        // fill of 0.4.
        if (total - win >= 0) {
            int forbar = 10 - (total - win);
            barfill = forbar * 0.1f;
        }
        else {
            barfill = 1f;
        }

        Quest_Pvp_txt.text = "" + total;
        Quest_Pvp_reward_txt.text = "" + reward;
        Quest_Pvp_Bar.fillAmount = barfill;
    }

    /// <summary>
    /// Pays the win reward and raises QUESTPVP by 10 once WIN has reached the current target.
    /// </summary>
    public void GetQuest_Pvp()
    {
        SoundCtrl.instance.SFX_button ();

        float barfill = 0f;
        int win = EncryptedPlayerPrefs.GetInt ("WIN", 0);
        int total = EncryptedPlayerPrefs.GetInt ("QUESTPVP", 10);
        barfill = (float)win / (float)total;

        if (barfill >= 1f)
        {
            int star = EncryptedPlayerPrefs.GetInt ("COIN", 30);
            star += total * 150;
            EncryptedPlayerPrefs.SetInt ("COIN", star);
            SetCoinTxt ();
            total += 10;
            EncryptedPlayerPrefs.SetInt ("QUESTPVP", total);

            SetQuest_Pvp ();
        }
    }

    public void SetQuest_Pvp2()
    {
        float barfill = 0f;

        int lose = EncryptedPlayerPrefs.GetInt ("LOSE", 0);
        int total = EncryptedPlayerPrefs.GetInt ("QUESTPVP2", 10);
        // Losses pay 10 coins per unit of target, so the first target of 10 pays 100.
        int reward = total*10;

        if (total - lose >= 0) {
            int forbar = 10 - (total - lose);
            barfill = forbar * 0.1f;
        }
        else {
            barfill = 1f;
        }

        Quest_Pvp2_txt.text = "" + total;
        Quest_Pvp2_reward_txt.text = "" + reward;
        Quest_Pvp2_Bar.fillAmount = barfill;
    }

    /// <summary>
    /// Counts losses toward QUESTPVP2 and, when claimable, pays total * 10 coins and raises the
    /// target by 10.
    /// </summary>
    public void GetQuest_Pvp2()
    {
        SoundCtrl.instance.SFX_button ();

        float barfill = 0f;
        int lose = EncryptedPlayerPrefs.GetInt ("LOSE", 0);
        int total = EncryptedPlayerPrefs.GetInt ("QUESTPVP2", 10);
        barfill = (float)lose / (float)total;

        if (barfill >= 1f)
        {
            int star = EncryptedPlayerPrefs.GetInt ("COIN", 30);
            star += total*10;
            EncryptedPlayerPrefs.SetInt ("COIN", star);
            SetCoinTxt ();
            total += 10;
            EncryptedPlayerPrefs.SetInt ("QUESTPVP2", total);

            SetQuest_Pvp2 ();
        }
    }

    /// <summary>
    /// Uses a fixed target of 20 and a flat 300-diamond reward; the bar is the raw ratio, e.g. 5
    /// videos gives 0.25.
    /// </summary>
    public void SetQuest_Video()
    {
        float barfill = 0f;

        int video = EncryptedPlayerPrefs.GetInt ("VIDEO", 0);
        int reward = 300;

        barfill = (float)video / 20f;

        Quest_Video_txt.text = "" + 20;
        Quest_Video_reward_txt.text = "" + reward;
        Quest_Video_Bar.fillAmount = barfill;
    }

    /// <summary>
    /// On claim, pays 300 diamonds and sets VIDEO back to 0, so progress restarts from an empty bar
    /// rather than counting toward a higher target.
    /// </summary>
    public void GetQuest_Video()
    {
        SoundCtrl.instance.SFX_button ();

        float barfill = 0f;
        int video = EncryptedPlayerPrefs.GetInt ("VIDEO", 0);
        barfill = (float)video / 20;

        if (barfill >= 1f)
        {
            int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
            diamond += 300;
            EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
            SetDiamondTxt ();
            EncryptedPlayerPrefs.SetInt ("VIDEO", 0);

            SetQuest_Video ();
        }
    }
    #endregion

    //SettingObj
    #region OpenSetting
    public void OpenSetting()
    {
        // Opening any of these popups first hides the info popup if it is showing.
        if (InfoObj.active)
        {
            InfoObj.SetActive (false);
        }
        SoundCtrl.instance.SFX_button ();
        SettingObj.SetActive (true);
    }

    public void CloseSetting()
    {
        SoundCtrl.instance.SFX_button ();
        SettingObj.SetActive (false);
    }
    #endregion

    //OpenCharacInfo
    #region OpenCharacInfo
    public void OpenCharacInfo()
    {
        // Starts loading the field boss list alongside building the sheet; the coroutine is not
        // awaited here.
        StartCoroutine (LoadFieldBossListIE ());

        if (InfoObj.active)
        {
            InfoObj.SetActive (false);
        }
        SoundCtrl.instance.SFX_button ();
        // The settings popup is closed so the character sheet does not open on top of it.
        SettingObj.SetActive (false);
        SetCharacSpec ();
        // The stored ID is shown only when MAKEID is exactly 1; any other value falls back to the
        // generic label.
        int makeid = EncryptedPlayerPrefs.GetInt ("MAKEID", 0);
        if (makeid == 1) {
            string str = EncryptedPlayerPrefs.GetString ("ID", "DEFAULT");
            CharacNameTxt.text = str;
        }
        else {
            CharacNameTxt.text = "CHARACTER";
        }
        CharacInfoObj.SetActive (true);
    }
    #endregion

    //SetCooltime
    #region SetCooltime
    public void SetCooltime()
    {
        // Only the value 1 switches all three constants to 0.1; every other stored value,
        // including the default 0, sets all three to 1.
        int cooltime = EncryptedPlayerPrefs.GetInt ("COOLTIME", 0);
        if (cooltime == 1) {
            cooltimeconst_healing = 0.1f;
            cooltimeconst_storm = 0.1f;
            cooltimeconst_delay = 0.1f;
        } else {
            cooltimeconst_healing = 1f;
            cooltimeconst_storm = 1f;
            cooltimeconst_delay = 1f;
        }
    }
    #endregion

    //SetLang
    #region SetLang
    public void SetLang()
    {
        // Deactivates the objects tagged for the language not in use and re-enables nothing.
        // FindGameObjectsWithTag returns only active objects, so objects that are already hidden
        // are not touched.
        if (!isKor) {
            GameObject[] korTxt = GameObject.FindGameObjectsWithTag ("KOR");
            foreach (GameObject obj in korTxt) {
                obj.SetActive (false);
            }
        }
        else {
            GameObject[] engTxt = GameObject.FindGameObjectsWithTag ("ENG");
            foreach (GameObject obj in engTxt) {
                obj.SetActive (false);
            }
        }
    }
    #endregion

    //ShowMessage
    #region ShowMessage
    IEnumerator ShowMessage()
    {
        // One index walks whichever message array matches isKor, advancing every 3.5 seconds and
        // wrapping to 0 after the last entry; with three messages it shows 0, 1, 2, 0 and so on.
        int index = 0;

        while (true) 
        {
            if (isKor) {
                messagetxt.text = Messages [index];
                if (index < Messages.Length - 1) {
                    ++index;
                } else {
                    index = 0;
                }
            }
            else {
                messagetxt.text = Messages_E [index];
                if (index < Messages_E.Length - 1) {
                    ++index;
                } else {
                    index = 0;
                }
            }

            yield return new WaitForSeconds (3.5f);
        }
    }
    #endregion

    //ItemnumTxt Update
    #region Update Itemnum txt
    public void SetItemnumtxt()
    {
        // The defaults of 5, 5 and 10 are the counts shown before any value has been stored.
        stormnum = EncryptedPlayerPrefs.GetInt ("STORM", 5);
        healingnum = EncryptedPlayerPrefs.GetInt ("HEALING", 5);
        delaynum = EncryptedPlayerPrefs.GetInt ("DELAY", 10);

        stormnumtxt.text = "" + stormnum;
        healingnumtxt.text = "" + healingnum;
        delaynumtxt.text = "" + delaynum;
    }
    #endregion

    //OpenRandomBox
    #region OpenRandomBox
    public void OpenRandombox()
    {
        if (InfoObj.active)
        {
            InfoObj.SetActive (false);
        }
        SoundCtrl.instance.SFX_button();
        // Opening the box is refused while StageScene is active, with a message in the current
        // language; otherwise the box is reset to its closed state.
        if (StageScene.active) {
            if (isKor) {
                ShowInfo ("게임 중 뽑기는 불가합니다");
            } else {
                ShowInfo ("YOU CAN'T LUXURY UPGRADE IN GAME");
            }
        } else {
            if (InfoObj.active) {
                InfoObj.SetActive (false);
            }
            // Hides the previous result and shows the closed box image, which is the state
            // GenRandomBoxIE checks for.
            RandomBoxItemObj.SetActive (false);
            RandomBoxIMGObj.SetActive (true);
            RandomBoxObj.SetActive (true);
        }
    }
    public void GenRandomBox()
    {
        StartCoroutine (GenRandomBoxIE ());
    }

    /// <summary>
    /// Picks one item by stage tier, plays the box shake, reveals the item and then writes its
    /// unlock flag. Random.Range with integers excludes its upper bound, so each weapon range runs
    /// from the first bound to one below the second.
    /// </summary>
    IEnumerator GenRandomBoxIE()
    {
        int stage = EncryptedPlayerPrefs.GetInt ("MAXSTAGE", 1);

        int rnd_weapon = 0;
        int rnd_helmet = 0;
        int rnd_armor = 0;

        int randomitem = 0;

        // The tiers cover every stage value with no gaps: below 11, then steps of ten up to 50,
        // then 51 to 70, 71 to 80, and 81 or more, so randomitem is always assigned.
        if (stage < 11) {
            // At stages below 11, weapons are indices 3 to 6, and only one helmet (45) and one
            // armor (62) can drop.
            rnd_weapon = Random.Range (3, 7);
            rnd_helmet = 45;
            rnd_armor = 62;
            // The remaining 92 of the 100 rolls give the weapon.
            int rnd = Random.Range(0, 100);
            // Armor comes only from rolls 95, 85 and 75, so 3 of 100; the helmet from rolls 86 to
            // 90, so 5 of 100.
            if (rnd == 95 || rnd == 85 || rnd == 75) {
                randomitem = rnd_armor;
            }
            else if (rnd <= 90 && rnd > 85) {
                randomitem = rnd_helmet;
            }
            else {
                randomitem = rnd_weapon;
            }
        } else if (stage >= 11 && stage < 21) {
            rnd_weapon = Random.Range (4, 10);
            rnd_helmet = 45;
            rnd_armor = 62;
            int rnd = Random.Range(0, 100);
            if (rnd == 95 || rnd == 85 || rnd == 75) {
                randomitem = rnd_armor;
            }
            else if (rnd <= 90 && rnd > 85) {
                randomitem = rnd_helmet;
            }
            else {
                randomitem = rnd_weapon;
            }
        } else if (stage >= 21 && stage < 31) {
            // From stage 21 the helmet and armor are also drawn at random: here helmet 45 or 46
            // and armor 62 or 63, with weapons 5 to 12.
            rnd_weapon = Random.Range (5, 13);
            rnd_helmet = Random.Range (45, 47);
            rnd_armor = Random.Range (62, 64);
            int rnd = Random.Range(0, 100);
            if (rnd == 95 || rnd == 85 || rnd == 75) {
                randomitem = rnd_armor;
            }
            else if (rnd <= 90 && rnd > 85) {
                randomitem = rnd_helmet;
            }
            else {
                randomitem = rnd_weapon;
            }
        } else if (stage >= 31 && stage < 41) {
            rnd_weapon = Random.Range (5, 16);
            rnd_helmet = Random.Range (45, 47);
            rnd_armor = Random.Range (62, 64);
            int rnd = Random.Range(0, 100);
            if (rnd == 95 || rnd == 85 || rnd == 75) {
                randomitem = rnd_armor;
            }
            else if (rnd <= 90 && rnd > 85) {
                randomitem = rnd_helmet;
            }
            else {
                randomitem = rnd_weapon;
            }
        } else if (stage >= 41 && stage < 51) {
            rnd_weapon = Random.Range (6, 19);
            rnd_helmet = Random.Range (45, 47);
            rnd_armor = Random.Range (62, 64);
            int rnd = Random.Range(0, 100);
            if (rnd == 95 || rnd == 85 || rnd == 75) {
                randomitem = rnd_armor;
            }
            else if (rnd <= 90 && rnd > 85) {
                randomitem = rnd_helmet;
            }
            else {
                randomitem = rnd_weapon;
            }
        }else if (stage >= 51 && stage < 71) {
            rnd_weapon = Random.Range (7, 21);
            rnd_helmet = Random.Range (45, 48);
            rnd_armor = Random.Range (62, 65);
            int rnd = Random.Range(0, 100);
            if (rnd == 95 || rnd == 85 || rnd == 75) {
                randomitem = rnd_armor;
            }
            else if (rnd <= 90 && rnd > 85) {
                randomitem = rnd_helmet;
            }
            else {
                randomitem = rnd_weapon;
            }
        } else if (stage >= 71 && stage < 81) {
            rnd_weapon = Random.Range (7, 24);
            rnd_helmet = Random.Range (45, 48);
            rnd_armor = Random.Range (62, 65);
            int rnd = Random.Range(0, 100);
            if (rnd == 95 || rnd == 85 || rnd == 75) {
                randomitem = rnd_armor;
            }
            else if (rnd <= 90 && rnd > 85) {
                randomitem = rnd_helmet;
            }
            else {
                randomitem = rnd_weapon;
            }
        } else if (stage >= 81) {
            // The top tier draws weapons 7 to 27, helmets 45 to 48 and armor 62 to 65.
            rnd_weapon = Random.Range (7, 28);
            rnd_helmet = Random.Range (45, 49);
            rnd_armor = Random.Range (62, 66);
            int rnd = Random.Range(0, 100);
            if (rnd == 95 || rnd == 85 || rnd == 75) {
                randomitem = rnd_armor;
            }
            else if (rnd <= 90 && rnd > 85) {
                randomitem = rnd_helmet;
            }
            else {
                randomitem = rnd_weapon;
            }
        }

        // Both branches reveal the same rolled item; the else branch first swaps back to the
        // closed box image, so a roll started from the result view still plays the shake.
        if (RandomBoxIMGObj.active) {
            iTween.ShakePosition (RandomBoxIMGObj, iTween.Hash ("x", 0.1f, "y", 0.1f, "time", 2.5f));
            // The wait outlasts the 2.5-second shake by one second before the box image is hidden.
            yield return new WaitForSeconds (3.5f);
            RandomBoxIMGObj.SetActive (false);
            Item_img_random.sprite = Item_clip [randomitem];
            if (isKor) {
                RandomItemnametxt.text = Item_Explain_Kor[randomitem];
            }
            else {
                RandomItemnametxt.text = Item_Explain[randomitem];
            }
            RandomBoxItemObj.SetActive (true);
            SoundCtrl.instance.SFX_skill ();
            if (isKor) {
                ShowInfo (Item_Explain_Kor [randomitem] + " 획득");
            } else {
                ShowInfo ("YOU GET" + Item_Explain [randomitem]);
            }
        }
        else {
            RandomBoxItemObj.SetActive (false);
            RandomBoxIMGObj.SetActive (true);
            iTween.ShakePosition (RandomBoxIMGObj, iTween.Hash ("x", 0.1f, "y", 0.1f, "time", 2.5f));
            yield return new WaitForSeconds (3.5f);
            RandomBoxIMGObj.SetActive (false);
            Item_img_random.sprite = Item_clip [randomitem];
            if (isKor) {
                RandomItemnametxt.text = Item_Explain_Kor[randomitem];
            }
            else {
                RandomItemnametxt.text = Item_Explain[randomitem];
            }
            RandomBoxItemObj.SetActive (true);
            SoundCtrl.instance.SFX_skill ();
            if (isKor) {
                ShowInfo (Item_Explain_Kor [randomitem] + " 획득");
            } else {
                ShowInfo ("YOU GET" + Item_Explain [randomitem]);
            }
        }
        
        // The unlock is stored only after the reveal finishes, so the coroutine has to run to its
        // end for the item to be kept; rolling an item already owned simply writes 1 again.
        EncryptedPlayerPrefs.SetInt ("ITEM" + randomitem, 1);

        yield return new WaitForEndOfFrame ();
    }
    #endregion

    /// <summary>
    /// Clears any previous entry and resets the placeholder text before showing the coupon box.
    /// </summary>
    public void OpenCouponInputBox()
    {
        if (InfoObj.active) {
            InfoObj.SetActive (false);
        }
        SoundCtrl.instance.SFX_button ();
        CouponInput.text = "";
        CouponInput.placeholder.GetComponent<Text>().text = "Enter Coupon Code Here...";
        CouponBox.SetActive (true);
    }

    /// <summary>
    /// Persists DOUBLE as 1; this method never reads it back or clears it.
    /// </summary>
    public void StartDoubleTimer()
    {
        DoubleTimeButtnObj.SetActive (false);
        DoubleTimeObj.SetActive (true);
        EncryptedPlayerPrefs.SetInt ("DOUBLE", 1);
    }

    /// <summary>
    /// Compares the entered text against each known code, where string.Compare returning 0 means a
    /// case-sensitive match. Each code has its own stored flag, which is set to 1 before the reward
    /// starts, so entering the same code again only shows the used message.
    /// </summary>
    public void CheckCouponCode()
    {
        SoundCtrl.instance.SFX_button ();
        string Code = CouponInput.text.ToString ();
        if (string.Compare (Code, "g654we41cv") == 0) {
            int usecoupon = EncryptedPlayerPrefs.GetInt ("CJOSUN1", 0);
            if (usecoupon == 0) {
                EncryptedPlayerPrefs.SetInt ("CJOSUN1", 1);
                StartCoroutine (GetStarByCouponIE (3000));
            } else {
                if (!isKor) {
                    ShowInfo ("USED COUPON CODE");
                } else {
                    ShowInfo ("사용된 쿠폰 입니다");
                }
            }
        } else if (string.Compare (Code, "g30dif24id") == 0) {
            int usecoupon = EncryptedPlayerPrefs.GetInt ("CJOSUN2", 0);
            if (usecoupon == 0) {
                EncryptedPlayerPrefs.SetInt ("CJOSUN2", 1);
                StartCoroutine (GetDiamondByCouponIE (30));
            } else {
                
                if (!isKor) {
                    ShowInfo ("USED COUPON CODE");
                } else {
                    ShowInfo ("사용된 쿠폰 입니다");
                }
            }
        } else if (string.Compare (Code, "m895dg56zx") == 0) {
            int usecoupon = EncryptedPlayerPrefs.GetInt ("CMOBI1", 0);
            if (usecoupon == 0) {
                EncryptedPlayerPrefs.SetInt ("CMOBI1", 1);
                StartCoroutine (GetStarByCouponIE (3000));
            } else {
                
                if (!isKor) {
                    ShowInfo ("USED COUPON CODE");
                } else {
                    ShowInfo ("사용된 쿠폰 입니다");
                }
            }
        } else if (string.Compare (Code, "m54web65ef") == 0) {
            int usecoupon = EncryptedPlayerPrefs.GetInt ("CMOBI2", 0);
            if (usecoupon == 0) {
                EncryptedPlayerPrefs.SetInt ("CMOBI2", 1);
                StartCoroutine (GetDiamondByCouponIE (500));
            } else {
                
                if (!isKor) {
                    ShowInfo ("USED COUPON CODE");
                } else {
                    ShowInfo ("사용된 쿠폰 입니다");
                }
            }
        } else if (string.Compare (Code, "r684wc17nf") == 0) {
            int usecoupon = EncryptedPlayerPrefs.GetInt ("CROOT1", 0);
            if (usecoupon == 0) {
                EncryptedPlayerPrefs.SetInt ("CROOT1", 1);
                StartCoroutine (GetStarByCouponIE (3000));
            } else {
                
                if (!isKor) {
                    ShowInfo ("USED COUPON CODE");
                } else {
                    ShowInfo ("사용된 쿠폰 입니다");
                }
            }
        } else if (string.Compare (Code, "c23iee05zn") == 0) {
            int usecoupon = EncryptedPlayerPrefs.GetInt ("CCAFE1", 0);
            if (usecoupon == 0) {
                EncryptedPlayerPrefs.SetInt ("CCAFE1", 1);
                StartCoroutine (GetStarByCouponIE (3000));
            } else {
                
                if (!isKor) {
                    ShowInfo ("USED COUPON CODE");
                } else {
                    ShowInfo ("사용된 쿠폰 입니다");
                }
            }
        } else if (string.Compare (Code, "b241er98ng") == 0) {
            int usecoupon = EncryptedPlayerPrefs.GetInt ("CBBOM1", 0);
            if (usecoupon == 0) {
                EncryptedPlayerPrefs.SetInt ("CBBOM1", 1);
                StartCoroutine (GetStarByCouponIE (3000));
            } else {
                
                if (!isKor) {
                    ShowInfo ("USED COUPON CODE");
                } else {
                    ShowInfo ("사용된 쿠폰 입니다");
                }
            }
        } else if (string.Compare (Code, "r987yt12bn") == 0) {
            int usecoupon = EncryptedPlayerPrefs.GetInt ("CRURI1", 0);
            if (usecoupon == 0) {
                EncryptedPlayerPrefs.SetInt ("CRURI1", 1);
                StartCoroutine (GetStarByCouponIE (3000));
            } else {
                
                if (!isKor) {
                    ShowInfo ("USED COUPON CODE");
                } else {
                    ShowInfo ("사용된 쿠폰 입니다");
                }
            }
        } else if (string.Compare (Code, "u98few14zn") == 0) {
            int usecoupon = EncryptedPlayerPrefs.GetInt ("CUSER1", 0);
            if (usecoupon == 0) {
                EncryptedPlayerPrefs.SetInt ("CUSER1", 1);
                StartCoroutine (GetStarByCouponIE (3000));
                // This code pays both currencies by running two reward coroutines at once; each
                // shows the success message, and each closes the coupon box after its one-second
                // wait.
                StartCoroutine (GetDiamondByCouponIE (200));
            } else {
                
                if (!isKor) {
                    ShowInfo ("USED COUPON CODE");
                } else {
                    ShowInfo ("사용된 쿠폰 입니다");
                }
            }
        } else if (string.Compare (Code, "u12vew43nd") == 0) {
            int usecoupon = EncryptedPlayerPrefs.GetInt ("CUSER2", 0);
            if (usecoupon == 0) {
                EncryptedPlayerPrefs.SetInt ("CUSER2", 1);
                StartCoroutine (GetStarByCouponIE (3000));
                StartCoroutine (GetDiamondByCouponIE (200));
            } else {
                
                if (!isKor) {
                    ShowInfo ("USED COUPON CODE");
                } else {
                    ShowInfo ("사용된 쿠폰 입니다");
                }
            }
            } else if (string.Compare (Code, "u86brw23hz") == 0) {
                int usecoupon = EncryptedPlayerPrefs.GetInt ("CUSER3", 0);
                if (usecoupon == 0) {
                    EncryptedPlayerPrefs.SetInt ("CUSER3", 1);
                    StartCoroutine (GetStarByCouponIE (3000));
                    StartCoroutine (GetDiamondByCouponIE (200));
                } else {
                
                    if (!isKor) {
                        ShowInfo ("USED COUPON CODE");
                    } else {
                        ShowInfo ("사용된 쿠폰 입니다");
                    }
                }
        } else if (string.Compare (Code, "f98xcv57bf") == 0) {
            int usecoupon = EncryptedPlayerPrefs.GetInt ("CFACE1", 0);
            if (usecoupon == 0) {
                EncryptedPlayerPrefs.SetInt ("CFACE1", 1);
                StartCoroutine (GetDiamondByCouponIE (2000));
            } else {
                
                if (!isKor) {
                    ShowInfo ("USED COUPON CODE");
                } else {
                    ShowInfo ("사용된 쿠폰 입니다");
                }
            }
        } else if (string.Compare (Code, "c55abc67ww") == 0) {
            int usecoupon = EncryptedPlayerPrefs.GetInt ("CCAFE2", 0);
            if (usecoupon == 0) {
                EncryptedPlayerPrefs.SetInt ("CCAFE2", 1);
                StartCoroutine (GetDiamondByCouponIE (2000));
            } else {
                
                if (!isKor) {
                    ShowInfo ("USED COUPON CODE");
                } else {
                    ShowInfo ("사용된 쿠폰 입니다");
                }
            }
        } else if (string.Compare (Code, "d56ads14tt") == 0) {
            int usecoupon = EncryptedPlayerPrefs.GetInt ("CDOGGEBI1", 0);
            if (usecoupon == 0) {
                EncryptedPlayerPrefs.SetInt ("CDOGGEBI1", 1);
                // This code unlocks item 38 instead of paying currency, and immediately switches
                // the shop controls to their owned state.
                StartCoroutine (GetItemSetIE(38));
                contxt.text = "USE";
                LockIMG.SetActive (false);
                BuyBtn.SetActive (false);
                CheckBuy.SetActive (true);
            } else {
                
                if (!isKor) {
                    ShowInfo ("USED COUPON CODE");
                } else {
                    ShowInfo ("사용된 쿠폰 입니다");
                }
            }
        } else {
            // Only an unknown code clears the input; a used code leaves the text in place and the
            // box open.
            CouponInput.text = "";
            CouponInput.placeholder.GetComponent<Text>().text = "Enter Coupon Code Here...";
            if (!isKor) {
                ShowInfo ("WRONG COUPON CODE");
            } else {
                ShowInfo ("쿠폰코드가 유효하지 않습니다");
            }
        }
    }

    /// <summary>
    /// Adds the amount to COIN (30 when unset) and refreshes the coin text at once. It then closes
    /// the box after one second of real time, which Time.timeScale does not slow.
    /// </summary>
    IEnumerator GetStarByCouponIE (int _star)
    {
        if (!isKor) {
            ShowInfo ("SUCCESS");
        } else {
            ShowInfo ("쿠폰 적용완료");
        }
        int star = EncryptedPlayerPrefs.GetInt ("COIN", 30);
        star += _star;
        EncryptedPlayerPrefs.SetInt ("COIN", star);
        SetCoinTxt ();
        yield return new WaitForSecondsRealtime (1f);
        CouponBox.SetActive (false);
    }

    /// <summary>
    /// Public entry that grants diamonds through the same coroutine, so callers also get the
    /// success message and the box closing.
    /// </summary>
    public void GetDiamondByCoupon(int num)
    {
        StartCoroutine (GetDiamondByCouponIE (num));
    }

    /// <summary>
    /// Same flow as GetStarByCouponIE, applied to DIAMOND, whose unset value is taken as 10.
    /// </summary>
    IEnumerator GetDiamondByCouponIE (int _diamond)
    {
        if (!isKor) {
            ShowInfo ("SUCCESS");
        } else {
            ShowInfo ("쿠폰 적용완료");
        }
        int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
        diamond += _diamond;
        EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
        SetDiamondTxt ();
        yield return new WaitForSecondsRealtime (1f);
        CouponBox.SetActive (false);
    }

    /// <summary>
    /// Writes the unlock flag for the given item index (38 sets ITEM38 to 1), then closes the box
    /// after one real-time second.
    /// </summary>
    IEnumerator GetItemSetIE (int _itemnum)
    {
        if (!isKor) {
            ShowInfo ("SUCCESS");
        } else {
            ShowInfo ("쿠폰 적용완료");
        }
        EncryptedPlayerPrefs.SetInt ("ITEM" + _itemnum, 1);
        yield return new WaitForSecondsRealtime (1f);
        CouponBox.SetActive (false);
    }

    public void SendStagenfo()
    {
        // Reads STAGE, a key separate from the MAXSTAGE used by the quests, and sends it as the
        // stage parameter of an Analytics custom event named Start.
        int stage = EncryptedPlayerPrefs.GetInt ("STAGE", 0);
        string myEvent = "Start";

        IDictionary<string, object> eventValues = new Dictionary<string, object>();
        eventValues.Add("stage", stage);
        Analytics.CustomEvent(myEvent, eventValues);
    }

    /// <summary>
    /// While the sample is available (SAMPLE still 0 and SAMPLEUSE below sampleuselimit), every
    /// call writes ITEM2 through ITEM43 as unlocked; the sample panel is shown only when the
    /// equipped item index is above 1.
    /// </summary>
    public void SetSample()
    {
        int sampleitem = EncryptedPlayerPrefs.GetInt ("SAMPLE", 0);
        int sampleuse = EncryptedPlayerPrefs.GetInt ("SAMPLEUSE", 0);
        if (sampleitem == 0 && sampleuse < sampleuselimit) {
            if (itemnum > 1) {
                SampleItemObj.SetActive (true);
            } else {
                SampleItemObj.SetActive (false);
            }
            for (int i = 2; i <= 43; i++) {
                EncryptedPlayerPrefs.SetInt ("ITEM" + (i), 1);
            }
        } else {
            SampleItemObj.SetActive (false);
        }
    }

    public void SetSampleItemNumtxt(int usenum)
    {
        // Formats the usage counter, e.g. usenum 3 with a limit of 5 shows "[ 3 / 5 ]".
        samplitemnumtxt.text = "[ " + usenum + " / " + sampleuselimit + " ]";
    }

    /// <summary>
    /// Takes back the sample unlocks only when neither WEAPONSET nor WEAPONS is set, clearing ITEM3
    /// through ITEM43; ITEM2, which SetSample also sets, is left as it is.
    /// </summary>
    public void DisableSample()
    {
        int stage = EncryptedPlayerPrefs.GetInt ("STAGE", 0);
        int weaponset = EncryptedPlayerPrefs.GetInt ("WEAPONSET", 0);
        int weapons = EncryptedPlayerPrefs.GetInt ("WEAPONS", 0);

        if (weaponset == 0 && weapons == 0) {
            if (stage == 0) {
                for (int i = 3; i <= 43; i++) {
                    EncryptedPlayerPrefs.SetInt ("ITEM" + (i), 0);
                }
            } else {
                for (int i = 3; i <= 43; i++) {
                    EncryptedPlayerPrefs.SetInt ("ITEM" + (i), 0);
                }
                // After a stage has been played, event rewards survive the reset: ITEM7 is
                // restored if EVENT1 is 1, and ITEM12 if EVENT3 is 1.
                int event1 = EncryptedPlayerPrefs.GetInt ("EVENT1", 0);
                if (event1 == 1) {
                    EncryptedPlayerPrefs.SetInt ("ITEM7", 1);
                }
                int event3 = EncryptedPlayerPrefs.GetInt ("EVENT3", 0);
                if (event3 == 1) {
                    EncryptedPlayerPrefs.SetInt ("ITEM12", 1);
                }
            }
        }
    }

    public void OnValueChanged()
    {
        // Copies the slider value into sensval each time the slider changes.
        sensval = Sens.value;
    }

    public void Event_1()
    {
        // Counts calls in eventcount1, which this file never saves or resets, and pays 100 coins
        // once the count reaches 100. The EVENT0 flag makes this a one-time reward across
        // sessions, so later calls only keep counting.
        ++eventcount1;
        if (eventcount1 >= 100) {
            int getevent1 = EncryptedPlayerPrefs.GetInt ("EVENT0", 0);
            if (getevent1 == 0) {
                if (!isKor) {
                    ShowInfo ("GET 100 STAR !!!");
                } else {
                    ShowInfo ("히든 아이템 - STAR 100개 획득");
                }
                EncryptedPlayerPrefs.SetInt ("EVENT0", 1);
                int star = EncryptedPlayerPrefs.GetInt ("COIN", 30);
                star += 100;
                EncryptedPlayerPrefs.SetInt ("COIN", star);
                SetCoinTxt ();
            }
        }
    }
}
