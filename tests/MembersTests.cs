/*
 * Exercises the game's item, save and coupon members through the callers that use them. These are
 * shop purchases, the character panel, pause and quit saving, server coupons applied at start-up,
 * and the enemy test weapons' collisions. Saved data is checked by parsing the JSON tables file
 * after each save: Player finds a row by pid, and ItemPrefs reads that pid's saved item string.
 * MakeIDWithCoupon writes a row with a pending coupon mode, and the following Restart applies it.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

// The game's own members added in GameCtrl.ItemSpecs.cs and the enemy "test" weapons, each through the callers that join them.
public class MembersTests : Scene
{
	[Fact]
	public void JewelNeedsItsDiamondsAndRaisesDefenceAndAnUpgradedWeaponRaisesPowerOnceEquipped()
	{
		// The second jewel needs more than the starting 10 diamonds, so nothing is bought and
		// defence stays 30.
		G.OpenShop();
		G.Section_Jewel();
		G.Charac_right();
		G.Buy_Yes();
		Assert.Equal("NEED MORE DIAMOND..", G.InfoTxt.text);
		Assert.Equal(0, Pref("JEWEL2"));
		Assert.Equal(30f, G.charac_def);

		// With 210 diamonds the jewel costs 110 (210 → 100) and raises defence by 6.
		G.GetDiamondByCoupon(200);
		G.Buy_Yes();
		Assert.Equal(1, Pref("JEWEL2"));
		Assert.Equal("100", G.Diamondtxt.text);
		Assert.Equal(36f, G.charac_def, 3);

		// The upgrade costs stars, and power goes from 10 to 11 only after Buy_Yes confirms.
		G.GetStar(100);
		G.OpenShop();
		G.UpgradeItem();
		Assert.Equal(10f, G.charac_power);
		G.Buy_Yes();
		Assert.Equal(11f, G.charac_power, 3);
	}

	[Fact]
	public void CharacterPanelShowsTheEquippedSetsStatsStageAndHeadshots()
	{
		foreach (var (key, value) in new[] { ("ITEM", 20), ("ITEMUP20", 1), ("HELMET", 2), ("BODY", 3), ("MAXSTAGE", 7), ("HEADTOTAL", 40) })
			EncryptedPlayerPrefs.SetInt(key, value);
		G.OpenCharacInfo();
		Assert.True(G.CharacInfoObj.activeSelf);
		Assert.Equal("231", G.spec_powertxt.text);
		Assert.Equal("70", G.spec_deftxt.text);
		Assert.Equal("12%", G.spec_critxt.text);
		Assert.Equal("1.52s", G.spec_delaytxt.text);
		Assert.Equal("7", G.charac_stagetxt.text);
		Assert.Equal("40", G.charac_headshottxt.text);
	}

	[Fact]
	public void QuestMarkerShowsForAClaimableQuestAndStaysHiddenOnceAStageStarts()
	{
		EncryptedPlayerPrefs.SetInt("MAXSTAGE", 5);
		Host.Seconds(2.1f);
		Assert.True(G.NewQuestObj.activeSelf);
		// Starting a stage hides the marker, and 4 more seconds do not bring it back even though
		// the quest is still claimable.
		G.StartStage();
		Assert.False(G.NewQuestObj.activeSelf);
		Host.Seconds(4f);
		Assert.False(G.NewQuestObj.activeSelf);
	}

	[Fact]
	public void PauseAndQuitPostMyInfoAndItemPrefsAndQuitMarksTheDeviceUnconnected()
	{
		// MakeID registers T1SAVE. 70 stars make 100, and the pause posts that total with the item
		// prefs string.
		G.IDInput.text = "T1SAVE";
		G.MakeID();
		Host.Frame();
		G.GetStar(70);
		Host.Pause(true);
		Assert.Equal(100, Player("T1SAVE").GetProperty("star").GetInt32());
		Assert.StartsWith("ITEM0:1,ITEMUP0:0,ITEM1:0,", ItemPrefs("T1SAVE"));

		// While the shop popup is open, a pause posts nothing, so the row still holds 100.
		G.OpenShop();
		Assert.True(Host.Until(() => G.Popup_Shop.activeSelf, 1));
		G.GetStar(10);
		Host.Pause(true);
		Assert.Equal(100, Player("T1SAVE").GetProperty("star").GetInt32());

		// Quitting with the shop closed posts 110 and sets UNCONNECT.
		G.Popup_Shop.SetActive(false);
		Application.Quit();
		Assert.Equal(1, Pref("UNCONNECT"));
		Assert.Equal(110, Player("T1SAVE").GetProperty("star").GetInt32());
	}

	[Fact]
	public void ItemRecoveryCouponRestoresTheItemPrefsSavedOnPause()
	{
		// Mode 6 marks an item recovery. The pause saves the item prefs before ITEM5 is given and
		// equipped, which gives power 60.
		MakeIDWithCoupon("T1RECOV", 6);
		Host.Pause(true);
		EncryptedPlayerPrefs.SetInt("ITEM5", 1);
		EncryptedPlayerPrefs.SetInt("ITEM", 5);
		Restart();
		Assert.True(Host.Until(() => G.ServerCouponPopup.activeSelf, 1));
		Assert.Equal("ITEM RECOVERY", G.ServerCouponTitletxt.text);
		Assert.Equal(60f, G.charac_power);

		// Claiming restores the saved prefs, which drops ITEM5, and clears couponMode on the
		// server row.
		G.GetServerCoupon();
		Host.Frame();
		Assert.Equal(0, Pref("ITEM5"));
		Assert.Equal(10f, G.charac_power);
		Assert.Equal("ITEM RECOVERY", G.InfoTxt.text);
		Assert.Equal(0, Player("T1RECOV").GetProperty("couponMode").GetInt32());
	}

	[Fact]
	public void GameResetCouponLeavesANewDevicesItemsAndTheRefillsBuyableOnce()
	{
		// Mode 4 resets the game at the next start: JEWEL3 is cleared and items 0, 44 and 82 are
		// granted.
		MakeIDWithCoupon("T1RESET", 4);
		EncryptedPlayerPrefs.SetInt("JEWEL3", 1);
		Restart();
		Assert.True(Host.Until(() => G.InfoTxt.text == "GAME RESET", 1));
		Assert.Equal(0, Pref("JEWEL3"));
		foreach (string key in new[] { "ITEM0", "ITEM44", "ITEM82" }) Assert.Equal(1, Pref(key));
		Assert.Equal(10f, G.charac_power);
		G.OpenShop();
		G.Section_Skill();
		// The first skill refill costs 5 of the 10 diamonds and adds one healing (5 → 6).
		G.Buy_Yes();
		Assert.Equal(("6", "5"), (G.healingnumtxt.text, G.Diamondtxt.text));
		// The reset applies once, so a later start shows no GAME RESET.
		Restart();
		Assert.False(Host.Until(() => G.InfoTxt.text == "GAME RESET", 1));
	}

	[Fact]
	public void SetBalanceCouponSetsStarsAndDiamondsAtOneStartOnly()
	{
		// Mode 5 sets both balances to 0 at the next start. After 100 stars are earned, another
		// restart keeps the 100.
		MakeIDWithCoupon("T1SETBAL", 5);
		Restart();
		Assert.True(Host.Until(() => Pref("COIN", 30) == 0 && Pref("DIAMOND", 10) == 0, 1));
		G.GetStar(100);
		Restart();
		Host.Seconds(1);
		Assert.Equal(100, Pref("COIN", 30));
	}

	[Fact]
	public void SetOffersShowTheInformPopupOnTheFirstPressAndGoToBillingAfter()
	{
		// The first press only shows the inform popup. The second goes to billing, which buys
		// nothing, so WEAPONSET stays 0.
		InAppPurchaser.instance.BuyAllItemSet();
		Assert.True(G.InfromPopup.activeSelf);
		Assert.Equal("YOU CAN GET NOT ONLY ALL ITEM BUT ALSO EVERY NEW ITEM AFTER BUYING THIS", G.InformPouptxt.text);

		G.InfromPopup.SetActive(false);
		InAppPurchaser.instance.BuyAllItemSet();
		Host.Frame();
		Assert.False(G.InfromPopup.activeSelf);
		Assert.Equal(0, Pref("WEAPONSET"));
	}

	[Fact]
	public void EnemyTestWeaponsHitThePlayersHeadOnlyOutOfTheHand()
	{
		// Player side: test_E and test_E2 each take 5/65 off the head, 1 → 0.923 → 0.846. A weapon
		// still on a HingeJoint2D counts as in hand and takes nothing.
		var man = Host.Create<CharacCtrl1>();
		man.ad = new AudioClip[2];
		man.enegy = 1;
		GameObject head = Head(man);
		Hit(Weapon<test_E>(), head);
		Assert.Equal(1 - 5f / 65f, man.enegy, 4);
		Hit(Weapon<test_E2>(), head);
		Assert.Equal(1 - 10f / 65f, man.enegy, 4);
		var held = Weapon<test_E>();
		held.gameObject.AddComponent<HingeJoint2D>();
		Hit(held, head);
		Assert.Equal(1 - 10f / 65f, man.enegy, 4);

		// PvP side: with pvp_power 60, a thrown test1 takes a third. The hit retags it COLL_ITEM_E
		// and sets the enemy's iscoll.
		var pvp = Host.Create<CharacCtrl_pvp>();
		pvp.ad = new AudioClip[2];
		pvp.enegy = 1;
		Host.Create<CharacCtrl_enemy>().pvp_power = 60;
		var thrown = Weapon<test1>();
		thrown.gameObject.tag = "ITEM_E";
		Hit(thrown, Head(pvp));
		Assert.Equal(1 - 1f / 3f, pvp.enegy, 4);
		Assert.Equal("COLL_ITEM_E", thrown.gameObject.tag);
		Assert.True(CharacCtrl_enemy.instance.iscoll);
	}

	static GameObject Head(MonoBehaviour man)
	{
		// The head part is parented to the character, so hits on it reach that controller.
		var head = new GameObject("Head") { tag = "PLAYER_HEAD" };
		head.transform.parent = man.transform;
		return head;
	}

	static T Weapon<T>() where T : MonoBehaviour
	{
		T weapon = Host.Create<T>();
		weapon.gameObject.AddComponent<Rigidbody2D>();
		return weapon;
	}

	static void Hit(MonoBehaviour weapon, GameObject part) { Host.Collide(weapon.gameObject, part, new Vector2(0f, 0f)); }

	// This device makes its ID with a server coupon pending, as MakeID does with mode 0.
	static void MakeIDWithCoupon(string pid, int mode)
	{
		// The coupon mode is passed third from the end, and one frame lets the coroutine run.
		G.StartCoroutine(G.SaveScore(pid, 1, 0, 0, 0, 0, 0, 10, 30, 5, 2, 0, 0, 0, 1, 1, 30, 10, 1, "", "0_0_0_0_0_0_0", mode, 0, 0));
		Host.Frame();
	}

	/// <summary>
	/// Reads and parses the file on every call, so each lookup sees the latest save.
	/// </summary>
	static JsonElement Tables() { return JsonDocument.Parse(File.ReadAllText(tables)).RootElement; }

	static JsonElement Player(string pid)
	{
		// First throws when no row has the pid, which fails the test.
		return Tables().GetProperty("players").EnumerateArray().First(p => p.GetProperty("pid").GetString() == pid);
	}

	static string ItemPrefs(string pid) { return Tables().GetProperty("itemPrefs").GetProperty(pid).GetString(); }
}
