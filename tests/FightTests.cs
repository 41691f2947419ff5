/*
 * Drives whole fights through the scene's helpers. Tests seed encrypted prefs, call GameCtrl (G)
 * or EnemyGen (EG) methods or scripted lines, and advance host time. They then check prefs, UI
 * text and energies. Spawn, Throw and Land build the common steps: instantiate and step a frame,
 * collide a fresh weapon copy with a tagged part, or wait until an enemy weapon cuts player
 * energy. Expected energies are worked out from power, defence and stage beside the asserts. Tests
 * that need a fight seed INTRO first so the intro story is skipped.
 */
using UnityEngine;
using Xunit;

// Stage play, the fight's hit rules, the skills and the episodes, on the project's prefabs (src/Inspector.json),
// played with the example's lines: a tap throws, "hit TAG" stands in for the physics contact.
public class FightTests : Scene
{
	/// <summary>
	/// Reads the singleton on every use, so it always follows the EnemyGen instance of the current
	/// scene.
	/// </summary>
	static EnemyGen EG { get { return EnemyGen.instance; } }

	/// <summary>
	/// Destroys all objects tagged YOU or YOU2 at once; these are the tags the tests look for after
	/// a stage starts, with YOU2 marking the boss.
	/// </summary>
	static void KillAll()
	{
		foreach (string tag in new[] { "YOU", "YOU2" })
			foreach (GameObject g in GameObject.FindGameObjectsWithTag(tag)) Object.Destroy(g);
	}

	/// <summary>
	/// Steps one host frame before returning, so the copy's start-up has run by the time the caller
	/// collides it or reads it.
	/// </summary>
	static GameObject Spawn(GameObject prefab)
	{
		GameObject g = Object.Instantiate(prefab);
		Host.Frame();
		return g;
	}

	/// <summary>
	/// Each call makes a new copy of the weapon, so every Throw is a separate hit. The target is
	/// the first object found with the tag, and the vector is (5, 0).
	/// </summary>
	static void Throw(GameObject weapon, string partTag)
	{
		Host.Collide(Spawn(weapon), GameObject.FindGameObjectWithTag(partTag), new Vector2(5, 0));
	}

	// The next enemy weapon in flight lands on that part of the player.
	static void Land(string partTag)
	{
		// The drop is measured against this snapshot. A hit that takes no energy never satisfies
		// the wait, so the assert fails after 10 rounds of waiting and hitting.
		float energy = CharacCtrl1.instance.enegy;
		Assert.True(PlayUntil(() => CharacCtrl1.instance.enegy < energy, 10, "wait 1", "hit " + partTag));
	}

	/// <summary>
	/// Setting INTRO skips the intro story, so StartStage goes straight to the stage screen.
	/// StartGamePopup then begins the fight after a one-second wait.
	/// </summary>
	static void StartStageOne()
	{
		EncryptedPlayerPrefs.SetInt("INTRO", 1);
		Play("GameCtrl.StartStage", "wait 1", "GameCtrl.StartGamePopup");
	}

	[Fact]
	public void FirstPlayRunsTheIntroThenTheTutorialWhoseDummyKilledOpensStageOne()
	{
		// No INTRO pref is set, so choosing a mode opens the intro; 19 taps page through it.
		Play("GameCtrl.SelectMode");
		Assert.True(G.IntroObj.activeSelf);
		for (int i = 0; i < 19; i++) Play("tap");
		Assert.False(G.IntroObj.activeSelf);
		Play("wait 1");
		Assert.Equal("TUTORIAL", G.Besttxt.text);
		Play("GameCtrl.StartGamePopup", "wait 2");
		// Each round taps, lands the throw on the dummy's head and waits 1.5 s. There are up to 20
		// rounds to empty the bar and complete the tutorial.
		Assert.True(PlayUntil(() => Pref("STAGE") == 1, 20, "tap", "hit ENEMY_HEAD2", "wait 1.5"));
		Assert.Equal(1, Pref("MAXSTAGE"));
		Assert.Equal(1, Pref("ITEM2"));
		Play("wait 2");
		Assert.True(G.HomeScene.activeSelf);
		Assert.Null(GameObject.FindGameObjectWithTag("DUMMY"));
	}

	[Fact]
	public void TutorialDummyHitAgainAsItFallsOpensStageOneOnce()
	{
		EncryptedPlayerPrefs.SetInt("INTRO", 1);
		Play("GameCtrl.SelectMode", "wait 1", "GameCtrl.StartGamePopup", "wait 2");
		GameObject dummy = GameObject.FindGameObjectWithTag("DUMMY");
		Play("GameCtrl.Skill_storm");
		// three storm blades land together on head, body and arm: each takes 0.5, the second empties the bar
		Transform storm = GameObject.FindGameObjectWithTag("ITEM_TOOL").transform;
		string[] parts = { "Head", "Body", "Arm" };
		// Blade i is paired with parts[i], so Blade1 meets Head, Blade2 Body and Blade3 Arm, with
		// no wait between them.
		for (int i = 0; i < 3; i++)
			Host.Collide(storm.FindChild("Blade" + (i + 1)).gameObject, dummy.transform.FindChild(parts[i]).gameObject, new Vector2(20, 0));
		Play("wait 2");
		// STAGE is still 1 rather than 2: the blade that hits the falling dummy completes nothing
		// a second time.
		Assert.Equal(1, Pref("STAGE"));
		Assert.Equal(1, Pref("MAXSTAGE"));
	}

	[Fact]
	public void SkippingTheTutorialStartsStageOneUnpaid()
	{
		EncryptedPlayerPrefs.SetInt("INTRO", 1);
		G.SelectMode();
		Host.Seconds(1.1f);
		Assert.True(G.RewardPopup.activeSelf && G.ItemReward.activeSelf);
		Assert.True(EG.Skipbtn.activeSelf);
		G.StartGamePopup();
		// Skipping from the reward popup starts stage one directly. Coins stay at the starting 30,
		// so no tutorial reward is paid.
		EG.SkipTuto();
		Assert.False(EG.Skipbtn.activeSelf);
		Host.Seconds(1);
		Assert.Equal(1, Pref("STAGE"));
		Assert.Equal(1, Pref("MAXSTAGE", 1));
		Assert.Equal("30", G.CoinTxt.text);
		Assert.NotNull(GameObject.FindGameObjectWithTag("YOU"));
	}

	[Fact]
	public void StageSelectRefusesALockedStageAndClearingTheBossWavePaysAndMovesOn()
	{
		EncryptedPlayerPrefs.SetInt("INTRO", 1);
		EncryptedPlayerPrefs.SetInt("ITEM", 11); // a bought weapon that fells a stage 1 enemy with one head hit
		G.OpenStage();
		Assert.Equal("STAGE 1", G.StageScenestagetxt.text);
		Assert.Equal("[ BRONZE ]", G.StageSceneclasstxt.text);
		Assert.Equal("PIRANHA TRIBE", G.StageScenebosstxt.text);
		// MAXSTAGE is unset, so only stage 1 is open. Stepping right shows stage 2 locked, and
		// StartStage leaves the stage screen up.
		G.Stage_Right();
		Assert.True(G.StageLockimg.activeSelf);
		G.StartStage();
		Assert.True(G.StageSceneObj.activeSelf);
		// Two steps left from stage 2 land on stage 1, not below it.
		G.Stage_Left();
		G.Stage_Left();
		Assert.Equal("STAGE 1", G.StageScenestagetxt.text);
		G.StartStage();
		Host.Seconds(1.1f);
		Assert.True(G.RewardPopup.activeSelf);
		Assert.Equal("1000", G.StarRewardTxt.text);
		G.StartGamePopup();
		Play("wait 1");
		bool boss = false;
		// Each round clears any count or timer popup, then aims at the boss head tag if a YOU2
		// boss is present and at a minion head otherwise. The loop ends once STAGE moves past 1 or
		// after 60 rounds. boss keeps the last round's value, so the assert below means the last
		// target was the boss.
		for (int i = 0; i < 60 && Pref("STAGE") == 1; i++) {
			if (EG.CountPopupObj.activeSelf) Play("EnemyGen.StartWeapon");
			if (EG.TimerPopupObj.activeSelf) Play("EnemyGen.StartTimer");
			boss = GameObject.FindGameObjectWithTag("YOU2") != null;
			Play("tap", boss ? "hit ENEMY_HEAD2" : "hit ENEMY_HEAD", "wait 1");
		}
		Assert.True(boss);
		Assert.Equal(2, Pref("STAGE"));
		Assert.Equal(2, Pref("MAXSTAGE"));
		// 30 starting coins plus the 1000 star reward shown before the fight.
		Assert.Equal("1030", G.CoinTxt.text);
		Assert.Equal("STAGE CLEAR", G.InfoTxt.text);
		Play("wait 2");
		Assert.Equal("STAGE 2", G.Besttxt.text);
		Assert.True(G.RewardPopup.activeSelf);
	}

	[Fact]
	public void StageTenBossTakesNothingUntilItsThreeDecoysFallThenItsHeadClearsTheStage()
	{
		EncryptedPlayerPrefs.SetInt("INTRO", 1);
		EncryptedPlayerPrefs.SetInt("ITEM", 11);
		EncryptedPlayerPrefs.SetInt("STAGE", 10);
		EncryptedPlayerPrefs.SetInt("MAXSTAGE", 10);
		// The stage-10 prefs are seeded before Restart so the reloaded game begins at stage 10.
		Restart();
		Play("GameCtrl.StartStage", "wait 1", "GameCtrl.StartGamePopup", "wait 1");
		// Minions fall to one head hit each with weapon 11, until the first decoy tagged
		// ENEMY_FAKE appears. Its parent carries the three-headed boss controller.
		for (int i = 0; i < 200 && GameObject.FindGameObjectWithTag("ENEMY_FAKE") == null; i++) {
			if (EG.CountPopupObj.activeSelf) Play("EnemyGen.StartWeapon");
			if (EG.TimerPopupObj.activeSelf) Play("EnemyGen.StartTimer");
			Play("tap", "hit ENEMY_HEAD");
		}
		var boss = GameObject.FindGameObjectWithTag("ENEMY_FAKE").GetComponentInParent<EnemyCtrl_3head>();
		Play("GameCtrl.Skill_delay");
		Land("PLAYER_HEAD");
		var fake2 = GameObject.FindGameObjectWithTag("ENEMY_FAKE2").GetComponent<EnemyCtrl_fake2>();
		Play("GameCtrl.Skill_storm", "hit ENEMY_FAKE2"); // a storm blade hits once: P*0.1/(10*3+13)
		// The expected value reads G.charac_power directly, so the check holds for whatever power
		// weapon 11 gives.
		Assert.Equal(1 - G.charac_power * 0.1f / 43, fake2.enegy, 4);
		// While a decoy still hangs, a head hit on the boss changes nothing and its HP bar stays
		// hidden. A decoy counts as fallen once its HingeJoint2D is gone.
		foreach (string fake in new[] { "ENEMY_FAKE", "ENEMY_FAKE2", "ENEMY_FAKE3" }) {
			Play("tap", "hit ENEMY_HEAD3");
			Assert.Equal(1f, boss.enegy);
			Assert.False(boss.HP.activeSelf);
			Assert.True(PlayUntil(() => GameObject.FindGameObjectWithTag(fake).GetComponent<HingeJoint2D>() == null, 8, "tap", "hit " + fake));
		}
		// With all three decoys down the stage is still 10; only the boss's head finishes it.
		Assert.Equal(10, Pref("STAGE"));
		Assert.True(PlayUntil(() => boss.isBossFinish, 10, "tap", "hit ENEMY_HEAD3"));
		// Stage 11 is written some time after isBossFinish, so the test waits up to 12 seconds for
		// it.
		Assert.True(PlayUntil(() => Pref("STAGE") == 11, 12, "wait 1"));
		Assert.Equal(11, Pref("MAXSTAGE"));
		Assert.Equal("STAGE CLEAR", G.InfoTxt.text);
		Play("wait 2");
		Assert.Equal("STAGE 11", G.Besttxt.text);
	}

	[Fact]
	public void TheThreeHeadedBossThrowsAWeaponAlreadyInItsHand()
	{
		EncryptedPlayerPrefs.SetInt("STAGE", 10);
		Spawn(G.Man);
		// No frame is stepped after instantiating the boss. A copy of its Item is parked under the
		// ITEMPOS_E holder by hand, so the throw starts from a weapon already in hand.
		GameObject boss = Object.Instantiate(EG.Emenmy_Boss[0]);
		GameObject held = Object.Instantiate(boss.GetComponent<EnemyCtrl_3head>().Item);
		held.transform.parent = GameObject.FindGameObjectWithTag("ITEMPOS_E").transform;
		Host.Seconds(5);
		Assert.Null(held.transform.parent);
		// Stage-10 speed: 7 * 1.1 = 7.7, compared to three decimals.
		Assert.Equal(7 * 1.1f, held.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
	}

	[Fact]
	public void DeathEndsTheRunAndTenDiamondsBuyOneContinue()
	{
		StartStageOne();
		// Head hits repeat every second, up to 40 rounds, until the game-over panel shows.
		Assert.True(PlayUntil(() => G.GameOverobj.activeSelf, 40, "hit PLAYER_HEAD", "wait 1"));
		Assert.Null(GameObject.FindGameObjectWithTag("PLAYER"));
		// The run starts with 10 diamonds. The first continue spends all of them and the player is
		// back within a second.
		G.AgainWithDiamond();
		Assert.Equal("0", G.Diamondtxt.text);
		Assert.False(G.GameOverobj.activeSelf);
		Host.Seconds(1);
		Assert.NotNull(GameObject.FindGameObjectWithTag("PLAYER"));
		Assert.True(PlayUntil(() => G.GameOverobj.activeSelf, 40, "hit PLAYER_HEAD", "wait 1"));
		// With 0 diamonds left, the second continue is refused and the panel stays up.
		G.AgainWithDiamond();
		Assert.Equal("NEED 10 DIAMOND", G.InfoTxt.text);
		Assert.True(G.GameOverobj.activeSelf);
		// Going home also leaves timeScale at 1.
		G.BackHome();
		Host.Frame();
		Assert.True(G.HomeScene.activeSelf);
		Assert.False(G.GameOverobj.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void KnifeHitsTakeEnemyEnergyByPartAndAHeadKillCountsAHeadshot()
	{
		EncryptedPlayerPrefs.SetInt("STAGE", 1);
		GameObject knife = G.Man.GetComponent<CharacCtrl1>().Item[0];
		Spawn(G.Man);
		var enemy = Spawn(EG.Minions[0]).GetComponent<EnemyCtrl>();
		// power P = 10 (weapon 0); at stage 1: etc P*0.03/(3+2), body P*0.05/(3+2), head P*0.1/(3+8)
		Throw(knife, "ENEMY_ETC");
		// Etc hit: 10 * 0.03 / 5 = 0.06 off a full bar.
		Assert.Equal(0.94f, enemy.enegy, 4);
		Throw(knife, "ENEMY_BODY");
		// Body hit: 10 * 0.05 / 5 = 0.1 more, so 0.94 - 0.1 = 0.84.
		Assert.Equal(0.84f, enemy.enegy, 4);
		GameObject thrown = Spawn(knife);
		// The same thrown copy touches the head twice, yet only one 1/11 is taken, so a weapon
		// scores once.
		Host.Collide(thrown, enemy.HEADObj, new Vector2(5, 0));
		Host.Collide(thrown, enemy.HEADObj, new Vector2(5, 0));
		Assert.Equal(0.84f - 1f / 11, enemy.enegy, 4);
		Assert.Equal(enemy.enegy, enemy.img.fillAmount);
		while (enemy.enegy > 0.04f) Throw(knife, "ENEMY_HEAD");
		// The loop stops once energy is at or below 0.04. The head hit that fells the enemy is
		// counted as a headshot, and both head prefs record it.
		Assert.Equal("1", G.Headshotnum.text);
		Assert.Equal(1, Pref("HEADNUMBEST"));
		Assert.Equal(1, Pref("HEADINDEX"));
	}

	[Fact]
	public void KnifeAndTestBodyHitsReachTheDummyControllerOnThePartsParentWhoseFallCompletesTheTutorialOnce()
	{
		GameObject[] items = G.Man.GetComponent<CharacCtrl1>().Item;
		Spawn(G.Man);
		GameObject dummy = Spawn(EG.Dummy);
		// The prefab's DummyCtrl is swapped for a DummyCtrl1 that takes over its image, its shadow
		// and a three-clip sound array. Destroying the old one leaves a single controller on the
		// dummy.
		DummyCtrl plain = dummy.GetComponent<DummyCtrl>();
		var ctrl = dummy.AddComponent<DummyCtrl1>(); // the dummy whose body hits cost 0.3
		ctrl.img = plain.img;
		ctrl.shadow = plain.shadow;
		ctrl.ad = new AudioClip[3];
		Object.Destroy(plain);
		Host.Frame();
		// ENEMY_BODY2 is a part tag, and the hit reaches the controller on the parts' parent: 1 -
		// 0.3 = 0.7.
		Throw(items[0], "ENEMY_BODY2");
		Assert.Equal(0.7f, ctrl.enegy, 4);
		// Item 6 takes the same 0.3 as item 0: 0.7 - 0.3 = 0.4.
		Throw(items[6], "ENEMY_BODY2");
		Assert.Equal(0.4f, ctrl.enegy, 4);
		// 0.4 - 0.3 leaves 0.1, so the next hit empties the bar.
		Throw(items[0], "ENEMY_BODY2");
		GameObject[] pair = { Spawn(items[0]), Spawn(items[0]) };
		foreach (GameObject knife in pair) Host.Collide(knife, GameObject.FindGameObjectWithTag("ENEMY_BODY2"), new Vector2(5, 0));
		Host.Seconds(1.5f); // both land at once: the first empties the bar, the second hits the falling dummy
		Assert.Equal(1, Pref("STAGE"));
	}

	[Fact]
	public void AHeldKnifeKnockedLooseByAnEnemyWeaponDropsUnderHeavyGravity()
	{
		Spawn(G.Man);
		GameObject held = Spawn(G.Man.GetComponent<CharacCtrl1>().Item[0]);
		// A bare object named Knife_E and tagged ITEM_E is enough to knock the held knife loose.
		Host.Collide(held, new GameObject("Knife_E") { tag = "ITEM_E" }, new Vector2(5, 0));
		Assert.Equal(10f, held.GetComponent<Rigidbody2D>().gravityScale);
	}

	[Fact]
	public void ACoinHitFromStageOneHundredWithBothFieldsAndDoublePaysThirtyFiveTimesEightTimesFive()
	{
		EncryptedPlayerPrefs.SetInt("STAGE", 150);
		foreach (string flag in new[] { "FIELD8", "FIELD9", "DOUBLE" }) EncryptedPlayerPrefs.SetInt(flag, 1);
		// The Minions[10] copy is the moving object and a player knife the target. The expected
		// pay is 35 stars at this stage, times 8 for both fields, times 5 for DOUBLE: 1400 on top
		// of the starting 30.
		Host.Collide(Spawn(EG.Minions[10]), Spawn(G.Man.GetComponent<CharacCtrl1>().Item[0]), new Vector2(5, 0));
		Assert.Equal(30 + 1400, Pref("COIN"));
	}

	[Fact]
	public void EnemyKnifeHitsTakePlayerEnergyByPart()
	{
		EncryptedPlayerPrefs.SetInt("STAGE", 1);
		var player = Spawn(G.Man).GetComponent<CharacCtrl1>();
		Spawn(EG.Minions[0]); // throws its knife at the player
		// defence D = 30 (helmet 0 and armour 0); at stage 1 a hit takes (1*2+5)/(m*(0.5*D+50)), m 5/2/1
		Land("PLAYER_ETC");
		// Etc: 7 / (5 * 65) = 7/325 ≈ 0.0215.
		Assert.Equal(1 - 7f / 325, player.enegy, 4);
		Land("PLAYER_BODY");
		// Body: 7 / (2 * 65) = 7/130 ≈ 0.0538.
		Assert.Equal(1 - 7f / 325 - 7f / 130, player.enegy, 4);
		Land("PLAYER_HEAD");
		// Head: 7/65 ≈ 0.1077, which leaves about 0.8169 in all.
		Assert.Equal(1 - 7f / 325 - 7f / 130 - 7f / 65, player.enegy, 4);
		Assert.Equal(player.enegy, player.img.fillAmount);
	}

	// A thrown weapon moves and flies at its own type's speed; one still in a hand doesn't move.
	static void Thrown(GameObject weapon, bool ismove, float speed)
	{
		// Having a Rigidbody2D must agree with the weapon's ismove flag; the speed is only checked
		// when there is a body.
		Rigidbody2D body = weapon.GetComponent<Rigidbody2D>();
		Assert.Equal(body != null, ismove);
		if (body != null) Assert.Equal(speed, body.velocity.magnitude, 3);
	}

	[Fact]
	public void EachEnemyThrowsItsOwnWeaponAtItsOwnSpeed()
	{
		EncryptedPlayerPrefs.SetInt("STAGE", 1);
		Spawn(G.Man);
		Spawn(EG.Emenmy_Boss[1]);
		Spawn(EG.Emenmy_Boss[1]);
		Spawn(EG.Minions[1]);
		Spawn(EG.Minions[0]);
		// Eight seconds give all four throwers time to throw; the two stage-1 bosses supply the
		// test_E2 weapons.
		Host.Seconds(8);
		// at stage 1 a boss throws at 10*1.2, a minion a knife at 17 and a stone at 25
		Assert.True(Host.All<test_E2>().FindAll(w => w.ismove).Count >= 4);
		// Held weapons pass without a speed check. Each moving one must match its type's speed to
		// three decimals.
		foreach (test_E2 w in Host.All<test_E2>()) Thrown(w.gameObject, w.ismove, 12);
		foreach (KnifeCtrl_E w in Host.All<KnifeCtrl_E>()) Thrown(w.gameObject, w.ismove, 17);
		foreach (StoneCtrl_E w in Host.All<StoneCtrl_E>()) Thrown(w.gameObject, w.ismove, 25);
	}

	[Fact]
	public void TwoFingersGuardUntilBothAreLifted()
	{
		EncryptedPlayerPrefs.SetInt("STAGE", 1);
		var player = Spawn(G.Man).GetComponent<CharacCtrl1>();
		Spawn(EG.Minions[0]);
		// Two touches begun in the same frame raise the guard flag for that frame.
		Host.Touch(new Vector2(0, 0), TouchPhase.Began);
		Host.Touch(new Vector2(1, 0), TouchPhase.Began);
		Host.Frame();
		Assert.True(player.istwotouch);
		// A frame with no touches counts as both fingers lifted, so the flag clears.
		Host.Frame();
		Assert.False(player.istwotouch);
		// The guard is off, so a head hit takes the full 7/65 from a full bar.
		Land("PLAYER_HEAD");
		Assert.Equal(1 - 7f / 65, player.enegy, 4);
	}

	// Equips weapon 1 in the shop mid-fight: the held weapon goes, and none is in hand until the new one is made.
	internal static void ChangeHeldWeapon(System.Func<bool> made, System.Func<GameObject> weapon)
	{
		// made and weapon are called again at each check, so they read the controller's fields as
		// they change during the swap.
		Assert.True(made() && weapon() != null);
		// Weapon 1 is marked owned first. Charac_right moves the shop to it, and Buy_Yes then
		// equips it.
		EncryptedPlayerPrefs.SetInt("ITEM1", 1);
		G.OpenShop();
		Assert.True(Host.Until(() => G.Popup_Shop.activeSelf, 1));
		G.Charac_right();
		G.Buy_Yes();
		Host.Frame();
		Assert.False(made() || weapon() != null);
		// Only the next tap starts making the new weapon, which must appear within 3 seconds.
		Play("tap");
		Assert.True(Host.Until(made, 3));
		Assert.NotNull(weapon());
	}

	[Fact]
	public void ChangingTheHeldWeaponLeavesNoneInHandUntilTheNewOneIsMade()
	{
		StartStageOne();
		Play("wait 2");
		// Passes the live controller's isitemmade flag and bullet object, read fresh on each call.
		ChangeHeldWeapon(() => CharacCtrl1.instance.isitemmade, () => CharacCtrl1.instance.bullet);
		Assert.Equal(1, CharacCtrl1.instance.itemnum);
	}

	[Fact]
	public void HoldingAFingerStillTurnsTheFirstPlayerScriptsBodyOnceAndTheReleaseTurnsItBack()
	{
		// A bare CharacCtrl is assembled by hand from a tagged head, a body, a hand and the main
		// character's weapon list. One frame runs its start-up before the touches.
		var man = new GameObject("Man").AddComponent<CharacCtrl>();
		var head = new GameObject("Head") { tag = "PLAYER_HEAD" };
		man.Helmets = new[] { head };
		man.BodyObj = new GameObject("Body");
		man.Hand = man.testObj = new GameObject("Hand");
		man.Item = G.Man.GetComponent<CharacCtrl1>().Item;
		Host.Frame();
		float z = man.BodyObj.transform.eulerAngles.z;
		// Three stationary frames are followed by a release, and the body must end at its starting
		// angle.
		foreach (TouchPhase phase in new[] { TouchPhase.Stationary, TouchPhase.Stationary, TouchPhase.Stationary, TouchPhase.Ended }) {
			Host.Touch(new Vector2(0, 0), phase);
			Host.Frame();
		}
		Assert.Equal(z, man.BodyObj.transform.eulerAngles.z, 3);
		// A second release with no hold before it must not turn the body either.
		Host.Touch(new Vector2(0, 0), TouchPhase.Ended);
		Host.Frame();
		Assert.Equal(z, man.BodyObj.transform.eulerAngles.z, 3);
	}

	[Fact]
	public void SkillsSpendTheirCountAndHealStormAndSpeedTheReload()
	{
		EncryptedPlayerPrefs.SetInt("INTRO", 1);
		G.StartStage();
		Host.Seconds(1.1f);
		// Before the fight starts, healing spends nothing and the count stays 5.
		G.Skill_healing();
		Assert.Equal("5", G.healingnumtxt.text);
		G.StartGamePopup();
		// A head hit comes first, so healing has something to restore.
		Land("PLAYER_HEAD");
		G.Skill_healing();
		Assert.Equal(1f, CharacCtrl1.instance.enegy);
		Assert.Equal("4", G.healingnumtxt.text);
		// HEALING is read with a default of 5; the spent use is saved as 4.
		Assert.Equal(4, Pref("HEALING", 5));
		G.Skill_storm();
		Assert.NotNull(GameObject.FindGameObjectWithTag("ITEM_TOOL"));
		Assert.Equal("4", G.stormnumtxt.text);
		Assert.Equal(60f, CoolTimeCtrl_storm.leftTime);
		G.Skill_delay();
		// The delay count starts at 10. One use leaves 9 and sets delayskill to 0.2 for 30
		// seconds.
		Assert.Equal("9", G.delaynumtxt.text);
		Assert.Equal(0.2f, CharacCtrl1.instance.delayskill);
		Assert.True(G.DelayImage.activeSelf);
		Host.Seconds(30);
		Assert.Equal(1f, CharacCtrl1.instance.delayskill);
		Assert.False(G.DelayImage.activeSelf);
	}

	[Fact]
	public void BoughtCooltimeCutsSkillCooldownsToATenthAndAnEmptySkillSpendsNothing()
	{
		StartStageOne();
		Assert.True(G.CoolTimeItemObj.activeSelf);
		// COOLTIME cuts cooldowns to a tenth, so 60 s becomes 6 s.
		G.BuyCoolTime();
		Assert.Equal(1, Pref("COOLTIME"));
		Assert.False(G.CoolTimeItemObj.activeSelf);
		for (int i = 0; i < 5; i++) {
			// Each round waits up to 6.1 s for the storm button, then uses one of the 5 storms.
			Assert.True(Host.Until(() => CoolTimeCtrl_storm.instance.btn.enabled, 6.1f));
			G.Skill_storm();
			Assert.Equal(6f, CoolTimeCtrl_storm.leftTime, 4);
		}
		Assert.Equal("0", G.stormnumtxt.text);
		Assert.True(Host.Until(() => CoolTimeCtrl_storm.instance.btn.enabled, 6.1f));
		// With no storm left, the press spends nothing and starts no cooldown.
		G.Skill_storm();
		Assert.Equal(0, Pref("STORM", 5));
		Assert.Equal(0f, CoolTimeCtrl_storm.leftTime);
	}

	[Fact]
	public void EpisodeStoryLeadsIntoItsFightWhoseClearPaysAndOpensTheNext()
	{
		EncryptedPlayerPrefs.SetInt("INTRO", 1);
		EncryptedPlayerPrefs.SetInt("STAGE", 1);
		G.StartEpisode();
		Assert.True(G.EpisodeObj.activeSelf);
		Assert.Equal("EPISODE #1 START OF REVENGE", EpiCtrl.instance.ment.text);
		// Four taps page through the episode's story and start its fight.
		for (int i = 0; i < 4; i++) Play("tap");
		Assert.False(G.EpisodeObj.activeSelf);
		Host.Seconds(1.1f);
		Assert.Equal("EPISODE 1", G.Besttxt.text);
		Assert.Equal("2000", G.StarRewardTxt.text);
		G.StartGamePopup();
		Host.Seconds(5);
		Assert.False(G.GameOverobj.activeSelf);
		// a critical body hit on a minion in episode 1 takes P*0.1/((70+1*10)*3+2), P = 10
		var minion = GameObject.FindGameObjectWithTag("ENEMY_BODY").GetComponentInParent<EnemyCtrl>();
		float energy = minion.enegy;
		// isCri forces the next throw to land as a critical hit.
		CharacCtrl1.instance.isCri = true;
		Throw(G.Man.GetComponent<CharacCtrl1>().Item[0], "ENEMY_BODY");
		Assert.Equal(energy - 1f / 242, minion.enegy, 4);
		// Clearing every YOU and YOU2 object ends the wave. A second later the episode pays 2000
		// stars on top of 30 and moves EPISODE to 2.
		KillAll();
		Host.Seconds(1);
		Assert.Equal("2030", G.CoinTxt.text);
		Assert.Equal(2, Pref("EPISODE", 1));
		Assert.Equal("REVENGE IS START!!!", G.InfoTxt.text);
		Host.Seconds(2);
		Assert.Equal("EPISODE #2 BETRAYER", EpiCtrl.instance.ment.text);

		// With EPISODE at 7 and the game restarted, StartEpisode opens nothing and only shows a
		// notice.
		EncryptedPlayerPrefs.SetInt("EPISODE", 7);
		Restart();
		G.StartEpisode();
		Assert.Equal("COMMING SOON..", G.InfoTxt.text);
		Assert.False(G.EpisodeObj.activeSelf);
	}
}
