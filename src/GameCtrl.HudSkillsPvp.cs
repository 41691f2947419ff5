/*
 * Runs a large part of the game controller's HUD, currency and PvP flow: hidden rewards that
 * unlock after 100 triggers, the headshot counter and grade labels, three consumable skills, and
 * the COIN and DIAMOND balances. Balances are updated by reading from EncryptedPlayerPrefs,
 * changing the value and writing it back, then calling SetCoinTxt or SetDiamondTxt so every label
 * shows the stored value. Player-facing messages go through ShowInfo, with Korean or English text
 * chosen by isKor. PvP and field battles are started by paying a fee. Their results are tracked
 * through pvpresult, isfieldbattle and prefs counters, posted to a server, and field battles end
 * by reloading GameScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms.GameCenter;
using GooglePlayGames.BasicApi;
using GooglePlayGames; 
using UnityEngine.Analytics;
using Prime31;


public partial class GameCtrl : MonoBehaviour
{
	// Special Item : EVENT_ITEM

	public void Event_2()
	{
		// Each call raises eventcount2. From the 100th call on, the EVENT1 flag decides, so ITEM7
		// is granted at most once per save and later calls only keep counting.
		eventcount2++;

		if (eventcount2 >= 100) 
		{
			int eventitem1 = EncryptedPlayerPrefs.GetInt ("EVENT1", 0);
			if (eventitem1 == 0) 
			{
				if (!isKor) {

					ShowInfo ("GET WHITE SPEAR2 !!!");

				} else {

					ShowInfo ("히든 아이템 - WHITE SPEAR 2 획득");
				}				 

				// Once EVENT1 is 1, the branch above is skipped on every later call, even though
				// the counter keeps passing 100.
				EncryptedPlayerPrefs.SetInt ("EVENT1", 1);
				EncryptedPlayerPrefs.SetInt ("ITEM7", 1);
			}
		}
	}

	public void Event_3()
	{
		// Same pattern as Event_2, with its own counter and the EVENT2 flag; the reward is 30
		// diamonds.
		eventcount3++;
		if (eventcount3 >= 100) 
		{
			int eventitem2 = EncryptedPlayerPrefs.GetInt ("EVENT2", 0);
			if (eventitem2 == 0) 
			{

				if (!isKor) {

					ShowInfo ("GET 30 DIAMOND !!!");

				} else {

					ShowInfo ("히든 아이템 - DIAMOND 30개 획득");
				}

				EncryptedPlayerPrefs.SetInt ("EVENT2", 1);
				// DIAMOND defaults to 10 as everywhere else, so a player with no saved value gets
				// 10 + 30 = 40 from this event.
				int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
				diamond += 30;
				EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
				SetDiamondTxt ();
			}
		}
	}

	public void Event_4()
	{
		// Same one-time pattern, guarded by EVENT3. Besides unlocking ITEM12, it switches the item
		// panel controls to the owned state right away.
		eventcount4++;
		if (eventcount4 >= 100) 
		{
			int eventitem3 = EncryptedPlayerPrefs.GetInt ("EVENT3", 0);
			if (eventitem3 == 0) 
			{

				if (!isKor) {

					ShowInfo ("GET BLACK KNIFE1 !!!");

				} else {

					ShowInfo ("히든 아이템 - BLACK KNIFE1 획득");
				}				 

				EncryptedPlayerPrefs.SetInt ("EVENT3", 1);
				EncryptedPlayerPrefs.SetInt ("ITEM12", 1);
				SetUpgrade ();
				contxt.text = "USE";
				LockIMG.SetActive (false);
				BuyBtn.SetActive (false);
				CheckBuy.SetActive (true);
			}
		}
	}

	public void Event_5()
	{
		// Same one-time pattern, guarded by EVENT4, paying 50 diamonds.
		eventcount5++;
		if (eventcount5 >= 100) 
		{
			int eventitem4 = EncryptedPlayerPrefs.GetInt ("EVENT4", 0);
			if (eventitem4 == 0) 
			{

				if (!isKor) {

					ShowInfo ("GET 50 DIAMOND !!!");

				} else {

					ShowInfo ("히든 아이템 - DIAMOND 50개 획득");
				}

				EncryptedPlayerPrefs.SetInt ("EVENT4", 1);
				// Same default of 10 as Event_3: an unsaved balance becomes 10 + 50 = 60.
				int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
				diamond += 50;
				EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
				SetDiamondTxt ();
			}
		}
	}


	public void HeadnumCheck()
	{
		// Counts headshots for the current run and animates the label. Every headshot past the
		// stored best overwrites HEADNUMBEST: with a best of 5, the 6th, 7th and later headshots
		// each save the new value and set isbest.
		headnum++;
		Headshotnum.text = string.Empty + headnum;
		iTween.PunchScale (Headshotnumobj, iTween.Hash(
			"x",1.3f, "y", 1.3f, "time", 1.0f, "delay", 0));


		int maxheadnum = EncryptedPlayerPrefs.GetInt ("HEADNUMBEST", 0);
		if (headnum > maxheadnum)
		{
			isbest = true;
			EncryptedPlayerPrefs.SetInt ("HEADNUMBEST", headnum);
		}
	}

	public void HeadShotTxt()
	{
		// The spawned instance is not stored, so this method never touches it again.
		GameObject effect = Instantiate (HeadShot);
	}

	public void setGradetxt()
	{
		// Grade bands by STAGE: 10 or less is BRONZE (including 0 and any negative value), 11–30
		// SILVER, 31–50 GOLD, 51–80 PLATINUM, 81–130 DIAMOND, 131–600 CHALLENGER. For example,
		// stage 45 shows GOLD. Above 600 no branch matches and both labels keep their previous
		// text.
		int stage = EncryptedPlayerPrefs.GetInt ("STAGE", 0);
		if (stage <= 10) {
			Gradetxt.text = "BRONZE";
			charac_classtxt.text = "BRONZE";
		} else if (stage > 10 && stage <= 30) {
			Gradetxt.text = "SILVER";
			charac_classtxt.text = "SILVER";
		} else if (stage > 30 && stage <= 50) {
			Gradetxt.text = "GOLD";
			charac_classtxt.text = "GOLD";
		} else if (stage > 50 && stage <= 80) {
			Gradetxt.text = "PLATINUM";
			charac_classtxt.text = "PLATINUM";
		} else if (stage > 80 && stage <= 130) {
			Gradetxt.text = "DIAMOND";
			charac_classtxt.text = "DIAMOND";
		}
		else if (stage > 130 && stage <= 600) {
			Gradetxt.text = "CHALLENGER";
			charac_classtxt.text = "CHALLENGER";
		}
		
	}

	#region SKILL

	public void Skill_storm()
	{
		// The skill sound plays even with zero charges. A charge is spent only while neither the
		// game-over screen nor the reward popup is showing. The new count is saved under STORM
		// before the cooldown resets and the effect starts.
		SoundCtrl.instance.SFX_skill ();
		if (stormnum >= 1) 
		{
			if (!GameOverobj.active && !RewardPopup.active) {
				
				stormnum--;
				EncryptedPlayerPrefs.SetInt ("STORM", stormnum);
				SetItemnumtxt ();
				CoolTimeCtrl_storm.instance.ResetCooltime ();
				StartCoroutine (SpecialSkillIE_Storm ());
			}
		} 
	}

	public void Skill_healing()
	{
		SoundCtrl.instance.SFX_skill ();
		// Same gate and order as the storm skill, with the count stored under HEALING.
		if (healingnum >= 1) 
		{
			if (!GameOverobj.active && !RewardPopup.active) {
				healingnum--;
				EncryptedPlayerPrefs.SetInt ("HEALING", healingnum);
				SetItemnumtxt ();
				CoolTimeCtrl_healing.instance.ResetCooltime ();
				StartCoroutine (SpecialSkillIE_Healing ());
			}
		} 
	}

	public void Skill_delay()
	{
		SoundCtrl.instance.SFX_skill ();
		if (delaynum >= 1) 
		{
			if (!GameOverobj.active && !RewardPopup.active) {
				// DelayImage stays visible until SpecialSkillIE_Delay hides it when its 30 seconds
				// end.
				DelayImage.SetActive (true);
				delaynum--;
				EncryptedPlayerPrefs.SetInt ("DELAY", delaynum);
				SetItemnumtxt ();
				CoolTimeCtrl_delay.instance.ResetCooltime ();
				StartCoroutine (SpecialSkillIE_Delay ());
			}
		} 
	}
	#endregion



	private IEnumerator SpecialSkillIE_Storm()
	{
		// The storm effect is just the Special prefab being spawned. The end-of-frame wait
		// afterwards changes nothing.
		GameObject skill = Instantiate (Special);
		yield return new WaitForEndOfFrame();
	}

	private IEnumerator SpecialSkillIE_Healing()
	{
		CharacCtrl1.instance.HP_FULL ();
		yield return new WaitForEndOfFrame();
	}

	private IEnumerator SpecialSkillIE_Delay()
	{
		// Sets delayskill to 0.2 for 30 seconds, then restores 1. WaitForSeconds runs on scaled
		// time, so any lower Time.timeScale stretches the duration. A second use within those 30
		// seconds starts another coroutine, and the earlier one still restores 1 and hides the
		// image when its own wait ends.
		CharacCtrl1.instance.delayskill = 0.2f;
		yield return new WaitForSeconds(30);
		CharacCtrl1.instance.delayskill = 1f;
		DelayImage.SetActive (false);
	}


	#region Multy


	public void OpenMultSelect()
	{

		// Closes any open message panel so it does not cover the multiplayer panel.
		if (InfoObj.active) 
		{
			InfoObj.SetActive (false);
		}
		SoundCtrl.instance.SFX_button ();

		// The two reachability values are compared by their names. Only NotReachable blocks
		// opening Multobj; any other state opens it.
		if (Application.internetReachability.ToString().Equals(NetworkReachability.NotReachable.ToString())) 
		{
			if (isKor) 
			{
				ShowInfo ("멀티플레이는 인터넷 연결이 필요합니다");
			} 
			else 
			{
				ShowInfo ("CHECK NETWORK TO PLAY MULTIPLAY");
			}
		} 
		else 
		{
			Multobj.SetActive (true);
		}
	}


	public void GetMyRank()
	{
		SoundCtrl.instance.SFX_button ();

		string rank = string.Empty;

		// Rank tiers by HEADTOTAL: 2000 and up, 1000–1999, 500–999, 100–499, 10–99, and everything
		// below 10 (including negative values). For example, 750 gives NOBLE OF AMAZON.
		int headtotal = EncryptedPlayerPrefs.GetInt ("HEADTOTAL", 0);

		if (headtotal >= 2000) {

			if (!isKor) {
				rank = "GOD OF AMAZON";
			} else {
				rank = "아마존의 신";
			}
		} else if (headtotal >= 1000 && headtotal < 2000) {

			if (!isKor) {
				rank = "KING OF AMAZON";
			} else {
				rank = "아마존의 왕";
			}
		} else if (headtotal >= 500 && headtotal < 1000) {

			if (!isKor) {
				rank = "NOBLE OF AMAZON";
			} else {
				rank = "아마존 왕족";
			}
		} else if (headtotal >= 100 && headtotal < 500) {

			if (!isKor) {
				rank = "AMAZON HIGH CLASS";
			} else {
				rank = "아마존 상위클래스";
			}
		} else if (headtotal >= 10 && headtotal < 100) {

			if (!isKor) {
				rank = "AMAZON NOMAL CLASS";
			} else {
				rank = "아마존 평민";
			}
		} else {

			if (!isKor) {
				rank = "AMAZON LOW CLASS";
			} else {
				rank = "아마존 초딩";
			}
		}

		MyRankTxt.text = rank;
	}


	public void CreditPopupShow()
	{

		if (InfoObj.active) 
		{
			InfoObj.SetActive (false);
		}

		SoundCtrl.instance.SFX_button ();
		CreditPopup.SetActive (true);
	}



	//Tutorial stuff
	public void TutoComplete()
	{
		// Runs only while the reward popup is closed. FindGameObjectsWithTag returns an array,
		// empty when nothing has the tag, so the loop then simply runs zero times.
		if (!instance.RewardPopup.active) 
		{
			if (GameObject.FindGameObjectsWithTag ("DUMMY") != null) {
				GameObject[] ItemObjs = GameObject.FindGameObjectsWithTag ("DUMMY");

				foreach (GameObject obj in ItemObjs) {
					Destroy (obj);
				}
			} 

			EncryptedPlayerPrefs.SetInt ("NEWITEM", 1);
			StartCoroutine (TotuCompleteIE ());
		}
	}


	private IEnumerator TotuCompleteIE()
	{
		// Raises STAGE by one and writes the same value into MAXSTAGE, so a saved STAGE of 0 makes
		// both 1. ITEM2 is granted before the message appears.
		int stage = EncryptedPlayerPrefs.GetInt ("STAGE", 0);
		stage++;
		EncryptedPlayerPrefs.SetInt ("STAGE", stage);
		EncryptedPlayerPrefs.SetInt ("MAXSTAGE", stage);
		EncryptedPlayerPrefs.SetInt ("ITEM2", 1);

		if (!isKor) {

			ShowInfo ("BE GOD OF AMAZON");

		} else {

			ShowInfo ("아마존의 세계로 초대합니다");
		}
			

		// This uses scaled time, so the scene loads after 2 seconds of game time.
		yield return new WaitForSeconds (2);
		SceneManager.LoadScene ("GameScene");
	}

	#endregion

	public void FaceBook()
	{
		// Plays the button sound, then opens an external page in the system browser.
		SoundCtrl.instance.SFX_button ();
		Application.OpenURL ("https://www.facebook.com/CALROLIA2016/");
	}    


	public void Review()
	{
		SoundCtrl.instance.SFX_button ();
		// The first call pays 50 COIN and hides RateCoin. With COIN's default of 30, an unsaved
		// balance becomes 80. The REVIEW flag means later calls only open the store page.
		int rate = EncryptedPlayerPrefs.GetInt ("REVIEW", 0);
		if (rate == 0) 
		{
			EncryptedPlayerPrefs.SetInt ("REVIEW", 1);
			int star = EncryptedPlayerPrefs.GetInt ("COIN", 30);
			star += 50;
			EncryptedPlayerPrefs.SetInt ("COIN", star);
			SetCoinTxt ();
			RateCoin.SetActive (false);

		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.CALROLIA.SticWarrior");
	}

	public void ShowRank()
	{		

		if (InfoObj.active) 
		{
			InfoObj.SetActive (false);
		}

		SoundCtrl.instance.SFX_button ();
		// Shows the leaderboard screen of whichever social platform is active.
		Social.ShowLeaderboardUI ();			
	}



	void LateUpdate()
	{
		// Runs every frame after all Update calls, so sprites swapped during Update are shown at
		// their native size in the same frame.
		Item_img.SetNativeSize ();
		Item_img_random.SetNativeSize ();
		ItemRewardImg.SetNativeSize ();
	}

	public void Encrypt()
	{
		// Replaces the key array of EncryptedPlayerPrefs with a new five-element array.
		EncryptedPlayerPrefs.keys = new string[5];
		EncryptedPlayerPrefs.keys [0] = "PREFS_KEY_PLACEHOLDER_0";
		EncryptedPlayerPrefs.keys [1] = "PREFS_KEY_PLACEHOLDER_1";
		EncryptedPlayerPrefs.keys [2] = "PREFS_KEY_PLACEHOLDER_2";
		EncryptedPlayerPrefs.keys [3] = "PREFS_KEY_PLACEHOLDER_3";
		EncryptedPlayerPrefs.keys [4] = "PREFS_KEY_PLACEHOLDER_4";
	}

	public void SetUpgradeTxt()
	{
		int upgradestate = EncryptedPlayerPrefs.GetInt ("ITEMUP" + itemnum, 0);
	}

	public void SetCoinTxt()
	{
		// COIN defaults to 30 here and in every coin path. The same value feeds six labels, and
		// each of the six star icons gets a 1.3 punch animation over one second.
		int star = EncryptedPlayerPrefs.GetInt ("COIN", 30);
		CoinTxt.text = string.Empty + star;
		CoinTxt2.text = string.Empty + star;
		CoinTxt3.text = string.Empty + star;
		CoinTxt4.text = string.Empty + star;
		CoinTxt5.text = string.Empty + star;
		CoinTxt6.text = string.Empty + star;

		iTween.PunchScale (StarObj, iTween.Hash(
			"x",1.3f, "y", 1.3f, "z", 1.3f, "time", 1.0f, "delay", 0));
		iTween.PunchScale (StarObj2, iTween.Hash(
			"x",1.3f, "y", 1.3f, "z", 1.3f, "time", 1.0f, "delay", 0));
		iTween.PunchScale (StarObj3, iTween.Hash(
			"x",1.3f, "y", 1.3f, "z", 1.3f, "time", 1.0f, "delay", 0));
		iTween.PunchScale (StarObj4, iTween.Hash(
			"x",1.3f, "y", 1.3f, "z", 1.3f, "time", 1.0f, "delay", 0));
		iTween.PunchScale (StarObj5, iTween.Hash(
			"x",1.3f, "y", 1.3f, "z", 1.3f, "time", 1.0f, "delay", 0));
		iTween.PunchScale (StarObj6, iTween.Hash(
			"x",1.3f, "y", 1.3f, "z", 1.3f, "time", 1.0f, "delay", 0));

	}

	public void SetDiamondTxt()
	{
		// DIAMOND defaults to 10 here, in the spending paths and in Event_3 and Event_5.
		int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);

		// All six diamond labels get the same value, followed by the same punch animation as the
		// coin icons.
		Diamondtxt.text = string.Empty + diamond;
		Diamondtxt2.text = string.Empty + diamond;
		Diamondtxt3.text = string.Empty + diamond;
		Diamondtxt4.text = string.Empty + diamond;
		Diamondtxt5.text = string.Empty + diamond;
		Diamondtxt6.text = string.Empty + diamond;


		iTween.PunchScale (DiamondObj, iTween.Hash(
			"x",1.3f, "y", 1.3f, "z", 1.3f, "time", 1.0f, "delay", 0));
		iTween.PunchScale (DiamondObj2, iTween.Hash(
			"x",1.3f, "y", 1.3f, "z", 1.3f, "time", 1.0f, "delay", 0));
		iTween.PunchScale (DiamondObj3, iTween.Hash(
			"x",1.3f, "y", 1.3f, "z", 1.3f, "time", 1.0f, "delay", 0));
		iTween.PunchScale (DiamondObj4, iTween.Hash(
			"x",1.3f, "y", 1.3f, "z", 1.3f, "time", 1.0f, "delay", 0));
		iTween.PunchScale (DiamondObj5, iTween.Hash(
			"x",1.3f, "y", 1.3f, "z", 1.3f, "time", 1.0f, "delay", 0));
		iTween.PunchScale (DiamondObj6, iTween.Hash(
			"x",1.3f, "y", 1.3f, "z", 1.3f, "time", 1.0f, "delay", 0));


	}

	public void TimeItem()
	{
		// Pays out only when LEFTTIME equals exactly 0.0. Offline play always gets 300. Online
		// play calls LoadMyInfo, then picks the amount from RANK and the FIELD6 and FIELD12 flags.
		float leftval = EncryptedPlayerPrefs.GetFloat ("LEFTTIME", 0);

		SoundCtrl.instance.SFX_button ();

		if (leftval == 0) 
		{
			// The reminder object is hidden before any reward is chosen.
			InformTimeItemObj.SetActive (false);
			if (Application.internetReachability.ToString().Equals(NetworkReachability.NotReachable.ToString())) 
			{
				GetStar (300);
			}
			else
			{				
				LoadMyInfo ();
				int rank = EncryptedPlayerPrefs.GetInt ("RANK", 0);

				int field6 = EncryptedPlayerPrefs.GetInt ("FIELD6", 0);
				int field12 = EncryptedPlayerPrefs.GetInt ("FIELD12", 0);

				// Payout grid by rank 1/2/3/other: both fields held gives 12000/9000/8000/7000,
				// FIELD6 only gives 10000/7000/6000/5000, FIELD12 only gives 7000/4000/3000/2000,
				// and neither gives 5000/2000/1000/300. For example, FIELD6=1, FIELD12=0, rank 2
				// pays 7000. A field value other than 0 or 1, or a rank of 0, falls to the last
				// branch or column.
				if(field6 == 1 && field12 == 1)
				{
					if (rank == 1) 
					{
						GetStar (12000);
					} 
					else if (rank == 2) 
					{
						GetStar (9000);
					}
					else if(rank == 3)
					{
						GetStar (8000);
					}
					else 
					{
						GetStar (7000);
					}

				}
				else if(field6 == 1 && field12 == 0)
				{
					if (rank == 1) 
					{
						GetStar (10000);
					} 
					else if (rank == 2) 
					{
						GetStar (7000);
					}
					else if(rank == 3)
					{
						GetStar (6000);
					}
					else 
					{
						GetStar (5000);
					}

				}
				else if(field6 == 0 && field12 == 1)
				{
					if (rank == 1) 
					{
						GetStar (7000);
					} 
					else if (rank == 2) 
					{
						GetStar (4000);
					}
					else if(rank == 3)
					{
						GetStar (3000);
					}
					else 
					{
						GetStar (2000);
					}

				}
				else 
				{
					if (rank == 1) 
					{
						GetStar (5000);
					} 
					else if (rank == 2) 
					{
						GetStar (2000);
					}
					else if(rank == 3)
					{
						GetStar (1000);
					}
					else 
					{
						GetStar (300);
					}

				}
			}
			// The cooldown restarts only when a reward was paid, whichever branch paid it.
			CoolTimeCtrl_timeitem.instance.ResetCooltime ();
		}
	}

	public void GetStar(int _star)
	{
		// Adds the amount to COIN, refreshes the labels, and reports the same amount in the
		// message, so 300 shows "YOU GET 300 STAR".
		int star = EncryptedPlayerPrefs.GetInt ("COIN", 30);
		star += _star;
		EncryptedPlayerPrefs.SetInt ("COIN", star);
		SetCoinTxt ();
		if (!isKor) 
		{
			ShowInfo ("YOU GET " + _star + " STAR");

		} 
		else 
		{
			ShowInfo (string.Empty + _star + " STAR 획득!");
		}
	}


	public void ConsumeDiamond()
	{
		// Takes 10 without checking the balance. AgainWithDiamond and StartPvpAgain check for at
		// least 10 themselves before doing their own deduction.
		int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
		diamond -= 10;
		EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
		SetDiamondTxt ();
	}

	public void GetDiamond()
	{
		int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
		// The DOUBLE flag multiplies the gain by five: 1 becomes 5 here, and 10 becomes 50 in
		// GetDiamond_10.
		int double_yn = EncryptedPlayerPrefs.GetInt ("DOUBLE", 0);

		if (double_yn == 1) 
		{
			diamond += 5;
		}
		else
		{
			diamond ++;
		}

		
		EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
		SetDiamondTxt ();
	}

	public void GetDiamond_10()
	{
		int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
		int double_yn = EncryptedPlayerPrefs.GetInt ("DOUBLE", 0);

		if (double_yn == 1) 
		{
			diamond += 50;
		}
		else
		{
			diamond += 10;
		}
			
		EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
		SetDiamondTxt ();
	}

	public void GetDiamondByVideo()
	{
		// Video rewards pay a flat 10 and ignore DOUBLE.
		int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
		diamond += 10;
		EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
		SetDiamondTxt ();
	}

	public void AgainWithDiamond()
	{
		// Needs at least 10 diamonds. For example, 15 becomes 5 and the run restarts through
		// Again; with 9, only the message appears.
		int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
		if (diamond >= 10) {
			diamond -= 10;
			EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
			instance.SetDiamondTxt ();
			instance.Again ();
		}
		else 
		{
			if (!isKor) 
			{
				ShowInfo ("NEED 10 DIAMOND");

			} else {
				ShowInfo ("DIAMOND 10개가 필요합니다");
			}
		}
	}

	public void BuyConItem()
	{
		// Stores 2 as a float under CON; BuyExactItem does the same under EXACT.
		EncryptedPlayerPrefs.SetFloat("CON",2);
	}

	public void BuyExactItem()
	{
		EncryptedPlayerPrefs.SetFloat("EXACT",2);
	}

	/// <summary>
	/// Closing and reopening the panel restarts it for each message, and each call stops the older
	/// 3-second timer before it starts its own, so an older timer cannot hide a newer message early.
	/// </summary>
	public void ShowInfo(string ment)
	{
		if (InfoObj.active) 
		{
			InfoObj.SetActive (false);
		}

		InfoTxt.text = ment;
		InfoObj.SetActive (true);
		// StopCoroutine with a string only stops coroutines that were started by that string name,
		// which is why both calls use the name.
		StopCoroutine ("ShowInfoIE");
		StartCoroutine ("ShowInfoIE");
	}

	private IEnumerator ShowInfoIE()
	{
		// Uses real time, so the message still clears after 3 seconds while PvP_LoseIE has
		// Time.timeScale at 0.1.
		yield return new WaitForSecondsRealtime(3.0f);
		InfoObj.SetActive (false);
	}

	public void SoundClick()
	{
		SoundCtrl.instance.SFX_button ();
		// Toggles MUSIC between 1 and 0, defaulting to 1 (on). A stored value other than 0 or 1
		// matches neither branch, so only the button sound plays.
		int _musicyn = EncryptedPlayerPrefs.GetInt ("MUSIC", 1);
		if (_musicyn == 0) 
		{
			EncryptedPlayerPrefs.SetInt ("MUSIC", 1);
			SoundOnIMG.SetActive (true);
			SoundOffIMG.SetActive (false);
			PlayMusic ();
		}
		else if (_musicyn == 1) 
		{
			EncryptedPlayerPrefs.SetInt ("MUSIC", 0);
			SoundOnIMG.SetActive (false);
			SoundOffIMG.SetActive (true);
			StopMusic ();
		}
	}

	public void PvP_Lose()
	{
		StartCoroutine (PvP_LoseIE());

	}

	private IEnumerator PvP_LoseIE()
	{
		// In a normal PvP match the result counts only while pvpresult is 0. It is set to -1
		// before the first yield, so a second call during the slow-motion wait changes nothing.
		ispvpstart = false;
		if (!isfieldbattle) 
		{			
			if (pvpresult == 0) {
				pvpresult = -1;
				// Slows the game to a tenth of normal speed for half a real second, then restores
				// full speed.
				Time.timeScale = 0.1f;
				yield return new WaitForSecondsRealtime (0.5f);
				Time.timeScale = 1.0f;
				// Adds one to the player's LOSE count and one to the stored ENEMY_WIN count.
				int _lose = EncryptedPlayerPrefs.GetInt ("LOSE", 0);
				_lose++;
				EncryptedPlayerPrefs.SetInt ("LOSE", _lose);

				int enemy_win = EncryptedPlayerPrefs.GetInt ("ENEMY_WIN", 0);
				enemy_win++;
				EncryptedPlayerPrefs.SetInt ("ENEMY_WIN", enemy_win);

				if (isKor) 
				{
					ShowInfo ("분하다...복수할 거야!!!");
				} 
				else 
				{
					ShowInfo ("I WILL BE BACK...");
				}

				yield return new WaitForSecondsRealtime (1.5f);
				// The single-object lookup returns null when no object has the tag, so this check
				// can skip the block. The plural call then collects every match.
				if (GameObject.FindGameObjectWithTag ("PLAYER") != null) {
					GameObject[] ItemObjs = GameObject.FindGameObjectsWithTag ("PLAYER");		

					foreach (GameObject obj in ItemObjs) {
						Destroy (obj);
					}
				} 

				if (GameObject.FindGameObjectWithTag ("YOU") != null) {
					GameObject[] ItemObjs = GameObject.FindGameObjectsWithTag ("YOU");		

					foreach (GameObject obj in ItemObjs) {
						Destroy (obj);
					}
				} 

				// For these tags the null check always passes, because the array lookup returns an
				// empty array rather than null.
				if (GameObject.FindGameObjectsWithTag ("COLL_ITEM") != null) {
					GameObject[] ItemObjs = GameObject.FindGameObjectsWithTag ("COLL_ITEM");		

					foreach (GameObject obj in ItemObjs) {
						Destroy (obj);
					}
				} 

				if (GameObject.FindGameObjectsWithTag ("ITEM") != null) {
					GameObject[] ItemObjs = GameObject.FindGameObjectsWithTag ("ITEM");		

					foreach (GameObject obj in ItemObjs) {
						Destroy (obj);
					}
				} 

				if (GameObject.FindGameObjectsWithTag ("COLL_ITEM_E") != null) {
					GameObject[] ItemObjs = GameObject.FindGameObjectsWithTag ("COLL_ITEM_E");		

					foreach (GameObject obj in ItemObjs) {
						Destroy (obj);
					}
				} 

				if (GameObject.FindGameObjectsWithTag ("ITEM_E") != null) {
					GameObject[] ItemObjs = GameObject.FindGameObjectsWithTag ("ITEM_E");		

					foreach (GameObject obj in ItemObjs) {
						Destroy (obj);
					}
				} 


				// LOSE has already been raised, so the totals sent include this loss.
				SavePvPResult ();
			}
		} else {
			
			// Field battles have no pvpresult guard. They play the same slow motion, then set
			// FIELDENEGY to 0.09, which LoadFieldBossNameIE later shows as the energy fill.
			Time.timeScale = 0.1f;
			yield return new WaitForSecondsRealtime (0.5f);
			Time.timeScale = 1.0f;

			if (isKor) 
			{
				ShowInfo ("아직 무리인가...");
			} 
			else 
			{
				ShowInfo ("I WILL BE BACK...");
			}
			EncryptedPlayerPrefs.SetFloat ("FIELDENEGY", 0.09f);

			int count = EncryptedPlayerPrefs.GetInt ("DEFENSECOUNT", 0);
			// The value posted is the stored DEFENSECOUNT plus one: 4 stored gives 5 sent.
			count++;

			int _rid = EncryptedPlayerPrefs.GetInt ("RID", 1);

			WWWForm form = new WWWForm ();
			form.AddField ("rid", _rid);
			form.AddField ("count", count);

			WWW www = new WWW (urlUpdateDefenseCount, form);
			yield return www;

			if (string.IsNullOrEmpty (www.error)) 
			{

			}
			// Whatever the request returned, the scene reloads after 1.5 seconds of real time.
			yield return new WaitForSecondsRealtime (1.5f);
			SceneManager.LoadScene ("GameScene");
		}
	}

	public void PvP_Win()
	{
		// Mirrors the loss path: counted once while pvpresult is 0, raising WIN and ENEMY_LOSE.
		// There is no slow motion and no object cleanup here.
		if (!isfieldbattle) 
		{			
			if (pvpresult == 0) {
				pvpresult = 1;
				int _win = EncryptedPlayerPrefs.GetInt ("WIN", 0);
				_win++;
				EncryptedPlayerPrefs.SetInt ("WIN", _win);

				int enemy_lose = EncryptedPlayerPrefs.GetInt ("ENEMY_LOSE", 0);
				enemy_lose++;
				EncryptedPlayerPrefs.SetInt ("ENEMY_LOSE", enemy_lose);

				if (isKor) 
				{
					ShowInfo ("훗, 시시하군..");
				} 
				else 
				{
					ShowInfo ("GOOD BYE GUY");
				}
				SavePvPResult ();
			}
		} else {

			// A field win carries the fighter's remaining energy into both FIELDENEGY and
			// LEFTTIMEHP. UpdateFieldInfoIE then posts the result and reloads the scene.
			float leftenegy = CharacCtrl_pvp.instance.enegy;
			EncryptedPlayerPrefs.SetFloat ("FIELDENEGY", leftenegy);
			EncryptedPlayerPrefs.SetFloat ("LEFTTIMEHP", leftenegy);


			if (isKor) 
			{
				ShowInfo ("이 지역은 내가 접수한다!");
			} 
			else 
			{
				ShowInfo ("I WILL TAKE THIS REGION");
			}
			int _rid = EncryptedPlayerPrefs.GetInt ("RID", 1);
			StartCoroutine (UpdateFieldInfoIE (_rid));
		}
	}

	public void SavePvPResult()
	{
		// Sends running totals rather than this match alone, so callers raise WIN or LOSE before
		// calling. A missing ID is sent as DEFAULT.
		string _id = EncryptedPlayerPrefs.GetString ("ID", "DEFAULT");
		int _win = EncryptedPlayerPrefs.GetInt ("WIN", 0);
		int _lose = EncryptedPlayerPrefs.GetInt ("LOSE", 0);

		StartCoroutine (SavePvPResultIE (_id, _win, _lose));

	}

	public void StartPvpAgain()
	{
		// Costs 10 diamonds. Resetting pvpresult to 0 lets the next match's result be counted.
		// GameOver_PVP closes only when the payment succeeds.
		CheckAD ();
		StopQuestNew ();
		int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10); 
		if (diamond >= 10) {
			GameOver_PVP.SetActive (false);
			diamond -= 10;
			pvpresult = 0;
			EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
			ispvp = true;
			StartCoroutine (StartPvpAgainIE ());
		}
		else 
		{
			if (isKor) 
			{
				ShowInfo ("DIAMOND가 부족합니다");
			} 
			else 
			{
				ShowInfo ("YOU NEED MORE DIAMOND");
			}
		}
	}


	public void StartFieldBattle()
	{
		SoundCtrl.instance.SFX_button ();

		// The automatic field battle costs fee_auto stars and sets both isfieldbattle and isauto.
		// StartFieldBattle_Manual is identical except it uses fee_manual and sets isauto to false.
		int star = EncryptedPlayerPrefs.GetInt ("COIN", 30);
		if (star >= fee_auto) {
			star -= fee_auto;
			EncryptedPlayerPrefs.SetInt ("COIN", star);
			SetCoinTxt ();

			isfieldbattle = true;
			isauto = true;

			StopQuestNew ();
			Besttxt.text = "PVP";


			// Hides all seven jewel icons, then shows those whose JEWEL1 to JEWEL7 flag is 1.
			// MyJewel is indexed with i - 1, so it needs at least seven entries.
			for (int i = 1; i <= 7; i++) 
			{
				MyJewel [i - 1].SetActive (false);
			}

			for (int i = 1; i <= 7; i++) 
			{
				int checkhave = EncryptedPlayerPrefs.GetInt ("JEWEL" + i, 0);

				if (checkhave == 1) 
				{
					MyJewel [i - 1].SetActive (true);
				}
			}

			ispvp = true;
			StartCoroutine (StartPvpIE ());
		} 
		else 
		{
			if (isKor) 
			{
				ShowInfo ("STAR가 부족합니다");

			} 
			else 
			{
				ShowInfo ("YOU NEED MORE STAR");
			}
		}	
	}

	public void StartFieldBattle_Manual()
	{
		SoundCtrl.instance.SFX_button ();

		int star = EncryptedPlayerPrefs.GetInt ("COIN", 30);
		if (star >= fee_manual) {
			star -= fee_manual;
			EncryptedPlayerPrefs.SetInt ("COIN", star);
			SetCoinTxt ();

			isauto = false;
			isfieldbattle = true;

			StopQuestNew ();
			Besttxt.text = "PVP";


			for (int i = 1; i <= 7; i++) 
			{
				MyJewel [i - 1].SetActive (false);
			}

			for (int i = 1; i <= 7; i++) 
			{
				int checkhave = EncryptedPlayerPrefs.GetInt ("JEWEL" + i, 0);

				if (checkhave == 1) 
				{
					MyJewel [i - 1].SetActive (true);
				}
			}

			ispvp = true;
			StartCoroutine (StartPvpIE ());
		} 
		else 
		{
			if (isKor) 
			{
				ShowInfo ("STAR가 부족합니다");

			} 
			else 
			{
				ShowInfo ("YOU NEED MORE STAR");
			}
		}	
	}

	public void StartPvp()
	{
		// isauto, CheckAD, StopQuestNew and the jewel display all run before the fee check, so
		// they take effect even when the 200 stars cannot be paid.
		isauto = true;
		CheckAD ();
		StopQuestNew ();
		Besttxt.text = "PVP";

		SoundCtrl.instance.SFX_button ();


		for (int i = 1; i <= 7; i++) 
		{
			MyJewel [i - 1].SetActive (false);
		}

		for (int i = 1; i <= 7; i++) 
		{
			int checkhave = EncryptedPlayerPrefs.GetInt ("JEWEL" + i, 0);

			if (checkhave == 1) 
			{
				MyJewel [i - 1].SetActive (true);
			}
		}

		int star = EncryptedPlayerPrefs.GetInt ("COIN", 30);

		// Once isstartpvp is set, later calls still do the setup above but never charge again or
		// start another match. StartPvp_Manual follows the same rule with a 500-star fee.
		if (!isstartpvp) {
			if (star >= 200) 
			{
				isstartpvp = true;
				star -= 200;
				EncryptedPlayerPrefs.SetInt ("COIN", star);
				SetCoinTxt ();

				ispvp = true;
				StartCoroutine (StartPvpIE ());
			} 
			else 
			{
				if (isKor) 
				{
					ShowInfo ("STAR가 부족 합니다");

				} 
				else 
				{
					ShowInfo ("YOU NEED MORE STAR");
				}
			}
		}

	}

	public void StartPvp_Manual()
	{
		isauto = false;
		CheckAD ();
		StopQuestNew ();
		Besttxt.text = "PVP";

		SoundCtrl.instance.SFX_button ();


		for (int i = 1; i <= 7; i++) 
		{
			MyJewel [i - 1].SetActive (false);
		}

		for (int i = 1; i <= 7; i++) 
		{
			int checkhave = EncryptedPlayerPrefs.GetInt ("JEWEL" + i, 0);

			if (checkhave == 1) 
			{
				MyJewel [i - 1].SetActive (true);
			}
		}

		int star = EncryptedPlayerPrefs.GetInt ("COIN", 30);

		if (!isstartpvp) {

			if (star >= 500) 
			{
				isstartpvp = true;
				star -= 500;
				EncryptedPlayerPrefs.SetInt ("COIN", star);
				SetCoinTxt ();

				ispvp = true;
				StartCoroutine (StartPvpIE ());
			} 
			else 
			{
				if (isKor) 
				{
					ShowInfo ("STAR가 부족 합니다");

				} else 
				{
					ShowInfo ("YOU NEED MORE STAR");
				}
			}
		}

	}



	#region TouchField

	public IEnumerator UpdateFieldInfoIE(int _rid)
	{
		string pid = EncryptedPlayerPrefs.GetString ("ID", "DEFAULT");
		// The date comes from the local clock in yyyy-MM-dd form, and count is always posted as 0.
		string time = System.DateTime.Now.ToString ("yyyy-MM-dd");

		WWWForm form = new WWWForm ();
		form.AddField ("rid", _rid);
		form.AddField ("pid", pid);
		form.AddField ("time", time);
		form.AddField ("count", 0);

		WWW www = new WWW (urlUpdateFieldInfo, form);
		yield return www;

		if (string.IsNullOrEmpty (www.error)) 
		{

		}
		// Waits 1.5 seconds of scaled time, then reloads GameScene whatever the request returned.
		yield return new WaitForSeconds (1.5f);
		SceneManager.LoadScene ("GameScene");
	}

	public IEnumerator LoadFieldBossNameIE()
	{
		Debug.Log ("NAME");
		string _pid = EncryptedPlayerPrefs.GetString ("ID", "DEFAULT");

		WWWForm form = new WWWForm ();
		form.AddField ("pid", _pid);

		WWW www = new WWW (urlGetFieldBossName, form);
		yield return www;
		Debug.Log("www : " + www.text);

		// The last piece after splitting on commas is skipped, so a trailing comma is expected:
		// "A,B,C," gives four pieces and fills three labels. FiledBossTxt needs at least one entry
		// per name, and an empty response fills none.
		string[] data = www.text.Split (new char[]{ ',' });
		int n = 0;
		for (int i = 0; i < data.Length - 1; i++) {

			FiledBossTxt [n].text = data [i];
			n++;
		}

		// FIELDENEGY defaults to 1.0, a full bar. The map and battle panels open even when the
		// request failed.
		float enegy = EncryptedPlayerPrefs.GetFloat ("FIELDENEGY", 1.0f);
		FiledEnegyimg.fillAmount = enegy;

		MapTxtObj.SetActive (true);
		FieldBattleObj.SetActive (true);

		if (string.IsNullOrEmpty (www.error)) 
		{

		}

	}
	#endregion
}
