/*
 * Checks what a freshly built scene shows, that saved values survive a rebuild of the scene, and
 * that waits run in real time. Each test starts from the Scene base's fresh scene with no prefs
 * file.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The start (GameCtrl.Start), the saved values (EncryptedPlayerPrefs over PlayerPrefs, the PLAYERPREFS file)
// and the engine's run of the scripts: lifecycle, coroutines, real-time waits.
public class StartTests : Scene
{
	[Fact]
	public void NewRunShowsStartingStarsAndDiamondsAndOwnsStartingGear()
	{
		Assert.Equal("30", G.CoinTxt.text);
		Assert.Equal("10", G.Diamondtxt.text);
		foreach (int n in new[] { 0, 44, 61, 58, 60, 82, 88 }) Assert.Equal(1, Pref("ITEM" + n));
		Assert.Equal(0, Pref("ITEM1"));
		Assert.True(G.SoundOnIMG.activeSelf);
		Assert.Equal(1, G.stagenum);
	}

	[Fact]
	public void SavedPrefsFileIsShownByANewRun()
	{
		// A unique file per run; setting PLAYERPREFS before Host.Reset and BuildScene makes both
		// builds use it, and the values set before Application.Quit must show in the second. The
		// finally block clears the variable and deletes the file, so later tests start without it.
		string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
		try {
			Environment.SetEnvironmentVariable("PLAYERPREFS", file);
			Host.Reset();
			Program.BuildScene();
			Host.Frame();
			G.GetStar(100);
			G.SoundClick();
			Application.Quit();

			Host.Reset();
			Program.BuildScene();
			Host.Frame();
			Assert.Equal("130", G.CoinTxt.text);
			Assert.False(G.SoundOnIMG.activeSelf);
			Assert.True(G.SoundOffIMG.activeSelf);
		} finally {
			Environment.SetEnvironmentVariable("PLAYERPREFS", null);
			File.Delete(file);
		}
	}

	[Fact]
	public void StarsWrittenByAHandlerReadBackAndABrokenCheckReadsAsTheDefault()
	{
		G.GetStar(100);
		Assert.Equal(130, Pref("COIN", 30));
		string stored = PlayerPrefs.GetString("COIN", "");
		// Keeps the stored text from the colon on but swaps what comes before it for 9999; that
		// value fails its check, so COIN reads as the default 30.
		PlayerPrefs.SetString("COIN", "9999" + stored.Substring(stored.IndexOf(':')));
		G.SetCoinTxt();
		Assert.Equal("30", G.CoinTxt.text);
	}

	[Fact]
	public void InfoShowsAndHidesAfterThreeRealSecondsWhilePaused()
	{
		// With timeScale 0 the info still hides between 2.9 and 3.1 seconds, so its wait counts
		// real time.
		Time.timeScale = 0;
		G.ShowInfo("HELLO");
		Assert.True(G.InfoObj.activeSelf);
		Assert.Equal("HELLO", G.InfoTxt.text);
		Host.Seconds(2.9f);
		Assert.True(G.InfoObj.activeSelf);
		Host.Seconds(0.2f);
		Assert.False(G.InfoObj.activeSelf);
	}

	[Fact]
	public void SoundClickStoresMusicAndTogglesTheImages()
	{
		G.SoundClick();
		Assert.Equal(0, Pref("MUSIC", 1));
		Assert.True(G.SoundOffIMG.activeSelf);
		G.SoundClick();
		Assert.Equal(1, Pref("MUSIC", 1));
		Assert.True(G.SoundOnIMG.activeSelf);
		Assert.False(G.SoundOffIMG.activeSelf);
	}
}
