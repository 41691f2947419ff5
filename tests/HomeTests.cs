/*
 * Checks the home screen's side features by calling GameCtrl (G) handlers directly, then reading
 * UI text and encrypted prefs. Effects that only print to the console, such as interstitial ads
 * and opened URLs, are captured with Printed and counted with Count. Back presses Escape and steps
 * one frame so the key is handled. The expected totals build on a start of 30 stars and 10
 * diamonds.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The home screen: coupon codes, quests, in-app purchases, ads, settings, the review link, hidden taps and exit.
public class HomeTests : Scene
{
	/// <summary>
	/// Swaps Console.Out for a StringWriter while act runs. The finally restores the old writer
	/// even when act throws, so later output is not swallowed.
	/// </summary>
	static string Printed(Action act)
	{
		TextWriter old = Console.Out;
		var w = new StringWriter();
		Console.SetOut(w);
		try { act(); } finally { Console.SetOut(old); }
		return w.ToString();
	}

	static void Back() { Host.Key(KeyCode.Escape); Host.Frame(); }

	/// <summary>
	/// Splitting on part gives one more piece than its non-overlapping occurrences: "a|b|c" split
	/// on "|" is 3 pieces for 2 matches.
	/// </summary>
	static int Count(string text, string part) { return text.Split(part).Length - 1; }

	[Fact]
	public void CouponCodePaysOnceAndTheBoxClosesAfterASecond()
	{
		G.OpenCouponInputBox();
		Assert.True(G.CouponBox.activeSelf);
		// This code pays 3000 stars (30 → 3030), and the box closes one second later.
		G.CouponInput.text = "g654we41cv";
		G.CheckCouponCode();
		Assert.Equal("SUCCESS", G.InfoTxt.text);
		Assert.Equal("3030", G.CoinTxt.text);
		Host.Seconds(1f);
		Assert.False(G.CouponBox.activeSelf);

		// The same code entered a second time is refused and pays nothing.
		G.OpenCouponInputBox();
		G.CouponInput.text = "g654we41cv";
		G.CheckCouponCode();
		Assert.Equal("USED COUPON CODE", G.InfoTxt.text);
		Assert.Equal("3030", G.CoinTxt.text);
	}

	[Fact]
	public void MistypedCouponCodeIsClearedAndPaysNothing()
	{
		G.OpenCouponInputBox();
		// The code must match exactly: uppercase, a trailing space and an empty entry are all
		// rejected, and the field is cleared each time.
		foreach (string code in new[] { "G654WE41CV", "g654we41cv ", "" }) {
			G.CouponInput.text = code;
			G.CheckCouponCode();
			Assert.Equal("WRONG COUPON CODE", G.InfoTxt.text);
			Assert.Equal("", G.CouponInput.text);
		}
		Assert.Equal("Enter Coupon Code Here...", ((UnityEngine.UI.Text)G.CouponInput.placeholder).text);
		Assert.Equal("30", G.CoinTxt.text);
		// CJOSUN1 stays 0 when only wrong codes were entered.
		Assert.Equal(0, Pref("CJOSUN1"));
	}

	[Fact]
	public void ReachedQuestLightsTheMarkerPaysOnClaimAndRaisesTheTarget()
	{
		// MAXSTAGE 5 reaches the first stage quest, and 2.1 s of host time let the home screen
		// light its marker.
		EncryptedPlayerPrefs.SetInt("MAXSTAGE", 5);
		Host.Seconds(2.1f);
		Assert.True(G.NewQuestObj.activeSelf);
		G.OpenQuestPopup();
		Assert.False(G.NewQuestObj.activeSelf);
		Assert.Equal(("5", "500", 1f), (G.Quest_Stage_txt.text, G.Quest_Stage_reward_txt.text, G.Quest_Stage_Bar.fillAmount));

		// Claiming pays 500 (30 → 530) and moves the target to stage 10 with a 1000 reward.
		G.GetQuest_Stage();
		Assert.Equal("530", G.CoinTxt.text);
		Assert.Equal(("10", "1000", 0f), (G.Quest_Stage_txt.text, G.Quest_Stage_reward_txt.text, G.Quest_Stage_Bar.fillAmount));
	}

	[Fact]
	public void QuestsNotReachedPayNothing()
	{
		G.OpenQuestPopup();
		G.GetQuest_Stage();
		G.GetQuest_Headshot();
		G.GetQuest_Video();
		Assert.Equal(("30", "10"), (G.CoinTxt.text, G.Diamondtxt.text));
		Assert.Equal(("5", "50"), (G.Quest_Stage_txt.text, G.Quest_Headshot_txt.text));
		Assert.False(G.InfoObj.activeSelf);
	}

	[Fact]
	public void CashPackGoesToBillingWhichAnswersUnpaid()
	{
		G.OpenShop();
		G.Section_Cash();
		Assert.Equal(("CASH", "STAR PACK S", "1"), (G.ItemSectiontxt.text, G.ItemExplaintxt.text, G.InappBuyTxt.text));
		// Buying a cash entry hands over to the in-app button instead of paying stars.
		G.Buy_Yes();
		Assert.True(G.InappBuyBtn.activeSelf);
		Assert.Equal("30", G.CoinTxt.text);
		Assert.Equal(0, Pref("ITEM78"));
	}

	[Fact]
	public void ApprovedPurchaseStopsAtTheReceiptCheck()
	{
		// The billing side approves the next purchase of this product with a GooglePlay receipt.
		// The game still stops at its receipt check, so diamonds stay at 10.
		UnityEngine.Purchasing.UnityPurchasing.ApproveNextPurchase("diamond_1000", "{\"Store\":\"GooglePlay\"}");
		G.OpenShop();
		G.Section_Cash();
		G.Charac_right();
		G.Charac_right();
		G.Buy_Yes();
		Assert.Equal("10", G.Diamondtxt.text);

		UnityEngine.Purchasing.UnityPurchasing.ApproveNextPurchase("noad", "{\"Store\":\"GooglePlay\"}");
		// An approved no-ad purchase likewise leaves ADBUY unset.
		InAppPurchaser.instance.BuyNoAD();
		Assert.Equal(0, Pref("ADBUY"));
	}

	[Fact]
	public void EverySeventhStartShowsAnInterstitial()
	{
		// ADCOUNT counts starts: six show no ad, the seventh shows one and leaves the count at 7.
		string shown = Printed(() => { for (int i = 0; i < 6; i++) G.StartEpisode(); });
		Assert.Equal(0, Count(shown, "Interstitial ad shown"));
		Assert.True(G.EpisodeObj.activeSelf);
		shown = Printed(() => G.StartEpisode());
		Assert.Equal(1, Count(shown, "Interstitial ad shown"));
		Assert.Equal(7, Pref("ADCOUNT"));
		// The next seven starts show exactly one more ad.
		shown = Printed(() => { for (int i = 0; i < 7; i++) G.StartEpisode(); });
		Assert.Equal(1, Count(shown, "Interstitial ad shown"));
	}

	[Fact]
	public void NoAdIsCountedOrShownAfterTheNoAdPurchase()
	{
		// With ADBUY set, eight starts from a count of 6 show no ad and do not raise the count.
		EncryptedPlayerPrefs.SetInt("ADCOUNT", 6);
		EncryptedPlayerPrefs.SetInt("ADBUY", 1);
		string shown = Printed(() => { for (int i = 0; i < 8; i++) G.StartEpisode(); });
		Assert.Equal(0, Count(shown, "Interstitial ad shown"));
		Assert.Equal(6, Pref("ADCOUNT"));
	}

	[Fact]
	public void SettingsSoundHelpAndCredits()
	{
		G.OpenSetting();
		// The toggle stops the sfx source on OFF and starts it again on ON.
		G.SoundClick_Pause();
		Assert.Equal("OFF", G.soundtxt.text);
		Assert.False(G.sfx.isPlaying);
		G.SoundClick_Pause();
		Assert.Equal("ON", G.soundtxt.text);
		Assert.True(G.sfx.isPlaying);

		// Help opens HelpObj_E rather than HelpObj. Escape closes only the help and leaves
		// settings up.
		G.OpenHelp();
		Assert.True(G.HelpObj_E.activeSelf && !G.HelpObj.activeSelf);
		Back();
		Assert.False(G.HelpObj_E.activeSelf);
		Assert.True(G.SettingObj.activeSelf);

		G.CreditPopupShow();
		Assert.True(G.CreditPopup.activeSelf);
		// A left mouse press on the next frame closes the credits.
		Host.Mouse(0, true, new Vector3(0, 0, 0));
		Host.Frame();
		Assert.False(G.CreditPopup.activeSelf);
	}

	[Fact]
	public void SensitivityIsSavedWhenThePauseClosesAndShownNextRun()
	{
		EncryptedPlayerPrefs.SetInt("INTRO", 1);
		G.StartStage();
		Host.Seconds(1.5f);
		Assert.True(G.StageScene.activeSelf && G.RewardPopup.activeSelf);
		// Two Escape presses from the stage's reward popup bring up the pause, which freezes time.
		Back();
		Back();
		Assert.True(G.PausePopup.activeSelf);
		Assert.Equal(0f, Time.timeScale);

		// The slider value is stored only when the pause closes; Restart then reads it back into
		// the slider.
		G.Sens.value = 3.5f;
		G.OnValueChanged();
		Back();
		Assert.False(G.PausePopup.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(3.5f, EncryptedPlayerPrefs.GetFloat("SENS", 0f));
		Restart();
		Assert.Equal(3.5f, G.Sens.value);
	}

	[Fact]
	public void ReviewLinkPaysFiftyStarsOnlyOnce()
	{
		// Each call opens the store page, but only the first pays 50 stars (30 → 80) and hides the
		// rate reward.
		string opened = Printed(() => { G.Review(); G.Review(); });
		Assert.Equal(2, Count(opened, "OpenURL: https://play.google.com/store/apps/details?id="));
		Assert.Equal("80", G.CoinTxt.text);
		Assert.Equal(1, Pref("REVIEW"));
		Assert.False(G.RateCoin.activeSelf);
	}

	[Fact]
	public void FiftyHiddenTapsPayFiftyStarsOnceForGood()
	{
		HiddenCtrl hidden = Host.All<HiddenCtrl>()[0];
		// 49 taps pay nothing. The 50th pays 50 stars and shows the hidden object for less than 2
		// seconds.
		for (int i = 0; i < 49; i++) hidden.CountUp();
		Assert.Equal("30", G.CoinTxt.text);
		hidden.CountUp();
		Assert.True(hidden.HiddenObj.activeSelf);
		Assert.Equal("80", G.CoinTxt.text);
		Host.Seconds(2f);
		Assert.False(hidden.HiddenObj.activeSelf);

		// The payout is remembered across Restart, so 60 more taps pay nothing.
		Restart();
		hidden = Host.All<HiddenCtrl>()[0];
		for (int i = 0; i < 60; i++) hidden.CountUp();
		Assert.Equal("80", G.CoinTxt.text);
	}

	[Fact]
	public void EachHiddenEventPaysOnceAfterAHundredTaps()
	{
		// Event_1 pays 100 stars at the hundredth tap; taps past it pay nothing more.
		for (int i = 0; i < 99; i++) G.Event_1();
		Assert.Equal("30", G.CoinTxt.text);
		for (int i = 0; i < 5; i++) G.Event_1();
		Assert.Equal("GET 100 STAR !!!", G.InfoTxt.text);
		Assert.Equal("130", G.CoinTxt.text);

		// A hundred taps on each of events 2 to 5 give items 7 and 12 and 80 diamonds in all (10 →
		// 90).
		for (int i = 0; i < 100; i++) { G.Event_2(); G.Event_3(); G.Event_4(); G.Event_5(); }
		Assert.Equal(new[] { 1, 1 }, new[] { Pref("ITEM7"), Pref("ITEM12") });
		Assert.Equal("90", G.Diamondtxt.text);
	}

	[Fact]
	public void BackKeyClosesTheTopPanelThenOpensExitAndExitQuits()
	{
		// Escape first closes an open panel without offering exit. With nothing open it shows the
		// exit popup, and a third press closes that popup.
		G.OpenQuestPopup();
		Back();
		Assert.False(G.QuestObj.activeSelf);
		Assert.False(G.ExitObj.activeSelf);
		Back();
		Assert.True(G.ExitObj.activeSelf);
		Back();
		Assert.False(G.ExitObj.activeSelf);

		// ExitGame asks the host to quit and marks UNCONNECT.
		G.ExitGame();
		Assert.True(Host.quit);
		Assert.Equal(1, Pref("UNCONNECT"));
	}
}
