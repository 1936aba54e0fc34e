/*
 * Keeps the level score and the live high score as statics, refreshes both text meshes on each
 * AddScore, and sets InstantiateJack each time the score passes the next 500-point step.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {

	public static ScoreManager instance;
	
	public TextMesh scoreDisplay;	
	public TextMesh bestScoreDisplay;	
	
	public static int levelScore;
	public static int highScore;
	
	public bool	InstantiateJack;
	public int HigherLimit = 500;
	
	/// <summary>
	/// Starts this instance.
	/// </summary>
	void Start () {
		
		instance = this;
		
		levelScore = 0; 
		
		scoreDisplay.text = "Running Score: "+levelScore;
		
		highScore	= PlayerPrefs.GetInt("highScore");
		
		bestScoreDisplay.text = "High Score: " + highScore;
			
		HigherLimit = 500;
	}
	
	/// <summary>
	/// Updates this instance.
	/// </summary>
	void Update () {
	
	}

	
	public void AddScore(int score)
	{
		levelScore += score;
		scoreDisplay.text = "Running Score: "+levelScore;
				
		// One call raises the limit by only 500, so a jump from 400 to 1200 sets the flag once and
		// leaves the limit at 1000.
		if(levelScore > HigherLimit)
		{
			HigherLimit = HigherLimit + 500;
			InstantiateJack = true;
		}
		
		if(levelScore >= highScore)
		{			
			bestScoreDisplay.text = "High Score: "+levelScore;
			highScore = levelScore;
		}
	}
	
	public static void setHighScore()
	{
		// AddScore copies any record into highScore, so this holds whenever the run matched or
		// beat the stored best.
		if(levelScore >= highScore)
		{			
			PlayerPrefs.SetInt("highScore", levelScore);
			PlayerPrefs.Save();
		}
	}
}
