using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public partial class GameCtrl : MonoBehaviour
{
	/// <summary>
	/// Grants the reward for the current step of a fifteen-step daily check ladder, but only when
	/// CHECKGET is 1, which LoadDateIE sets after comparing the server date with the last stored
	/// claim date. Every branch follows the same order: mark the step's check image, record the
	/// server date as the new claim date, advance DAILYCHECK, clear CHECKGET so a second tap does
	/// nothing, then add the reward and show a localized notice. With CHECKGET not equal to 1 only
	/// the button sound plays.
	/// </summary>
	public void GetDailyCheckReward()
	{
		SoundCtrl.instance.SFX_button ();

		// DAILYCHECK is the 1-based step to claim next. It defaults to 1 for a player who has
		// never claimed, so step 1 uses CheckImages[0].
		int dailcheckcount = EncryptedPlayerPrefs.GetInt ("DAILYCHECK", 1);
		int checkget = EncryptedPlayerPrefs.GetInt ("CHECKGET", 0);

		Debug.Log ("CHECKGET : " + checkget + " CH: " + dailcheckcount);

		// Any other value, including a missing key read as 0, means nothing can be claimed now.
		if (checkget == 1) {

			if (dailcheckcount == 1) {
				// Step n lights CheckImages[n - 1], the same images LoadDateIE turns on for steps
				// already claimed, so the array needs at least fifteen entries.
				CheckImages [dailcheckcount - 1].SetActive (true);

				// day_pref, month_pref and year_pref hold the server date parsed in LoadDateIE, so
				// the stored claim date follows the server clock, and the next eligibility check
				// compares against it.
				EncryptedPlayerPrefs.SetInt ("DAY", day_pref);
				EncryptedPlayerPrefs.SetInt ("MONTH", month_pref);
				EncryptedPlayerPrefs.SetInt ("YEAR", year_pref);

				dailcheckcount++;
				// Saved as 2 after step 1; on its next run LoadDateIE lights one image and allows
				// a claim only for a later date than the one just stored.
				EncryptedPlayerPrefs.SetInt ("DAILYCHECK", dailcheckcount);
				// Cleared so the same day cannot be claimed twice; only a later LoadDateIE run can
				// set it back to 1.
				EncryptedPlayerPrefs.SetInt ("CHECKGET", 0);

				// An unset DIAMOND counts as 10 before the 20 is added, so a fresh save ends at
				// 30.
				int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
				diamond += 20;
				EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);

				SetDiamondTxt ();

				if (isKor) {
					ShowInfo ("지급완료");
				} else {
					ShowInfo ("SUCCESS");
				}
			} else if (dailcheckcount == 2) {
				CheckImages [dailcheckcount - 1].SetActive (true);

				EncryptedPlayerPrefs.SetInt ("DAY", day_pref);
				EncryptedPlayerPrefs.SetInt ("MONTH", month_pref);
				EncryptedPlayerPrefs.SetInt ("YEAR", year_pref);

				dailcheckcount++;
				EncryptedPlayerPrefs.SetInt ("DAILYCHECK", dailcheckcount);
				EncryptedPlayerPrefs.SetInt ("CHECKGET", 0);

				// Step 2 gives an item flag instead of currency, so no counter text is refreshed.
				EncryptedPlayerPrefs.SetInt ("ITEM45", 1);

				if (isKor) {
					ShowInfo ("지급완료");
				} else {
					ShowInfo ("SUCCESS");
				}
			} else if (dailcheckcount == 3) {
				CheckImages [dailcheckcount - 1].SetActive (true);

				EncryptedPlayerPrefs.SetInt ("DAY", day_pref);
				EncryptedPlayerPrefs.SetInt ("MONTH", month_pref);
				EncryptedPlayerPrefs.SetInt ("YEAR", year_pref);
				
				dailcheckcount++;
				EncryptedPlayerPrefs.SetInt ("DAILYCHECK", dailcheckcount);
				EncryptedPlayerPrefs.SetInt ("CHECKGET", 0);

				int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
				diamond += 20;
				EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
				
				SetDiamondTxt ();

				if (isKor) {
					ShowInfo ("지급완료");
				} else {
					ShowInfo ("SUCCESS");
				}
			} else if (dailcheckcount == 4) {
				CheckImages [dailcheckcount - 1].SetActive (true);

				EncryptedPlayerPrefs.SetInt ("DAY", day_pref);
				EncryptedPlayerPrefs.SetInt ("MONTH", month_pref);
				EncryptedPlayerPrefs.SetInt ("YEAR", year_pref);
				
				dailcheckcount++;
				EncryptedPlayerPrefs.SetInt ("DAILYCHECK", dailcheckcount);
				EncryptedPlayerPrefs.SetInt ("CHECKGET", 0);

				// Coin steps read COIN with a default of 10 here and refresh the coin text through
				// SetCoinTxt; diamond steps use SetDiamondTxt instead.
				int coin = EncryptedPlayerPrefs.GetInt ("COIN", 10);
				coin += 1000;
				EncryptedPlayerPrefs.SetInt ("COIN", coin);

				SetCoinTxt ();
				
				if (isKor) {
					ShowInfo ("지급완료");
				} else {
					ShowInfo ("SUCCESS");
				}
			} else if (dailcheckcount == 5) {
				CheckImages [dailcheckcount - 1].SetActive (true);

				EncryptedPlayerPrefs.SetInt ("DAY", day_pref);
				EncryptedPlayerPrefs.SetInt ("MONTH", month_pref);
				EncryptedPlayerPrefs.SetInt ("YEAR", year_pref);
				
				dailcheckcount++;
				EncryptedPlayerPrefs.SetInt ("DAILYCHECK", dailcheckcount);
				EncryptedPlayerPrefs.SetInt ("CHECKGET", 0);

				int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
				diamond += 100;
				EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
				
				SetDiamondTxt ();
				
				if (isKor) {
					ShowInfo ("지급완료");
				} else {
					ShowInfo ("SUCCESS");
				}
			} else if (dailcheckcount == 6) {
				CheckImages [dailcheckcount - 1].SetActive (true);

				EncryptedPlayerPrefs.SetInt ("DAY", day_pref);
				EncryptedPlayerPrefs.SetInt ("MONTH", month_pref);
				EncryptedPlayerPrefs.SetInt ("YEAR", year_pref);
				
				dailcheckcount++;
				EncryptedPlayerPrefs.SetInt ("DAILYCHECK", dailcheckcount);
				EncryptedPlayerPrefs.SetInt ("CHECKGET", 0);

				int coin = EncryptedPlayerPrefs.GetInt ("COIN", 10);
				coin += 2000;
				EncryptedPlayerPrefs.SetInt ("COIN", coin);

				SetCoinTxt ();
				
				if (isKor) {
					ShowInfo ("지급완료");
				} else {
					ShowInfo ("SUCCESS");
				}
			} else if (dailcheckcount == 7) {
				CheckImages [dailcheckcount - 1].SetActive (true);
				
				EncryptedPlayerPrefs.SetInt ("DAY", day_pref);
				EncryptedPlayerPrefs.SetInt ("MONTH", month_pref);
				EncryptedPlayerPrefs.SetInt ("YEAR", year_pref);
				
				dailcheckcount++;
				EncryptedPlayerPrefs.SetInt ("DAILYCHECK", dailcheckcount);
				EncryptedPlayerPrefs.SetInt ("CHECKGET", 0);
				
				int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
				diamond += 110;
				EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
				
				SetDiamondTxt ();
				
				if (isKor) {
					ShowInfo ("지급완료");
				} else {
					ShowInfo ("SUCCESS");
				}
			} else if (dailcheckcount == 8) {
				CheckImages [dailcheckcount - 1].SetActive (true);
				
				EncryptedPlayerPrefs.SetInt ("DAY", day_pref);
				EncryptedPlayerPrefs.SetInt ("MONTH", month_pref);
				EncryptedPlayerPrefs.SetInt ("YEAR", year_pref);
				
				dailcheckcount++;
				EncryptedPlayerPrefs.SetInt ("DAILYCHECK", dailcheckcount);
				EncryptedPlayerPrefs.SetInt ("CHECKGET", 0);
				
				// Steps 2, 8 and 15 set an item flag to 1. The other twelve steps add currency,
				// with diamond rewards growing from 20 on step 1 to 300 on step 14.
				EncryptedPlayerPrefs.SetInt ("ITEM20", 1);
				
				if (isKor) {
					ShowInfo ("지급완료");
				} else {
					ShowInfo ("SUCCESS");
				}
			} else if (dailcheckcount == 9) {
				CheckImages [dailcheckcount - 1].SetActive (true);
				
				EncryptedPlayerPrefs.SetInt ("DAY", day_pref);
				EncryptedPlayerPrefs.SetInt ("MONTH", month_pref);
				EncryptedPlayerPrefs.SetInt ("YEAR", year_pref);
				
				dailcheckcount++;
				EncryptedPlayerPrefs.SetInt ("DAILYCHECK", dailcheckcount);
				EncryptedPlayerPrefs.SetInt ("CHECKGET", 0);
				
				int coin = EncryptedPlayerPrefs.GetInt ("COIN", 10);
				coin += 2000;
				EncryptedPlayerPrefs.SetInt ("COIN", coin);
				
				SetCoinTxt ();
				
				if (isKor) {
					ShowInfo ("지급완료");
				} else {
					ShowInfo ("SUCCESS");
				}
			} else if (dailcheckcount == 10) {
				CheckImages [dailcheckcount - 1].SetActive (true);
				
				EncryptedPlayerPrefs.SetInt ("DAY", day_pref);
				EncryptedPlayerPrefs.SetInt ("MONTH", month_pref);
				EncryptedPlayerPrefs.SetInt ("YEAR", year_pref);
				
				dailcheckcount++;
				EncryptedPlayerPrefs.SetInt ("DAILYCHECK", dailcheckcount);
				EncryptedPlayerPrefs.SetInt ("CHECKGET", 0);
				
				int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
				diamond += 150;
				EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
				
				SetDiamondTxt ();
				
				if (isKor) {
					ShowInfo ("지급완료");
				} else {
					ShowInfo ("SUCCESS");
				}
			} else if (dailcheckcount == 11) {
				CheckImages [dailcheckcount - 1].SetActive (true);
				
				EncryptedPlayerPrefs.SetInt ("DAY", day_pref);
				EncryptedPlayerPrefs.SetInt ("MONTH", month_pref);
				EncryptedPlayerPrefs.SetInt ("YEAR", year_pref);
				
				dailcheckcount++;
				EncryptedPlayerPrefs.SetInt ("DAILYCHECK", dailcheckcount);
				EncryptedPlayerPrefs.SetInt ("CHECKGET", 0);
				
				int coin = EncryptedPlayerPrefs.GetInt ("COIN", 10);
				coin += 3000;
				EncryptedPlayerPrefs.SetInt ("COIN", coin);
				
				SetCoinTxt ();
				
				if (isKor) {
					ShowInfo ("지급완료");
				} else {
					ShowInfo ("SUCCESS");
				}
			} else if (dailcheckcount == 12) {
				CheckImages [dailcheckcount - 1].SetActive (true);
				
				EncryptedPlayerPrefs.SetInt ("DAY", day_pref);
				EncryptedPlayerPrefs.SetInt ("MONTH", month_pref);
				EncryptedPlayerPrefs.SetInt ("YEAR", year_pref);
				
				dailcheckcount++;
				EncryptedPlayerPrefs.SetInt ("DAILYCHECK", dailcheckcount);
				EncryptedPlayerPrefs.SetInt ("CHECKGET", 0);
				
				int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
				diamond += 170;
				EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
				
				SetDiamondTxt ();
				
				if (isKor) {
					ShowInfo ("지급완료");
				} else {
					ShowInfo ("SUCCESS");
				}
			} else if (dailcheckcount == 13) {
				CheckImages [dailcheckcount - 1].SetActive (true);
				
				EncryptedPlayerPrefs.SetInt ("DAY", day_pref);
				EncryptedPlayerPrefs.SetInt ("MONTH", month_pref);
				EncryptedPlayerPrefs.SetInt ("YEAR", year_pref);
				
				dailcheckcount++;
				EncryptedPlayerPrefs.SetInt ("DAILYCHECK", dailcheckcount);
				EncryptedPlayerPrefs.SetInt ("CHECKGET", 0);
				
				int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
				diamond += 200;
				EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
				
				SetDiamondTxt ();
				
				if (isKor) {
					ShowInfo ("지급완료");
				} else {
					ShowInfo ("SUCCESS");
				}
			} else if (dailcheckcount == 14) {
				CheckImages [dailcheckcount - 1].SetActive (true);
				
				EncryptedPlayerPrefs.SetInt ("DAY", day_pref);
				EncryptedPlayerPrefs.SetInt ("MONTH", month_pref);
				EncryptedPlayerPrefs.SetInt ("YEAR", year_pref);
				
				dailcheckcount++;
				EncryptedPlayerPrefs.SetInt ("DAILYCHECK", dailcheckcount);
				EncryptedPlayerPrefs.SetInt ("CHECKGET", 0);
				
				int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
				diamond += 300;
				EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
				
				SetDiamondTxt ();
				
				if (isKor) {
					ShowInfo ("지급완료");
				} else {
					ShowInfo ("SUCCESS");
				}
			} else if (dailcheckcount == 15) {
				// After this step DAILYCHECK becomes 16, which matches no branch, so later calls
				// with CHECKGET set to 1 change nothing.
				CheckImages [dailcheckcount - 1].SetActive (true);
				
				EncryptedPlayerPrefs.SetInt ("DAY", day_pref);
				EncryptedPlayerPrefs.SetInt ("MONTH", month_pref);
				EncryptedPlayerPrefs.SetInt ("YEAR", year_pref);
				
				dailcheckcount++;
				EncryptedPlayerPrefs.SetInt ("DAILYCHECK", dailcheckcount);
				EncryptedPlayerPrefs.SetInt ("CHECKGET", 0);
				
				EncryptedPlayerPrefs.SetInt ("ITEM62", 1);
				
				if (isKor) {
					ShowInfo ("지급완료");
				} else {
					ShowInfo ("SUCCESS");
				}
			}


		}
	}

	/// <summary>
	/// Restores the check images for steps already claimed, then asks the server for today's date
	/// and decides whether a claim is allowed. It stores that answer in CHECKGET and the date in
	/// day_pref, month_pref and year_pref for GetDailyCheckReward.
	/// </summary>
	public IEnumerator LoadDateIE()
	{
		// The last claimed date. All three parts default to 0, so a player with no stored date is
		// eligible as soon as the server answers with any positive year.
		int _day = EncryptedPlayerPrefs.GetInt ("DAY", 0);
		int _month = EncryptedPlayerPrefs.GetInt ("MONTH", 0);
		int _year = EncryptedPlayerPrefs.GetInt ("YEAR", 0);
		
		
		int dailcheckcount = EncryptedPlayerPrefs.GetInt ("DAILYCHECK", 1);
		
		// With DAILYCHECK 4, steps 1 to 3 were claimed, so indices 0, 1 and 2 are shown.
		for (int i=0; i<dailcheckcount-1; i++) {
			
			CheckImages [i].SetActive (true);
			
		}
		string _id = EncryptedPlayerPrefs.GetString ("ID", "DEFAULT");
		
		WWWForm form = new WWWForm();
		form.AddField("pid", _id);
		
		// Only the player ID is posted; the reply is expected as "day,month,year".
		WWW www = new WWW (urlGetDate, form);
		
		yield return www;

		Debug.Log ("DATE : " + www.text);
		
		// Split always returns at least one element, so a short or empty reply is caught by the
		// length check below rather than by indexing.
		string[] data = www.text.Split (',');

		// No date from the server: nothing can be claimed until one comes.
		if (!string.IsNullOrEmpty (www.error) || data.Length < 3) {
			EncryptedPlayerPrefs.SetInt ("CHECKGET", 0);
			yield break;
		}
		
		// A field that is not a whole number makes int.Parse throw, which ends the coroutine
		// before CHECKGET is written and leaves its previous value.
		int day = int.Parse(data[0]);
		int month = int.Parse(data[1]);
		int year = int.Parse(data[2]);

		// Held in fields rather than saved, so the claim date is stored only when
		// GetDailyCheckReward actually grants a step.
		day_pref = day;
		month_pref = month;
		year_pref = year;
		
		int checkget = 0;

		// Dates are compared field by field, year first. A later year, or a later month in the
		// same year, allows a claim; within the same month only a later day does. An earlier
		// server date leaves checkget at 0.
		if (year == _year) {
			
			if(month == _month) {
				
				
				if(day > _day) {
					checkget = 1;
				} else if(day == _day) {
					
					// On the same day as the stored date only the first step can be taken. This
					// lets a player claim step 1 on the day MakeID stored the local date.
					if (dailcheckcount == 1) {
						checkget = 1;
					}
				}	
				
			} else if (month > _month) {
				checkget = 1;
				
			}
		} else if (year > _year) {
			checkget = 1;
			
		}
		
		// Written on every parsed reply, so a day that is no longer eligible also clears a stale
		// 1.
		EncryptedPlayerPrefs.SetInt("CHECKGET", checkget);
		
		if (string.IsNullOrEmpty (www.error)) {
			
		}
	}

   	/// <summary>
   	/// Hides the info message if it is showing, then opens the ID creation popup.
   	/// </summary>
   	public void OpenMakeID()
	{
		if (InfoObj.active) {
			InfoObj.SetActive(false);
		}


		MakeIDPopup.SetActive (true);
	}

	/// <summary>
	/// Validates the typed ID, gathers the current save from preferences and character stats, and
	/// sends it to SaveScore, which registers the ID on the server. The ID is stored locally only
	/// once the server accepts it.
	/// </summary>
	public void MakeID()
	{
		SoundCtrl.instance.SFX_button ();

		string pid = IDInput.text.ToString ();

		Debug.Log ("pid : " + pid);
		

		// Accepts 1 to 8 characters. Anything else shows a localized length warning and sends
		// nothing.
		if (pid.Length > 0 && pid.Length <= 8) {

			// The local date in year-month-day form is split on '-' and stored as the last claim
			// date. LoadDateIE therefore treats today as already claimed unless DAILYCHECK is
			// still 1.
			string currTime = DateTime.Now.ToString ("yyyy-MM-dd");

			string[] currArray = currTime.Split ('-');

			EncryptedPlayerPrefs.SetInt ("YEAR", int.Parse(currArray[0]));
			EncryptedPlayerPrefs.SetInt ("MONTH", int.Parse(currArray[1]));
			EncryptedPlayerPrefs.SetInt ("DAY", int.Parse(currArray[2]));

			int stage = EncryptedPlayerPrefs.GetInt ("MAXSTAGE", 1);

			// A new account is always sent with 0 wins and 0 losses, whatever is stored locally.
			int win = 0;
			int lose = 0;

			int itemnum = EncryptedPlayerPrefs.GetInt ("ITEM", 0);
			int helmetnum = EncryptedPlayerPrefs.GetInt ("HELMET", 0);
			int bodynum = EncryptedPlayerPrefs.GetInt ("BODY", 0);
			
			// Called before charac_power and charac_def are read, so the values sent come after
			// these updates.
			this.SetPower ();
			this.SetDef ();

			float power = charac_power;
			float defense = charac_def;
			
			
			// Critical is the weapon's entry scaled by criconst, plus the helmet entry at
			// helmetnum + 44 and the body entry at bodynum + 61 of the same Item_Cri table. Both
			// offsets must match the table layout.
			float critical = instance.criconst * instance.Item_Cri[itemnum] + instance.Item_Cri [helmetnum + 44] + instance.Item_Cri [bodynum + 61];
			// Delay is the weapon's delay, reduced by the helmet and body delay values taken as
			// percentages, then divided by delayconst. For example, a weapon delay of 2 with
			// helmet and body entries summing to 10 gives 2 × 0.9 / delayconst.
			float delay = instance.Item_Delay[itemnum] * (1f - (instance.Item_Delay [helmetnum + 44] + instance.Item_Delay [bodynum + 61])*0.01f) / instance.delayconst;
			
			int weaponset = EncryptedPlayerPrefs.GetInt("WEAPONSET", 0);
			int weapons = EncryptedPlayerPrefs.GetInt ("WEAPONS", 0);
			int cooltime = EncryptedPlayerPrefs.GetInt("COOLTIME", 0);
			float con = EncryptedPlayerPrefs.GetFloat("CON", 1f);
			float exact = EncryptedPlayerPrefs.GetFloat("EXACT", 1f);
			int coin = EncryptedPlayerPrefs.GetInt("COIN", 30);
			int diamond = EncryptedPlayerPrefs.GetInt("DIAMOND", 10);

			int concheck = 1;
			string contime = DateTime.Now.ToString ("yyyy-MM-dd");
			
			// Seven jewel counts are joined with underscores, giving "0_0_0_0_0_0_0" when none are
			// stored.
			string jewel = "" + EncryptedPlayerPrefs.GetInt ("JEWEL1", 0) + "_" + EncryptedPlayerPrefs.GetInt ("JEWEL2", 0)
				+ "_" + EncryptedPlayerPrefs.GetInt ("JEWEL3", 0) + "_" + EncryptedPlayerPrefs.GetInt ("JEWEL4", 0)
					+ "_" + EncryptedPlayerPrefs.GetInt ("JEWEL5", 0) + "_" + EncryptedPlayerPrefs.GetInt ("JEWEL6", 0)
					+ "_" + EncryptedPlayerPrefs.GetInt ("JEWEL7", 0);


			// Arguments bind by position. weaponset fills the allitem parameter, weapons fills
			// weaponset and coin fills star, while mode and both coupon values are sent as 0.
			StartCoroutine (SaveScore (pid, stage, win, lose, itemnum, helmetnum, bodynum, power, defense, critical, delay, weaponset, weapons, cooltime, con, exact, coin, diamond, concheck, contime, jewel, 0, 0, 0));

		} else {
			if(isKor) {
				ShowInfo("글자 수를 확인 하세요( 1~8 자리 )");
			} else {
				ShowInfo("CHECK NUMBER OF LETTER");
			}
		}
		
	}

	/// <summary>
	/// Uploads the current save for the stored ID through SaveDataIE. Unlike MakeID it does not
	/// call SetPower or SetDef first, so charac_power and charac_def are sent as they stand.
	/// </summary>
	public void SaveData()
	{
		string pid = EncryptedPlayerPrefs.GetString ("ID", "DEFAULT");
		
		int stage = EncryptedPlayerPrefs.GetInt ("MAXSTAGE", 1);
		
		
		int itemnum = EncryptedPlayerPrefs.GetInt ("ITEM", 0);
		int helmetnum = EncryptedPlayerPrefs.GetInt ("HELMET", 0);
		int bodynum = EncryptedPlayerPrefs.GetInt ("BODY", 0);
		
		float power = charac_power;
		float defense = charac_def;
		
		
		// The weapon index here comes from the itemnum field (instance.itemnum, and this.itemnum
		// on the next line), not from the ITEM value read above. The helmet and body offsets are
		// the same as in MakeID.
		float critical = instance.criconst * instance.Item_Cri[instance.itemnum] + instance.Item_Cri [helmetnum + 44] + instance.Item_Cri [bodynum + 61];
		float delay = instance.Item_Delay[this.itemnum] * (1f - (instance.Item_Delay [helmetnum + 44] + instance.Item_Delay [bodynum + 61])*0.01f) / instance.delayconst;
		
		int weaponset = EncryptedPlayerPrefs.GetInt("WEAPONSET", 0);
		int weapons = EncryptedPlayerPrefs.GetInt ("WEAPONS", 0);
		int cooltime = EncryptedPlayerPrefs.GetInt("COOLTIME", 0);
		float con = EncryptedPlayerPrefs.GetFloat("CON", 1f);
		float exact = EncryptedPlayerPrefs.GetFloat("EXACT", 1f);
		int coin = EncryptedPlayerPrefs.GetInt("COIN", 30);
		int diamond = EncryptedPlayerPrefs.GetInt("DIAMOND", 10);
		
		string contime = DateTime.Now.ToString ("yyyy-MM-dd");
		
		string jewel = "" + EncryptedPlayerPrefs.GetInt ("JEWEL1", 0) + "_" + EncryptedPlayerPrefs.GetInt ("JEWEL2", 0)
			+ "_" + EncryptedPlayerPrefs.GetInt ("JEWEL3", 0) + "_" + EncryptedPlayerPrefs.GetInt ("JEWEL4", 0)
				+ "_" + EncryptedPlayerPrefs.GetInt ("JEWEL5", 0) + "_" + EncryptedPlayerPrefs.GetInt ("JEWEL6", 0)
				+ "_" + EncryptedPlayerPrefs.GetInt ("JEWEL7", 0);

		// Positional binding again: weaponset goes to allitem, weapons to weaponset and coin to
		// star.
		StartCoroutine (SaveDataIE(pid, stage, itemnum, helmetnum, bodynum, power, defense, critical, delay, weaponset, weapons, cooltime, con, exact, coin, diamond, contime, jewel));

	}

	/// <summary>
	/// Posts the save to urlMyInfo without win and loss counts. concheck is always sent as 0, and
	/// the reply is not read.
	/// </summary>
	public IEnumerator SaveDataIE(string pid, int stage, int itemnum, int helmetnum, int bodynum, float power, float defense, float critical, float delay, int allitem, int weaponset, int cooltime, float con
	                              , float exact, int star, int diamond, string contime, string jewel)
	{
		WWWForm form = new WWWForm();
		form.AddField("pid", pid);
		form.AddField("stage", stage);
		form.AddField("itemnum", itemnum);
		form.AddField("helmetnum", helmetnum);
		form.AddField("bodynum", bodynum);
		form.AddField("power", "" + power);
		form.AddField("defense", "" + defense);
		form.AddField("critical", "" + critical);
		form.AddField("delay", "" + delay);
		form.AddField("allitem", allitem);
		form.AddField("weaponset", weaponset);
		form.AddField("cooltime", cooltime);
		form.AddField("con", "" + con);
		form.AddField("exact", "" + exact);
		form.AddField("star", star);
		form.AddField("diamond", diamond);
		form.AddField("concheck", 0);
		form.AddField("contime", contime);
		form.AddField("jewel", jewel);
		
		//로딩할 페이지를 URL 변수에 대입합니다.
		WWW www = new WWW(urlMyInfo, form);

		//로딩이 끝날 때까지 대기합니다.
		yield return www;
		
		//로딩 완료
		if (string.IsNullOrEmpty (www.error)) {
			//로딩 성공
			
			
		}
	}

	/// <summary>
	/// Posts the full record to urlSave and interprets the reply: "1" means the ID is taken, and
	/// anything else is treated as success.
	/// </summary>
	public IEnumerator SaveScore(string pid, int stage, int win, int lose, int itemnum, int helmetnum, int bodynum, float power, float defense, float critical, float delay, int allitem
	                             , int weaponset, int cooltime, float con, float exact, int star, int diamond, int concheck, string contime, string jewel, int mode, int starcoupon, int diamondcoupon)
	{
		WWWForm form = new WWWForm();

		Debug.Log ("pid : " + pid + "  stage : " + stage);

		form.AddField("pid", pid);
		form.AddField("stage", stage);
		form.AddField("win", win);
		form.AddField("lose", lose);
		form.AddField("itemnum", itemnum);
		form.AddField("helmetnum", helmetnum);
		form.AddField("bodynum", bodynum);
		form.AddField("power", "" + power);
		form.AddField("defense", "" + defense);
		form.AddField("critical", "" + critical);
		form.AddField("delay", "" + delay);
		form.AddField("allitem", allitem);
		form.AddField("weaponset", weaponset);
		form.AddField("cooltime", cooltime);
		form.AddField("con", "" + con);
		form.AddField("exact", "" + exact);
		form.AddField("star", star);
		form.AddField("diamond", diamond);
		form.AddField("concheck", concheck);
		form.AddField("contime", contime);
		form.AddField("jewel", jewel);
		form.AddField("mode", mode);
		form.AddField("starcoupon", starcoupon);
		form.AddField("diamondcoupon", diamondcoupon);

		//로딩할 페이지를 URL 변수에 대입합니다.
		WWW www = new WWW(urlSave, form);
		
		//로딩이 끝날 때까지 대기합니다.
		yield return www;

		Debug.Log(www.text);

		// On a network error the coroutine stops without a message, leaving the popup open and no
		// ID stored.
		if (!string.IsNullOrEmpty (www.error)) {
			yield break;
		}
	
		// Any other reply, including an empty body, counts as acceptance.
		if (string.Compare (www.text, "1") == 0) {
			
			if (isKor) {
				
				ShowInfo ("중복된 아이디 입니다");
			} else {
				
				ShowInfo ("DUPLICATED ID");
			}
			
		} else {
						
			// MAKEID and ID are written only here, after the server accepted the name, so other
			// requests keep posting "DEFAULT" until then.
			EncryptedPlayerPrefs.SetInt ("MAKEID", 1);
			
			EncryptedPlayerPrefs.SetString ("ID", pid);
			
			MakeIDPopup.SetActive (false);
			
			
		}

		//로딩 완료
		if (string.IsNullOrEmpty (www.error)) {
			//로딩 성공
			
			
		}

		
	}


	public void CheckCon()
	{
	}

	/// <summary>
	/// Reports a connection for the stored ID, sending the given check value and today's local
	/// date. The reply is ignored.
	/// </summary>
	public IEnumerator SendConnectIE(int check)
	{
		string _pid = EncryptedPlayerPrefs.GetString ("ID", "DEFAULT");

		string _contime = DateTime.Now.ToString ("yyyy-MM-dd");

		WWWForm form = new WWWForm();
		form.AddField("pid", _pid);
		form.AddField("check", check);
		form.AddField("contime", _contime);

		//로딩할 페이지를 URL 변수에 대입합니다.
		WWW www = new WWW(urlCheckCon, form);
		
		//로딩이 끝날 때까지 대기합니다.
		yield return www;
		
		//로딩 완료
		if (string.IsNullOrEmpty (www.error)) {
			//로딩 성공
		
		}

	}


	/// <summary>
	/// Posts this player's and the stored opponent's win and loss counts. Once the request
	/// finishes, whether or not it failed, it leaves the match screen.
	/// </summary>
	public IEnumerator SavePvPResultIE(string pid, int win, int lose)
	{
		WWWForm form = new WWWForm();
		form.AddField("pid", pid);
		form.AddField("win", win);
		form.AddField("lose", lose);
		

		// The opponent's name and record come from preferences, with "ENEMY" and zeros when they
		// are absent.
		string pid_e = EncryptedPlayerPrefs.GetString ("ENEMY_NAME", "ENEMY");

		int win_e = EncryptedPlayerPrefs.GetInt ("ENEMY_WIN", 0);
		int lose_e = EncryptedPlayerPrefs.GetInt ("ENEMY_LOSE", 0);
		
		form.AddField("pid_e", pid_e);
		form.AddField("win_e", win_e);
		form.AddField("lose_e", lose_e);
		
		//로딩할 페이지를 URL 변수에 대입합니다.
		WWW www = new WWW(urlSavePvPResult, form);
		
		//로딩이 끝날 때까지 대기합니다.
		yield return www;
		
		//로딩 완료
		if (string.IsNullOrEmpty (www.error)) {
			//로딩 성공
		
		}

		// A pvpresult of -1 goes straight to GameOver_pvp; any other value waits three seconds and
		// then reloads GameScene.
		if (pvpresult == -1) {
		
			GameOver_pvp ();
			
		} else {
			
			yield return new WaitForSeconds(3f);
			
			Application.LoadLevel("GameScene");
		}


	}


	/// <summary>
	/// Applies a coupon that LoadServeCouponIE stored in the SERVERMODE, SERVERSTAGE, SERVERSTAR
	/// and SERVERDIAMOND keys. Mode 1 sets MAXSTAGE, mode 2 adds starcoupon to COIN, mode 3 adds
	/// diamondcoupon to DIAMOND and mode 6 calls ResetItemPref. Other modes apply nothing but still
	/// clear the coupon.
	/// </summary>
	public void GetServerCoupon()
	{
		SoundCtrl.instance.SFX_button ();
		int mode = EncryptedPlayerPrefs.GetInt ("SERVERMODE", 0);
		int stage = EncryptedPlayerPrefs.GetInt ("SERVERSTAGE", 0);
		int starcoupon = EncryptedPlayerPrefs.GetInt ("SERVERSTAR", 0);
		int diamondcoupon = EncryptedPlayerPrefs.GetInt("SERVERDIAMOND", 0);

		if (mode == 1) {

			EncryptedPlayerPrefs.SetInt ("MAXSTAGE", stage);

			// Read back so stagenum matches what was just stored.
			stagenum = EncryptedPlayerPrefs.GetInt ("MAXSTAGE", stage);

		} else if (mode == 2) {
			
			
			int coin = EncryptedPlayerPrefs.GetInt ("COIN", 30);
			coin += starcoupon;
			EncryptedPlayerPrefs.SetInt ("COIN", coin);

		} else if (mode == 3) {
			
			int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
			diamond += diamondcoupon;
			EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);

		} else if (mode == 6)
		{
			ResetItemPref ();
		}

		// All four values are reset before the server is told, so pressing the button again
		// applies nothing.
		EncryptedPlayerPrefs.SetInt ("SERVERMODE", 0);
		EncryptedPlayerPrefs.SetInt ("SERVERSTAGE", 0);
		EncryptedPlayerPrefs.SetInt ("SERVERSTAR", 0);
		EncryptedPlayerPrefs.SetInt ("SERVERDIAMOND", 0);

		// Notifies the server that the coupon was used; this does not wait for the reply.
		UpdateServerCoupon ();

		if (isKor) {
			ShowInfo ("적용완료!!");
		} else {
			ShowInfo ("SUCCESS");
		}

		ServerCouponPopup.SetActive (false);
	}


	public void UpdateServerCoupon()
	{
		 // Starts UpdateServerCouponIE as a coroutine, so a plain method call can run the request.
		 StartCoroutine(UpdateServerCouponIE());
	}


	/// <summary>
	/// Posts only the player ID to urlUpdateServerCoupon; the reply is not read.
	/// </summary>
	public IEnumerator UpdateServerCouponIE()
	{
		
		string _id = EncryptedPlayerPrefs.GetString ("ID", "DEFAULT");

		WWWForm form = new WWWForm();
		form.AddField("pid", _id);
		
		//로딩할 페이지를 URL 변수에 대입합니다.
		WWW www = new WWW(urlUpdateServerCoupon, form);
		
		//로딩이 끝날 때까지 대기합니다.
		yield return www;
		
		//로딩 완료
		if (string.IsNullOrEmpty (www.error)) {
			//로딩 성공
			
			
		}
	}

	public void LoadServeCoupon()
	{
		 StartCoroutine(LoadServeCouponIE());
	}

	/// <summary>
	/// Fetches any pending coupon as "mode,stage,star,diamond" and stores it in the four SERVER
	/// keys for GetServerCoupon. It then either shows the confirmation popup or applies the coupon
	/// at once.
	/// </summary>
	public IEnumerator LoadServeCouponIE()
	{
		string _id = EncryptedPlayerPrefs.GetString ("ID", "DEFAULT");
		
		WWWForm form = new WWWForm();
		form.AddField("pid", _id);
		
		//로딩할 페이지를 URL 변수에 대입합니다.
		WWW www = new WWW(urlServerCoupon, form);
		
		//로딩이 끝날 때까지 대기합니다.
		yield return www;
		
		string[] data = www.text.Split (',');

		// A failed request or fewer than four fields leaves the stored coupon untouched.
		if (!string.IsNullOrEmpty (www.error) || data.Length < 4) {
			yield break;
		}
		
		int mode = int.Parse(data[0]);
		int stage = int.Parse(data[1]);
		int starcoupon = int.Parse(data[2]);
		int diamondcoupon = int.Parse(data[3]);
		
		// Stored for every parsed mode, including 0, so any previous pending coupon is replaced by
		// this reply.
		EncryptedPlayerPrefs.SetInt ("SERVERMODE", mode);
		EncryptedPlayerPrefs.SetInt ("SERVERSTAGE", stage);
		EncryptedPlayerPrefs.SetInt ("SERVERSTAR", starcoupon);
		EncryptedPlayerPrefs.SetInt ("SERVERDIAMOND", diamondcoupon);

		if (mode == 1) {
			//스테이지 변경
			ServerCouponTitletxt.text = "STAGE";
			ServerCouponBodytxt.text = "STAGE " + stage + "로 복구하기";
			ServerCouponPopup.SetActive(true);
			
		} else if (mode == 2) {
			
			ServerCouponTitletxt.text = "STAR COUPON";
			ServerCouponBodytxt.text = "" + starcoupon + " STAR 지급";
			ServerCouponPopup.SetActive(true);
			
		} else if (mode == 3) {
			
			ServerCouponTitletxt.text = "DIAMOND COUPON";
			ServerCouponBodytxt.text = "" + diamondcoupon + " DIAMOND 지급";
			ServerCouponPopup.SetActive(true);

		} else if (mode == 4) {
			
			// Modes 4 and 5 are applied here without the popup. Their SERVER values stay stored
			// until a later reply replaces them or GetServerCoupon clears them.
			resetItem ();
			ShowInfo("GAME RESET");
			
		} else if (mode == 5) {
			
			// Unlike modes 2 and 3, mode 5 sets COIN to starcoupon and DIAMOND to diamondcoupon
			// instead of adding to them.
			int coin = EncryptedPlayerPrefs.GetInt("COIN", 30);
			coin = starcoupon;
			EncryptedPlayerPrefs.SetInt("COIN", coin);
			
			int diamond = EncryptedPlayerPrefs.GetInt("DIAMOND", 10);
			diamond = diamondcoupon;
			EncryptedPlayerPrefs.SetInt("DIAMOND", diamond);
			
		} else if (mode == 6) {
			
			ServerCouponTitletxt.text = "ITEM RECOVERY";
			if (isKor) {
				ServerCouponBodytxt.text = "아이템 복구하기";
			} else {
				ServerCouponBodytxt.text = "RECOVERY ITEM";
			}
			ServerCouponPopup.SetActive(true);
		}
		
		//로딩 완료
		if (string.IsNullOrEmpty (www.error)) {
			//로딩 성공
			
			
		}
	}


	public void LoadMyInfo()
	{
		StartCoroutine (LoadMyInfoIE ());
	}
	
	/// <summary>
	/// Shows the player's PvP record and rank from the server. While the PvP popup is open, it also
	/// pays 100 coins for each win recorded since the last stored WIN count.
	/// </summary>
	public IEnumerator LoadMyInfoIE()
	{
		// Captured before the request because WIN is overwritten with the server count below.
		int pre_win = EncryptedPlayerPrefs.GetInt ("WIN", 0);

		string _id = EncryptedPlayerPrefs.GetString ("ID", "DEFAULT");

		MyNametxt.text = _id;

		WWWForm form = new WWWForm();
		form.AddField("pid", _id);
		
		//로딩할 페이지를 URL 변수에 대입합니다.
		WWW www = new WWW(urlLoad, form);
		
		//로딩이 끝날 때까지 대기합니다.
		yield return www;

		// The reply is "win,lose,rank". A failed request or fewer than three fields leaves the
		// display and the stored values unchanged.
		string[] data = www.text.Split (',');

		if (!string.IsNullOrEmpty (www.error) || data.Length < 3) {
			yield break;
		}

		if (isKor) {
			MyInfotxt.text = "( " + data[0] + " 승 " + data[1] + " 패 )";
			MyPVPRankTxt.text = data[2] + " 등";
		} else {
			MyInfotxt.text = "( " + data[0] + " WIN " + data[1] + " LOSE )";
			MyPVPRankTxt.text = data[2] + " RANK";
		}


		// A non-numeric field makes int.Parse throw here, after the text has already been shown.
		EncryptedPlayerPrefs.SetInt ("RANK", int.Parse (data [2]));
		EncryptedPlayerPrefs.SetInt ("WIN", int.Parse (data [0]));
		EncryptedPlayerPrefs.SetInt ("LOSE", int.Parse (data [1]));

		after_win = int.Parse (data [0]);

		// If the popup is closed, WIN is still updated above, so the wins gained since the
		// previous load are not rewarded later.
		if (PVPPopup.active) {

			int wins = after_win - pre_win;

			if (wins > 0) {

				// For example, a stored WIN of 3 and a server count of 5 give 2 wins and 200
				// coins. A lower server count gives no reward and no deduction.
				int reward = wins * 100;

				int coin = EncryptedPlayerPrefs.GetInt("COIN", 30);
				coin += reward;
				EncryptedPlayerPrefs.SetInt ("COIN", coin);

				if (isKor) {
					ShowInfo ("쉬는동안 " + wins + " 승리!!! ( 보상 : " + reward + " STAR )");
				} else {
					ShowInfo ("DURING OFFLINE " + wins + " WIN!!! ( REWARD : " + reward + " STAR )");
				}

				SetCoinTxt();
			}
		}

		//로딩 완료
		if (string.IsNullOrEmpty (www.error)) {
			//로딩 성공

		}

	}

	public void LoadEnemyInfo()
	{
		// Starts LoadEnemyInfoIE as a coroutine on this component.
		StartCoroutine (LoadEnemyInfoIE ());
	}



}
