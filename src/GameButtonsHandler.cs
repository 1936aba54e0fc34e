/*
 * Routes taps on in-game 3D buttons to game actions: pausing and resuming play, toggling sound and
 * music, reloading the level, going back to the main menu, opening share pages and firing a timed
 * power-up. OnButtonClicked switches on the tapped object's name and logs an analytics event. It
 * then uses the pause helpers, which flip GameWorld.m_bGamePause, swap the pause button for a
 * pause menu instance and set Time.timeScale to 0 or 1. Update sends the Escape key through the
 * same pause and resume path. The power-up drives a gravity flag that is exposed through
 * CanResetGravity.
 */
using UnityEngine;
using System.Collections;
using Analytics;
using System.Collections.Generic;

public class GameButtonsHandler : ButtonClickProcessor {

	/// <summary>
	/// Set in Awake only while it holds no live handler, so a second instance in the same scene
	/// does not replace it.
	/// </summary>
	public static GameButtonsHandler buttonsHandler;
	public PluginHandler m_PluginHandlerScript;
	public GameObject pauseButton;
	public GameObject pauseRootPrefab;
	public GameObject gameOverRootPrefab;
	/// <summary>
	/// Live copy of pauseRootPrefab, created by OnGamePause and destroyed by OnGameContinue; only
	/// the latest copy is tracked.
	/// </summary>
	public GameObject pauseRoot;
	public GameObject gameOverRoot;
	private string levelName;

	//BG music
	public AudioClip musicBg;
	AudioSource musicAudio;
	public AudioClip buttonSound;
	AudioSource buttonAudio;
	public GameObject powerUpObject;
	/// <summary>
	/// False while the power-up runs and set back to true when its 4 seconds end.
	/// </summary>
	public bool resetGavityForAllObject;
    /// <summary>
    /// Blocks a second power-up while the 4-second coroutine is still running.
    /// </summary>
    public bool powerUpButtonClicked;
	
	void Awake(){
		if(!buttonsHandler){
			buttonsHandler = this;
		}
	}

	// Use this for initialization
	void Start () {
		// Two separate sources, so a one-shot click sound can play without stopping the looping
		// background music.
		musicAudio = gameObject.AddComponent<AudioSource>();
		musicAudio.volume = 0.9f;
		musicAudio.loop = true;
		musicAudio.clip = musicBg;
		buttonAudio = gameObject.AddComponent<AudioSource>();
		buttonAudio.volume = 1.0f;
		buttonAudio.loop = false;
		buttonAudio.clip = buttonSound;
		if(PlayerData.playerData.musicState)//sets music properly in transition after level loads
		{
			musicAudio.Play();
		}
        powerUpButtonClicked = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		//pause and unpause menu.
		if ((Input.GetKeyDown(KeyCode.Escape))&&pauseButton.activeSelf)
		{
			// Escape acts as the pause button while that button is showing; the music is paused
			// separately because timeScale 0 does not stop an AudioSource.
			OnGamePause();
			if(musicAudio.isPlaying)
			{
				musicAudio.Pause();
			}
		}
		else if ((Input.GetKeyDown(KeyCode.Escape))&&!pauseButton.activeSelf && Time.timeScale==0)
		{
			// Escape resumes only when the pause button is hidden and time is frozen, which is the
			// state OnGamePause leaves behind.
			OnGameContinue();
			if(PlayerData.playerData.musicState) musicAudio.Play();//sets music properly in transition after level loads
		}


	}

	/// <summary>
	/// Overrides of ButtonClickProcessor callbacks left empty; this handler reacts only to clicks.
	/// </summary>
	public override void DragEnd(GameObject _obj)
	{
	}
	
	public override void ButtonSelected(GameObject _obj)
	{
	}
	
	public override void DragStarted(GameObject _obj)
	{
	}

	/// <summary>
	/// Dispatches on the clicked object's name, so renaming a button in the scene disconnects it
	/// from its case; an unknown name matches no case and only the debug log runs.
	/// </summary>
	public override void OnButtonClicked(GameObject _obj)
	{
		string m_sObjectName = _obj.name;
		Debug.Log("OnButtonClicked   " + m_sObjectName);
		switch (m_sObjectName)
		{
		case "SoundButton":
			//Flurry
			Analytics.Flurry.Instance.LogEvent("SfxMenu", new Dictionary<string,string>(){
				{ "sSound", m_sObjectName }});
			// Flips the button's own texture state first, then PlayerData flips the stored
			// setting.
			_obj.GetComponent<Button3D>().OnToggle();
			PlayerData.playerData.setSfxState();
			break;
			
		case "MusicButton":
			//Flurry
			Analytics.Flurry.Instance.LogEvent("SfxMenu", new Dictionary<string,string>(){
				{ "sMusic", m_sObjectName }});
			_obj.GetComponent<Button3D>().OnToggle();
			PlayerData.playerData.setMusicState();
			break;
		case "PauseButton":
			//Flurry
			Analytics.Flurry.Instance.LogEvent("GamePlay", new Dictionary<string,string>(){
				{ "igPause", m_sObjectName }});
			// Same pause path as Escape, plus the click sound when effects are enabled.
			OnGamePause();
			if(musicAudio.isPlaying)
			{
				musicAudio.Pause();
			}	

			if(PlayerData.playerData.sfxState == true)
			{
				buttonAudio.Play();
			}
			
			break;
		case "PauseContinue":
			//Flurry
			Analytics.Flurry.Instance.LogEvent("PauseMenu", new Dictionary<string,string>(){
				{ "pContinue", m_sObjectName }});
			_obj.GetComponent<Button3D>().ChangeToOffTexture();
			OnGameContinue();
			if(PlayerData.playerData.musicState)
			{
				musicAudio.Play();
			}
			if(PlayerData.playerData.sfxState == true)
			{
				buttonAudio.Play();
			}	
			break;
		case "PauseReplay":
			//Flurry
			Analytics.Flurry.Instance.LogEvent("PauseMenu", new Dictionary<string,string>(){
				{ "pReplay", m_sObjectName }});
			_obj.GetComponent<Button3D>().ChangeToOffTexture();
			// Reloads the current scene by name without resetting timeScale; the new scene relies
			// on GameWorld.Start setting it back to 1.
			Application.LoadLevel(Application.loadedLevelName);
			if(PlayerData.playerData.sfxState == true)
			{
				buttonAudio.Play();
			}
			break;
		case "Restart":
			//Flurry
			Analytics.Flurry.Instance.LogEvent("GamePlay", new Dictionary<string,string>(){
				{ "igRestart", m_sObjectName }});
			// Drops the fruit menu items first; the reload then waits 0.5 s in RestartLevel,
			// giving the drop time to play.
			DropFruits();
			RestartLevel();
			break;
		case "MainMenu":
			//Flurry
			Analytics.Flurry.Instance.LogEvent("MainMenu", new Dictionary<string,string>(){
				{ "mmHome", m_sObjectName }});
			DropFruits();
			GoToMainMenu();
			break;
		case "FbScore":
			//Flurry
			Analytics.Flurry.Instance.LogEvent("Social", new Dictionary<string,string>(){
				{ "fb_Social", m_sObjectName }});
			// Opens a share dialog in the browser with the current level score placed into the
			// message text.
			Application.OpenURL(
				"http://www.facebook.com/dialog/feed?" +
				"app_id=YOUR_FACEBOOK_APP_ID&" + 
				"link=https://play.google.com/store/apps/details?id=com.ixvevia.fruit"+
				"&name=I'm%20currently%20playing%20Fruit%20Slice%20by%20dMobi.%20And%20I%20scored:%20"+
				ScoreManager.levelScore +
				"&caption=Fruit%20Slice%20" +
				"&description=Cut%20juicy%20fruits%20with%20different%20knifes%20in%205%20different%20awesome%20levels"+
				"&redirect_uri=https://www.facebook.com/");
			if(PlayerData.playerData.sfxState == true)
			{
				buttonAudio.Play();
			}
			break;
		case "TwScore":
			//Flurry
			Analytics.Flurry.Instance.LogEvent("Social", new Dictionary<string,string>(){
				{ "tw_Social", m_sObjectName }});
			Application.OpenURL(
		              "http://twitter.com/intent/tweet?" +
		              "source=webclient&" +
		              "text=I'm%20currently%20playing%20Fruit%20Slice%20by%20dMobi.%20And%20I%20scored:%20"+
				ScoreManager.levelScore + "%20Check%20it%20out%20:%20https://play.google.com/store/apps/details?id=com.ixvevia.fruit");
			if(PlayerData.playerData.sfxState == true)
			{
				buttonAudio.Play();
			}
			break;
		case "PauseExit":
			//Flurry
			Analytics.Flurry.Instance.LogEvent("GamePlay", new Dictionary<string,string>(){
				{ "igExit", m_sObjectName }});
			// Leaving from the pause menu clears the stored bomb diffuser and loads the menu at
			// once, with no 0.5 s delay.
			PlayerData.playerData.SetBombDiffuser(0);
			if(PlayerData.playerData.sfxState == true)
			{
				buttonAudio.Play();
			}
			ShowMainMenu();
			break;

		case "PowerUpButton":
			//Flurry
			Analytics.Flurry.Instance.LogEvent("GamePlay", new Dictionary<string,string>(){
				{ "igPowerUp", m_sObjectName }});
			// After game over the tap is only logged; the texture, sound and power-up are skipped.
			if(GameWorld.m_bGameOver)
			{
				return;
			}
			_obj.GetComponent<Button3D>().ChangeToOffTexture();	
			if(PlayerData.playerData.sfxState == true)
			{
				buttonAudio.Play();
			}	
			// Only the first tap starts the power-up; taps within the next 4 seconds still change
			// the texture and play the sound but do not restart the timer.
			if(!powerUpButtonClicked)
			{
				powerUpButtonClicked=true;
				SetResetGravity(false);
				StartCoroutine(StartPowerUpAnimation());
			}
			break;
		}
		
	}
	
	/// <summary>
	/// WaitForSeconds counts scaled time, so a pause at timeScale 0 stretches the 4 seconds;
	/// afterwards the flag and gravity are restored and the button shows its active texture again.
	/// </summary>
	IEnumerator StartPowerUpAnimation() {
        yield return new WaitForSeconds(4f);
		powerUpButtonClicked=false;
        SetResetGravity(true);
		powerUpObject.GetComponent<Button3D>().ChangeToActiveTexture();
	}
	
	/// <summary>
	/// Clears the gravity flag after 0.04 s of scaled time.
	/// </summary>
	IEnumerator AllowResetGravity() {
        yield return new WaitForSeconds(0.04f);
		SetResetGravity(false);
	}
	
	public void SetResetGravity(bool a_val)
	{
		this.resetGavityForAllObject = a_val;
	}
	public bool CanResetGravity()
	{
		return this.resetGavityForAllObject;
	}
	
	
	/// <summary>
	/// Sends DropDown to every active object tagged FruitMenu, then hides every object tagged
	/// Rings.
	/// </summary>
	private void DropFruits()
	{
		GameObject[] ListMenu = GameObject.FindGameObjectsWithTag("FruitMenu");
		for (int i = 0; i < ListMenu.Length; ++i)
		{
			if (ListMenu[i].activeSelf)
			{
				ListMenu[i].GetComponent<FruitMenu>().SendMessage("DropDown");
			}
		}
		
		ListMenu = GameObject.FindGameObjectsWithTag("Rings");
		for (int i = 0; i < ListMenu.Length; ++i)
		{
			ListMenu[i].SetActive(false);
		}
	}

	/// <summary>
	/// Sets the shared pause flag that GameWorld and JackSlice check, hides the pause button and
	/// shows a fresh pause menu; timeScale 0 also freezes Invoke and WaitForSeconds timers.
	/// </summary>
	void OnGamePause()
	{
		GameWorld.m_bGamePause=true;
		pauseButton.SetActive(false);
		pauseRoot = (GameObject)Instantiate(pauseRootPrefab); 
		Time.timeScale=0;
	}
	void OnGameContinue()
	{
		GameWorld.m_bGamePause=false;
		pauseButton.SetActive(true);
		Destroy (pauseRoot);
		Time.timeScale=1;
	}
	/// <summary>
	/// Restores normal time before the 0.5 s Invoke, because Invoke runs on scaled time and would
	/// never fire at timeScale 0.
	/// </summary>
	void GoToMainMenu()
	{
		Time.timeScale=1;
		Invoke("ShowMainMenu", 0.5f);
	}


	/// <summary>
	/// Refreshes ad banners and a full-screen ad through the plugin handler when one is assigned,
	/// then loads the MainMenu scene with time running normally.
	/// </summary>
	void ShowMainMenu()
	{
		
		if(m_PluginHandlerScript != null){
			Debug.Log("*******************************");
			m_PluginHandlerScript.DeleteBanner();
			m_PluginHandlerScript.LoadBanner(2,5);
			m_PluginHandlerScript.LoadFullScreenAd();
		}
		Time.timeScale=1;
		Application.LoadLevel("MainMenu");

	}

	void RestartLevel()
	{
		// Defers ShowLevel by 0.5 s of scaled time.
		Invoke("ShowLevel", 0.5f);
	}
	void ShowLevel()
	{
		Debug.Log("******************************* loaded = "+Application.loadedLevelName);
		Application.LoadLevel(Application.loadedLevelName);
	}

}
