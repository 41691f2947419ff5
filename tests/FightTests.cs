using UnityEngine;
using Xunit;

// Stage play, the fight's hit rules, the skills and the episodes; fighters and weapons are built here as
// small prefabs (under an inactive holder, so only their copies live) and hits come through Host.Collide.
public class FightTests : Scene
{
	readonly GameObject shelf;

	public FightTests()
	{
		shelf = new GameObject("Prefabs");
		shelf.SetActive(false);
	}

	static EnemyGen EG { get { return EnemyGen.instance; } }

	static GameObject Part(GameObject parent, string name, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.parent = parent.transform;
		return g;
	}

	static GameObject Limb(GameObject parent, string name, string tag)
	{
		GameObject g = Part(parent, name, tag);
		g.AddComponent<SpriteRenderer>();
		g.AddComponent<Rigidbody2D>();
		g.AddComponent<HingeJoint2D>();
		g.AddComponent<PolygonCollider2D>();
		return g;
	}

	GameObject Knife()
	{
		GameObject k = Part(shelf, "Knife", "ITEM");
		var c = k.AddComponent<KnifeCtrl>();
		k.AddComponent<Rigidbody2D>();
		c.sfx = k.AddComponent<AudioSource>();
		c.trail = k.AddComponent<TrailRenderer>();
		c.ad = new AudioClip[3];
		c.Arrow = Part(k, "Arrow");
		c.Particle = Part(k, "Particle");
		c.Particle1 = Part(k, "Particle1");
		return k;
	}

	GameObject EnemyKnife()
	{
		GameObject k = Part(shelf, "Knife_E", "ITEM_E");
		var c = k.AddComponent<KnifeCtrl_E>();
		k.AddComponent<Rigidbody2D>();
		k.AddComponent<PolygonCollider2D>();
		c.sfx = k.AddComponent<AudioSource>();
		c.trail = k.AddComponent<TrailRenderer>();
		c.Particle = Part(k, "Particle");
		c.Particle1 = Part(k, "Particle1");
		return k;
	}

	GameObject Man()
	{
		GameObject man = Part(shelf, "Man", "PLAYER");
		var c = man.AddComponent<CharacCtrl1>();
		man.AddComponent<AudioSource>();
		c.Helmets = new[] { Part(Limb(man, "Head", "PLAYER_HEAD"), "Helmet") };
		c.BodyObj = Limb(man, "Body", "PLAYER_BODY");
		c.Hand = Limb(man, "Hand", "PLAYER_ETC");
		c.Shadow = Part(man, "Shadow");
		c.HPEffect = Part(man, "HPEffect");
		c.MentObj = Part(man, "Ment");
		c.Menttxt = c.MentObj.AddComponent<UnityEngine.UI.Text>();
		c.ad = new AudioClip[2];
		c.Item = new[] { Knife() };
		return man;
	}

	GameObject Enemy()
	{
		GameObject you = Part(shelf, "Enemy", "YOU");
		var e = you.AddComponent<EnemyCtrl>();
		you.AddComponent<AudioSource>();
		e.HEADObj = Limb(you, "Head", "ENEMY_HEAD");
		e.BODYObj = Limb(you, "Body", "ENEMY_BODY");
		e.Hand = Limb(you, "Hand", "ENEMY_ETC");
		e.Pos = Part(e.Hand, "Pos");
		e.img = Part(you, "HP").AddComponent<UnityEngine.UI.Image>();
		e.Shadow = Part(you, "Shadow");
		e.MentObj = Part(you, "Ment");
		e.Menttxt = e.MentObj.AddComponent<UnityEngine.UI.Text>();
		e.ad = new AudioClip[3];
		e.Item = EnemyKnife();
		return you;
	}

	// Every wave, boss included, is made of this plain enemy; a kill removes it.
	void Waves()
	{
		GameObject minion = Part(shelf, "Minion", "YOU");
		for (int i = 0; i < 3; i++) EG.Minions[i] = minion;
		EG.Emenmy_Boss[1] = minion;
	}

	static void KillAll()
	{
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("YOU")) Object.Destroy(g);
	}

	static GameObject Spawn(GameObject prefab)
	{
		GameObject g = Object.Instantiate(prefab);
		Host.Frame();
		return g;
	}

	static void Throw(GameObject weapon, string partTag)
	{
		Host.Collide(Spawn(weapon), GameObject.FindGameObjectWithTag(partTag), new Vector2(5, 0));
	}

	static void Tap()
	{
		Host.Mouse(0, false, new Vector3(0, 0, 0));
		Host.Frame();
	}

	void StartStageOne()
	{
		EncryptedPlayerPrefs.SetInt("INTRO", 1);
		G.Man = Man();
		G.StartStage();
		Host.Seconds(1.1f);
		G.StartGamePopup();
	}

	[Fact]
	public void FirstPlayRunsIntroAndTutorialAndSkippingItStartsStageOneUnpaid()
	{
		G.Man = Man();
		Waves();
		G.SelectMode();
		Assert.True(G.IntroObj.activeSelf);
		for (int i = 0; i < 19; i++) Tap();
		Assert.False(G.IntroObj.activeSelf);
		Host.Seconds(1.1f);
		Assert.Equal("TUTORIAL", G.Besttxt.text);
		Assert.True(G.RewardPopup.activeSelf && G.ItemReward.activeSelf);
		Assert.True(EG.Skipbtn.activeSelf);
		G.StartGamePopup();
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
		G.Man = Man();
		Waves();
		G.OpenStage();
		Assert.Equal("STAGE 1", G.StageScenestagetxt.text);
		Assert.Equal("[ BRONZE ]", G.StageSceneclasstxt.text);
		Assert.Equal("PIRANHA TRIBE", G.StageScenebosstxt.text);
		G.Stage_Right();
		Assert.True(G.StageLockimg.activeSelf);
		G.StartStage();
		Assert.True(G.StageSceneObj.activeSelf);
		G.Stage_Left();
		G.Stage_Left();
		Assert.Equal("STAGE 1", G.StageScenestagetxt.text);
		G.StartStage();
		Host.Seconds(1.1f);
		Assert.True(G.RewardPopup.activeSelf);
		Assert.Equal("1000", G.StarRewardTxt.text);
		G.StartGamePopup();
		for (int wave = 2; wave <= 9 && Pref("STAGE") == 1; wave++) {
			KillAll();
			Assert.True(Host.Until(() => GameObject.FindGameObjectWithTag("YOU") != null, 2));
			if (EG.CountPopupObj.activeSelf) EG.StartWeapon();
			if (EG.TimerPopupObj.activeSelf) EG.StartTimer();
		}
		Assert.Equal(1, Pref("STAGE"));
		Assert.Equal("TIMER : 30", EG.GameCondTxt_ENG.text);
		KillAll();
		Host.Seconds(0.5f);
		Assert.Equal(2, Pref("STAGE"));
		Assert.Equal(2, Pref("MAXSTAGE"));
		Assert.Equal("1030", G.CoinTxt.text);
		Assert.Equal("STAGE CLEAR", G.InfoTxt.text);
		Host.Seconds(2);
		Assert.Equal("STAGE 2", G.Besttxt.text);
		Assert.True(G.RewardPopup.activeSelf);
	}

	[Fact]
	public void DeathEndsTheRunAndTenDiamondsBuyOneContinue()
	{
		Waves();
		StartStageOne();
		GameObject knife = EnemyKnife();
		while (CharacCtrl1.instance.enegy > 0.04f) Throw(knife, "PLAYER_HEAD");
		Host.Seconds(2);
		Assert.True(G.GameOverobj.activeSelf);
		Assert.Null(GameObject.FindGameObjectWithTag("PLAYER"));
		G.AgainWithDiamond();
		Assert.Equal("0", G.Diamondtxt.text);
		Assert.False(G.GameOverobj.activeSelf);
		Host.Seconds(1);
		Assert.NotNull(GameObject.FindGameObjectWithTag("PLAYER"));
		while (CharacCtrl1.instance.enegy > 0.04f) Throw(knife, "PLAYER_HEAD");
		Host.Seconds(2);
		G.AgainWithDiamond();
		Assert.Equal("NEED 10 DIAMOND", G.InfoTxt.text);
		Assert.True(G.GameOverobj.activeSelf);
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
		GameObject man = Man();
		GameObject knife = man.GetComponent<CharacCtrl1>().Item[0];
		Spawn(man);
		var enemy = Spawn(Enemy()).GetComponent<EnemyCtrl>();
		// power P = 10 (weapon 0); at stage 1: etc P*0.03/(3+2), body P*0.05/(3+2), head P*0.1/(3+8)
		Throw(knife, "ENEMY_ETC");
		Assert.Equal(0.94f, enemy.enegy, 4);
		Throw(knife, "ENEMY_BODY");
		Assert.Equal(0.84f, enemy.enegy, 4);
		GameObject thrown = Spawn(knife);
		Host.Collide(thrown, enemy.HEADObj, new Vector2(5, 0));
		Host.Collide(thrown, enemy.HEADObj, new Vector2(5, 0));
		Assert.Equal(0.84f - 1f / 11, enemy.enegy, 4);
		Assert.Equal(enemy.enegy, enemy.img.fillAmount);
		while (enemy.enegy > 0.04f) Throw(knife, "ENEMY_HEAD");
		Assert.Equal("1", G.Headshotnum.text);
		Assert.Equal(1, Pref("HEADNUMBEST"));
		Assert.Equal(1, Pref("HEADINDEX"));
	}

	[Fact]
	public void EnemyKnifeHitsTakePlayerEnergyByPart()
	{
		EncryptedPlayerPrefs.SetInt("STAGE", 1);
		var player = Spawn(Man()).GetComponent<CharacCtrl1>();
		GameObject knife = EnemyKnife();
		// defence D = 30 (helmet 0 and armour 0); at stage 1 a hit takes (1*2+5)/(m*(0.5*D+50)), m 5/2/1
		Throw(knife, "PLAYER_ETC");
		Assert.Equal(1 - 7f / 325, player.enegy, 4);
		Throw(knife, "PLAYER_BODY");
		Assert.Equal(1 - 7f / 325 - 7f / 130, player.enegy, 4);
		Throw(knife, "PLAYER_HEAD");
		Assert.Equal(1 - 7f / 325 - 7f / 130 - 7f / 65, player.enegy, 4);
		Assert.Equal(player.enegy, player.img.fillAmount);
	}

	[Fact]
	public void SkillsSpendTheirCountAndHealStormAndSpeedTheReload()
	{
		G.Special = Part(shelf, "Storm", "ITEM_TOOL");
		Waves();
		EncryptedPlayerPrefs.SetInt("INTRO", 1);
		G.Man = Man();
		G.StartStage();
		Host.Seconds(1.1f);
		G.Skill_healing();
		Assert.Equal("5", G.healingnumtxt.text);
		G.StartGamePopup();
		Throw(EnemyKnife(), "PLAYER_HEAD");
		G.Skill_healing();
		Assert.Equal(1f, CharacCtrl1.instance.enegy);
		Assert.Equal("4", G.healingnumtxt.text);
		Assert.Equal(4, Pref("HEALING", 5));
		G.Skill_storm();
		Assert.NotNull(GameObject.FindGameObjectWithTag("ITEM_TOOL"));
		Assert.Equal("4", G.stormnumtxt.text);
		Assert.Equal(60f, CoolTimeCtrl_storm.leftTime);
		G.Skill_delay();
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
		G.Special = Part(shelf, "Storm", "ITEM_TOOL");
		Waves();
		StartStageOne();
		Assert.True(G.CoolTimeItemObj.activeSelf);
		G.BuyCoolTime();
		Assert.Equal(1, Pref("COOLTIME"));
		Assert.False(G.CoolTimeItemObj.activeSelf);
		for (int i = 0; i < 5; i++) {
			Assert.True(Host.Until(() => CoolTimeCtrl_storm.instance.btn.enabled, 6.1f));
			G.Skill_storm();
			Assert.Equal(6f, CoolTimeCtrl_storm.leftTime, 4);
		}
		Assert.Equal("0", G.stormnumtxt.text);
		Assert.True(Host.Until(() => CoolTimeCtrl_storm.instance.btn.enabled, 6.1f));
		G.Skill_storm();
		Assert.Equal(0, Pref("STORM", 5));
		Assert.Equal(0f, CoolTimeCtrl_storm.leftTime);
	}

	[Fact]
	public void EpisodeStoryLeadsIntoItsFightWhoseClearPaysAndOpensTheNext()
	{
		EncryptedPlayerPrefs.SetInt("INTRO", 1);
		EncryptedPlayerPrefs.SetInt("STAGE", 1);
		G.Man = Man();
		Waves();
		G.StartEpisode();
		Assert.True(G.EpisodeObj.activeSelf);
		Assert.Equal("EPISODE #1 START OF REVENGE", EpiCtrl.instance.ment.text);
		for (int i = 0; i < 4; i++) Tap();
		Assert.False(G.EpisodeObj.activeSelf);
		Host.Seconds(1.1f);
		Assert.Equal("EPISODE 1", G.Besttxt.text);
		Assert.Equal("2000", G.StarRewardTxt.text);
		G.StartGamePopup();
		Host.Seconds(5);
		Assert.False(G.GameOverobj.activeSelf);
		KillAll();
		Host.Seconds(1);
		Assert.Equal("2030", G.CoinTxt.text);
		Assert.Equal(2, Pref("EPISODE", 1));
		Assert.Equal("REVENGE IS START!!!", G.InfoTxt.text);
		Host.Seconds(2);
		Assert.Equal("EPISODE #2 BETRAYER", EpiCtrl.instance.ment.text);

		EncryptedPlayerPrefs.SetInt("EPISODE", 7);
		Restart();
		G.StartEpisode();
		Assert.Equal("COMMING SOON..", G.InfoTxt.text);
		Assert.False(G.EpisodeObj.activeSelf);
	}

	[Fact]
	public void PvpReloadUsesTheEquippedHelmetAndArmourDelay()
	{
		EncryptedPlayerPrefs.SetInt("HELMET", 3);
		EncryptedPlayerPrefs.SetInt("BODY", 2);
		Restart();
		var fighter = Host.Create<CharacCtrl_pvp>();
		fighter.delayskill = 1; // as its Start sets it (that Start needs a whole PvP match)
		fighter.MakeItem();
		// weapon 0 delay 2 s, less helmet 3 (row 47: 3%) and armour 2 (row 63: 2%)
		Assert.Equal(2f * 0.95f, CoolTimeCtrl_punch.instance.cooltime, 4);
	}
}
