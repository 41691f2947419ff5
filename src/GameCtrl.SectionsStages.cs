/*
 * Runs the equipment shop and the round and stage screens of GameCtrl. CheckItemCon draws the shop
 * entry for itemnum from saved ownership flags and the unlocked stage, choosing which of the lock,
 * buy, in-app and USE controls appear; the Section_ buttons and the RightSection and LeftSection
 * arrows pick a category by setting itemnum, leftlimit and rightlimit before SetItemSection.
 * GameOver clears tagged objects, slows time, adds the round's headshots to a saved total and
 * reports leaderboard scores before showing the game-over panel, and Again instantiates Man for a
 * new round. The stage picker pages through stages in blocks of ten and locks those above
 * MAXSTAGE, while FixedUpdate counts down and saves a timed-item cooldown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using System.Security.Cryptography;

public partial class GameCtrl : MonoBehaviour {

	/// <summary>
	/// Refreshes the shop controls for the item at itemnum. Item numbers follow the ranges the
	/// section methods set: weapons 0–43, helmets 44–57, skills 58–60, armor 61–77, cash 78–81 and
	/// jewelry 82–88. itemnum indexes Item_clip directly, so it must be a valid index there.
	/// </summary>
	public void CheckItemCon(){
		// 아이템 이미지
		Item_img.sprite = Item_clip[itemnum];
		SetItemUpgradeTxt();

		// 아이템 소지 여부
		int Itemcheck = EncryptedPlayerPrefs.GetInt ("ITEM" + itemnum, 0);
		// This is the highest stage unlocked, one above the highest cleared. It defaults to 0
		// here, so on a new save every stage-locked item stays locked.
		int stageclear = EncryptedPlayerPrefs.GetInt ("MAXSTAGE", 0);

		SetItemSpec();

		// 아이템 상태창
		if (itemnum >= 0 && itemnum <= 43) {
			DefenseSpec.SetActive (false);
			PowerSpec.SetActive (true);
			if (itemnum >= 0 && itemnum <= 11) {
				ItemImgs.sprite = Item_shop [0];
			} else {
				ItemImgs.sprite = Item_shop [1];
			}
		} else if (itemnum >= 44 && itemnum <= 77) {
			ItemImgs.sprite = Item_shop [1];
			DefenseSpec.SetActive (true);
			PowerSpec.SetActive (false);

		} else {
			ItemImgs.sprite = Item_shop [1];
			DefenseSpec.SetActive (false);
			PowerSpec.SetActive (false);
		}

		// 구매했을 시
		if (Itemcheck == 1) {
			SetUpgrade();
			// 소지용 아이템
			if (itemnum >= 58 && itemnum <= 60) {// 스킬아이템(소지용템)
				InappBuyBtn.SetActive (false);
				LockIMG.SetActive (false);
				BuyBtn.SetActive (true);
			}else if(itemnum >= 82 && itemnum <= 88) { // 악세사리
				LockIMG.SetActive (false);
				InappBuyBtn.SetActive (false);
				if (itemnum == 82) {
					int jewel1 = EncryptedPlayerPrefs.GetInt ("JEWEL1", 0);
					if (jewel1 == 1) {
						contxt.text = "USE";
						BuyBtn.SetActive (false);
						CheckBuy.SetActive (true);
					} else {
						BuyBtn.SetActive (true);
					}
				} else if (itemnum == 83) {
					int jewel2 = EncryptedPlayerPrefs.GetInt ("JEWEL2", 0);
					if (jewel2 == 1) {
						contxt.text = "USE";
						BuyBtn.SetActive (false);
						CheckBuy.SetActive (true);
					} else {
						BuyBtn.SetActive (true);
					}
				} else if (itemnum == 84) {
					int jewel3 = EncryptedPlayerPrefs.GetInt ("JEWEL3", 0);
					if (jewel3 == 1) {
						contxt.text = "USE";
						BuyBtn.SetActive (false);
						CheckBuy.SetActive (true);
					} else {
						BuyBtn.SetActive (true);
					}
				} else if (itemnum == 85) {
					int jewel4 = EncryptedPlayerPrefs.GetInt ("JEWEL4", 0);
					if (jewel4 == 1) {
						contxt.text = "USE";
						BuyBtn.SetActive (false);
						CheckBuy.SetActive (true);
					} else {
						BuyBtn.SetActive (true);
					}
				} else if (itemnum == 86) {
					int jewel5 = EncryptedPlayerPrefs.GetInt ("JEWEL5", 0);
					if (jewel5 == 1) {
						contxt.text = "USE";
						BuyBtn.SetActive (false);
						CheckBuy.SetActive (true);
					} else {
						BuyBtn.SetActive (true);
					}
				} else if (itemnum == 87) {
					int jewel6 = EncryptedPlayerPrefs.GetInt ("JEWEL6", 0);
					if (jewel6 == 1) {
						contxt.text = "USE";
						BuyBtn.SetActive (false);
						CheckBuy.SetActive (true);
					} else {
						BuyBtn.SetActive (true);
					}
				} else if (itemnum == 88) {
					int jewel7 = EncryptedPlayerPrefs.GetInt ("JEWEL7", 0);
					if (jewel7 == 1) {
						contxt.text = "USE";
						BuyBtn.SetActive (false);
						CheckBuy.SetActive (true);
					} else {
						BuyBtn.SetActive (true);
					}

				}
			}else{ // 구매완료
					// Every other owned item, including weapons, helmets, armor and cash items,
					// shows USE in place of the buy button.
					LockIMG.SetActive (false);
					contxt.text = "USE";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				// The sample object is hidden for owned items outside the weapon range; for
				// weapons it is left as it was.
				if (itemnum >= 0 && itemnum <= 43) {
					
				} else {
					SampleObj.SetActive (false);
				}
				InappBuyBtn.SetActive (false);
			}
		} else if (Itemcheck == 0) { // 구매하지않았을 시
			// Unowned items start from a locked view with no upgrade or in-app button; the
			// branches below decide whether the buy button appears and set isbuy to match.
			InappBuyBtn.SetActive (false);
			LockIMG.SetActive (true);
			UpgradeBtn.SetActive (false);
			// Stage-gated items compare MAXSTAGE with one more than the stage named on the label,
			// because MAXSTAGE is the highest unlocked stage. For item 45, MAXSTAGE 1 is below 2,
			// so the label reads CLEAR STAGE 1; once MAXSTAGE reaches 2 the buy button appears.
			if (itemnum == 45) { // 선라이트 스테이지 1 클리어 시
				if (stageclear < 2) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 1";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 46) { // 레이포스 스테이지 2 클리어 시
				if (stageclear < 3) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 2";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 47) { // 메타리 스테이지 5 클리어 시
				if (stageclear < 6) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 5";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 48) { // 스파크50 스테이지 10 클리어 시
				if (stageclear < 11) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 10";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 49) { // 클러스터 스테이지 15 클리어 시
				if (stageclear < 16) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 15";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 50) { // 마즈멜로 스테이지 20 클리어 시
				if (stageclear < 21) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 20";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 51) { // 퀘이사 스테이지 25 클리어 시
				if (stageclear < 26) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 25";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 52) { // 스위치 스테이지 33 클리어 시
				if (stageclear < 34) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 33";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 53) { // 피즈짓 스테이지 40 클리어 시
				if (stageclear < 41) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 40";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 54) { // 에어스 스테이지 47 클리어 시
				if (stageclear < 48) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 47";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 55) { // 클라이오드 스테이지 50 클리어 시
				if (stageclear < 51) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 50";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 56) { // DX 스테이지 55 클리어 시
				if (stageclear < 56) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 55";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 57) { // 이디스 스테이지 60 클리어 시
				if (stageclear < 61) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 60";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}

			}else if(itemnum == 62){ // PF-BS4(방어구) 스테이지 클리어 시
				// Armor uses the same rule: item 62 needs MAXSTAGE 4, the value after stage 3 is
				// cleared. Item 61 has no gate and falls to the last branch.
				if (stageclear < 4) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 3";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 63) { // PF-MS8(방어구) 스테이지 클리어 시
				if (stageclear < 9) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 8";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 64) { // PF-SP13(방어구) 스테이지 클리어 시
				if (stageclear < 14) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 13";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 65) { // PF-CL20(방어구) - 20스테이지 클리어 시
				if (stageclear < 21) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 20";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 66) { // PF-QS30(방어구) - 30스테이지 클리어 시
				if (stageclear < 31) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 30";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 67) { // PF-SSW38(방어구) - 37스테이지 클리어 시
				if (stageclear < 38) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 37";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 68) { // PF-DR43(방어구) - 42스테이지 클리어 시
				if (stageclear < 43) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 42";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 69) { // PF-TH53(방어구) - 52스테이지 클리어 시
				if (stageclear < 53) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 52";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 70) { // PF-AC61(방어구) - 60스테이지 클리어 시
				if (stageclear < 61) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 60";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 71) { // PF-EW73(방어구) - 72스테이지 클리어 시
				if (stageclear < 73) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 72";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 72) { // PF-KI88(방어구) - 87스테이지 클리어 시
				if (stageclear < 88) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 87";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 73) { // PF-NB99(방어구) - 98스테이지 클리어 시
				if (stageclear < 99) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 98";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 74) { // PF-CQ111(방어구) - 110스테이지 클리어 시
				if (stageclear < 111) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 110";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 75) { // PF-TS126(방어구) - 125스테이지 클리어 시
				if (stageclear < 126) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 125";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 76) { // PF-DK138(방어구) - 137스테이지 클리어 시
				if (stageclear < 138) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 137";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}
			} else if (itemnum == 77) { // PF-LN151(방어구) - 150스테이지 클리어 시
				if (stageclear < 151) {
					isbuy = false;
					contxt.text = "CLEAR STAGE 150";
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				} else {
					isbuy = true;
					BuyBtn.SetActive (true);
					CheckBuy.SetActive (false);
				}

			}else if(itemnum > 77 && itemnum < 82){ // 캐쉬템
				// Cash items are sold only through the in-app button, so the lock, buy and label
				// controls are hidden and isbuy is left unchanged.
				LockIMG.SetActive (false);
				BuyBtn.SetActive (false);
				CheckBuy.SetActive (false);
				InappBuyBtn.SetActive (true);
			} else {
				// Every other unowned item, such as item 44, item 61, skills 58–60 and all weapons
				// and jewelry, can be bought at once.
				isbuy = true;
				BuyBtn.SetActive (true);
				CheckBuy.SetActive (false);
				InappBuyBtn.SetActive (false);
			}
		} 

	}

	/// <summary>
	/// Opens weapons at the saved ITEM value. In each section method, rightlimit is the section's
	/// last item number and leftlimit is one above its first; weapons start at 0, so leftlimit is
	/// 1.
	/// </summary>
	public void Section_Weapon(){
		SoundCtrl.instance.SFX_button ();
		// Clearing tmpShieldTxt removes the COMMING SOON text that Section_Shield and Section_Pet
		// leave behind.
		tmpShieldTxt.text = string.Empty;
		ItemIMGObj.SetActive (true);
		Buttons.SetActive (true);
		ItemSpecObj.SetActive (true);

		itemnum = EncryptedPlayerPrefs.GetInt ("ITEM", 0); 
		leftlimit = 1;
		rightlimit = 43;
		SetItemSection();
	}

	public void Section_Helmet(){
		SoundCtrl.instance.SFX_button ();
		tmpShieldTxt.text = string.Empty;
		ItemIMGObj.SetActive (true);
		Buttons.SetActive (true);
		ItemSpecObj.SetActive (true);

		helmetnum = EncryptedPlayerPrefs.GetInt ("HELMET", 0);
		// Helmets are stored as an offset into the item list. For example, HELMET 1 gives item 45,
		// and Charac_left still steps down to 44, HELMET 0.
		itemnum = helmetnum+44;
		leftlimit = 45;
		rightlimit = 57;
		SetItemSection ();
	}

	public void Section_Armor(){
		SoundCtrl.instance.SFX_button ();
		tmpShieldTxt.text = string.Empty;
		ItemSectiontxt.text = "ARMOR";
		ItemIMGObj.SetActive (true);
		Buttons.SetActive (true);
		ItemSpecObj.SetActive (true);

		bodynum = EncryptedPlayerPrefs.GetInt ("BODY", 0);
		// Armor uses offset 61, so BODY 0 shows item 61 and BODY 16 shows item 77, the right
		// limit.
		itemnum = bodynum + 61;
		leftlimit = 62;
		rightlimit = 77;
		SetItemSection ();
	}

	/// <summary>
	/// Shows the COMMING SOON text and hides the item image and buttons; itemnum and the limits are
	/// left unchanged, so no item is loaded.
	/// </summary>
	public void Section_Shield(){
		ItemIMGObj.SetActive (false);
		Buttons.SetActive (false);
		ItemExplaintxt.text = string.Empty;
		StageLockimg.SetActive (false);
		SoundCtrl.instance.SFX_button ();
		tmpShieldTxt.text = "COMMING SOON";
	}

	/// <summary>
	/// Behaves the same as Section_Shield.
	/// </summary>
	public void Section_Pet(){
		ItemIMGObj.SetActive (false);
		Buttons.SetActive (false);
		ItemExplaintxt.text = string.Empty;
		StageLockimg.SetActive (false);
		SoundCtrl.instance.SFX_button ();
		tmpShieldTxt.text = "COMMING SOON";
	}

	public void Section_Jewel(){
		SoundCtrl.instance.SFX_button ();
		tmpShieldTxt.text = string.Empty;
		ItemSectiontxt.text = "JEWELRY";
		ItemIMGObj.SetActive (true);
		Buttons.SetActive (true);
		ItemSpecObj.SetActive (false);
		// Jewelry, like skills and cash, always opens at its first item rather than a saved
		// choice, and hides the spec panel.
		itemnum = 82;
		leftlimit = 83;
		rightlimit = 88;
		SetItemSection ();
	}

	public void Section_Skill(){
		SoundCtrl.instance.SFX_button ();
		tmpShieldTxt.text = string.Empty;
		ItemSectiontxt.text = "SKILL";
		ItemIMGObj.SetActive (true);
		Buttons.SetActive (true);
		ItemSpecObj.SetActive (false);
		itemnum = 58;
		leftlimit = 59;
		rightlimit = 60;
		SetItemSection ();
	}

	public void Section_Cash(){
		SoundCtrl.instance.SFX_button ();
		tmpShieldTxt.text = string.Empty;
		ItemSectiontxt.text = "CASH";
		ItemIMGObj.SetActive (true);
		Buttons.SetActive (true);
		ItemSpecObj.SetActive (false);
		itemnum = 78;
		leftlimit = 79;
		rightlimit = 81;
		SetItemSection ();
	}

	/// <summary>
	/// Steps itemsection up through weapon 0, helmet 1, skill 2, armor 3, cash 4 and jewelry 5,
	/// stopping at 5. The Section_ methods do not change itemsection, so the arrows continue from
	/// the last section they reached, not from a section button.
	/// </summary>
	public void RightSection(){
		SoundCtrl.instance.SFX_button ();
		if (itemsection < 5) {
			itemsection++;
			// This case runs only when itemsection was -1 before the step; it opens weapons at
			// item 0, where LeftSection uses the saved ITEM value.
			if (itemsection == 0) {
				ItemSectiontxt.text = "WEAPON";
				ItemIMGObj.SetActive (true);
				Buttons.SetActive (true);
				ItemSpecObj.SetActive (true);
				itemnum = 0;
				leftlimit = 1;
				// The limits and offsets in RightSection and LeftSection are those of the Section_
				// methods above, the item numbers that CheckItemCon checks.
				rightlimit = 43;
				SetItemSection ();
			} else if (itemsection == 1) {
				ItemSectiontxt.text = "HELMET";
				ItemIMGObj.SetActive (true);
				Buttons.SetActive (true);
				ItemSpecObj.SetActive (true);
				helmetnum = EncryptedPlayerPrefs.GetInt ("HELMET", 0);
				itemnum = helmetnum + 44;
				leftlimit = 45;
				rightlimit = 57;
				SetItemSection ();
			} else if (itemsection == 2) {
				ItemSectiontxt.text = "SKILL";
				ItemIMGObj.SetActive (true);
				Buttons.SetActive (true);
				ItemSpecObj.SetActive (false);
				itemnum = 58;
				leftlimit = 59;
				rightlimit = 60;
				SetItemSection ();
			} else if (itemsection == 3) {
				ItemSectiontxt.text = "ARMOR";
				ItemIMGObj.SetActive (true);
				Buttons.SetActive (true);
				ItemSpecObj.SetActive (true);
				bodynum = EncryptedPlayerPrefs.GetInt ("BODY", 0);
				itemnum = bodynum + 61;
				leftlimit = 62;
				rightlimit = 77;
				SetItemSection ();
			} else if (itemsection == 4) {
				ItemSectiontxt.text = "CASH";
				ItemIMGObj.SetActive (true);
				Buttons.SetActive (true);
				ItemSpecObj.SetActive (false);
				itemnum = 78;
				leftlimit = 79;
				rightlimit = 81;
				SetItemSection ();
			} else if (itemsection == 5) {
				ItemSectiontxt.text = "JEWELRY";
				ItemIMGObj.SetActive (true);
				Buttons.SetActive (true);
				ItemSpecObj.SetActive (false);
				itemnum = 82;
				leftlimit = 83;
				rightlimit = 88;
				SetItemSection ();
			} 
		}
	}

	/// <summary>
	/// Steps itemsection down and stops at 0, loading the section it lands on with the same numbers
	/// as RightSection.
	/// </summary>
	public void LeftSection(){
		SoundCtrl.instance.SFX_button ();
		if (itemsection >= 1) {
			itemsection--;
			if (itemsection == 0) {
				ItemSectiontxt.text = "WEAPON";
				ItemIMGObj.SetActive (true);
				Buttons.SetActive (true);
				ItemSpecObj.SetActive (true);
				itemnum = EncryptedPlayerPrefs.GetInt ("ITEM", 0); 
				leftlimit = 1;
				rightlimit = 43;
				SetItemSection ();
			} else if (itemsection == 1) {
				ItemSectiontxt.text = "HELMET";
				ItemIMGObj.SetActive (true);
				Buttons.SetActive (true);
				ItemSpecObj.SetActive (true);
				helmetnum = EncryptedPlayerPrefs.GetInt ("HELMET", 0);
				itemnum = helmetnum + 44;
				leftlimit = 45;
				rightlimit = 57;
				SetItemSection ();
			} else if (itemsection == 2) {
				ItemSectiontxt.text = "SKILL";
				ItemIMGObj.SetActive (true);
				Buttons.SetActive (true);
				ItemSpecObj.SetActive (false);
				itemnum = 58;
				leftlimit = 59;
				rightlimit = 60;
				SetItemSection ();
			} else if (itemsection == 3) {
				ItemSectiontxt.text = "ARMOR";
				ItemIMGObj.SetActive (true);
				Buttons.SetActive (true);
				ItemSpecObj.SetActive (true);
				bodynum = EncryptedPlayerPrefs.GetInt ("BODY", 0);
				itemnum = bodynum + 61;
				leftlimit = 62;
				rightlimit = 77;
				SetItemSection ();
			} else if (itemsection == 4) {
				ItemSectiontxt.text = "CASH";
				ItemIMGObj.SetActive (true);
				Buttons.SetActive (true);
				ItemSpecObj.SetActive (false);
				itemnum = 78;
				leftlimit = 79;
				rightlimit = 81;
				SetItemSection ();
			} else if (itemsection == 5) {
				ItemSectiontxt.text = "JEWELRY";
				ItemIMGObj.SetActive (true);
				Buttons.SetActive (true);
				ItemSpecObj.SetActive (false);
				itemnum = 82;
				leftlimit = 83;
				rightlimit = 88;
				SetItemSection ();
			} 
		}
	}

	/// <summary>
	/// Calls GetMyRank every half second of real time by starting a fresh copy of itself after each
	/// wait. It keeps running until the coroutines on this object are stopped or the object is
	/// disabled. WaitForSecondsRealtime keeps the interval steady while GameOverIE lowers
	/// Time.timeScale.
	/// </summary>
	private IEnumerator CheckClass(){
		GetMyRank ();
		yield return new WaitForSecondsRealtime (0.5f);
		StartCoroutine (CheckClass ());
	}

	/// <summary>
	/// Counts down the time-item cooldown and saves it as LEFTTIME on every physics step while it
	/// is positive, so a restart can resume it. Inside FixedUpdate, Time.deltaTime gives the fixed
	/// step length, and the value can end slightly below zero before the countdown stops.
	/// </summary>
	void FixedUpdate(){
		if (CoolTimeCtrl_timeitem.leftTime > 0) {
			CoolTimeCtrl_timeitem.leftTime -= Time.deltaTime;
			EncryptedPlayerPrefs.SetFloat ("LEFTTIME", CoolTimeCtrl_timeitem.leftTime);
		}
	}

	/// <summary>
	/// Restarts a round by hiding the game-over panel and clearing the best flag, the headshot
	/// count and its display; AgainIE then creates the new Man.
	/// </summary>
	public void Again(){
		GameOverobj.SetActive (false);
		isbest = false;
		headnum = 0;
		Headshotnum.text = string.Empty + headnum;
		StartCoroutine (AgainIE());
	}

	private IEnumerator AgainIE(){
		// This wait uses scaled time, so it lasts 0.7 s only at a timeScale of 1.
		yield return new WaitForSeconds (0.7f);
		GameObject man = Instantiate (Man);
		if (EnemyGen.instance.isTimemode == true) {
			// In time mode the timer is stopped and then started again; in count mode StartWeapon
			// is called. If both flags are set, both steps run.
			EnemyGen.instance.StopTimer ();
			EnemyGen.instance.StartTimer ();
		}
		if (EnemyGen.instance.isCountmode == true) {
			EnemyGen.instance.StartWeapon ();
		}
	}

	/// <summary>
	/// Hides any info popup and shows the PvP game-over panel; unlike GameOver it destroys no
	/// objects and reports no scores.
	/// </summary>
	public void GameOver_pvp(){
		if (InfoObj.active == true) {
			InfoObj.SetActive (false);
		}
		StartCoroutine (GameOverpvpIE ());
	}

	private IEnumerator GameOverpvpIE(){
		GameOver_PVP.SetActive (true);

		yield return new WaitForSeconds (0.1f);
	}

	/// <summary>
	/// Destroys ITEM and ITEM_TOOL objects right away, before GameOverIE's slow-motion phase
	/// begins.
	/// </summary>
	public void GameOver(){
		if (GameObject.FindGameObjectsWithTag ("ITEM") != null) {
			GameObject[] ItemObjs = GameObject.FindGameObjectsWithTag ("ITEM");
			foreach (GameObject obj in ItemObjs) {
				Destroy (obj);
			}
		}
		if (GameObject.FindGameObjectsWithTag ("ITEM_TOOL") != null) {
			GameObject[] ItemObjs = GameObject.FindGameObjectsWithTag ("ITEM_TOOL");
			foreach (GameObject obj in ItemObjs) {
				Destroy (obj);
			}
		}

		StartCoroutine (GameOverIE ());
	}

	/// <summary>
	/// Runs the game-over steps in order: stop the timer, half a real second of slow motion at 0.1
	/// speed, save and report scores, wait, clear the field, then show the panel.
	/// </summary>
	private IEnumerator GameOverIE(){
		EnemyGen.instance.StopTimer ();
		Time.timeScale = 0.1f;
		// A realtime wait is needed here, because at timeScale 0.1 a scaled 0.5 s wait would take
		// about 5 s.
		yield return new WaitForSecondsRealtime (0.5f);

		Time.timeScale = 1f;
		if (isbest == true) {
			BestObj.SetActive (true);
		}else{
			BestObj.SetActive (false);
		}

		// best is read only for display; this method never writes HEADNUMBEST.
		int best = EncryptedPlayerPrefs.GetInt ("HEADNUMBEST", 0);

		int total = EncryptedPlayerPrefs.GetInt ("HEADTOTAL", 0);

		int stage = EncryptedPlayerPrefs.GetInt ("MAXSTAGE", 0);	
		// headnum is added to the saved total once and then zeroed. For example, a total of 120
		// and a round of 7 headshots saves and reports 127.
		total += headnum;
		EncryptedPlayerPrefs.SetInt ("HEADTOTAL", total);
		// The two leaderboards get the lifetime headshot total and MAXSTAGE, not the round score;
		// both result callbacks ignore success.
		Social.ReportScore (total, "YOUR_TOTAL_LEADERBOARD_ID", (bool success) => { });
		Social.ReportScore (stage, "YOUR_STAGE_LEADERBOARD_ID", (bool success) => { });
		TotalScore.text = string.Empty + total;
		BestScore.text = string.Empty + best;
		headnum = 0;
		// This wait uses scaled time, which was set back to 1 above.
		yield return new WaitForSeconds (1.2f);

		// COLL_ITEM objects and a second pass of ITEM objects are destroyed here, which removes
		// any created during the waits.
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
		if (GameObject.FindGameObjectsWithTag ("PLAYER") != null) {
			// FindGameObjectWithTag returns a single object, so only the first PLAYER found is
			// destroyed.
			GameObject player = GameObject.FindGameObjectWithTag ("PLAYER");
			Destroy (player);
		}

		yield return new WaitForSeconds (0.2f);
		GameOverobj.SetActive (true);
		// In episode mode the panel comes with a hint, in Korean when isKor is set and in English
		// otherwise.
		if(isepisode == true){
			if (isKor == true) {
				ShowInfo ("스테이지모드를 통해 더 강해지세요");
			} else {
				ShowInfo ("BE STRONGER THROUGH THE STAGE !!");
			}
		}
	}

	/// <summary>
	/// Moves the PLAYER_BODY object back to the start position of the PvP or the normal character
	/// controller, chosen by ispvp; with no such object it does nothing.
	/// </summary>
	public void ResetPos(){
		if (GameObject.FindGameObjectWithTag ("PLAYER_BODY") != null) {
			GameObject CharacObj = GameObject.FindGameObjectWithTag ("PLAYER_BODY");
			if (ispvp == false) {
				CharacObj.transform.position = CharacCtrl1.instance.StartPos;
			} else {
				CharacObj.transform.position = CharacCtrl_pvp.instance.StartPos;
			}
		}
	}

	/// <summary>
	/// A saved STAGE of 0, the default on a new save, starts the game directly; any other value
	/// opens the mode selection panel.
	/// </summary>
	public void SelectMode(){
		SoundCtrl.instance.SFX_button ();
		if (InfoObj.active == true) {
			InfoObj.SetActive (false);
		}
		int stage = EncryptedPlayerPrefs.GetInt ("STAGE", 0);
		if (stage == 0) {
			StartGame ();
		} else {
			SelectObj.SetActive (true);
		}
	}

	/// <summary>
	/// Clears the PvP and field-battle flags before the episode check, so they are cleared even
	/// when epinum is above 6 and only the COMMING SOON message shows. Episodes up to 6 hide the
	/// home, settings, credit and event panels and open the episode screen.
	/// </summary>
	public void StartEpisode(){
		CheckAD ();
		StopQuestNew ();
		ispvp = false;
		isfieldbattle = false;
		SoundCtrl.instance.SFX_button ();
		if (EpiCtrl.instance.epinum <= 6) {
			isepisode = true;
			CreditPopup.SetActive (false);
			SettingObj.SetActive (false);
			HomeScene.SetActive (false);
			EventItem.SetActive (false);
			HomeObj.SetActive (false);
			EpisodeObj.SetActive (true);
		} else {
			ShowInfo ("COMMING SOON..");
		}
	}

	/// <summary>
	/// Hides the first ten boss images, so Bossimgs must hold at least ten entries.
	/// </summary>
	public void SetStageScene(){
		for (int i = 0; i <= 9; i++) {
			Bossimgs[i].SetActive (false);
		}
	}

	/// <summary>
	/// Stages are paged in blocks of ten, 1–10, 11–20 and so on, and a step right is taken only
	/// while stagenum is not a multiple of ten. From 17 it moves to 18; from 20 it stays.
	/// </summary>
	public void Stage_Right(){
		SoundCtrl.instance.SFX_button ();
		// MAXSTAGE defaults to 1 here, so on a new save stage 1 is open and stage 2 onward is
		// locked.
		int maxstage = EncryptedPlayerPrefs.GetInt ("MAXSTAGE", 1);
		if (stagenum % 10 != 0) {
			stagenum++;
			setStageTxt ();
			// A stage above MAXSTAGE, the highest unlocked one, is shown with the lock image.
			if (stagenum <= maxstage) {
				StageLockimg.SetActive (false);
			} else {
				StageLockimg.SetActive (true);
			}
		}
	}

	/// <summary>
	/// A step left is taken only while stagenum does not end in 1, which keeps it inside its block
	/// of ten: 12 moves to 11, and 11 stays.
	/// </summary>
	public void Stage_Left(){
		SoundCtrl.instance.SFX_button ();
		int maxstage = EncryptedPlayerPrefs.GetInt ("MAXSTAGE", 1);
		StageLockimg.SetActive (false);
		if (stagenum % 10 != 1) {
			stagenum--;
			setStageTxt ();
			if (stagenum <= maxstage) {
				StageLockimg.SetActive (false);
			} else {
				StageLockimg.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Opens the stage picker from the home or selection screen, refreshing the stage text for the
	/// current stagenum with the lock image hidden.
	/// </summary>
	public void OpenStage(){
		if (InfoObj.active == true) {
			InfoObj.SetActive (false);
		}
		StageLockimg.SetActive (false);
		EventItem.SetActive (false);
		HomeObj.SetActive (false);
		SoundCtrl.instance.SFX_button ();
		setStageTxt ();
		SelectObj.SetActive (false);
		StageSceneObj.SetActive (true);
	}


}
