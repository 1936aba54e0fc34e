/*
 * Runs one round of the slicing game. After a one-second warm-up it counts the level timer down,
 * shows it as mm:ss, and every 1 to 3 seconds spawns a random group of fruits, sometimes with a
 * bomb, a chilli or a single jack fruit. Start reads the level number, its time and the bomb
 * diffuser setting from PlayerData, builds the fruit-name table from the PoolManager pools and
 * shows that level's background. The static flags m_bGameOver and m_bGamePause are shared with
 * other scripts. Once m_bGameOver is set, Update hides the pause button, turns off fruits and
 * starts a fade.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameWorld : MonoBehaviour
{
	//World Variables
	public static GameWorld instance;
	/// <summary>
	/// Bounds for the integer Random.Range, whose upper bound is exclusive, so a pattern holds 1 to
	/// 4 fruits.
	/// </summary>
	private const int MIN_FRUIT_COUNT = 1;
	private const int MAX_FRUIT_COUNT = 5;
	public static float m_fDeltaTime;
	public static bool m_bGameOver;
	public static bool m_bGamePause;
	public static bool m_bIsJack;
	/// <summary>
	/// Set once per round by AddJack; while true, no further jack and no bombs are spawned.
	/// </summary>
	public static bool jackAdded;
	//Level
	public TextMesh m_hitsText;
	public GameObject m_FruitsPrefab;
	public GameObject m_JackFruitPrefab;
	public GameObject m_BombPrefab;
	public GameObject m_ChilliPrefab;
	public GameObject m_GameOverfab;
	public GameObject pauseButton;
	public TextMesh m_Time;
	int m_Level;
	public float m_fGameTime;
	/// <summary>
	/// Starts at 0, so the first pattern appears on the first running frame after the warm-up.
	/// </summary>
	float m_fNextFruitTime = 0.0f;
	float m_fFruitTime = 0.0f;
	[HideInInspector]
	public bool m_bJackFruit;
	public bool m_bIsJackAnimating;
	bool m_bOnGameOver = false;
	public float m_fGameOverTime;
	//time per jack respawn
	public float m_fJackTime;
	/// <summary>
	/// Warm-up counter; Update does nothing else until it passes 1 second of scaled time.
	/// </summary>
	float m_fStartTime=0;
	float m_fChilliTime=0;
	//Models and number
	[HideInInspector]
	public string[] m_sFruitType;
	PlayerData playerData;
	
	/// <summary>
	/// 90 percent of the level time; the jack becomes possible once the countdown falls below it,
	/// for example after 6 s of a 60 s level.
	/// </summary>
	float timeP=0.0f;
	public bool bombHit=false;
	
	public List<GameObject> bombDiffuserChildList;
	/// <summary>
	/// Bars left on the bomb diffuser icon: 4 when the diffuser is owned, otherwise 0.
	/// </summary>
	public int bombDiffuserNum;
	
	int m_ifruitCount;
	
	public List<GameObject>bgList;
	
	public PluginHandler pluginHandlerRef;
	
	void Awake()
	{
		instance = this;
		m_fStartTime=0;
	}
	
	// Use this for initialization
	void Start () 
	{
		if( pluginHandlerRef != null){
			pluginHandlerRef.DeleteBanner();
		}

		Application.targetFrameRate = 90;
		jackAdded=false;
		playerData = PlayerData.playerData;
		// One name per pool, in pool order, so an index picked in CreatePattern maps to a prefab
		// name for PoolManager.Spawn.
		m_ifruitCount = PoolManager.Instance.PrefabPoolCollection.Count;
		m_sFruitType = new string[m_ifruitCount];
		int m_nFruitCount = 0;
		foreach (PrefabPool x in PoolManager.Instance.PrefabPoolCollection)
		{
			m_sFruitType[m_nFruitCount++] = x.Prefab.PrefabName;
		}
		m_fDeltaTime = 0.0f;	
		m_fGameOverTime = 0.0f;	
		m_bGameOver = false;
		m_bGamePause=false;
		m_Time.text="0:00";
		//Level number;
		m_Level = playerData.GetLevel();
		Debug.Log("Level number   " +m_Level);
		//Timer
		m_fGameTime = playerData.GetLevelTime(m_Level);
		timeP = m_fGameTime*0.9f;
		Debug.Log (timeP +"timePercent");
        Time.timeScale=1.0f;
    
		//check for background array.
		int m_backgroundCount = 0;
		// Only the background at index level minus 1 stays active, so level 1 shows the first
		// entry.
		foreach (GameObject x in bgList)
		{
			if(m_backgroundCount == m_Level-1)
			{
				x.SetActive(true);
			}
			else{
				x.SetActive(false);
			}
			++m_backgroundCount;
		}
		
		if(playerData.GetBombDiffuser() == 1)
		{
			bombDiffuserNum =4; //4 bars in bomb diffuser icon.
			foreach (GameObject x in bombDiffuserChildList)
			{
				x.SetActive(true);
			}
			
		}
		else{
				bombDiffuserNum = 0;
				foreach (GameObject x in bombDiffuserChildList)
				{
					x.SetActive(false);
				}
			}
			
	}
	
	
	public void BombDiffused()
	{
		
		// Hides the bars from index 3 down to bombDiffuserNum; with bombDiffuserNum at 2, the bars
		// at 3 and 2 turn off. The list needs at least four entries.
		for (int i=3; i>=bombDiffuserNum; i--)
		{
			GameObject g = bombDiffuserChildList[i];
			g.SetActive(false);
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( m_fStartTime < 1.0f)
		{
			m_fStartTime += Time.deltaTime;
			return;
		}
		
		
		if (m_bGameOver == true)
		{
			// The one-time game-over work is keyed on the pause button still being visible; a bomb
			// hit picks the fade effect, otherwise the game-over effect.
			if(pauseButton.activeSelf == true)
			{
				pauseButton.SetActive(false);
				DeactivateAllFruits();
				GameObject.Find ("Knife").GetComponent<Knife>().isMenu=true;
				if(bombHit)
				{
					FadeEffect.fadeEffect.startFade();
				}
				else{
					FadeEffect.fadeEffect.startGameOver();
				}
			}
			m_fDeltaTime = Time.deltaTime;
			m_fGameOverTime += m_fDeltaTime;
			
			GameOver(0);
			return;
		}
		
		if (m_bGamePause == false)
		{
			// The countdown runs only while unpaused; once it drops below zero the game-over flag
			// is set and handled on the next frame.
			m_fDeltaTime = Time.deltaTime;
			m_fGameTime -= m_fDeltaTime;
			if (m_fGameTime > 0.0f)	
			{
				m_Time.text = CalculateTime();
			}
			else if( m_fGameTime < 0.0f)
			{
				m_bGameOver = true;
			}
		}
		else
		{
			m_fDeltaTime = 0.0f;
			return;
		}
		m_fFruitTime += m_fDeltaTime;
		m_fChilliTime += m_fDeltaTime;
		if (m_fFruitTime > m_fNextFruitTime)
		{
			CreatePattern();
			m_fFruitTime = 0.0f;
			// The next gap is a float from 1 to 3 seconds.
			m_fNextFruitTime =  Random.Range(1.0f, 3.0f);
		}
	}
	
	public void gameOverOn()
	{
		m_bOnGameOver = true;
		m_GameOverfab.transform.position = new Vector3(m_GameOverfab.transform.position.x,m_GameOverfab.transform.position.y, -1);
		m_GameOverfab.SetActive(true);
		m_hitsText.gameObject.SetActive(false);
	}
	void CreatePattern()
	{
		int m_nFruitPatternCount = Random.Range(MIN_FRUIT_COUNT, MAX_FRUIT_COUNT);
		int[] m_nFruitType = new int[m_nFruitPatternCount];
		
		// About 9 percent of patterns use one type for every slot, drawn from index 1 up;
		// otherwise each slot is drawn separately from the whole table. Index 14 is never spawned.
		if (Random.Range(0.0f, 1.0f) < 0.09f)
		{
			int tempRand;
			tempRand =  Random.Range(1,m_ifruitCount);
			for (int i = 0; i < m_nFruitPatternCount; ++i)
			{
				m_nFruitType[i] = tempRand;
			}
		}else{
		for (int i = 0; i < m_nFruitPatternCount; ++i)
		{
			m_nFruitType[i] = Random.Range(0,m_ifruitCount);
		}
		}
		
		for (int i = 0; i < m_nFruitPatternCount; ++i)
		{
			if (m_nFruitType[i] != 14)
			{
				AddFruit(m_nFruitType[i]);
			}
		}
		
		// The jack needs the countdown below timeP, no jack yet this round, and ScoreManager's
		// InstantiateJack flag, which is cleared here so it is used only once.
		if ((m_fGameTime < timeP) && jackAdded == false && ScoreManager.instance.InstantiateJack )
		{
			ScoreManager.instance.InstantiateJack = false;
				AddJack();
		}
		
		// Bomb chance grows with the level as 0.09 times the level: 9 percent at level 1, 27
		// percent at level 3, and certain from level 12 up.
		if( Random.Range (0.0f,1.0f) < 0.09f * m_Level && !jackAdded)
		{
			AddBomb();
		}
	
		
		//******************************chilli*********************
		
		if(m_fChilliTime > 5.0f)
		{
			// The chilli timer counts every running frame but is checked only when a pattern
			// spawns, so chillies come at the first pattern after 5 s.
			m_fChilliTime = 0.0f;
			AddChilli();
		}
	}
	void AddChilli()
	{
			GameObject m_fruitTemp = (GameObject)Instantiate(m_ChilliPrefab);
			Fruit m_Fruit = m_fruitTemp.GetComponent("Fruit") as Fruit;
			m_Fruit.m_bIsChilli = true;
			m_Fruit.Initialize();
	
			// Half of the time a second chilli spawns with it.
			if( Random.Range(0.0f,1.0f) < 0.5f)
			{
			GameObject m_extraChilli = (GameObject)Instantiate(m_ChilliPrefab);
			Fruit m_extraFruit = m_extraChilli.GetComponent("Fruit") as Fruit;
			m_extraFruit.m_bIsChilli = true;
			m_extraFruit.Initialize();
			}
	}
	/// <summary>
	/// Spawns from the pool named at that index; returns false when the pool gives nothing back,
	/// and CreatePattern ignores the result.
	/// </summary>
	bool AddFruit(int type)
	{
		GameObject m_fruitInstance = PoolManager.Spawn(m_sFruitType[type]);
		if(m_fruitInstance == null)
		{
			return false;
		}

		Fruit m_Fruit = m_fruitInstance.GetComponent("Fruit") as Fruit;
		m_Fruit.Initialize();
		return true;
	}
	
	/// <summary>
	/// Bombs are instantiated from the prefab rather than taken from a pool.
	/// </summary>
	void AddBomb()
	{
		Debug.Log("BOMBBBBB");
		GameObject m_BombInstance = (GameObject)Instantiate(m_BombPrefab);
		Fruit m_Fruit = m_BombInstance.GetComponent("Fruit") as Fruit;
		m_Fruit.m_bIsBomb = true;
		m_Fruit.Initialize();
	}

	void AddJack()
	{
		Debug.Log("JACKKKKKKK");
		// Set before the spawn, so even a failed pool spawn ends jack and bomb spawning for the
		// round.
		jackAdded=true;
		GameObject m_JackInstance = PoolManager.Spawn("Jack");
		if(m_JackInstance == null)
		{
			return;
		}
		
		Fruit m_Fruit = m_JackInstance.GetComponent("Fruit") as Fruit;
		m_Fruit.m_bIsJack = true;
		m_Fruit.Initialize();
	}
	//state =0 normal
	//state =2 out of time.
	//state =1 bomb cutted
	public void GameOver(int state)
	{
		
		switch(state)
		{
		case 0: //Normal situtation
	
			break;
		case 1: //Cut bomb
			break;
		case 2:
				
			break;
		}
	}
	
	void AnimateJack()
	{
	}
	/// <summary>
	/// Restores normal time scale and the default 0.02 s physics step.
	/// </summary>
	void ResetTime()
	{
		Time.timeScale = 1.0f;
		Time.fixedDeltaTime = 0.02f;
	}
	
	
	/// <summary>
	/// Formats the remaining time as two-digit minutes and seconds: 125.7 s gives 2 minutes and 5
	/// seconds, shown as 02:05.
	/// </summary>
	string CalculateTime()
	{
		string minutes, seconds;
		int iMinutes, iSeconds;
		iMinutes = (int)( Mathf.Abs(m_fGameTime) / 60);
		iSeconds = ((int)m_fGameTime%60);
		if (iMinutes < 10)
		{
			minutes = "0"+ iMinutes;	
		}
		else
		{
			minutes = iMinutes.ToString();
		}
		
		if (iSeconds < 10)
		{
			seconds = "0" + iSeconds;	
		}
		else
		{
			seconds = iSeconds.ToString();
		}
		return minutes + ":" + seconds;
	}
	

	
	/// <summary>
	/// Turns off every active object tagged Fruit, pooled ones included, with SetActive alone
	/// rather than through the pool.
	/// </summary>
	void DeactivateAllFruits()
	{
		GameObject[] GroupList = GameObject.FindGameObjectsWithTag("Fruit");
		for (int i = 0; i < GroupList.Length; ++i)
		{
			if (GroupList[i].activeSelf)
			{
				GroupList[i].SetActive(false);
			}
		}
	}
}
