/*
 * Checks single game parts one at a time: the frame-rate label, background scaling, effect
 * scripts, wall marks, combo text, fades and objects that outlive a scene. Each test starts
 * through Play, which gives it a fresh engine and preference file. It then moves game time forward
 * with Play.Wait or single frames and reads component state.
 */
using UnityEngine;
using Xunit;

public class PartsTests
{
	[Fact]
	public void FpsDisplayShowsTheFrameRateInItsColour()
	{
		Play.Level();
		GUIText text = Play.Find("FPSDisplay").GetComponent<GUIText>();
		// Colours are compared through their printed ToString form, so the check uses rounded
		// components rather than exact floats.
		Assert.Equal("60.00 FPS", text.text);
		Assert.Equal(Color.magenta.ToString(), text.material.color.ToString());
	}

	[Fact]
	public void BackgroundsFitTheScreensShape()
	{
		GameWorld world = Play.Level();
		// At the default screen the first background is 26 wide; at 1280 by 600 it must become
		// 32.5, which is 26 × 1.25.
		Assert.Equal(26, world.bgList[0].transform.localScale.x, 3);
		Screen.SetResolution(1280, 600, true);
		Application.LoadLevel("BasicLevel_001");
		// Two frames after the load, as Play.Level does, before the new scene's objects are read.
		EngineLoop.Frame();
		EngineLoop.Frame();
		Assert.Equal(32.5f, GameWorld.instance.bgList[0].transform.localScale.x, 3);
		// Height must keep the 15-to-26 shape: with a width of 32.5, the height is 32.5 × 15 / 26
		// = 18.75.
		Assert.Equal(GameWorld.instance.bgList[0].transform.localScale.y, GameWorld.instance.bgList[0].transform.localScale.x * 15 / 26, 3);
	}

	[Fact]
	public void MenuBackgroundIsWidenedAgainstItsFourByThreeReference()
	{
		Play.Menu();
		GameObject background = Play.Find("Background");
		// Expected width is 30 × 1.28 = 38.4, while the height stays at 20.
		Assert.Equal(30 * 1.28f, background.transform.localScale.x, 3);
		Assert.Equal(20, background.transform.localScale.y, 3);
		Assert.Equal("MenuBackground", background.GetComponent<Renderer>().material.mainTexture.name);
	}

	[Fact]
	public void EffectsRotateAnimateFadeAndGo()
	{
		Play.Menu();
		// The logo animation is idle right after the menu opens and is expected to play "New
		// Animation" about two seconds later.
		Assert.Null(Play.Find("Logo").GetComponent<Animation>().playing);
		GameObject spinner = new GameObject("Spinner");
		spinner.AddComponent<Renderer>();
		Button3D button = spinner.AddComponent<Button3D>();
		// A bare object with a renderer and Button3D is set to rotate at speed 10; after just over
		// one second its forward axis points almost straight down (y near -1 to one decimal).
		button.rotateAround = true;
		button.X = 9;
		button.rotationSpeed = 10;
		Play.Wait(1.01f);
		Assert.Equal(1, spinner.transform.forward.y * -1, 1);
		Play.Wait(1.1f);
		Assert.Equal("New Animation", Play.Find("Logo").GetComponent<Animation>().playing);

		GameObject jackPiece = new GameObject("JackPiece");
		jackPiece.AddComponent<TrailRenderer>();
		JackSlice slice = jackPiece.AddComponent<JackSlice>();
		Play.Wait(0.1f);
		// Before Activate, the slice keeps its trail off and its up axis unchanged; 0.1 s after
		// Activate, the trail is on and the piece has turned.
		Assert.False(jackPiece.GetComponent<TrailRenderer>().enabled);
		Assert.Equal(Vector3.up, jackPiece.transform.up);
		slice.Activate();
		Play.Wait(0.1f);
		Assert.True(jackPiece.GetComponent<TrailRenderer>().enabled);
		Assert.NotEqual(Vector3.up, jackPiece.transform.up);
	}

	[Fact]
	public void WallMarkComboTextAndFadesRunTheirCourse()
	{
		Play.Level();
		Play.Wait(1);
		Fruit fruit = Play.Place("Apple", 0, 0);
		fruit.wallMark(new Vector3(0, 0, 6));
		GameObject mark = Play.Find("WallMark(Clone)");
		// The combo prefab is taken from the knife and instantiated directly so SetText can be
		// driven without a real swipe; a count of 9 turns on child 4.
		ComboTextHandler combo = ((GameObject)Object.Instantiate(Play.Find("Knife").GetComponent<Knife>().m_gComboPrefab)).GetComponent<ComboTextHandler>();
		combo.SetText(9, "");
		Assert.True(combo.transform.GetChild(4).gameObject.activeSelf);
		JackFade.jackFade.startFade(Vector3.zero);
		FadeEffect.fadeEffect.startFade();
		Play.Wait(0.6f);
		// At 0.6 s the combo text has scaled to 1.4 and the jack fade sits between 0.4 and 0.8
		// alpha.
		Assert.Equal(1.4f, combo.transform.localScale.x, 3);
		Assert.InRange(JackFade.jackFade.GetComponent<Renderer>().material.color.a, 0.4f, 0.8f);
		Play.Wait(1);
		// Unity objects convert to false once destroyed, so this checks that the combo text
		// removed itself within 1.6 s.
		Assert.False(combo);
		Assert.True(JackFade.jackFade.fadeOut);
		// The wall mark stays fully opaque for at least 1.6 s, is partly faded by 4.6 s and is
		// gone by about 20.6 s.
		Assert.Equal(1, mark.GetComponent<Renderer>().material.color.a);
		Play.Wait(3);
		Assert.InRange(mark.GetComponent<Renderer>().material.color.a, 0.01f, 0.7f);
		Assert.Equal(0, JackFade.jackFade.GetComponent<Renderer>().material.color.a, 1);
		// Running both fades does not by itself bring up the game-over text.
		Assert.Null(Play.Find("GameOverText"));
		Play.Wait(16);
		Assert.False(mark);
	}

	/// <summary>
	/// An empty subclass lets the singleton base be checked without any game behaviour attached.
	/// </summary>
	class Probe : Analytics.MonoSingleton<Probe> { }

	[Fact]
	public void BannerSingletonAndKeptObjectsLastAsMeant()
	{
		Play.Menu();
		UserClass user = Play.Find("UserClass").GetComponent<UserClass>();
		user.DisplayBanner();
		user.DeleteBanner();
		// EndsWith requires banner load, full-screen ad and banner delete to be the last three log
		// entries, in that order.
		Assert.EndsWith("LoadBanner *************************************************\nLoadFullScreenAd *************************************************\nDeleteBannerAd *************************************************\n", Play.Log.ToString());

		Analytics.Flurry flurry = Analytics.Flurry.Instance;
		Assert.Same(flurry, Analytics.Flurry.Instance);
		// The PlayerData object and the analytics instance must both survive the scene load
		// unchanged.
		GameObject player = PlayerData.playerData.gameObject;
		Application.LoadLevel("BasicLevel_001");
		EngineLoop.Frame();
		EngineLoop.Frame();
		Assert.True(player);
		Assert.Same(flurry, Analytics.Flurry.Instance);

		Probe probe = new GameObject("Placed").AddComponent<Probe>();
		Assert.Same(probe, Probe.Instance);
		// A second Probe destroyed within the frame must not displace the first one as Instance.
		Object.Destroy(new GameObject("Duplicate").AddComponent<Probe>().gameObject);
		EngineLoop.Frame();
		Assert.True(probe);
		Assert.Same(probe, Probe.Instance);
		Application.LoadLevel("MainMenu");
		EngineLoop.Frame();
		// The placed probe does not survive a scene change, yet Instance still yields a live
		// object afterwards.
		Assert.False(probe);
		Assert.True(Probe.Instance);
	}
}
