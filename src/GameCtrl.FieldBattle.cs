/*
 * Drives the field-boss screens. It fetches which fields the player holds, turns those holdings
 * into bonus texts and battle fees, and loads a chosen field's holder into the battle panel.
 * Holdings travel through the EncryptedPlayerPrefs keys FIELD1 to FIELD12. LoadFieldBossListIE
 * writes them from the server reply, and both its bonus texts and the fee discount in
 * LoadFieldBossInfoIE read them back. A field button stores RID and starts LoadFieldInfoIE, which
 * waits on LoadFieldBossInfoIE (using the holder name from its own reply) before filling the name,
 * time and count texts. Every reply is comma-separated text, read by position after a minimum
 * length check.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Security.Cryptography;
using System.Text;
using System;

public partial class GameCtrl : MonoBehaviour {

	/// <summary>
	/// Runs when the field battle screen opens. The reply lists held field numbers, each followed
	/// by a comma, so "3,7," splits to ["3","7",""]. The Length - 1 bounds below skip that trailing
	/// empty entry.
	/// </summary>
	public IEnumerator LoadFieldBossListIE()
	{
		string _pid = EncryptedPlayerPrefs.GetString("ID", "DEFAULT");

		WWWForm form = new WWWForm();
		form.AddField("pid", _pid);
		WWW www = new WWW(urlGetFieldBossList, form);
		yield return www;

		Debug.Log("www : " + www.text);

		string[] data = www.text.Split(',');

		// A failed request keeps the flags of the last load.
		if (!string.IsNullOrEmpty(www.error)) {
			yield break;
		}

		// All twelve flags are cleared first so that a field the server no longer lists reads as
		// 0. Only the numbers present in the reply are set back to 1.
		for (int i = 1; i <= 12; i++) {
			EncryptedPlayerPrefs.SetInt ("FIELD"+i, 0);
		}
		for (int i = 0; i < data.Length - 1; i++) {
			// Each entry must be a bare number for int.Parse. The number picks the key directly,
			// so an entry of 7 sets FIELD7.
			int index = int.Parse (data [i]);
			Debug.Log ("INDEX : " + index);
			EncryptedPlayerPrefs.SetInt ("FIELD"+index, 1);
		}

		int field1 = EncryptedPlayerPrefs.GetInt("FIELD1", 0);
		int field2 = EncryptedPlayerPrefs.GetInt("FIELD2", 0);
		int field3 = EncryptedPlayerPrefs.GetInt("FIELD3", 0);
		int field4 = EncryptedPlayerPrefs.GetInt("FIELD4", 0);
		int field5 = EncryptedPlayerPrefs.GetInt("FIELD5", 0);
		int field6 = EncryptedPlayerPrefs.GetInt("FIELD6", 0);
		int field7 = EncryptedPlayerPrefs.GetInt("FIELD7", 0);
		int field8 = EncryptedPlayerPrefs.GetInt("FIELD8", 0);
		int field9 = EncryptedPlayerPrefs.GetInt("FIELD9", 0);
		int field10 = EncryptedPlayerPrefs.GetInt("FIELD10", 0);
		int field11 = EncryptedPlayerPrefs.GetInt("FIELD11", 0);
		int field12 = EncryptedPlayerPrefs.GetInt("FIELD12", 0);
		int field13 = EncryptedPlayerPrefs.GetInt("FIELD13", 0);

		// Shows the number of held fields, e.g. 2 for "3,7,". An empty reply splits to a single
		// empty entry, so the loop above does nothing and this shows 0.
		FieldBonusTxt [0].text = "" + (data.Length-1);

		// Both language branches apply the same rules. Each bonus line's value is the sum of its
		// fields' single values: the upgrade fee gives 30, 20 and 10 for fields 1, 4 and 10, so
		// holding 1 and 10 gives 40 and holding all three gives 60.
		if (isKor) {
			// Lines are blanked first because no chain below has an else branch, so a bonus with
			// none of its fields held stays empty instead of keeping older text.
			FieldBonusTxt [1].text = "";
			FieldBonusTxt [2].text = "";
			FieldBonusTxt [3].text = "";
			FieldBonusTxt [4].text = "";
			FieldBonusTxt [5].text = "";

			if (field1 == 1 && field4 == 1 && field10 == 1) {
				FieldBonusTxt [1].text = "업그레이드 비용 60% 할인";
			} else if (field1 == 1 && field4 == 1 && field10 == 0) {
				FieldBonusTxt [1].text = "업그레이드 비용 50% 할인";
			} else if (field1 == 1 && field4 == 0 && field10 == 1) {
				FieldBonusTxt [1].text = "업그레이드 비용 40% 할인";
			} else if (field1 == 0 && field4 == 1 && field10 == 1) {
				FieldBonusTxt [1].text = "업그레이드 비용 30% 할인";
			} else if (field1 == 1 && field4 == 0 && field10 == 0) {
				FieldBonusTxt [1].text = "업그레이드 비용 30% 할인";
			} else if (field1 == 0 && field4 == 1 && field10 == 0) {
				FieldBonusTxt [1].text = "업그레이드 비용 20% 할인";
			} else if (field1 == 0 && field4 == 0 && field10 == 1) {
				FieldBonusTxt [1].text = "업그레이드 비용 10% 할인";
			} 

			// Upgrade probability adds 20, 10 and 5 for fields 3, 7 and 11, so holding 3 and 11
			// gives 25 and holding all three gives 35.
			if (field3 == 1 && field7 == 1 && field11 == 1) {
				FieldBonusTxt [2].text = "업그레이드 확률 35% 증가";
			} else if (field3 == 1 && field7 == 1 && field11 == 0) {
				FieldBonusTxt [2].text = "업그레이드 확률 30% 증가";
			} else if (field3 == 1 && field7 == 0 && field11 == 1) {
				FieldBonusTxt [2].text = "업그레이드 확률 25% 증가";
			} else if (field3 == 0 && field7 == 1 && field11 == 1) {
				FieldBonusTxt [2].text = "업그레이드 확률 15% 증가";
			} else if (field3 == 1 && field7 == 0 && field11 == 0) {
				FieldBonusTxt [2].text = "업그레이드 확률 20% 증가";
			} else if (field3 == 0 && field7 == 1 && field11 == 0) {
				FieldBonusTxt [2].text = "업그레이드 확률 10% 증가";
			} else if (field3 == 0 && field7 == 0 && field11 == 1) {
				FieldBonusTxt [2].text = "업그레이드 확률 5% 증가";
			} 

			// Conquer fee gives 30 for field 2, 20 for field 5 and 50 for both.
			// LoadFieldBossInfoIE applies the same percentages to the actual battle fees.
			if (field2 == 1 && field5 == 1) {
				FieldBonusTxt [3].text = "점령전 비용 50% 할인";
			} else if (field2 == 1 && field5 == 0) {
				FieldBonusTxt [3].text = "점령전 비용 30% 할인";
			} else if (field2 == 0 && field5 == 1) {
				FieldBonusTxt [3].text = "점령전 비용 20% 할인";
			} 

			// Free-item STAR gives 5000 for field 6 plus 2000 for field 12, so both give 7000.
			if (field6 == 1 && field12 == 1) {
				FieldBonusTxt [4].text = "무료 아이템 STAR 7000개 지급";
			} else if (field6 == 1 && field12 == 0) {
				FieldBonusTxt [4].text = "무료 아이템 STAR 5000개 지급";
			} else if (field6 == 0 && field12 == 1) {
				FieldBonusTxt [4].text = "무료 아이템 STAR 2000개 지급";
			} 

			// Stage STAR multiplier gives 5 for field 8 plus 3 for field 9, so both give 8.
			if (field8 == 1 && field9 == 1) {
				FieldBonusTxt [5].text = "STAGE STAR 획득량 8배";
			} else if (field8 == 1 && field9 == 0) {
				FieldBonusTxt [5].text = "STAGE STAR 획득량 5배";
			} else if (field8 == 0 && field9 == 1) {
				FieldBonusTxt [5].text = "STAGE STAR 획득량 3배";
			} 
		} else {
			// Same blanking and tiers as the isKor branch, with English text.
			FieldBonusTxt [1].text = "";
			FieldBonusTxt [2].text = "";
			FieldBonusTxt [3].text = "";
			FieldBonusTxt [4].text = "";
			FieldBonusTxt [5].text = "";

			if (field1 == 1 && field4 == 1 && field10 == 1) {
				FieldBonusTxt [1].text = "DISCOUNT UPGRADE FEE BY 60%";
			} else if (field1 == 1 && field4 == 1 && field10 == 0) {
				FieldBonusTxt [1].text = "DISCOUNT UPGRADE FEE BY 50%";
			} else if (field1 == 1 && field4 == 0 && field10 == 1) {
				FieldBonusTxt [1].text = "DISCOUNT UPGRADE FEE BY 40%";
			} else if (field1 == 0 && field4 == 1 && field10 == 1) {
				FieldBonusTxt [1].text = "DISCOUNT UPGRADE FEE BY 30%";
			} else if (field1 == 1 && field4 == 0 && field10 == 0) {
				FieldBonusTxt [1].text = "DISCOUNT UPGRADE FEE BY 30%";
			} else if (field1 == 0 && field4 == 1 && field10 == 0) {
				FieldBonusTxt [1].text = "DISCOUNT UPGRADE FEE BY 20%";
			} else if (field1 == 0 && field4 == 0 && field10 == 1) {
				FieldBonusTxt [1].text = "DISCOUNT UPGRADE FEE BY 10%";
			} 

			if (field3 == 1 && field7 == 1 && field11 == 1) {
				FieldBonusTxt [2].text = "INCREASE UPGRADE PROBABILITY 35%";
			} else if (field3 == 1 && field7 == 1 && field11 == 0) {
				FieldBonusTxt [2].text = "INCREASE UPGRADE PROBABILITY 30%";
			} else if (field3 == 1 && field7 == 0 && field11 == 1) {
				FieldBonusTxt [2].text = "INCREASE UPGRADE PROBABILITY 25%";
			} else if (field3 == 0 && field7 == 1 && field11 == 1) {
				FieldBonusTxt [2].text = "INCREASE UPGRADE PROBABILITY 15%";
			} else if (field3 == 1 && field7 == 0 && field11 == 0) {
				FieldBonusTxt [2].text = "INCREASE UPGRADE PROBABILITY 20%";
			} else if (field3 == 0 && field7 == 1 && field11 == 0) {
				FieldBonusTxt [2].text = "INCREASE UPGRADE PROBABILITY 10%";
			} else if (field3 == 0 && field7 == 0 && field11 == 1) {
				FieldBonusTxt [2].text = "INCREASE UPGRADE PROBABILITY 5%";
			} 

			if (field2 == 1 && field5 == 1) {
				FieldBonusTxt [3].text = "DISCOUNT CONQUER FEE BY 50%";
			} else if (field2 == 1 && field5 == 0) {
				FieldBonusTxt [3].text = "DISCOUNT CONQUER FEE BY 30%";
			} else if (field2 == 0 && field5 == 1) {
				FieldBonusTxt [3].text = "DISCOUNT CONQUER FEE BY 20%";
			} 

			if (field6 == 1 && field12 == 1) {
				FieldBonusTxt [4].text = "GET 7000 STAR BY FREE ITEM";
			} else if (field6 == 1 && field12 == 0) {
				FieldBonusTxt [4].text = "GET 5000 STAR BY FREE ITEM";
			} else if (field6 == 0 && field12 == 1) {
				FieldBonusTxt [4].text = "GET 2000 STAR BY FREE ITEM";
			} 

			if (field8 == 1 && field9 == 1) {
				FieldBonusTxt [5].text = "GET STAGE STAR X 8";
			} else if (field8 == 1 && field9 == 0) {
				FieldBonusTxt [5].text = "GET STAGE STAR X 5";
			} else if (field8 == 0 && field9 == 1) {
				FieldBonusTxt [5].text = "GET STAGE STAR X 3";
			} 
		}


		if (string.IsNullOrEmpty(www.error)) { }
	}


	/// <summary>
	/// Loads one field by its number. The reply needs at least three entries: holder name, time and
	/// count. With fewer entries or a request error, the loading text is cleared and nothing else
	/// changes.
	/// </summary>
	public IEnumerator LoadFieldInfoIE(int _rid)
	{
		FieldLoadingTxt.text = "LOADING...";
		WWWForm form = new WWWForm();
		form.AddField("rid", _rid);
		WWW www = new WWW(urlGetFieldInfo, form);
		yield return www;

		Debug.Log ("LoadFieldInfo : " + www.text);

		string[] data = www.text.Split(',');

		if (!string.IsNullOrEmpty(www.error) || data.Length < 3) {
			FieldLoadingTxt.text = "";
			yield break;
		}

		// The holder's name doubles as the pid for LoadFieldBossInfoIE. This coroutine waits for
		// it, so the battle panel is filled before the field texts below are set.
		yield return StartCoroutine(LoadFieldBossInfoIE (data[0]));

		FieldBoss_nametxt.text = data [0];
		FieldBoss_timetxt.text = data [1];
		FieldBoss_counttxt.text = data [2];


		// The third entry is stored as DEFENSECOUNT. If it is not numeric, int.Parse throws after
		// the three texts above are already set, and the loading text is not cleared.
		int count = int.Parse (data [2]);

		EncryptedPlayerPrefs.SetInt ("DEFENSECOUNT", count);
		// Each per-field bonus here must equal that field's single-field value in
		// LoadFieldBossListIE. Field 13 has no bonus, so its text is blanked.
		if (_rid == 1) {
			if (isKor) {
				FieldBonustxt.text = "업그레이드 비용 30% 할인";
			} else {
				FieldBonustxt.text = "DISCOUNT UPGRADE FEE BY 30%";
			}
		} else if (_rid == 2) {
			if (isKor) {
				FieldBonustxt.text = "점령전 비용 30% 할인";
			} else {
				FieldBonustxt.text = "DISCOUNT CONQUER FEE BY 30%";
			}
		} else if (_rid == 3) {
			if (isKor) {
				FieldBonustxt.text = "업그레이드 확률 20% 증가";
			} else {
				FieldBonustxt.text = "INCREASE UPGRADE PROBABILITY 20%";
			}
		} else if (_rid == 4) {
			if (isKor) {
				FieldBonustxt.text = "업그레이드 비용 20% 할인";
			} else {
				FieldBonustxt.text = "DISCOUNT UPGRADE FEE BY 20%";
			}
		} else if (_rid == 5) {
			if (isKor) {
				FieldBonustxt.text = "점령전 비용 20% 할인";
			} else {
				FieldBonustxt.text = "DISCOUNT CONQUER FEE BY 20%";
			}
		} else if (_rid == 6) {
			if (isKor) {
				FieldBonustxt.text = "무료 아이템 STAR 5000개 획득";
			} else {
				FieldBonustxt.text = "GET 5000 STAR BY FREE ITEM";
			}
		} else if (_rid == 7) {
			if (isKor) {
				FieldBonustxt.text = "업그레이드 확률 10% 증가";
			} else {
				FieldBonustxt.text = "INCREASE UPGRADE PROBABILITY 10%";
			}
		} else if (_rid == 8) {
			if (isKor) {
				FieldBonustxt.text = "스테이지 STAR획득량 5배";
			} else {
				FieldBonustxt.text = "GET STAGE STAR X 5";
			}
		} else if (_rid == 9) {
			if (isKor) {
				FieldBonustxt.text = "스테이지 STAR획득량 3배";
			} else {
				FieldBonustxt.text = "GET STAGE STAR X 3";
			}
		} else if (_rid == 10) {
			if (isKor) {
				FieldBonustxt.text = "업그레이드 비용 10% 할인";
			} else {
				FieldBonustxt.text = "DISCOUNT UPGRADE FEE BY 10%";
			}
		} else if (_rid == 11) {
			if (isKor) {
				FieldBonustxt.text = "업그레이드 확률 5% 증가";
			} else {
				FieldBonustxt.text = "INCREASE UPGRADE PROBABILITY 5%";
			}
		} else if (_rid == 12) {
			if (isKor) {
				FieldBonustxt.text = "무료 아이템 STAR 2000개 획득";
			} else {
				FieldBonustxt.text = "GET 2000 STAR BY FREE ITEM";
			}
		} else {
			FieldBonustxt.text = "";
		}
		FieldLoadingTxt.text = "";
		if (string.IsNullOrEmpty(www.error)) { }
	}


	/// <summary>
	/// Fetches one player's stats by name and, unless that player is online, fills and opens the
	/// battle panel. The reply needs at least 15 entries: 4 to 6 are equipment numbers, 7 to 12 are
	/// float stats, 13 is the online flag and 14 is kept as text in pvp_jewel.
	/// </summary>
	public IEnumerator LoadFieldBossInfoIE(string _pid)
	{
		int concheck = 0;
		WWWForm form = new WWWForm();
		form.AddField("pid", _pid);
		WWW www = new WWW(urlGetFieldBossInfo, form);
		yield return www;

		string[] data = www.text.Split(',');

		if (!string.IsNullOrEmpty(www.error) || data.Length < 15) {
			yield break;
		}

		concheck  = int.Parse(data[13]);

		// An online holder only gets a message. The pvp values, panel texts and fees stay as they
		// were from the last load.
		if (concheck == 1) {
			if (isKor) {
				ShowInfo ("플레이어가 접속중입니다");
			} else {
				ShowInfo ("PLAYER IS ONLINE");

			}
		} else {
			pvp_itemnum = int.Parse (data [4]);
			pvp_helmetnum = int.Parse (data [5]);
			pvp_bodynum = int.Parse (data [6]);

			pvp_power = float.Parse (data [7]);
			pvp_defense = float.Parse (data [8]);
			pvp_critical = float.Parse (data [9]);
			pvp_delay = float.Parse (data [10]);
			pvp_con = float.Parse (data [11]);
			pvp_exact = float.Parse (data [12]);
			pvp_jewel = data [14];



			FieldBoss_powertxt.text = ""+ pvp_power;
			FieldBoss_deftxt.text = ""+ pvp_defense;

			// The local player's saved ID labels the own side, while the looked-up name labels the
			// opponent.
			string _id = EncryptedPlayerPrefs.GetString ("ID", "DEFAULT");

			MyNametxt.text = _id;
			SetPvPMyInfoTxt ();


			YouNameTxt.text = _pid;
			YouPowerTxt.text = ""+ pvp_power;
			YouDefenseTxt.text =""+pvp_defense;

			// Item_clip holds all equipment sprites in one array: items start at 0, helmets are
			// offset by 44 and armor by 61. For example, helmet number 2 uses sprite 46.
			FieldChracHelmet_img.GetComponent<SpriteRenderer> ().sprite = Item_clip [pvp_helmetnum + 44];
			FieldChracArmor_img.GetComponent<SpriteRenderer> ().sprite = Item_clip [pvp_bodynum + 61];
			FieldChracItem_img.GetComponent<SpriteRenderer> ().sprite = Item_clip [pvp_itemnum];

			if (InfoObj.active) {
				InfoObj.SetActive (false);
			}
			MapTxtObj.SetActive (false);
			// Base fees are reset on every load, so a discount is applied once to the base and
			// never to an already discounted fee.
			fee_auto = 50000;
			fee_manual = 100000;

			int field2 = EncryptedPlayerPrefs.GetInt ("FIELD2", 0);
			int field5 = EncryptedPlayerPrefs.GetInt ("FIELD5", 0);

			// Worked example for field 2 only: 50000 * 0.70 = 35000, which divided by 0.01,
			// rounded and scaled back by 0.01, stays 35000 before the int cast. The manual fee
			// becomes 70000. With both fields, the fees are 25000 and 50000.
			if (field2 == 1 && field5 == 1) {
				//두개다 성공
				fee_auto = (int)((Mathf.Round((fee_auto*(0.50f))/0.01f))*0.01f);
				fee_manual = (int)((Mathf.Round((fee_manual*(0.50f))/0.01f))*0.01f);
			} else if (field2 == 1 && field5 == 0) {
				//초급성공
				fee_auto = (int)((Mathf.Round((fee_auto*(0.70f))/0.01f))*0.01f);
				fee_manual = (int)((Mathf.Round((fee_manual*(0.70f))/0.01f))*0.01f);
			} else if (field2 == 0 && field5 == 1) {
				//중급성공
				fee_auto = (int)((Mathf.Round((fee_auto*(0.80f))/0.01f))*0.01f);
				fee_manual = (int)((Mathf.Round((fee_manual*(0.80f))/0.01f))*0.01f);
			} 

			// Index 0 shows the auto fee and index 1 the manual fee. These are set before the
			// panel object is activated.
			FieldBattleFeeTxt [0].text = ""+ fee_auto;
			FieldBattleFeeTxt [1].text = ""+ fee_manual;

			FiledBossObj.SetActive (true);

		}

		if (string.IsNullOrEmpty(www.error)) { }
	}

	/// <summary>
	/// Spends 200000 coins to refill field energy to full, saving 1.0 as FIELDENEGY and filling the
	/// gauge to match. With fewer coins nothing is spent and only a message appears. A missing COIN
	/// key reads as 30.
	/// </summary>
	public void RecoveryHP()
	{
		SoundCtrl.instance.SFX_button ();

		int coin = EncryptedPlayerPrefs.GetInt ("COIN", 30);

		if (coin >= 200000) {
			coin -= 200000;
			EncryptedPlayerPrefs.SetInt ("COIN", coin);
			SetCoinTxt ();
			EncryptedPlayerPrefs.SetFloat ("FIELDENEGY",1.0f);
			FiledEnegyimg.fillAmount = 1.0f;
		} else {
			if (isKor) {
				ShowInfo ("STAR가 부족합니다");
			} else {
				ShowInfo ("YOU NEED MORE STAR");
			}
		}
	}

	/// <summary>
	/// Each field button stores its number as RID before starting the load. RID therefore holds the
	/// last chosen field even if the request then fails.
	/// </summary>
	public void LoadFiledBossInfo_1()
	{
		SoundCtrl.instance.SFX_button ();
		EncryptedPlayerPrefs.SetInt ("RID", 1);
		StartCoroutine (LoadFieldInfoIE (1));
	}
	public void LoadFiledBossInfo_2()
	{
		SoundCtrl.instance.SFX_button ();
		EncryptedPlayerPrefs.SetInt ("RID", 2);
		StartCoroutine (LoadFieldInfoIE (2));
	}
	public void LoadFiledBossInfo_3()
	{
		SoundCtrl.instance.SFX_button ();
		EncryptedPlayerPrefs.SetInt ("RID", 3);
		StartCoroutine (LoadFieldInfoIE (3));
	}
	public void LoadFiledBossInfo_4()
	{
		SoundCtrl.instance.SFX_button ();
		EncryptedPlayerPrefs.SetInt ("RID", 4);
		StartCoroutine (LoadFieldInfoIE (4));
	}
	public void LoadFiledBossInfo_5()
	{
		SoundCtrl.instance.SFX_button ();
		EncryptedPlayerPrefs.SetInt ("RID", 5);
		StartCoroutine (LoadFieldInfoIE (5));
	}
	public void LoadFiledBossInfo_6()
	{
		SoundCtrl.instance.SFX_button ();
		EncryptedPlayerPrefs.SetInt ("RID", 6);
		StartCoroutine (LoadFieldInfoIE (6));
	}
	public void LoadFiledBossInfo_7()
	{
		SoundCtrl.instance.SFX_button ();
		EncryptedPlayerPrefs.SetInt ("RID", 7);
		StartCoroutine (LoadFieldInfoIE (7));
	}
	public void LoadFiledBossInfo_8()
	{
		SoundCtrl.instance.SFX_button ();
		EncryptedPlayerPrefs.SetInt ("RID", 8);
		StartCoroutine (LoadFieldInfoIE (8));
	}
	public void LoadFiledBossInfo_9()
	{
		SoundCtrl.instance.SFX_button ();
		EncryptedPlayerPrefs.SetInt ("RID", 9);
		StartCoroutine (LoadFieldInfoIE (9));
	}
	public void LoadFiledBossInfo_10()
	{
		SoundCtrl.instance.SFX_button ();
		EncryptedPlayerPrefs.SetInt ("RID", 10);
		StartCoroutine (LoadFieldInfoIE (10));
	}
	public void LoadFiledBossInfo_11()
	{
		SoundCtrl.instance.SFX_button ();
		EncryptedPlayerPrefs.SetInt ("RID", 11);
		StartCoroutine (LoadFieldInfoIE (11));
	}
	public void LoadFiledBossInfo_12()
	{
		SoundCtrl.instance.SFX_button ();
		EncryptedPlayerPrefs.SetInt ("RID", 12);
		StartCoroutine (LoadFieldInfoIE (12));
	}
	/// <summary>
	/// Field 13 loads like the others, but LoadFieldInfoIE falls through to its final branch and
	/// shows no bonus text for it.
	/// </summary>
	public void LoadFiledBossInfo_13()
	{
		SoundCtrl.instance.SFX_button ();
		EncryptedPlayerPrefs.SetInt ("RID", 13);
		StartCoroutine (LoadFieldInfoIE (13));
	}


	/// <summary>
	/// The two coroutines start without waiting on each other, so they run side by side and may
	/// finish in either order.
	/// </summary>
	public void OpenFieldBattle()
	{
		if (InfoObj.active) {
			InfoObj.SetActive (false);
		}
		SoundCtrl.instance.SFX_button ();
		StartCoroutine (LoadFieldBossListIE ());
		StartCoroutine (LoadFieldBossNameIE ());
	}

	/// <summary>
	/// Closes any open info object, then shows a hint about rank-based rewards before loading rank,
	/// own and enemy info and opening the PvP popup.
	/// </summary>
	public void OpenPvP()
	{
		if (InfoObj.active) {
			InfoObj.SetActive (false);
		}

		if (isKor) {
			ShowInfo ("순위에 따라 무료아이템 지급량이 달라져요");
		} else {
			ShowInfo ("HIGH GRADE CAN GET MORE FREE STAR");
		}
		SoundCtrl.instance.SFX_button ();
		Multobj.SetActive (false);
		LoadRank ();
		LoadMyInfo ();
		LoadEnemyInfo ();
		PVPPopup.SetActive (true);

		// UNCONNECT defaults to 1, so on the first open without a stored value a rank greeting is
		// shown once and 0 is then saved. Greetings exist only for ranks 1 to 3 and only in the
		// isKor branch.
		unconnectreward = EncryptedPlayerPrefs.GetInt ("UNCONNECT", 1);

		if (unconnectreward == 1) {
			EncryptedPlayerPrefs.SetInt ("UNCONNECT",0);
			int rank = EncryptedPlayerPrefs.GetInt ("RANK", 0);
			if (isKor) {
				if (rank == 1) {
					ShowInfo ("AFC 챔피언님 영광이에요!!!");
				} else if (rank == 2) {
					ShowInfo ("AFC 랭킹 2위님 반가워요!!!");
				} else if (rank == 3) {
					ShowInfo ("AFC 랭킹 3위님 조금 더 힘내세요!!!");
				}
			}
		}
	}
	public void OpenDailyCheck()
	{
		if (InfoObj.active) {
			InfoObj.SetActive (false);
		}
		SoundCtrl.instance.SFX_button ();
		// Comparing the reachability names gives the same result as comparing the enum values.
		// With no network only a message is shown, and the date load and the daily panel are
		// skipped.
		if (Application.internetReachability.ToString ().Equals (NetworkReachability.NotReachable.ToString ())) {
			if (isKor) {
				ShowInfo ("출석체크는 인터넷 연결이 필요합니다");
			} else {
				ShowInfo ("CHECK NETWORK TO GET DAILY REWARD");
			}
		} else {
			StartCoroutine (LoadDateIE ());
			DailyCheckobj.SetActive (true);
		}
	}
}
