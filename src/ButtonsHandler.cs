/*
 * Runs the menu scenes: it builds the main, level-select and store screens from prefabs, switches
 * between them when buttons are clicked or Escape is pressed, and plays the background music and
 * click sound. ButtonClickProcessor calls OnButtonClicked, which routes by the clicked object's
 * name. Most screen changes first call DropFruits and then use Invoke to run a Show method one
 * second later. Each Show method destroys whichever other roots exist, so a non-null root field
 * means that screen is on display.
 */
using UnityEngine;

public class ButtonsHandler : ButtonClickProcessor
{

	public PluginHandler m_PluginHandlerScript;
	public GameObject levelsRootPrefab;
	public GameObject mainRootPrefab;
	public GameObject storeRootPrefab;
	
	
	public GameObject levelsRoot;
	public GameObject mainRoot;
	public GameObject storeRoot;

	/// <summary>
	/// Set in Awake by the first instance only, so any later instance leaves this reference
	/// pointing at the first one.
	/// </summary>
	public static ButtonsHandler buttonsHandler;
	private string levelName;
	public AudioClip  musicBg;
	private AudioSource musicAudio;
	
	public AudioClip buttonSound;
	AudioSource buttonAudio;

	
	void Awake()
	{
		if (!buttonsHandler)	
		{
			buttonsHandler=this;
		}					
	}
	void Start () 
	{		

		// LoadLevel loads the scene with this name. SelectLevel's parameter of the same name hides
		// this field, so clicking a level button does not change which scene loads.
		levelName = "BasicLevel_001";
		mainRoot = (GameObject)Instantiate(mainRootPrefab);
		
		// Two AudioSources on this object: a looping music track and a non-looping click. The
		// music starts here only if the saved music setting is on.
		musicAudio=gameObject.AddComponent<AudioSource>();
		musicAudio.volume=0.9f;
		musicAudio.loop=true;
		musicAudio.clip=musicBg;

		buttonAudio=gameObject.AddComponent<AudioSource>();
		buttonAudio.volume=1f;
		buttonAudio.loop=false;
		buttonAudio.clip=buttonSound;
		
		if (PlayerData.playerData.musicState)
		{
			 musicAudio.Play();
		}
	}
	
	void Update () 
	{
		// Checked in order: on the main screen Escape quits. On the levels or store screen it
		// destroys both of those roots and rebuilds the main screen at once, with no one-second
		// delay.
		if (Input.GetKeyDown(KeyCode.Escape) && mainRoot)
		{
			Application.Quit();	
		}
		else if (Input.GetKeyDown(KeyCode.Escape) && levelsRoot)
		{
			if (levelsRoot)
			{				
				DestroyImmediate(levelsRoot.gameObject);
				levelsRoot = null;
			}
			if (storeRoot)
			{				
				DestroyImmediate(storeRoot.gameObject);
				storeRoot = null;
			}
			mainRoot = (GameObject)Instantiate(mainRootPrefab);
		}
		else if (Input.GetKeyDown(KeyCode.Escape) && storeRoot)
		{
			if (levelsRoot)
			{				
				DestroyImmediate(levelsRoot.gameObject);
				levelsRoot = null;
			}
			if (storeRoot)
			{				
				DestroyImmediate(storeRoot.gameObject);
				storeRoot = null;
			}   
			mainRoot = (GameObject)Instantiate(mainRootPrefab);
		}   
	}
		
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
	/// Routing is by GameObject name, so renaming a button in the scene stops its case from
	/// matching. Names with no case do nothing beyond the log line.
	/// </summary>
	public override void OnButtonClicked(GameObject _obj)
	{
		string buttonName=_obj.name;
		
		Debug.Log("OnButtonClicked   "+buttonName);
		
		switch (buttonName)
		{
			case "SoundButton":
			_obj.GetComponent<Button3D>().OnToggle();
			// The setting is flipped before it is tested, so the click plays only when sound has
			// just been turned on.
			PlayerData.playerData.setSfxState();
			if (PlayerData.playerData.sfxState)
			{
				buttonAudio.Play();
			}
					
			break;
			
			case "MusicButton":
			_obj.GetComponent<Button3D>().OnToggle();
			// After the flip, music starts when the setting is on, or stops if it is playing. The
			// click then follows the separate sound setting.
			PlayerData.playerData.setMusicState();
			if (PlayerData.playerData.musicState)
			{
				musicAudio.Play();
			}
			else if(musicAudio.isPlaying)
			{
				musicAudio.Stop();	
			}
			if (PlayerData.playerData.sfxState)
			{
				buttonAudio.Play();
			}
			break;
			
			case "NewGame":	
			DropFruits();
			GoToLevels();
			break;
			
			case "Store":
			
			if(m_PluginHandlerScript != null)
			{
				// The banner is removed before the store opens. ShowMainScreen loads it again on
				// the way back.
				m_PluginHandlerScript.DeleteBanner();
			}
			
			DropFruits();
			GoToStore();
			break;
			
			
			case "FaceBook":        
			// Opens a share page in the external browser, then returns to the main screen after
			// the usual delay.
			Application.OpenURL("http://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&link=https://play.google.com/store/apps/details?id=com.ixvevia.fruit"+
			                    "&name=I'm%20currently%20playing%20Fruit%20Slice%20by%20dMobi."+
			                    "Check%20this%20awesome%20game%20out!&caption=Fruit%20Slice%20"+
			                    "&description=Cut%20juicy%20fruits%20with%20different%20knifes%20in%205%20different%20awesome%20levels"+
			                    "&redirect_uri=https://www.facebook.com/");
			GoToMainScreen();
			break;                            
			
			
			case "StoreDiffuser":
			DropFruits();
			PlayerData.playerData.SetBombDiffuser(1);
			GoToLevels();
			break;
			
			case "Level1":
			case "Level2":
			case "Level3":
			case "Level4":
			case "Level5":
			DropFruits();
			SelectLevel(buttonName);
			break;
			
			case "LevelBack":
			case "StoreBack":
			DropFruits();
			GoToMainScreen();
			break;
			
			case "Knife_Shiny":
			case "Knife_Real":
			case "Knife_Magic":
			// The StoreHandler is taken from the root of the clicked button's hierarchy, so knife
			// buttons must sit under an object that carries one.
			_obj.transform.root.gameObject.GetComponent<StoreHandler>().OnKnifeClicked(_obj);
			
			if (PlayerData.playerData.sfxState)
			{
				buttonAudio.Play();
			}
			break;
			
			case "PauseContinue":
			_obj.GetComponent<Button3D>().ChangeToOffTexture();
			// Clears the shared static pause flag so the game resumes.
			GameWorld.m_bGamePause=false;
			break;
			
			case "PauseReplay":
			_obj.GetComponent<Button3D>().ChangeToOffTexture();
			
			break;
		}
	}
	void DropFruits()
	{		
		// Runs before each screen change so that, during the one-second delay, visible menu fruits
		// receive DropDown and every ring is hidden.
		GameObject[] fruitsMenu=GameObject.FindGameObjectsWithTag("FruitMenu");
		for(int i=0; i<fruitsMenu.Length; i++)
		{
			if (fruitsMenu[i].activeSelf)
			{
				fruitsMenu[i].GetComponent<FruitMenu>().SendMessage("DropDown");
			}
		}
		GameObject[] rings=GameObject.FindGameObjectsWithTag("Rings");
		for(int i=0; i<rings.Length; i++)
		{
			
			rings[i].SetActive(false);
		}
		
	}
	void SelectLevel(string levelName)
	{
		int lvl=0;
		// The level number is the name's last character: "Level3" gives 3. If parsing fails, lvl
		// stays 0.
		int.TryParse(levelName[levelName.Length-1].ToString(), out lvl);
		PlayerData.playerData.SetLevel(lvl);
		// Invoke looks the method up by its string name, so renaming LoadLevel breaks this call
		// without a compile error.
		Invoke("LoadLevel", 1);
	}
	void LoadLevel()
	{		
		Application.LoadLevel(levelName);
	}
	
	void GoToLevels()
	{
		Invoke("ShowLevels", 1);
	}
	void ShowLevels()
	{
		// The new root is created before the old ones are removed. Main is removed with Destroy,
		// which finishes at the end of the frame, and store is removed with DestroyImmediate.
		levelsRoot = (GameObject)Instantiate(levelsRootPrefab);
		if (mainRoot)
		{	
			Destroy(mainRoot.gameObject);
			mainRoot = null;
		}
		if (storeRoot)
		{				
			DestroyImmediate(storeRoot.gameObject);
			storeRoot = null;
		}
	}
	void GoToMainScreen()
	{
		Invoke("ShowMainScreen", 1);
	}
	void ShowMainScreen()
	{
		if (mainRoot)
		{	
			DestroyImmediate(mainRoot.gameObject);
			mainRoot = null;
		}
		if (levelsRoot)
		{
			DestroyImmediate(levelsRoot.gameObject);	
			levelsRoot=null;
		}
		if (storeRoot)
		{				
			DestroyImmediate(storeRoot.gameObject);
			storeRoot = null;
		}
		
		mainRoot = (GameObject)Instantiate(mainRootPrefab);
		  // Ads are refreshed only when a plugin handler is assigned: the old banner is deleted, a
		  // new one is loaded with arguments 2 and 5, and a full-screen ad is requested.
		  if (m_PluginHandlerScript != null)
		{ 
			m_PluginHandlerScript.DeleteBanner();
			m_PluginHandlerScript.LoadBanner(2, 5);
 			m_PluginHandlerScript.LoadFullScreenAd();        
		}	
	}
	
	void GoToStore()
	{
		Invoke("ShowStoreScreen", 1);
	}
	void ShowStoreScreen()
	{
		// Mirrors ShowLevels: the store root is built first, then the main and levels roots are
		// removed at once.
		storeRoot = (GameObject)Instantiate(storeRootPrefab);
		if (mainRoot)
		{	
			DestroyImmediate(mainRoot.gameObject);
			mainRoot = null;
		}
		if (levelsRoot)
		{
			DestroyImmediate(levelsRoot.gameObject);	
			levelsRoot=null;
		}
    
	}
}
