/*
 * Runs the menu scene through the Play helpers and checks its buttons, screen changes, level and
 * store unlocks, and slicing. The checks look at saved settings, audio state, object lookups and
 * the log output. Each test starts from Play.Menu, clicks, swipes or touches objects, advances
 * simulated time with Play.Wait, and then asserts. The timing checks bracket a change between 0.9
 * and 1.1 seconds.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Index 0 is the music source and index 1 the sound source, judging by which button brings
	/// each one back.
	/// </summary>
	static AudioSource[] Audio() { return Play.Find("InputHandler").GetComponents<AudioSource>(); }
	static string Texture(string name) { return Texture(Play.Find(name)); }
	static string Texture(GameObject go) { return go.GetComponent<Renderer>().material.mainTexture.name; }

	[Fact]
	public void SoundAndMusicButtonsToggleTextureSavedStateAndMusic()
	{
		Play.Menu();
		Assert.True(Audio()[0].isPlaying);
		Play.Click(Play.Find("SoundButton"));
		Play.Click(Play.Find("MusicButton"));
		Assert.False(PlayerData.playerData.sfxState || PlayerData.playerData.musicState);
		Assert.Equal("SoundButtonOff", Texture("SoundButton"));
		Assert.Equal(1, PlayerPrefs.GetInt("MusicButton"));
		Assert.False(Audio()[0].isPlaying);
		Assert.False(Audio()[1].isPlaying);

		Play.Click(Play.Find("SoundButton"));
		Assert.True(Audio()[1].isPlaying);
		Play.Click(Play.Find("MusicButton"));
		Assert.True(Audio()[0].isPlaying);
		Assert.Equal("MusicButton", Texture("MusicButton"));
	}

	[Fact]
	public void ScreensChangeASecondAfterTheFruitDrop()
	{
		Play.Menu();
		Play.Swipe(Play.Find("NewGame"));
		Assert.Null(Play.Find("Rings"));
		Assert.False(Play.Find("Store").GetComponent<Rigidbody>().isKinematic);
		// The new screen is absent at 0.9 s and present at 1.1 s after the swipe, so the change
		// falls about one second after the fruit drops.
		Play.Wait(0.9f);
		Assert.Null(Play.Find("LevelsScreen(Clone)"));
		Play.Wait(0.2f);
		Assert.NotNull(Play.Find("LevelsScreen(Clone)"));
		Assert.Null(Play.Find("MainScreen(Clone)"));

		Play.Click(Play.Find("LevelBack"));
		// Clearing the log means the ad checks below see only what was written after this return.
		Play.Log.GetStringBuilder().Clear();
		Play.Wait(1.1f);
		Assert.NotNull(Play.Find("MainScreen(Clone)"));
		Assert.Contains("LoadBanner", Play.Log.ToString());
		Assert.Contains("LoadFullScreenAd", Play.Log.ToString());

		Play.Swipe(Play.Find("Store"));
		Assert.Contains("DeleteBannerAd", Play.Log.ToString());
		Play.Wait(1.1f);
		Assert.NotNull(Play.Find("StoreScreen(Clone)"));
		Play.Key();
		Assert.NotNull(Play.Find("MainScreen(Clone)"));
		Assert.Null(Play.Find("StoreScreen(Clone)"));

		Play.Click(Play.Find("FaceBook"));
		Assert.Contains("OpenURL: http://www.facebook.com/dialog/feed?", Play.Log.ToString());
		Play.Wait(1.1f);
		Play.Key();
		Assert.True(EngineLoop.QuitRequested);
	}

	[Fact]
	public void LockedLevelsIgnoreSwipesAndLevelOneLoadsTheLevel()
	{
		Play.Menu();
		Play.Swipe(Play.Find("NewGame"));
		Play.Wait(1.1f);
		// This uses Unity's overloaded != rather than Assert.Null, so a destroyed lock counts as
		// absent. A destroyed object is still a non-null reference, which Assert.Null would not
		// treat as gone.
		Assert.False(Play.Find("Lock1") != null);
		Assert.NotNull(Play.Find("Lock2"));
		Play.Swipe(Play.Find("Level2"));
		Assert.DoesNotContain("Level2", Play.Log.ToString());
		Play.Swipe(Play.Find("Level1"));
		Assert.Equal(1, PlayerData.playerData.GetLevel());
		Play.Wait(0.9f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Play.Wait(0.2f);
		Assert.Equal("BasicLevel_001", Application.loadedLevelName);
	}

	static void OpenStore()
	{
		Play.Swipe(Play.Find("Store"));
		Play.Wait(1.2f);
	}

	[Fact]
	public void StoreLocksFollowUnlocksAndAKnifeClickSwitchesTheTrailAndIsKeptAfterTheProgramEnds()
	{
		string prefs = Play.NewPrefs();
		Play.Menu(prefs);
		OpenStore();
		Assert.NotNull(Play.Find("DiffuserLock"));
		Assert.NotNull(Play.Find("KnifeLock"));
		Assert.True(Play.Find("StoreDiffuser").GetComponent<FruitMenu>().noCollsion);

		GameObject[] knives = Play.Find("StoreScreen(Clone)").GetComponent<StoreHandler>().knifeList;
		Play.Click(knives[1]);
		Assert.Equal("Knife_Real", PlayerPrefs.GetString("SelectedKnife"));
		Assert.Equal("Knife_Real", Texture(knives[1]));
		Assert.Equal("Knife_ShinyOff", Texture(knives[0]));
		GameObject knife = GameObject.FindGameObjectWithTag("Knife");
		Assert.True(knife.transform.GetChild(1).gameObject.activeSelf);
		Assert.False(knife.transform.GetChild(0).gameObject.activeSelf);

		// Application.Quit saves PlayerPrefs to the file, so reloading the menu with the same
		// prefs file must bring back the chosen knife.
		Play.Key();
		Play.Key();
		Assert.Contains("Quit", Play.Log.ToString());
		Play.Menu(prefs);
		Assert.Equal("Knife_Real", PlayerPrefs.GetString("SelectedKnife"));
		Assert.True(GameObject.FindGameObjectWithTag("Knife").transform.GetChild(1).gameObject.activeSelf);

		// Both flags are set after the restart and before the store opens, so the store opened
		// next shows neither lock.
		PlayerPrefs.SetInt("diffuserActive", 1);
		PlayerPrefs.SetInt("knifeActive", 1);
		OpenStore();
		Assert.Null(Play.Find("DiffuserLock"));
		Assert.Null(Play.Find("KnifeLock"));
		Play.Swipe(Play.Find("StoreDiffuser"));
		Assert.Equal(1, PlayerData.playerData.GetBombDiffuser());
		Play.Wait(1.1f);
		Assert.NotNull(Play.Find("LevelsScreen(Clone)"));
	}

	[Fact]
	public void ASwipeSlicesAMenuFruitAndAButtonClicksOnRelease()
	{
		Play.Menu();
		GameObject fruit = Play.Find("NewGame");
		Transform half = fruit.transform.GetChild(0);
		Play.Swipe(fruit);
		Assert.Contains("OnButtonClicked   NewGame", Play.Log.ToString());
		Assert.Null(half.parent);
		Assert.True(half.GetComponent<Slice>().isActive);
		float x = half.position.x;
		Play.Wait(0.2f);
		Assert.True(half.position.x < x - 0.5f);

		GameObject sound = Play.Find("SoundButton");
		// GUI.Button reports true only on MouseUp, so the state stays as it was on press and flips
		// on release.
		Play.Touch(EventType.MouseDown, Play.OnScreen(sound));
		Assert.True(PlayerData.playerData.sfxState);
		Play.Touch(EventType.MouseUp, Play.OnScreen(sound));
		Assert.False(PlayerData.playerData.sfxState);
	}

	[Fact]
	public void KnifeRaySlicesByContactOnlyOnceTheDragMoves()
	{
		Play.Menu();
		// With the scene knife's component switched off, the contact slice below comes from the
		// Blade built here.
		Play.Find("Knife").GetComponent<Knife>().enabled = false;
		GameObject blade = new GameObject("Blade");
		blade.AddComponent<BoxCollider>().isTrigger = true;
		blade.AddComponent<KnifeRay>();
		GameObject fruit = Play.Find("NewGame");
		Vector3 at = Play.OnScreen(fruit);
		Play.Touch(EventType.MouseDown, at);
		Play.Wait(0.1f);
		// No slice happens while the touch stays in place; it appears only after the drag moves 10
		// pixels.
		Assert.DoesNotContain("NewGame", Play.Log.ToString());
		Play.Touch(EventType.MouseDrag, at + new Vector3(10, 0));
		Play.Wait(0.05f);
		Assert.Contains("OnButtonClicked   NewGame", Play.Log.ToString());
	}
}
