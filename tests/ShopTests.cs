/*
 * Drives the shop as a player would, through GameCtrl's button methods, and checks the labels,
 * panels and prefs each press leaves. Tests that do not call Stars start from the 30 stars and 10
 * diamonds of a fresh run. The luxury upgrade, video roll and random box are timed with
 * Host.Seconds around their shake, and their outcomes are pinned by the ITEMUP and FIELD prefs
 * written beforehand.
 */
using System;
using UnityEngine;
using Xunit;

// The shop: browsing, buying / equipping / using, upgrades and the random box, pressed as a player does.
public class ShopTests : Scene
{
	/// <summary>
	/// Writes COIN directly and touches no label.
	/// </summary>
	static void Stars(int n) { EncryptedPlayerPrefs.SetInt("COIN", n); }

	[Fact]
	public void ShopOpensOnTheEquippedWeaponAndBrowsesEachSection()
	{
		G.OpenShop();
		Assert.True(G.Popup_Shop.activeSelf);
		Assert.False(G.HomeObj.activeSelf);
		Assert.Equal("WEAPON", G.ItemSectiontxt.text);
		Assert.Equal("WEAPON 0 (+0)", G.ItemExplaintxt.text);
		Assert.Equal("USE", G.contxt.text);

		// Weapon 1 shows power 20, delay 2 s, crit 5% and price 100, and is locked with its buy
		// button shown. Two left presses from it end on weapon 0, so browsing stops at the first
		// item.
		G.Charac_right();
		Assert.Equal("WEAPON 1 (+0)", G.ItemExplaintxt.text);
		Assert.Equal(("20", "2s", "5%", "100"), (G.Powertxt.text, G.Delaytxt.text, G.Critxt.text, G.Item_Price_txt.text));
		Assert.True(G.LockIMG.activeSelf && G.BuyBtn.activeSelf);
		G.Charac_left();
		G.Charac_left();
		Assert.Equal("WEAPON 0 (+0)", G.ItemExplaintxt.text);

		G.Section_Armor();
		Assert.Equal(("ARMOR", "ARMOR 0 (+0)", "20", "-0%"), (G.ItemSectiontxt.text, G.ItemExplaintxt.text, G.Defensetxt.text, G.Delaytxt.text));
		Assert.True(G.DefenseSpec.activeSelf && !G.PowerSpec.activeSelf);
		G.Section_Skill();
		Assert.Equal(("SKILL", "HEALING REFILL"), (G.ItemSectiontxt.text, G.ItemExplaintxt.text));
		Assert.False(G.UpgradeBtn.activeSelf);
		G.Section_Shield();
		Assert.Equal("COMMING SOON", G.tmpShieldTxt.text);
		Assert.False(G.Buttons.activeSelf);
	}

	[Fact]
	public void SectionArrowsOpenEachSectionOnItsOwnItems()
	{
		G.OpenShop();
		// From WEAPON, the right arrow goes HELMET, SKILL, ARMOR, CASH, JEWELRY; the loop from 3
		// down to 0 walks the left arrow back through CASH, ARMOR, SKILL and HELMET.
		var sections = new[] { ("HELMET", "HELMET 0 (+0)"), ("SKILL", "HEALING REFILL"), ("ARMOR", "ARMOR 0 (+0)"),
			("CASH", "STAR PACK S"), ("JEWELRY", "JEWEL 1 - HEAL ON HEAD HIT") };
		foreach (var section in sections) {
			G.RightSection();
			Assert.Equal(section, (G.ItemSectiontxt.text, G.ItemExplaintxt.text));
		}
		// Ten presses stop at jewel 7, and twenty stop at helmet 13, so browsing also stops at the
		// last item.
		for (int i = 0; i < 10; i++) G.Charac_right();
		Assert.Equal("JEWEL 7 - STEADY AIM", G.ItemExplaintxt.text);
		for (int i = 3; i >= 0; i--) {
			G.LeftSection();
			Assert.Equal(sections[i], (G.ItemSectiontxt.text, G.ItemExplaintxt.text));
		}
		G.Charac_left();
		Assert.Equal("HELMET 0 (+0)", G.ItemExplaintxt.text);
		for (int i = 0; i < 20; i++) G.Charac_right();
		Assert.Equal("HELMET 13 (+0)", G.ItemExplaintxt.text);
	}

	[Fact]
	public void WeaponBoughtWithStarsIsThenEquippedAndTheShopCloses()
	{
		// Weapon 1 costs 100: the first Buy_Yes buys it (200 to 100), and the second equips it and
		// closes the shop.
		Stars(200);
		G.OpenShop();
		G.Charac_right();
		G.Buy_Yes();
		Assert.Equal("100", G.CoinTxt.text);
		Assert.Equal(1, Pref("ITEM1"));
		Assert.Equal("USE", G.contxt.text);
		Assert.True(G.CheckBuy.activeSelf && !G.BuyBtn.activeSelf && !G.LockIMG.activeSelf);

		G.Buy_Yes();
		Assert.Equal(1, Pref("ITEM"));
		Assert.False(G.Popup_Shop.activeSelf);
		Assert.True(G.HomeObj.activeSelf);
	}

	[Fact]
	public void GearTooDearOrStageLockedIsRefusedWithoutAWord()
	{
		G.OpenShop();
		// Eleven presses reach weapon 11, which 30 stars cannot buy; neither stars nor prefs
		// change.
		for (int i = 0; i < 11; i++) G.Charac_right();
		G.Buy_Yes();
		Assert.Equal(0, Pref("ITEM11"));
		Assert.Equal("30", G.CoinTxt.text);

		G.Section_Helmet();
		// Helmet 1 shows its stage requirement instead of a buy button, and Buy_Yes leaves ITEM45,
		// diamonds and the info panel untouched.
		G.Charac_right();
		Assert.Equal("CLEAR STAGE 1", G.contxt.text);
		Assert.False(G.BuyBtn.activeSelf);
		G.Buy_Yes();
		Assert.Equal(0, Pref("ITEM45"));
		Assert.Equal("10", G.Diamondtxt.text);
		Assert.False(G.InfoObj.activeSelf);
	}

	[Fact]
	public void SkillRefillCostsDiamondsUntilTheyRunShort()
	{
		G.OpenShop();
		G.Section_Skill();
		// Each refill costs 5 of the 10 diamonds and adds one healing (5 to 7); the third is
		// refused.
		G.Buy_Yes();
		G.Buy_Yes();
		Assert.Equal("0", G.Diamondtxt.text);
		Assert.Equal("7", G.healingnumtxt.text);
		G.Buy_Yes();
		Assert.Equal("NEED MORE DIAMOND..", G.InfoTxt.text);
		Assert.Equal(7, Pref("HEALING", 5));
	}

	[Fact]
	public void UpgradePaysStarsForEachLevelUntilTheyRunShort()
	{
		Stars(1000);
		G.OpenShop();
		// The fee rises by 100 per level: 100 + 200 + 300 + 400 spends exactly 1000, and the fifth
		// attempt is refused at level 4.
		Assert.Equal("100", G.upgradefeetxt.text);
		G.UpgradeItem();
		Assert.Equal("900", G.CoinTxt.text);
		Assert.Equal(("WEAPON 0 (+1)", "11", "200"), (G.ItemExplaintxt.text, G.Powertxt.text, G.upgradefeetxt.text));

		G.UpgradeItem();
		G.UpgradeItem();
		G.UpgradeItem();
		Assert.Equal("0", G.CoinTxt.text);
		G.UpgradeItem();
		Assert.Equal("YOU NEED MORE STAR", G.InfoTxt.text);
		Assert.Equal(4, Pref("ITEMUP0"));
	}

	[Fact]
	public void FromLevelTenTheLuxuryPopupShowsTheChanceAndRollsAfterTheShake()
	{
		Stars(5000);
		EncryptedPlayerPrefs.SetInt("ITEMUP0", 10);
		EncryptedPlayerPrefs.SetInt("FIELD3", 1);
		G.OpenShop();
		// At level 10 the button opens the luxury popup and spends nothing yet.
		G.UpgradeItem();
		Assert.True(G.StaticUpgradePopup.activeSelf);
		Assert.Equal("강화확률 : 100%", G.LuxuryUpgradeTxt.text);
		Assert.Equal("5000", G.CoinTxt.text);

		// The roll costs 1100 (5000 to 3900); the level is unchanged at 3.4 s and raised by 3.6 s.
		G.LuxuryUpgradeItem();
		Assert.Equal("3900", G.CoinTxt.text);
		Host.Seconds(3.4f);
		Assert.Equal(10, Pref("ITEMUP0"));
		Host.Seconds(0.2f);
		Assert.Equal(11, Pref("ITEMUP0"));
		Assert.Equal("11UPGRADE SUCCESS!!!", G.InfoTxt.text);
		Assert.False(G.StaticUpgradePopup.activeSelf);
	}

	[Fact]
	public void VideoRollDoublesTheChanceAndAFailedRollFallsBackToLevelTen()
	{
		EncryptedPlayerPrefs.SetInt("ITEMUP0", 23);
		foreach (string f in new[] { "FIELD3", "FIELD7", "FIELD11" }) EncryptedPlayerPrefs.SetInt(f, 1);
		G.OpenShop();
		// Level 23 with fields 3, 7 and 11 succeeds by video; level 30 with no fields fails and
		// drops back to 10.
		G.LuxuryUpgradeItem_Video();
		Host.Seconds(3.6f);
		Assert.Equal(24, Pref("ITEMUP0"));

		EncryptedPlayerPrefs.SetInt("ITEMUP0", 30);
		foreach (string f in new[] { "FIELD3", "FIELD7", "FIELD11" }) EncryptedPlayerPrefs.SetInt(f, 0);
		G.OpenShop();
		G.LuxuryUpgradeItem();
		Host.Seconds(3.6f);
		Assert.Equal(10, Pref("ITEMUP0"));
		Assert.Equal("UPGRADE FAIL...", G.InfoTxt.text);
	}

	[Fact]
	public void RandomBoxRevealsAFreeItemAfterTheShakeAndOnlyThenGrantsIt()
	{
		G.OpenRandombox();
		Assert.True(G.RandomBoxObj.activeSelf && G.RandomBoxIMGObj.activeSelf);
		G.GenRandomBox();
		// The item is hidden at 3.4 s and shown by 3.6 s.
		Host.Seconds(3.4f);
		Assert.False(G.RandomBoxItemObj.activeSelf);
		Host.Seconds(0.2f);
		Assert.True(G.RandomBoxItemObj.activeSelf);

		string name = G.RandomItemnametxt.text;
		// The shown name is looked up in Item_Explain to get its item number, which must be one of
		// six and is then owned, while stars and diamonds stay at 30 and 10.
		int n = Array.IndexOf(G.Item_Explain, name);
		Assert.Contains(n, new[] { 3, 4, 5, 6, 45, 62 });
		Assert.Equal("YOU GET" + name, G.InfoTxt.text);
		Assert.Equal(1, Pref("ITEM" + n));
		Assert.Equal(("30", "10"), (G.CoinTxt.text, G.Diamondtxt.text));
	}
}
