/*
 * Keeps player settings and progress in PlayerPrefs and exposes them through the static playerData
 * reference; Knife reads sfxState through it. Awake seeds default keys on first run, fills fixed
 * per-level time and point tables, and copies the stored sound and music flags into public bools.
 * The toggles and setters write back to PlayerPrefs. SetLevelsUnlocked derives the unlock count
 * and the store flags from the high score.
 */
using UnityEngine;

public class PlayerData : MonoBehaviour 
{
	public static PlayerData playerData;
	private int highScore;
	
	private int isBombDiffuser;
	private int isSpecialKnife;
	
	
	private int[] levelTime;
	private int[] levelPoints;
	
	public bool sfxState;
	public bool musicState;
	
	private int levelToLoad;
	
	
	
	
	
	void Awake()
	{
		// The first PlayerData to wake becomes the shared reference; later ones still run but are
		// not referenced.
		if(!playerData)
		{
			playerData = this;
		}
		
		// GetInt returns 0 for a missing key, so this block runs until firstTimeUse is stored. All
		// three knives start owned.
		if(PlayerPrefs.GetInt("firstTimeUse") == 0)
		{
			PlayerPrefs.SetInt("LevelsUnlocked", 1);
			
			PlayerPrefs.SetString("SelectedKnife", "Knife_Shiny");
			
			PlayerPrefs.SetInt("Knife_Shiny", 1);
			PlayerPrefs.SetInt("Knife_Real", 1);
			PlayerPrefs.SetInt("Knife_Magic", 1);
			
			PlayerPrefs.SetInt("sfxState", 1);
			PlayerPrefs.SetInt("musicState", 1);
			
			PlayerPrefs.SetInt("highScore", 0);
			PlayerPrefs.SetInt("diffuserActive", 0);
			PlayerPrefs.SetInt("knifeActive", 0);
			
			PlayerPrefs.SetInt("firstTimeUse", 1);
			
			PlayerPrefs.Save();
		}
		
		isSpecialKnife = PlayerPrefs.GetInt("SpecialKnife");
		
		levelTime = new int[5];
		levelTime[0] = 120;
		levelTime[1] = 180;
		levelTime[2] = 180;
		levelTime[3] = 180;
		levelTime[4] = 300;
		
		levelPoints = new int[5];
		levelPoints[0] = 1500;
		levelPoints[1] = 2500;
		levelPoints[2] = 3000;
		levelPoints[3] = 3500;
		levelPoints[4] = 5000;
		
		if(PlayerPrefs.GetInt("sfxState") == 1)
		{
			sfxState = true;
		}
		else
		{
			sfxState = false;
		}
		
		if(PlayerPrefs.GetInt("musicState") == 1)
		{
			musicState = true;
		}
		else
		{
			musicState = false;
		}
		
		
	}
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void setSfxState()
	{
		sfxState = !sfxState;
		
		if(sfxState)
		{
			PlayerPrefs.SetInt("sfxState", 1);
		}
		else
		{
			PlayerPrefs.SetInt("sfxState", 0);
		}
		
		PlayerPrefs.Save();
	}

	public void setMusicState()
	{
		musicState = !musicState;
		
		if(musicState)
		{
			PlayerPrefs.SetInt("musicState", 1);
		}
		else
		{
			PlayerPrefs.SetInt("musicState", 0);
		}
		
		PlayerPrefs.Save();
	}
	
	public int GetHighScore()
	{
		return PlayerPrefs.GetInt("highScore");
	}
	
	public void SetHighScore(int points)
	{
		PlayerPrefs.SetInt("highScore",points);
		PlayerPrefs.Save();
	}
	
	public int GetBombDiffuser()
	{
		return PlayerPrefs.GetInt("BombDiffuser");
	}
	
	public void SetBombDiffuser(int setDiffuser)
	{
		PlayerPrefs.SetInt("BombDiffuser", setDiffuser);
		PlayerPrefs.Save();
	}
	
	public int GetSpecialKnife()
	{
		return PlayerPrefs.GetInt("SpecialKnife");
	}
	
	/// <summary>
	/// Writes without calling Save. SpecialKnife and SoundsState are keys separate from those Awake
	/// seeds.
	/// </summary>
	public void SetSpecialKnife(int knifeState)
	{
		PlayerPrefs.SetInt("SpecialKnife",knifeState);
	}
	
	
	
	public void GetAllData()
	{
		highScore = PlayerPrefs.GetInt("highScore");
		
		isBombDiffuser = PlayerPrefs.GetInt("BombDiffuser");
		isSpecialKnife = PlayerPrefs.GetInt("SpecialKnife");
	}
	
	/// <summary>
	/// The index is 1-based; 0 or below falls back to the first entry.
	/// </summary>
	public int GetLevelTime(int levelIndex)
	{
		if(levelIndex > 0)
			return levelTime[levelIndex-1];
		
		return levelTime[0];
	}
	
	public int GetSoundState()
	{
		return PlayerPrefs.GetInt("SoundsState");
	}
	
	public void SetSoundState(int state)
	{
		PlayerPrefs.SetInt("SoundsState", state);
	}
	
	public int GetLevelsUnlocked()
	{
		return PlayerPrefs.GetInt("LevelsUnlocked");
	}
	
	public int GetLevel()
	{	
		return PlayerPrefs.GetInt("LevelToPlay");
	}
	
	public void SetLevel(int level) 
	{	
		PlayerPrefs.SetInt("LevelToPlay", level);
		PlayerPrefs.Save();
	}
	
	public void UnlockLevel(int level) 
	{	
		PlayerPrefs.SetInt("LevelsUnlocked", level);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Also 1-based, with no guard, so index 0 throws.
	/// </summary>
	public int GetLevelPoints(int levelIndex)
	{
		return levelPoints[levelIndex-1];
	}
	
	public void SetLevelsUnlocked()
	{
		int levelsUnlocked = 1;
		
		int highScore = PlayerPrefs.GetInt("highScore");
		
		// Counts consecutive thresholds met and stops at the first miss. A high score of 2800
		// passes 1500 and 2500 but not 3000, which gives 3 levels and the diffuser flag. The knife
		// flag needs more than 3, so a score of 3000 or more.
		for(int i = 0; i <= 4; i++)
		{
			if(highScore >= levelPoints[i])
				levelsUnlocked++;
			else
				break;
		}
		
		PlayerPrefs.SetInt("LevelsUnlocked", levelsUnlocked);
		if(levelsUnlocked > 1)
		{
			PlayerPrefs.SetInt("diffuserActive",1);
			
			if(levelsUnlocked > 3)
				PlayerPrefs.SetInt("knifeActive", 1);
		}
		PlayerPrefs.Save();
	}
}
