/*
 * Plays whole levels in-process and checks game rules through their visible effects: timers,
 * waves, slicing and scores, combos, bombs, the jack, power-ups, pause and game over. Flying and
 * OnScreen find live fruit to target. DragThrough and Chilli build swipes and controlled pieces,
 * and Over drives a level to its end. Tests that depend on random waves seed Random first, so the
 * same fruit appears at the same times on every run.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

public class PlayTests
{
	/// <summary>
	/// Collects every object tagged Fruit that is not yet sliced, including bombs, chillis and
	/// jacks.
	/// </summary>
	static List<Fruit> Flying()
	{
		List<Fruit> list = new List<Fruit>();
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Fruit"))
			if (!go.GetComponent<Fruit>().m_bSliced) list.Add(go.GetComponent<Fruit>());
		return list;
	}

	static Fruit OnScreen()
	{
		// The first check runs before any frame advances; then the loop steps one frame per pass
		// for up to 300 frames. It returns the first plain fruit above y = -3, or null if none
		// rises that far.
		for (int i = 0; i < 300; i++, EngineLoop.Frame())
			foreach (Fruit f in Flying())
				if (f.transform.position.y > -3 && !f.m_bIsBomb && !f.m_bIsChilli && !f.m_bIsJack) return f;
		return null;
	}

	[Fact]
	public void LevelStartsWithItsTimeBackgroundAndDiffuserBars()
	{
		GameWorld world = Play.Level();
		Assert.Equal(120, world.m_fGameTime);
		// Level 1 shows only the first of five backgrounds and, with no diffuser, every diffuser
		// bar is hidden.
		Assert.Equal(new[] { true, false, false, false, false }, world.bgList.ConvertAll(b => b.activeSelf).ToArray());
		Assert.All(world.bombDiffuserChildList, bar => Assert.False(bar.activeSelf));
		// Only the log after the level's scene line is searched, so the banner delete must come
		// from the level itself, not the menu.
		Assert.Contains("DeleteBannerAd", Play.Log.ToString().Substring(Play.Log.ToString().IndexOf("scene: BasicLevel_001")));
		Play.Wait(1.1f);
		// 120 s minus the 1.1 s waited shows as 01:59.
		Assert.Equal("01:59", world.m_Time.text);

		// Level 3 with one diffuser shows the third background, gives 180 s and lights every bar.
		world = Play.Level(3, 1);
		Assert.True(world.bgList[2].activeSelf && !world.bgList[0].activeSelf);
		Assert.Equal(180, world.m_fGameTime);
		Assert.All(world.bombDiffuserChildList, bar => Assert.True(bar.activeSelf));
	}

	[Fact]
	public void WavesRiseFallAndGoBackToThePoolWithChilliJackAndBombs()
	{
		Random.InitState(7);
		Play.Level();
		Play.Wait(1.05f);
		List<Fruit> wave = Flying();
		Assert.InRange(wave.Count, 1, 4);
		Fruit fruit = wave[0];
		// Wave fruit starts below y = -7, rises above -4 within a second, and three seconds later
		// is inactive and back in a pool's free list.
		Assert.True(fruit.transform.position.y < -7);
		Play.Wait(1);
		Assert.True(fruit.transform.position.y > -4);
		Play.Wait(3);
		Assert.False(fruit.gameObject.activeSelf);
		Assert.Contains(PoolManager.Instance.PrefabPoolCollection, pool => pool.free.Contains(fruit.gameObject));
		Play.Wait(4);
		Assert.NotNull(Play.Find("Chilli(Clone)"));

		Play.Wait(4);
		// No jack exists before the 510 points are added; within 3.1 s afterwards one appears and
		// the jackAdded flag is set.
		Assert.Null(Play.Find("Jack(Clone)0"));
		ScoreManager.instance.AddScore(510);
		Play.Wait(3.1f);
		Assert.NotNull(Play.Find("Jack(Clone)0"));
		Assert.True(GameWorld.jackAdded);
	}

	[Fact]
	public void BombsComeByLevel()
	{
		Random.InitState(1);
		Play.Level(5);
		Play.Wait(12);
		Assert.NotNull(Play.Find("Bomb(Clone)"));
	}

	[Fact]
	public void ASwipeSlicesAFruitScoresAndMarksTheWall()
	{
		Random.InitState(2);
		Play.Level();
		Play.Wait(1.05f);
		Fruit fruit = OnScreen();
		Play.Swipe(fruit.gameObject);
		Assert.True(fruit.m_bSliced);
		// A sliced fruit moves to layer 9, turns on its first half's Slice and scores 5, shown in
		// both the running-score and high-score texts.
		Assert.Equal(9, fruit.gameObject.layer);
		Assert.True(fruit.transform.GetChild(0).GetComponent<Slice>().isActive);
		Assert.Equal(5, ScoreManager.levelScore);
		Assert.Equal("Running Score: 5", Play.Find("RunningScore").GetComponent<TextMesh>().text);
		Assert.Equal("High Score: 5", Play.Find("HighScore").GetComponent<TextMesh>().text);
		Assert.NotNull(Play.Find("WallMark(Clone)"));
		// Over 0.3 s the two halves must move more than 0.5 further apart along x.
		float apart = fruit.transform.GetChild(1).position.x - fruit.transform.GetChild(0).position.x;
		Play.Wait(0.3f);
		Assert.True(fruit.transform.GetChild(1).position.x - fruit.transform.GetChild(0).position.x > apart + 0.5f);
	}

	static void DragThrough(params Fruit[] fruits)
	{
		// The press starts 40 pixels left of the first fruit, and the stroke then drags through
		// each fruit in order and releases on the last, so all are cut in one swipe.
		Play.Touch(EventType.MouseDown, Play.OnScreen(fruits[0].gameObject) - new Vector3(40, 0));
		foreach (Fruit f in fruits) Play.Touch(EventType.MouseDrag, Play.OnScreen(f.gameObject));
		Play.Touch(EventType.MouseUp, Play.OnScreen(fruits[fruits.Length - 1].gameObject));
	}

	static Fruit Chilli(float x)
	{
		// The chilli flag is set before Place, which steps a frame and holds the piece still at
		// height 0.
		GameObject chilli = (GameObject)Object.Instantiate(GameWorld.instance.m_ChilliPrefab);
		chilli.GetComponent<Fruit>().m_bIsChilli = true;
		return Play.Place(chilli, x, 0);
	}

	[Fact]
	public void ThreeFruitInOneSwipeGiveAComboAndChilliCountOnce()
	{
		Play.Level();
		// Each Place steps a frame, so the three fruits sit still at x = -3, 0 and 3 before the
		// swipe.
		DragThrough(Play.Place("Apple", -3, 0), Play.Place("Banana", 0, 0), Play.Place("Cherry", 3, 0));
		Play.Wait(0.55f);
		// The three fruits score 5 + 10 + 15 = 30, plus a bonus of 3 × 5 for three in one swipe,
		// giving 45.
		Assert.Equal(5 + 10 + 15 + 3 * 5, ScoreManager.levelScore);
		Assert.True(Play.Find("ComboText(Clone)").transform.GetChild(0).gameObject.activeSelf);

		DragThrough(Chilli(-2));
		Play.Wait(0.55f);
		// One chilli alone takes 5 off: 45 − 5 = 40.
		Assert.Equal(45 - 5, ScoreManager.levelScore);
		DragThrough(Chilli(-2), Chilli(2));
		Play.Wait(0.55f);
		// Two chillis in one swipe add 30: 40 + 30 = 70.
		Assert.Equal(40 + 30, ScoreManager.levelScore);
	}

	[Fact]
	public void ABombTakesADiffuserBarOrEndsTheGame()
	{
		GameWorld world = Play.Level(1, 1);
		world.SendMessage("AddBomb");
		Fruit bomb = Play.Place(Play.Find("Bomb(Clone)"), 0, 0);
		Play.Swipe(bomb.gameObject);
		Play.Swipe(bomb.gameObject);
		// After two swipes on the same bomb with one diffuser, the count reads 3 and bar 3 is off
		// while bar 2 stays lit.
		Assert.Equal(3, world.bombDiffuserNum);
		Assert.False(world.bombDiffuserChildList[3].activeSelf);
		Assert.True(world.bombDiffuserChildList[2].activeSelf);
		Assert.False(GameWorld.m_bGameOver);

		// With no diffusers left, the next bomb hit ends the game. The test then expects vibration
		// and a fade above half alpha after 1 s, the game-over text after another second, and the
		// game-over screen 2 s later.
		world.bombDiffuserNum = 0;
		Play.Wait(1.3f);
		Play.Swipe(bomb.gameObject);
		Assert.True(GameWorld.m_bGameOver && world.bombHit);
		Play.Wait(1);
		Assert.Contains("Vibrate", Play.Log.ToString());
		Assert.True(Play.Find("FadeEffect").GetComponent<Renderer>().material.color.a > 0.5f);
		Play.Wait(1);
		Assert.NotNull(Play.Find("GameOverText"));
		Play.Wait(2);
		Assert.NotNull(Play.Find("GameOver"));
	}

	[Fact]
	public void TheJackIsPinnedTakesHitsAndBurstsToTheCorners()
	{
		GameWorld world = Play.Level();
		world.SendMessage("AddJack");
		GameObject jack = Play.Find("Jack(Clone)0");
		Play.Wait(1.3f);
		// 1.3 s after being added, the jack is pinned by frozen position.
		Assert.Equal(RigidbodyConstraints.FreezePosition, jack.GetComponent<Rigidbody>().constraints);
		Play.Swipe(jack);
		Play.Wait(0.2f);
		Play.Swipe(jack);
		// Two swipes 0.2 s apart score 10 each, so 20 in all, and the hit counter reads "2 HITS!".
		Assert.Equal(20, ScoreManager.levelScore);
		Assert.Equal("2 HITS!", world.m_hitsText.text);
		Assert.True(JackFade.jackFade.fadeIn || JackFade.jackFade.fadeOut);
		Play.Wait(7.6f);
		Transform piece = jack.transform.GetChild(3);
		// After 7.6 s the jack bursts: a piece flies at a speed of 15 to 25 with its trail on, and
		// the jack is gone 0.6 s later.
		Assert.InRange(piece.GetComponent<Rigidbody>().velocity.magnitude, 15, 25);
		Assert.True(piece.GetComponent<TrailRenderer>().enabled);
		Assert.False(GameWorld.jackAdded);
		Play.Wait(0.6f);
		Assert.False(jack.activeSelf);
	}

	[Fact]
	public void PowerUpFreezesSlowPiecesForFourSecondsAndNotAfterGameOver()
	{
		Play.Level();
		Fruit chilli = Chilli(0);
		// Place left the chilli kinematic, so it is set moving again and re-initialised before the
		// power-up is clicked.
		chilli.GetComponent<Rigidbody>().isKinematic = false;
		chilli.Initialize();
		Play.Click(Play.Find("PowerUpButton"));
		Assert.True(GameButtonsHandler.buttonsHandler.powerUpButtonClicked);
		Play.Wait(2);
		Assert.True(chilli.GetComponent<Rigidbody>().isKinematic);
		float y = chilli.transform.position.y;
		Play.Wait(1.9f);
		// The freeze holds at 2 + 1.9 = 3.9 s and is over at 4.1 s, when the click flag also
		// clears.
		Assert.Equal(y, chilli.transform.position.y);
		Play.Wait(0.2f);
		Assert.False(chilli.GetComponent<Rigidbody>().isKinematic);
		Assert.False(GameButtonsHandler.buttonsHandler.powerUpButtonClicked);

		// Once the game is over, the button ignores clicks.
		GameWorld.m_bGameOver = true;
		Play.Click(Play.Find("PowerUpButton"));
		Assert.False(GameButtonsHandler.buttonsHandler.powerUpButtonClicked);
	}

	[Fact]
	public void PauseStopsTimeAndItsButtonsResumeToggleAndExit()
	{
		GameWorld world = Play.Level(1, 1);
		AudioSource music = Play.Find("InputHandler").GetComponents<AudioSource>()[0];
		Play.Click(Play.Find("PauseButton"));
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Play.Find("PauseScreen(Clone)"));
		Assert.False(music.isPlaying);
		float left = world.m_fGameTime;
		Play.Wait(1.5f);
		// With the time scale at 0, the level's remaining time does not change across 1.5 s of
		// waiting.
		Assert.Equal(left, world.m_fGameTime);
		Play.Click(Play.Find("PauseContinue"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(music.isPlaying);
		// Escape toggles pause on and off; 0.1 s after resuming, the pause screen is gone.
		Play.Key();
		Assert.Equal(0, Time.timeScale);
		Play.Key();
		Assert.Equal(1, Time.timeScale);
		Play.Wait(0.1f);
		Assert.Null(Play.Find("PauseScreen(Clone)"));

		Play.Key();
		Play.Click(Play.Find("SoundButton"));
		Play.Click(Play.Find("MusicButton"));
		// Sound and music switched off from the pause screen must stay off in saved data: after
		// exit, the menu's sound button shows its off texture. Exiting also clears the diffuser
		// count.
		Assert.False(PlayerData.playerData.sfxState || PlayerData.playerData.musicState);
		Play.Click(Play.Find("PauseExit"));
		Assert.Equal(0, PlayerData.playerData.GetBombDiffuser());
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Play.Wait(0.1f);
		Assert.Equal("SoundButtonOff", Play.Find("SoundButton").GetComponent<Renderer>().material.mainTexture.name);
	}

	[Fact]
	public void PauseReplayRestartsTheLevel()
	{
		Play.Level();
		Play.Click(Play.Find("PauseButton"));
		Play.Click(Play.Find("PauseReplay"));
		Play.Wait(0.1f);
		// Splitting the log on the scene line counts its loads, so 2 means replay loaded the level
		// a second time.
		Assert.Equal(2, Play.Log.ToString().Split("scene: BasicLevel_001").Length - 1);
		Assert.Equal(1, Time.timeScale);
	}

	static GameWorld Over(int score)
	{
		GameWorld world = Play.Level(1, 1);
		ScoreManager.instance.AddScore(score);
		// 0.05 s left runs out within the 1.1 s wait, ending the level with the given score.
		world.m_fGameTime = 0.05f;
		Play.Wait(1.1f);
		return world;
	}

	[Fact]
	public void TimeRunningOutShowsTheScoreAndUnlocksLevels()
	{
		Over(2600);
		Assert.True(GameWorld.m_bGameOver);
		Assert.True(Play.Find("Knife").GetComponent<Knife>().isMenu);
		Assert.NotNull(Play.Find("GameOverText"));
		Play.Wait(1);
		Assert.Null(Play.Find("GameOverText"));
		Assert.Equal("2600", Play.Find("YourScore").GetComponent<TextMesh>().text);
		Assert.Equal(2600, PlayerData.playerData.GetHighScore());
		// A score of 2600 becomes the high score, unlocks 3 levels and enables the diffuser, and
		// the spent diffuser count drops to 0.
		Assert.Equal(3, PlayerData.playerData.GetLevelsUnlocked());
		Assert.Equal(1, PlayerPrefs.GetInt("diffuserActive"));
		Assert.Equal(0, PlayerData.playerData.GetBombDiffuser());
	}

	[Fact]
	public void GameOverButtonsShareRestartAndGoToTheMenu()
	{
		Over(40);
		Play.Wait(1.1f);
		Play.Swipe(Play.Find("FbScore"));
		// Swiping each share button logs an OpenURL whose text carries the score 40.
		Assert.Contains("OpenURL: http://www.facebook.com/dialog/feed?", Play.Log.ToString());
		Assert.Contains("scored:%2040&", Play.Log.ToString());
		Play.Swipe(Play.Find("TwScore"));
		Assert.Contains("OpenURL: http://twitter.com/intent/tweet?source=webclient&text=I'm%20currently%20playing%20Fruit%20Slice%20by%20dMobi.%20And%20I%20scored:%2040%20", Play.Log.ToString());
		Play.Swipe(Play.Find("Restart"));
		Play.Wait(0.4f);
		// After Restart, the game-over screen is still up at 0.4 s and gone by 0.6 s, with the
		// game-over flag cleared.
		Assert.NotNull(Play.Find("GameOver"));
		Play.Wait(0.2f);
		Assert.Null(Play.Find("GameOver"));
		Assert.False(GameWorld.m_bGameOver);

		Over(0);
		Play.Wait(1.1f);
		Play.Swipe(Play.Find("MainMenu"));
		Play.Wait(0.6f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
