/*
 * Exercises the server-backed parts of GameCtrl against the loopback game server that the Scene
 * base starts, and checks each request by reading that server's JSON tables file directly. Each
 * test drives the game through GameCtrl methods and Host frames or seconds, then compares
 * on-screen text and encrypted prefs with the rows in the file. Offline points GAME_SERVER at a
 * closed port around an action and captures standard error, so failure paths can be checked for
 * coroutine exceptions by name. StrongWeapon and MakeId set up the device state that the PvP and
 * field battle tests build on, and MakeId only succeeds while the server answers.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// What talks to the game server stand-in: make ID, daily check, server coupon, PvP, field battle,
// the free time item and the rank titles.
public class ServerTests : Scene
{
	/// <summary>
	/// Rereads the whole file on every call, so each lookup sees what the server has written since
	/// the last one.
	/// </summary>
	static JsonNode Table(string name) { return JsonNode.Parse(File.ReadAllText(tables))[name]; }

	/// <summary>
	/// Returns null when no row has that pid; the territory search below relies on this through its
	/// null-conditional access.
	/// </summary>
	static JsonNode Player(string pid) { return Table("players").AsArray().FirstOrDefault(p => (string)p["pid"] == pid); }

	/// <summary>
	/// Uses First, so an unknown rid throws instead of yielding null.
	/// </summary>
	static string Holder(int rid) { return (string)Table("territories").AsArray().First(t => (int)t["rid"] == rid)["holder"]; }

	// Weapon 11 (power 120) on this device, so a match takes a few hits.
	static void StrongWeapon()
	{
		// Restart rebuilds the scene, so GameCtrl picks up the new ITEM pref the way a fresh start
		// would.
		EncryptedPlayerPrefs.SetInt("ITEM", 11);
		Restart();
	}

	static string MakeId()
	{
		// The tables file lives for the whole test process, so each call needs a new name; "T"
		// plus seven hex digits of a GUID gives eight characters.
		string id = "T" + Guid.NewGuid().ToString("N").Substring(0, 7);
		G.OpenMakeID();
		G.IDInput.text = id;
		// The frame after MakeID lets the request's coroutine finish before the caller checks
		// prefs or tables.
		G.MakeID();
		Host.Frame();
		return id;
	}

	// Runs act with every request failing (GAME_SERVER at a closed port); returns what the console shows,
	// where an exception thrown in a coroutine is printed.
	static string Offline(Action act)
	{
		// The old value is restored in the finally block, so a throwing act cannot leave later
		// tests pointed at the closed port.
		string server = Environment.GetEnvironmentVariable("GAME_SERVER");
		TextWriter old = Console.Error;
		var w = new StringWriter();
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:1");
		Console.SetError(w);
		try { act(); } finally { Console.SetError(old); Environment.SetEnvironmentVariable("GAME_SERVER", server); }
		return w.ToString();
	}

	[Fact]
	public void MakeIdStoresTheIdOnTheServerAndTheSameNameAgainIsDuplicated()
	{
		string id = MakeId();
		Assert.Equal(1, Pref("MAKEID"));
		Assert.Equal(id, EncryptedPlayerPrefs.GetString("ID", ""));
		Assert.False(G.MakeIDPopup.activeSelf);
		Assert.NotNull(Player(id));

		// IDInput still holds the name just stored, so this second MakeID sends the same id and
		// the server reports a duplicate.
		G.OpenMakeID();
		G.MakeID();
		Host.Frame();
		Assert.Equal("DUPLICATED ID", G.InfoTxt.text);
		Assert.True(G.MakeIDPopup.activeSelf);
	}

	[Fact]
	public void MakeIdWithTheServerDownStoresNoIdAndKeepsThePopup()
	{
		Offline(() => MakeId());
		Assert.Equal(0, Pref("MAKEID"));
		// Passing "DEFAULT" as the fallback shows that no ID key was written at all.
		Assert.Equal("DEFAULT", EncryptedPlayerPrefs.GetString("ID", "DEFAULT"));
		Assert.True(G.MakeIDPopup.activeSelf);
	}

	[Fact]
	public void MakeIdWithAnEmptyNameSaysSoAndPostsNothing()
	{
		// A snapshot of the tables file; equality at the end shows the empty name was refused
		// before any request was sent.
		string before = File.ReadAllText(tables);
		G.OpenMakeID();
		G.IDInput.text = "";
		G.MakeID();
		Host.Frame();
		Assert.Equal("CHECK NUMBER OF LETTER", G.InfoTxt.text);
		Assert.True(G.MakeIDPopup.activeSelf);
		Assert.Equal(0, Pref("MAKEID"));
		Assert.Equal(before, File.ReadAllText(tables));
	}

	[Fact]
	public void DailyCheckClaimsDayOneOnceADay()
	{
		G.OpenDailyCheck();
		Host.Frame();
		Assert.True(G.DailyCheckobj.activeSelf);
		// Day one pays 20 diamonds, taking the starting 10 to 30; the second claim on the same day
		// changes nothing and leaves day two unticked.
		G.GetDailyCheckReward();
		Assert.Equal("30", G.Diamondtxt.text);
		Assert.True(G.CheckImages[0].activeSelf);
		Assert.Equal("SUCCESS", G.InfoTxt.text);
		Assert.Equal(DateTime.Now.Day, Pref("DAY"));

		G.GetDailyCheckReward();
		Assert.Equal("30", G.Diamondtxt.text);
		Assert.False(G.CheckImages[1].activeSelf);
	}

	[Fact]
	public void DailyCheckWithTheServerDownPaysNothing()
	{
		// The panel opened and left unclaimed, then opened again in a new scene with no answer from the server.
		G.OpenDailyCheck();
		Host.Frame();
		Restart();
		// The claim happens in a rebuilt scene with the server unreachable; the console must not
		// name LoadDateIE, and the diamonds stay at the starting 10.
		string console = Offline(() => { G.OpenDailyCheck(); Host.Frame(); G.GetDailyCheckReward(); });
		Assert.DoesNotContain("LoadDateIE", console);
		Assert.Equal("10", G.Diamondtxt.text);
		// The fallbacks equal the expected values, so these checks pass whether each key holds
		// that value or was never written.
		Assert.Equal(1, Pref("DAILYCHECK", 1));
		Assert.Equal(DateTime.Now.Day, Pref("DAY", DateTime.Now.Day));
	}

	[Fact]
	public void PendingServerCouponIsShownAtStartAndClaimedOnce()
	{
		// The operator's coupon goes in through the coupon fields of MakeID.php (mode 2: 500 stars).
		string id = "C" + Guid.NewGuid().ToString("N").Substring(0, 7);
		// A fresh id keeps the coupon off any other test's player; the frame lets the post finish,
		// and Restart runs the start-up check that finds the pending coupon.
		G.StartCoroutine(G.SaveScore(id, 1, 0, 0, 0, 0, 0, 1f, 1f, 0f, 1f, 0, 0, 0, 1f, 1f, 30, 10, 1, "", "0_0_0_0_0_0_0",
			mode: 2, starcoupon: 500, diamondcoupon: 0));
		Host.Frame();
		Restart();
		Host.Frame();
		Assert.True(G.ServerCouponPopup.activeSelf);
		Assert.Equal("STAR COUPON", G.ServerCouponTitletxt.text);

		G.GetServerCoupon();
		Host.Frame();
		// 530 is the 30 starting stars plus the 500-star coupon; the popup stays shut after the
		// next Restart, so the coupon is paid only once.
		Assert.Equal(530, Pref("COIN", 30));
		Assert.False(G.ServerCouponPopup.activeSelf);
		Assert.Equal("SUCCESS", G.InfoTxt.text);
		Restart();
		Host.Frame();
		Assert.False(G.ServerCouponPopup.activeSelf);
	}

	[Fact]
	public void StartWithTheServerDownShowsNoCoupon()
	{
		// The start-up coupon request fails inside Offline; the console must not name
		// LoadServeCouponIE, and no popup opens.
		string console = Offline(() => { Restart(); Host.Frame(); });
		Assert.DoesNotContain("LoadServeCouponIE", console);
		Assert.False(G.ServerCouponPopup.activeSelf);
	}

	[Fact]
	public void OpenPvPShowsTheTopRanksAndAnEnemy()
	{
		string id = MakeId();
		G.OpenMultSelect();
		G.OpenPvP();
		// Gives the rank and enemy requests time to answer. RIVAL1 and RIVAL2 are rows in the
		// copied server.json, so the expected texts come from the file.
		Host.Seconds(0.2f);
		Assert.True(G.PVPPopup.activeSelf);
		JsonNode top = Player("RIVAL1");
		Assert.Equal("RIVAL1", G.TopRankIDtxt.text);
		Assert.Equal("( " + top["win"] + " WIN " + top["lose"] + " LOSE )", G.TopRankWintxt.text);
		Assert.Equal("RIVAL2", G.Top2RankIDtxt.text);
		Assert.Equal("( 0 WIN 0 LOSE )", G.MyInfotxt.text);
		JsonNode enemy = Player(G.YouNameTxt.text);
		Assert.NotEqual(id, G.YouNameTxt.text);
		// The JSON power is a double, so it is narrowed to float before being compared with the
		// parsed label.
		Assert.Equal((float)(double)enemy["power"], float.Parse(G.YouPowerTxt.text));
	}

	[Fact]
	public void OpenPvPWithTheServerDownKeepsTheEnemyShown()
	{
		G.OpenPvP();
		Host.Seconds(0.2f);
		string enemy = G.YouNameTxt.text;
		// The first OpenPvP ran online; the offline repeat must throw nothing from either
		// coroutine and keep the stored enemy on screen and in ENEMY_NAME.
		string console = Offline(() => { G.OpenPvP(); Host.Seconds(0.2f); });
		Assert.DoesNotContain("LoadMyInfoIE", console);
		Assert.DoesNotContain("LoadEnemyInfoIE", console);
		Assert.Equal(enemy, G.YouNameTxt.text);
		Assert.Equal(enemy, EncryptedPlayerPrefs.GetString("ENEMY_NAME", ""));
		Assert.Equal("( 0 WIN 0 LOSE )", G.MyInfotxt.text);
	}

	[Fact]
	public void AutoPvpCostsTwoHundredStarsAndAWinIsBooked()
	{
		StrongWeapon();
		string id = MakeId();
		G.OpenPvP();
		Host.Seconds(0.2f);
		G.StartPvp();
		// With only the starting 30 stars, the auto match is refused and the panel stays open.
		Assert.Equal("YOU NEED MORE STAR", G.InfoTxt.text);
		Assert.True(G.PVPPopup.activeSelf);

		G.GetStar(200);
		string enemy = G.YouNameTxt.text;
		// The enemy's loss count is read before the match, so the check below is for exactly one
		// more.
		int enemyLose = (int)Player(enemy)["lose"];
		G.StartPvp();
		Assert.True(G.isauto);
		// GetStar(200) gives 230 stars; the 200 fee leaves 30.
		Assert.Equal("30", G.CoinTxt.text);
		Host.Seconds(4);
		Assert.False(G.PVPPopup.activeSelf);
		// At most 40 rounds of a head hit on the enemy and a one-second wait, until the win
		// message shows.
		Assert.True(PlayUntil(() => G.InfoTxt.text == "GOOD BYE GUY", 40, "hit ENEMY_HEAD", "wait 1"));
		Assert.Equal(1, (int)Player(id)["win"]);
		Assert.Equal(enemyLose + 1, (int)Player(enemy)["lose"]);
	}

	[Fact]
	public void OpponentWhoseConIsNeitherOneNorTwoStillThrows()
	{
		MakeId();
		G.GetStar(200);
		G.OpenPvP();
		Host.Seconds(0.2f);
		// Only checks that the opponent still drains the player's energy below 1 within ten
		// rounds.
		G.pvp_con = 0; // as the server's reply may hold it
		G.StartPvp();
		Host.Seconds(4);
		Assert.True(PlayUntil(() => CharacCtrl_pvp.instance.enegy < 1, 10, "wait 1", "hit PLAYER_HEAD"));
	}

	[Fact]
	public void ManualPvpCostsFiveHundredStarsReloadsByTheWornGearAndALossIsBooked()
	{
		// The worn helmet and armour are written before Restart, so the rebuilt scene reads them;
		// the 500-star fee leaves 30 of 530.
		EncryptedPlayerPrefs.SetInt("HELMET", 3);
		EncryptedPlayerPrefs.SetInt("BODY", 2);
		Restart();
		string id = MakeId();
		G.GetStar(500);
		G.OpenPvP();
		Host.Seconds(0.2f);
		G.StartPvp_Manual();
		Assert.False(G.isauto);
		Assert.Equal("30", G.CoinTxt.text);
		Host.Seconds(4);
		Play("tap");
		// the reload after a throw: weapon 0 delay 2 s, less helmet 3 (row 47: 3%) and armour 2 (row 63: 2%)
		Assert.Equal(2f * 0.95f, CoolTimeCtrl_punch.instance.cooltime, 4);
		// two fingers guard, and lifting both ends the guard
		Host.Touch(new Vector2(0, 0), TouchPhase.Began);
		Host.Touch(new Vector2(1, 0), TouchPhase.Began);
		Host.Frame();
		Assert.True(CharacCtrl_pvp.instance.istwotouch);
		// The next frame, fed no new touches, clears istwotouch.
		Host.Frame();
		Assert.False(CharacCtrl_pvp.instance.istwotouch);
		// the opponent may be another test's player, power 10: some forty hits
		Assert.True(PlayUntil(() => G.GameOver_PVP.activeSelf, 100, "hit PLAYER_HEAD", "wait 1"));
		// A loss is recorded both in the LOSE pref and in the player's server row.
		Assert.Equal(1, Pref("LOSE"));
		Assert.Equal(1, (int)Player(id)["lose"]);
	}

	[Fact]
	public void ChangingTheHeldWeaponInManualPvpLeavesNoneInHandUntilTheNewOneIsMade()
	{
		MakeId();
		G.GetStar(500);
		G.OpenPvP();
		Host.Seconds(0.2f);
		G.StartPvp_Manual();
		Host.Seconds(4);
		// Reuses the weapon-change check from FightTests, passing accessors for the PvP
		// character's item-made flag and bullet.
		FightTests.ChangeHeldWeapon(() => CharacCtrl_pvp.instance.isitemmade, () => CharacCtrl_pvp.instance.bullet);
		Assert.Equal(1, CharacCtrl_pvp.instance.itemnum);
	}

	[Fact]
	public void FieldBattleWinTakesTheTerritoryAndTheListMarksIt()
	{
		// 50000 stars on top of the 30 pay the 50000 fee shown on the battle panel and leave 30;
		// FieldBonusTxt starts at "0" for no owned fields.
		StrongWeapon();
		string id = MakeId();
		G.GetStar(50000);
		G.OpenFieldBattle();
		Host.Frame();
		Assert.True(G.FieldBattleObj.activeSelf);
		Assert.Equal(Holder(1), G.FiledBossTxt[0].text);
		Assert.Equal("0", G.FieldBonusTxt[0].text);

		// A territory whose holder is offline (its battle panel opens).
		int rid = Table("territories").AsArray().Select(t => (int)t["rid"]).First(r => (int?)Player(Holder(r))?["online"] == 0);
		Program.Press("GameCtrl.LoadFiledBossInfo_" + rid, null);
		Host.Seconds(0.2f);
		Assert.True(G.FiledBossObj.activeSelf);
		Assert.Equal(Holder(rid), G.FieldBoss_nametxt.text);
		Assert.Equal("50000", G.FieldBattleFeeTxt[0].text);
		G.StartFieldBattle();
		Assert.Equal("30", G.CoinTxt.text);
		Host.Seconds(4);

		// The player takes one hit, then fells the holder's fighter: what energy is left is the field energy.
		Assert.True(PlayUntil(() => CharacCtrl_pvp.instance.enegy < 1, 10, "wait 1", "hit PLAYER_HEAD"));
		// The energy left after the one hit taken is expected later as the territory's field
		// energy.
		float left = CharacCtrl_pvp.instance.enegy;
		// Wins when the server's territory row names this test's id as holder, within at most 40
		// rounds.
		Assert.True(PlayUntil(() => Holder(rid) == id, 40, "hit ENEMY_HEAD", "wait 1"));
		// The extra two seconds let the battle's end finish before the list is reopened.
		Play("wait 2");
		G.OpenFieldBattle();
		Host.Frame();
		Assert.Equal(1, Pref("FIELD" + rid));
		Assert.Equal("1", G.FieldBonusTxt[0].text);
		// The list is indexed from zero while rid counts from 1, so territory rid is entry rid -
		// 1.
		Assert.Equal(id, G.FiledBossTxt[rid - 1].text);
		Assert.Equal(left, G.FiledEnegyimg.fillAmount, 1); // and what it has since regained

		// The holder is now this device's own player, whom the server marks online, so the panel
		// is refused.
		Program.Press("GameCtrl.LoadFiledBossInfo_" + rid, null);
		Host.Seconds(0.2f);
		Assert.Equal("PLAYER IS ONLINE", G.InfoTxt.text);
		Assert.False(G.FiledBossObj.activeSelf);
	}

	[Fact]
	public void FieldInfoWithTheServerDownTakesTheLoadingLabelAway()
	{
		// The failed info request must throw nothing named LoadFieldInfoIE and must clear the
		// loading label.
		string console = Offline(() => { Program.Press("GameCtrl.LoadFiledBossInfo_1", null); Host.Seconds(0.2f); });
		Assert.DoesNotContain("LoadFieldInfoIE", console);
		Assert.Equal("", G.FieldLoadingTxt.text);
		Assert.False(G.FiledBossObj.activeSelf);
	}

	[Fact]
	public void AutoFieldBattleAfterAManualOneIsAuto()
	{
		// The stars cover both fees; the point is that the second start, after a manual one, sets
		// isauto back to true.
		G.GetStar(150000);
		G.StartFieldBattle_Manual();
		Assert.False(G.isauto);
		G.StartFieldBattle();
		Assert.True(G.isauto);
	}

	[Fact]
	public void TimeItemPaysThenCoolsDownForFiveMinutes()
	{
		// With default rank and fields, the item pays 300 (30 to 330) and hides its notice; the
		// call in the next frame pays nothing, and Host.Until waits up to 300 for the notice to
		// return.
		G.TimeItem();
		Assert.Equal("YOU GET 300 STAR", G.InfoTxt.text);
		Assert.Equal("330", G.CoinTxt.text);
		Assert.False(G.InformTimeItemObj.activeSelf);
		Host.Frame();
		G.TimeItem();
		Assert.Equal("330", G.CoinTxt.text);
		Assert.True(Host.Until(() => G.InformTimeItemObj.activeSelf, 300));
	}

	[Fact]
	public void TimeItemPaysTheTopTierForRankOneWithFieldsSixAndTwelve()
	{
		// Rank 1 with fields 6 and 12 owned pays 12000, so COIN reads 30 + 12000 = 12030.
		EncryptedPlayerPrefs.SetInt("RANK", 1);
		EncryptedPlayerPrefs.SetInt("FIELD6", 1);
		EncryptedPlayerPrefs.SetInt("FIELD12", 1);
		G.TimeItem();
		Assert.Equal("YOU GET 12000 STAR", G.InfoTxt.text);
		Assert.Equal(12030, Pref("COIN", 30));
	}

	[Fact]
	public void RankTitleFollowsHeadshotsAndGradeFollowsStage()
	{
		// 9 and 10 straddle the boundary between the first two titles, and 2000 reaches the top
		// one.
		EncryptedPlayerPrefs.SetInt("HEADTOTAL", 9);
		G.GetMyRank();
		Assert.Equal("AMAZON LOW CLASS", G.MyRankTxt.text);
		EncryptedPlayerPrefs.SetInt("HEADTOTAL", 10);
		G.GetMyRank();
		Assert.Equal("AMAZON NOMAL CLASS", G.MyRankTxt.text);
		EncryptedPlayerPrefs.SetInt("HEADTOTAL", 2000);
		G.GetMyRank();
		Assert.Equal("GOD OF AMAZON", G.MyRankTxt.text);

		// The starting stage shows BRONZE; STAGE 31 shows GOLD on both labels, but only after
		// Restart rebuilds the scene.
		Assert.Equal("BRONZE", G.Gradetxt.text);
		EncryptedPlayerPrefs.SetInt("STAGE", 31);
		Restart();
		Assert.Equal("GOLD", G.Gradetxt.text);
		Assert.Equal("GOLD", G.charac_classtxt.text);
	}
}
