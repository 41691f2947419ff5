/*
 * Runs the shop and the item browser, keyed throughout by the shared itemnum index. Confirming a
 * selection either equips an owned item, buys a stackable count or a one-time jewel with diamonds,
 * buys equipment with coins or diamonds, or hands off to the in-app purchaser. All ownership,
 * currency, counts and equipped slots live in EncryptedPlayerPrefs keys. Stat refresh helpers and
 * character controllers are called only after the stored value changes, so they read the new
 * value. Browsing left and right moves itemnum within limits and calls CheckItemCon, while the
 * spec and description methods render price, stats and text for the current index.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class GameCtrl : MonoBehaviour {
	/// <summary>
	/// Dispatches first on the stored ownership flag "ITEM"+itemnum: 1 takes the use path, 0 takes
	/// the purchase path, and any other value does nothing. Within each path, index ranges decide
	/// the action: 0–43 equip through ITEM, 44–57 through HELMET, 61–77 through BODY, 58–60 are
	/// stackable counts, 82–88 are one-time jewels, and 78–81 go to the in-app purchaser.
	/// </summary>
	public void Buy_Yes(){
		SoundCtrl.instance.SFX_button ();

		// A missing key reads as 0, so an item that was never bought starts on the purchase path.
		int ownitem = EncryptedPlayerPrefs.GetInt ("ITEM" + itemnum, 0);
		if (ownitem == 1) {
			// The equipped ITEM index is written before SetPower, so the power refresh reads the
			// newly equipped item.
			if (itemnum >= 0 && itemnum <= 43) {
				EncryptedPlayerPrefs.SetInt ("ITEM", itemnum);
				SetPower ();
				// ChangeItem and the two buttons are touched only when a player object exists in
				// the scene. The pvp flag picks which controller singleton receives the change.
				if(GameObject.FindGameObjectWithTag("PLAYER") != null)
				{
					HomeBtn.SetActive (true);
					ItemBtn.SetActive (true);
					if (ispvp == false) {
						CharacCtrl1.instance.ChangeItem ();
					} else {
						CharacCtrl_pvp.instance.ChangeItem ();
					}
					// Power is recomputed a second time after the controller swap. The earlier
					// call already covers the case where no player is present.
					SetPower ();
				}

				// Outside the stage scene, closing the shop brings the event item and home objects
				// back.
				if (StageScene.active == false) {
					EventItem.SetActive(true);
					HomeObj.SetActive(true);
				}
				Popup_Shop.SetActive (false);
			} else if (itemnum > 43 && itemnum <= 57) {
				// Helmet indices are offsets from 44: itemnum 50 stores HELMET 6, and 57 stores
				// 13.
				int helmetNum = itemnum - 44;
				EncryptedPlayerPrefs.SetInt ("HELMET", helmetNum);
				// A head-tagged object is checked first, then the whole player. Either one
				// triggers the same controller swap. If neither exists, only the stored HELMET
				// value changes.
				if (GameObject.FindGameObjectWithTag ("PLAYER_HEAD") != null) {
					if (ispvp == false) {
						CharacCtrl1.instance.ChangeHelmet ();
					} else {
						CharacCtrl_pvp.instance.ChangeHelmet ();
					}
					SetDef();
				} else if (GameObject.FindGameObjectWithTag ("PLAYER") != null) {
					if (ispvp == false) {
						CharacCtrl1.instance.ChangeHelmet ();
					} else {
						CharacCtrl_pvp.instance.ChangeHelmet ();
					}
					SetDef();
				}
				// SetDef also runs unconditionally, so defense is refreshed even when no player is
				// in the scene.
				SetDef ();
				// The browser index snaps back to the equipped ITEM entry instead of staying on
				// the helmet.
				itemnum = EncryptedPlayerPrefs.GetInt ("ITEM", 0);
				if (StageScene.active == false) {
					EventItem.SetActive(true);
					HomeObj.SetActive(true);
				}
				Popup_Shop.SetActive (false);
			} else if (itemnum == 58) {
				// Indices 58–60 are stackable counts rather than equipment, and they are reachable
				// only when their ownership flag reads 1. Each confirm spends Item_Price diamonds
				// and adds one to the count. With no saved data, DIAMOND reads 10 and HEALING
				// reads 5, so a first purchase stores 6.
				int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
				// Because the check is >=, the balance can reach exactly zero: 10 diamonds with a
				// price of 10 leaves 0.
				if (diamond >= Item_Price [itemnum]) {
					diamond -= Item_Price [itemnum];
					EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
					// Each label is refreshed right after its key is written, so the UI matches
					// storage.
					SetDiamondTxt ();
					int healItem = EncryptedPlayerPrefs.GetInt ("HEALING", 5);
					healItem++;
					EncryptedPlayerPrefs.SetInt ("HEALING", healItem);
					SetItemnumtxt ();
				} else {
					// Short on diamonds shows a message in English or Korean depending on isKor.
					// Nothing is deducted or added.
					if(isKor == false)
					{
						ShowInfo ("NEED MORE DIAMOND..");
					}
					else
					{
						ShowInfo("다이아몬드가 부족합니다");
					}
				}
			} else if (itemnum == 59) {
				// Same flow as index 58, but for the STORM count.
				int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
				if (diamond >= Item_Price [itemnum]) {
					diamond -= Item_Price [itemnum];
					EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
					SetDiamondTxt ();
					int stormItem = EncryptedPlayerPrefs.GetInt ("STORM", 5);
					stormItem++;
					EncryptedPlayerPrefs.SetInt ("STORM", stormItem);
					SetItemnumtxt ();
				} else {
					if(isKor == false)
					{
						ShowInfo ("NEED MORE DIAMOND..");
					}
					else
					{
						ShowInfo("다이아몬드가 부족합니다");
					}
				}
			} else if (itemnum == 60) {
				// Same flow as index 58, but for the DELAY count.
				int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
				if (diamond >= Item_Price [itemnum]) {
					diamond -= Item_Price [itemnum];
					EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
					SetDiamondTxt ();
					int delayItem = EncryptedPlayerPrefs.GetInt ("DELAY", 5);
					delayItem++;
					EncryptedPlayerPrefs.SetInt ("DELAY", delayItem);
					SetItemnumtxt ();
				} else {
					if(isKor == false)
					{
						ShowInfo ("NEED MORE DIAMOND..");
					}
					else
					{
						ShowInfo("다이아몬드가 부족합니다");
					}
				}
			}
            else if(itemnum == 82)
            {
                // Indices 82–88 map to JEWEL1–JEWEL7, with 82 giving JEWEL1. The flag check means
                // a jewel is charged only once. This jewel refreshes HP through SetGetHP after its
                // flag is set.
                int checkjewel = EncryptedPlayerPrefs.GetInt("JEWEL1", 0);
                if(checkjewel == 0)
                {
                    int diamond = EncryptedPlayerPrefs.GetInt("DIAMOND", 10);
                    if(diamond >= Item_Price[itemnum])
                    {
                        diamond -= Item_Price[itemnum];
                        EncryptedPlayerPrefs.SetInt("DIAMOND", diamond);
                        SetDiamondTxt();
                        EncryptedPlayerPrefs.SetInt("JEWEL1", 1);
                        SetGetHP();
                        // The panel switches to the owned state: the button text becomes USE, the
                        // buy button is hidden and the owned marker is shown.
                        contxt.text = "USE";
                        BuyBtn.SetActive(false);
                        CheckBuy.SetActive(true);
                        if(GameObject.FindGameObjectWithTag("PLAYER") != null)
                        {
                            // Jewel icons are refreshed only in pvp with a player present. The
                            // loop rescans all seven flags so the new jewel appears. MyJewel is
                            // zero-based, so JEWEL1 lights MyJewel[0].
                            if (ispvp == true)
                            {
                                for (int i = 1; i <= 7; i++)
                                {
                                    int jewel = EncryptedPlayerPrefs.GetInt("JEWEL" + i, 0);
                                    if (jewel == 1)
                                    {
                                        MyJewel[i - 1].SetActive(true);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if(isKor == false)
                        {
                            ShowInfo("NEED MORE DIAMOND..");
                        }
                        else
                        {
                            ShowInfo("다이아몬드가 부족합니다");
                        }
                    }
                }
                else
                {
                    // An already-owned jewel only resets itemnum to the equipped ITEM index and
                    // closes the shop, as the equipment paths do.
                    itemnum = EncryptedPlayerPrefs.GetInt("ITEM", 0);
                    if (StageScene.active == false)
                    {
                        EventItem.SetActive(true);
                        HomeObj.SetActive(true);
                    }
                    Popup_Shop.SetActive(false);
                }
            }
            else if(itemnum == 83)
            {
                int checkjewel = EncryptedPlayerPrefs.GetInt("JEWEL2", 0);
                if (checkjewel == 0)
                {
                    int diamond = EncryptedPlayerPrefs.GetInt("DIAMOND", 10);
                    if (diamond >= Item_Price[itemnum])
                    {
                        diamond -= Item_Price[itemnum];
                        EncryptedPlayerPrefs.SetInt("DIAMOND", diamond);
                        SetDiamondTxt();
                        EncryptedPlayerPrefs.SetInt("JEWEL2", 1);
                        // This jewel calls SetDefconst and then SetDef, while each other jewel
                        // calls a single refresh helper.
                        SetDefconst();
                        SetDef();
                        contxt.text = "USE";
                        BuyBtn.SetActive(false);
                        CheckBuy.SetActive(true);
                        if (GameObject.FindGameObjectWithTag("PLAYER") != null)
                        {
                            if (ispvp == true)
                            {
                                for (int i = 1; i <= 7; i++)
                                {
                                    int jewel = EncryptedPlayerPrefs.GetInt("JEWEL" + i, 0);
                                    if (jewel == 1)
                                    {
                                        MyJewel[i - 1].SetActive(true);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (isKor == false)
                        {
                            ShowInfo("NEED MORE DIAMOND..");
                        }
                        else
                        {
                            ShowInfo("다이아몬드가 부족합니다");
                        }
                    }
                }
                else
                {
                    itemnum = EncryptedPlayerPrefs.GetInt("ITEM", 0);
                    if (StageScene.active == false)
                    {
                        EventItem.SetActive(true);
                        HomeObj.SetActive(true);
                    }
                    Popup_Shop.SetActive(false);
                }
            }
            else if (itemnum == 84)
            {
                int checkjewel = EncryptedPlayerPrefs.GetInt("JEWEL3", 0);
                if (checkjewel == 0)
                {
                    int diamond = EncryptedPlayerPrefs.GetInt("DIAMOND", 10);
                    if (diamond >= Item_Price[itemnum])
                    {
                        diamond -= Item_Price[itemnum];
                        EncryptedPlayerPrefs.SetInt("DIAMOND", diamond);
                        SetDiamondTxt();
                        EncryptedPlayerPrefs.SetInt("JEWEL3", 1);
                        // This jewel refreshes through SetPowerconst. The pvp icon refresh below
                        // matches the index-82 branch.
                        SetPowerconst();
                        contxt.text = "USE";
                        BuyBtn.SetActive(false);
                        CheckBuy.SetActive(true);
                        if (GameObject.FindGameObjectWithTag("PLAYER") != null)
                        {
                            if (ispvp == true)
                            {
                                for (int i = 1; i <= 7; i++)
                                {
                                    int jewel = EncryptedPlayerPrefs.GetInt("JEWEL" + i, 0);
                                    if (jewel == 1)
                                    {
                                        MyJewel[i - 1].SetActive(true);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (isKor == false)
                        {
                            ShowInfo("NEED MORE DIAMOND..");
                        }
                        else
                        {
                            ShowInfo("다이아몬드가 부족합니다");
                        }
                    }
                }
                else
                {
                    itemnum = EncryptedPlayerPrefs.GetInt("ITEM", 0);
                    if (StageScene.active == false)
                    {
                        EventItem.SetActive(true);
                        HomeObj.SetActive(true);
                    }
                    Popup_Shop.SetActive(false);
                }
            }
            else if (itemnum == 85)
            {
                int checkjewel = EncryptedPlayerPrefs.GetInt("JEWEL4", 0);
                if (checkjewel == 0)
                {
                    int diamond = EncryptedPlayerPrefs.GetInt("DIAMOND", 10);
                    if (diamond >= Item_Price[itemnum])
                    {
                        diamond -= Item_Price[itemnum];
                        EncryptedPlayerPrefs.SetInt("DIAMOND", diamond);
                        SetDiamondTxt();
                        EncryptedPlayerPrefs.SetInt("JEWEL4", 1);
                        // This jewel refreshes through SetDelayconst before the panel switches to
                        // the owned state.
                        SetDelayconst();
                        contxt.text = "USE";
                        BuyBtn.SetActive(false);
                        CheckBuy.SetActive(true);
                        if (GameObject.FindGameObjectWithTag("PLAYER") != null)
                        {
                            if (ispvp == true)
                            {
                                for (int i = 1; i <= 7; i++)
                                {
                                    int jewel = EncryptedPlayerPrefs.GetInt("JEWEL" + i, 0);
                                    if (jewel == 1)
                                    {
                                        MyJewel[i - 1].SetActive(true);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (isKor == false)
                        {
                            ShowInfo("NEED MORE DIAMOND..");
                        }
                        else
                        {
                            ShowInfo("다이아몬드가 부족합니다");
                        }
                    }
                }
                else
                {
                    itemnum = EncryptedPlayerPrefs.GetInt("ITEM", 0);
                    if (StageScene.active == false)
                    {
                        EventItem.SetActive(true);
                        HomeObj.SetActive(true);
                    }
                    Popup_Shop.SetActive(false);
                }
            }
            else if (itemnum == 86)
            {
                int checkjewel = EncryptedPlayerPrefs.GetInt("JEWEL5", 0);
                if (checkjewel == 0)
                {
                    int diamond = EncryptedPlayerPrefs.GetInt("DIAMOND", 10);
                    if (diamond >= Item_Price[itemnum])
                    {
                        diamond -= Item_Price[itemnum];
                        EncryptedPlayerPrefs.SetInt("DIAMOND", diamond);
                        SetDiamondTxt();
                        EncryptedPlayerPrefs.SetInt("JEWEL5", 1);
                        // This jewel refreshes through SetCriconst before the panel switches to
                        // the owned state.
                        SetCriconst();
                        contxt.text = "USE";
                        BuyBtn.SetActive(false);
                        CheckBuy.SetActive(true);
                        if (GameObject.FindGameObjectWithTag("PLAYER") != null)
                        {
                            if (ispvp == true)
                            {
                                for (int i = 1; i <= 7; i++)
                                {
                                    int jewel = EncryptedPlayerPrefs.GetInt("JEWEL" + i, 0);
                                    if (jewel == 1)
                                    {
                                        MyJewel[i - 1].SetActive(true);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (isKor == false)
                        {
                            ShowInfo("NEED MORE DIAMOND..");
                        }
                        else
                        {
                            ShowInfo("다이아몬드가 부족합니다");
                        }
                    }
                }
                else
                {
                    itemnum = EncryptedPlayerPrefs.GetInt("ITEM", 0);
                    if (StageScene.active == false)
                    {
                        EventItem.SetActive(true);
                        HomeObj.SetActive(true);
                    }
                    Popup_Shop.SetActive(false);
                }
            }
            else if (itemnum == 87)
            {
                int checkjewel = EncryptedPlayerPrefs.GetInt("JEWEL6", 0);
                if (checkjewel == 0)
                {
                    int diamond = EncryptedPlayerPrefs.GetInt("DIAMOND", 10);
                    if (diamond >= Item_Price[itemnum])
                    {
                        diamond -= Item_Price[itemnum];
                        EncryptedPlayerPrefs.SetInt("DIAMOND", diamond);
                        SetDiamondTxt();
                        EncryptedPlayerPrefs.SetInt("JEWEL6", 1);
                        // JEWEL6 writes the float CON as 2 directly instead of calling a refresh
                        // helper. In pvp with a player present, GetConandExact is called on the
                        // pvp controller before the icons are refreshed.
                        EncryptedPlayerPrefs.SetFloat("CON", 2);
                        contxt.text = "USE";
                        BuyBtn.SetActive(false);
                        CheckBuy.SetActive(true);
                        if (GameObject.FindGameObjectWithTag("PLAYER") != null)
                        {
                            if (ispvp == true)
                            {
                                CharacCtrl_pvp.instance.GetConandExact();
                                for (int i = 1; i <= 7; i++)
                                {
                                    int jewel = EncryptedPlayerPrefs.GetInt("JEWEL" + i, 0);
                                    if (jewel == 1)
                                    {
                                        MyJewel[i - 1].SetActive(true);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (isKor == false)
                        {
                            ShowInfo("NEED MORE DIAMOND..");
                        }
                        else
                        {
                            ShowInfo("다이아몬드가 부족합니다");
                        }
                    }
                }
                else
                {
                    itemnum = EncryptedPlayerPrefs.GetInt("ITEM", 0);
                    if (StageScene.active == false)
                    {
                        EventItem.SetActive(true);
                        HomeObj.SetActive(true);
                    }
                    Popup_Shop.SetActive(false);
                }
            }
            else if (itemnum == 88)
            {
                int checkjewel = EncryptedPlayerPrefs.GetInt("JEWEL7", 0);
                if (checkjewel == 0)
                {
                    int diamond = EncryptedPlayerPrefs.GetInt("DIAMOND", 10);
                    if (diamond >= Item_Price[itemnum])
                    {
                        diamond -= Item_Price[itemnum];
                        EncryptedPlayerPrefs.SetInt("DIAMOND", diamond);
                        SetDiamondTxt();
                        EncryptedPlayerPrefs.SetInt("JEWEL7", 1);
                        // JEWEL7 follows the JEWEL6 pattern, but writes the float EXACT as 2.
                        EncryptedPlayerPrefs.SetFloat("EXACT", 2);
                        contxt.text = "USE";
                        BuyBtn.SetActive(false);
                        CheckBuy.SetActive(true);
                        if (GameObject.FindGameObjectWithTag("PLAYER") != null)
                        {
                            if (ispvp == true)
                            {
                                CharacCtrl_pvp.instance.GetConandExact();
                                for (int i = 1; i <= 7; i++)
                                {
                                    int jewel = EncryptedPlayerPrefs.GetInt("JEWEL" + i, 0);
                                    if (jewel == 1)
                                    {
                                        MyJewel[i - 1].SetActive(true);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (isKor == false)
                        {
                            ShowInfo("NEED MORE DIAMOND..");
                        }
                        else
                        {
                            ShowInfo("다이아몬드가 부족합니다");
                        }
                    }
                }
                else
                {
                    itemnum = EncryptedPlayerPrefs.GetInt("ITEM", 0);
                    if (StageScene.active == false)
                    {
                        EventItem.SetActive(true);
                        HomeObj.SetActive(true);
                    }
                    Popup_Shop.SetActive(false);
                }
            }
            else if (itemnum >= 61 && itemnum <= 77) {
				// Body indices are offsets from 61: itemnum 65 stores BODY 4, and 77 stores 16.
				// Owned indices 78–81 match no branch in this chain and do nothing.
				int bodyNum = itemnum - 61;
				EncryptedPlayerPrefs.SetInt ("BODY", bodyNum);
                // This mirrors the helmet path: a body-tagged object is checked first, then the
                // player. SetDef runs after each swap and once more unconditionally.
                if (GameObject.FindGameObjectWithTag ("PLAYER_BODY") != null) {
					if (ispvp == false) {
						CharacCtrl1.instance.ChangeBody ();
					} else {
						CharacCtrl_pvp.instance.ChangeBody ();
					}
					SetDef();
				} else if (GameObject.FindGameObjectWithTag ("PLAYER") != null) {
					if (ispvp == false) {
						CharacCtrl1.instance.ChangeBody ();
					} else {
						CharacCtrl_pvp.instance.ChangeBody ();
					}
					SetDef();
				}
				SetDef ();
				itemnum = EncryptedPlayerPrefs.GetInt ("ITEM", 0);
				if (StageScene.active == false) {
					EventItem.SetActive(true);
					HomeObj.SetActive(true);
				}
				Popup_Shop.SetActive (false);
			}
			// Final reset of itemnum to the equipped ITEM for the equipment ranges. For 0–43 it
			// changes nothing, since ITEM was just set to itemnum. For helmet and body, itemnum
			// already holds ITEM, which this method only ever writes within 0–43.
			if ((itemnum >= 0 && itemnum <= 57) || (itemnum >= 61 && itemnum <= 77)) {
				itemnum = EncryptedPlayerPrefs.GetInt ("ITEM", 0);
			}
		}
		else if (ownitem == 0)
		{
			// Purchase path. The in-app button is hidden first, and only the 78–81 branches show
			// it again. Indices 58–60 and 82–88 have no branch here, so they act only when their
			// ownership flag reads 1.
			InappBuyBtn.SetActive(false);
			if (itemnum >= 0 && itemnum <= 43)
			{
				// Indices 0–11 cost coins, with COIN defaulting to 30; indices 12–43 cost
				// diamonds. Every equipment purchase also requires isbuy to be true. When funds or
				// isbuy fall short, nothing happens and no message is shown.
				if (itemnum >= 0 && itemnum <= 11) {
					int coin = EncryptedPlayerPrefs.GetInt ("COIN", 30);
					if (coin >= Item_Price [itemnum] && isbuy == true) {
						coin -= Item_Price [itemnum];
						EncryptedPlayerPrefs.SetInt ("COIN", coin);
						SetCoinTxt ();
						// Setting the ownership flag to 1 moves the next confirm for this index
						// onto the equip path. SetUpgrade runs after the flag is written, then the
						// lock image is hidden and the panel switches to the owned state.
						EncryptedPlayerPrefs.SetInt ("ITEM" + itemnum, 1);
						SetUpgrade ();
						contxt.text = "USE";
						LockIMG.SetActive (false);
						BuyBtn.SetActive (false);
						CheckBuy.SetActive (true);
					}
				} else {
					int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
					if (diamond >= Item_Price [itemnum] && isbuy == true) {
						diamond -= Item_Price [itemnum];
						EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
						SetDiamondTxt ();
						EncryptedPlayerPrefs.SetInt ("ITEM" + itemnum, 1);
						SetUpgrade ();
						contxt.text = "USE";
						LockIMG.SetActive (false);
						BuyBtn.SetActive (false);
						CheckBuy.SetActive (true);
					}
				}
			}
			else if(itemnum > 43 && itemnum <= 57)
			{
				// Helmet-range purchases spend diamonds, with the same flag and panel update as
				// the 12–43 range.
				int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
				if (diamond >= Item_Price [itemnum] && isbuy == true) {
					diamond -= Item_Price [itemnum];
					EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
					SetDiamondTxt ();
					EncryptedPlayerPrefs.SetInt ("ITEM" + itemnum, 1);
					SetUpgrade ();
					contxt.text = "USE";
					LockIMG.SetActive (false);
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				}
			}
			else if (itemnum > 60 && itemnum <= 77) {
				// The body range starts at 61, so the > 60 bound matches the >= 61 check on the
				// use path.
				int diamond = EncryptedPlayerPrefs.GetInt ("DIAMOND", 10);
				if (diamond >= Item_Price [itemnum] && isbuy == true) {
					diamond -= Item_Price [itemnum];
					EncryptedPlayerPrefs.SetInt ("DIAMOND", diamond);
					SetDiamondTxt ();
					EncryptedPlayerPrefs.SetInt ("ITEM" + itemnum, 1);
					SetUpgrade ();
					contxt.text = "USE";
					LockIMG.SetActive (false);
					BuyBtn.SetActive (false);
					CheckBuy.SetActive (true);
				}
			} else if (itemnum == 78) {
				// Indices 78–81 hand off to the in-app purchaser with only the in-app button
				// showing. This method changes no stored currency or flag for them.
				LockIMG.SetActive (false);
				BuyBtn.SetActive (false);
				CheckBuy.SetActive (false);
				InappBuyBtn.SetActive (true);
				InAppPurchaser.instance.BuyStar_3000 ();
			} else if (itemnum == 79) {
				LockIMG.SetActive (false);
				BuyBtn.SetActive (false);
				CheckBuy.SetActive (false);
				InappBuyBtn.SetActive (true);
				InAppPurchaser.instance.BuyStar_10000 ();
			} else if (itemnum == 80) {
				LockIMG.SetActive (false);
				BuyBtn.SetActive (false);
				CheckBuy.SetActive (false);
				InappBuyBtn.SetActive (true);
				InAppPurchaser.instance.BuyDiamond_1000 ();
			} else if (itemnum == 81) {
				LockIMG.SetActive (false);
				BuyBtn.SetActive (false);
				CheckBuy.SetActive (false);
				InappBuyBtn.SetActive (true);
				InAppPurchaser.instance.BuyDiamond_5000 ();
			}
		}
	}

	/// <summary>
	/// Fills the stat panel for itemnum. Indices up to 43 show power, which grows by 10% of base
	/// per upgrade level stored at "ITEMUP"+itemnum: base 20 at level 3 gives 20 + 20×0.1×3 = 26.
	/// Every higher index shows defense, which grows by 80% per level: base 10 at level 2 gives 10
	/// + 16 = 26.
	/// </summary>
	public void SetItemSpec(){
		Item_Price_txt.text = "" + Item_Price[itemnum];
		// The in-app price label shows the same price, passed through a float conversion.
		InappBuyTxt.text = "" + (float)Item_Price[itemnum];
		if (itemnum <= 43) {
			float power = Item_Power [itemnum];
			int powerUp = EncryptedPlayerPrefs.GetInt ("ITEMUP" + itemnum, 0);
			float gain = power * 0.1f * powerUp;
			float powerresult = power + gain;
			Powertxt.text = "" + powerresult;
		}
		else
		{
			float def = Item_Defense[itemnum];
			int defUp = EncryptedPlayerPrefs.GetInt ("ITEMUP" + itemnum, 0);
			float gain = def * 0.8f * defUp;
			float defresult = def + gain;
			Defensetxt.text = "" + defresult;
		}
		
		// Delay reads as seconds for indices up to 43 and as a percentage reduction for the rest:
		// a value of 5 shows "5s" or "-5%".
		if(itemnum <= 43)
		{
			Delaytxt.text = "" + Item_Delay [itemnum]+"s";
		}
		else
		{
			Delaytxt.text = "-" + Item_Delay [itemnum]+"%";
		}
		
		// Crit is shown as a percentage for every index, with no upgrade scaling.
		Critxt.text = "" + Item_Cri [itemnum]+"%";
	}

	/// <summary>
	/// Only delegates to CheckItemCon.
	/// </summary>
	public void SetItemSection(){
		CheckItemCon ();
	}

	/// <summary>
	/// The index moves right only while it is below rightlimit, so the highest reachable index is
	/// rightlimit itself. CheckItemCon runs only when the index actually moved.
	/// </summary>
	public void Charac_right(){
		SoundCtrl.instance.SFX_button ();
		if (itemnum < rightlimit) {
			itemnum++;
			CheckItemCon ();
		}
	}
	
	/// <summary>
	/// The check is &gt;= rather than &gt;, so itemnum can drop to leftlimit − 1: with leftlimit 1,
	/// the lowest index is 0.
	/// </summary>
	public void Charac_left(){
		SoundCtrl.instance.SFX_button ();
		if (itemnum >= leftlimit) {
			itemnum--;
			CheckItemCon ();
		}
	}

	/// <summary>
	/// Stores the upgrade level for itemnum in the upindex field. For equipment indices 0–57 and
	/// 61–77, it appends the level as "(+n)" to the description. Consumable, in-app and jewel
	/// indices show plain text. The language comes from isKor, and the first two branches together
	/// cover 0–57 with identical output.
	/// </summary>
	public void SetItemUpgradeTxt()
	{
		upindex = EncryptedPlayerPrefs.GetInt("ITEMUP" + itemnum, 0);
		if(itemnum < 43)
		{
			if(isKor == false)
			{
				ItemExplaintxt.text = Item_Explain[itemnum] + " (+" + upindex + ")";
			}
			else
			{
				ItemExplaintxt.text = Item_Explain_Kor[itemnum] + " (+" + upindex + ")";
			}
		}
		else if(itemnum >= 43 && itemnum <= 57)
		{
			if(isKor == false)
			{
				ItemExplaintxt.text = Item_Explain[itemnum] + " (+" + upindex + ")";
			}
			else
			{
				ItemExplaintxt.text = Item_Explain_Kor[itemnum] + " (+" + upindex + ")";
			}
		}
		else if(itemnum > 60 && itemnum <= 77)
		{
			if(isKor == false)
			{
				ItemExplaintxt.text = Item_Explain[itemnum] + " (+" + upindex + ")";
			}
			else
			{
				ItemExplaintxt.text = Item_Explain_Kor[itemnum] + " (+" + upindex + ")";
			}
		}
		else
		{
			if(isKor == false)
			{
				ItemExplaintxt.text = Item_Explain[itemnum];
			}
			else
			{
				ItemExplaintxt.text = Item_Explain_Kor[itemnum];
			}
		}
	}
}
