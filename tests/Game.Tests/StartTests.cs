/*
 * Checks start-up: default saved data and level unlocking, the splash screen's ad requests and
 * menu load, data read back from one preference file across restarts, the analytics session, push
 * registration and level data loading. Most tests start the game through Play and read its output
 * log for the steps each part writes.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void PlayerDataWritesDefaultsAndUnlocksLevelsByHighScore()
	{
		EngineLoop.Reset();
		PlayerPrefs.UseFile(null);
		// Adding PlayerData writes first-run defaults: one level unlocked, the shiny knife
		// selected, sound and music on.
		PlayerData data = new GameObject("PlayerData").AddComponent<PlayerData>();
		Assert.Equal(1, PlayerPrefs.GetInt("LevelsUnlocked"));
		Assert.Equal("Knife_Shiny", PlayerPrefs.GetString("SelectedKnife"));
		Assert.True(data.sfxState && data.musicState);

		data.SetHighScore(2600);
		data.SetLevelsUnlocked();
		// 2600 unlocks 3 levels and the diffuser but not the knife; 3500 unlocks 5 levels and the
		// knife.
		Assert.Equal(3, data.GetLevelsUnlocked());
		Assert.Equal(1, PlayerPrefs.GetInt("diffuserActive"));
		Assert.Equal(0, PlayerPrefs.GetInt("knifeActive"));
		data.SetHighScore(3500);
		data.SetLevelsUnlocked();
		Assert.Equal(5, data.GetLevelsUnlocked());
		Assert.Equal(1, PlayerPrefs.GetInt("knifeActive"));
	}

	[Fact]
	public void SplashAsksForAdsThenLoadsTheMainMenu()
	{
		Play.Start();
		Play.Wait(0.75f);
		// Nothing is requested before 0.75 s; by 0.85 s the banner comes before the full-screen
		// ad, and both come before the menu loads.
		Assert.DoesNotContain("LoadBanner", Play.Log.ToString());
		Play.Wait(0.1f);
		string log = Play.Log.ToString();
		Assert.True(log.IndexOf("LoadBanner") < log.IndexOf("LoadFullScreenAd"));
		Assert.True(log.IndexOf("LoadFullScreenAd") < log.IndexOf("scene: MainMenu"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void SavedStateIsReadBackOnTheNextStart()
	{
		string prefs = Play.NewPrefs();
		Play.Menu(prefs);
		PlayerData.playerData.setSfxState();
		// Restarting on the same preference file must keep the toggled sound setting and the
		// first-use flag, and leave music on.
		Play.Start(prefs);
		Assert.False(PlayerData.playerData.sfxState);
		Assert.True(PlayerData.playerData.musicState);
		Assert.Equal(1, PlayerPrefs.GetInt("firstTimeUse"));
	}

	[Fact]
	public void AnalyticsSessionStartsAtLogLevelAll()
	{
		Play.Start();
		Assert.Contains("Flurry: session started (log level All)", Play.Log.ToString());
	}

	[Fact]
	public void PushRegistersOnlyWhenOnline()
	{
		Play.Start();
		Play.Wait(0.1f);
		Assert.Contains("OneSignal: registered", Play.Log.ToString());
		Play.Start();
		// Reachability is switched off before the first frame runs, so registration never happens
		// and nothing about it is logged.
		Application.internetReachability = NetworkReachability.NotReachable;
		Play.Wait(0.1f);
		Assert.DoesNotContain("OneSignal", Play.Log.ToString());
	}

	[Fact]
	public void LevelDataLoadsAndAMissingFileFails()
	{
		Play.Start();
		Play.Wait(0.1f);
		Assert.DoesNotContain("Exception", Play.Log.ToString());
		string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", "XML", "LevelData.xml");
		// With the level data file moved away, start-up logs a NullReferenceException. The finally
		// block puts the file back so later tests still find it.
		File.Move(file, file + ".away");
		try
		{
			Play.Start();
			Play.Wait(0.1f);
			Assert.Contains("NullReferenceException", Play.Log.ToString());
		}
		finally { File.Move(file + ".away", file); }
	}
}
