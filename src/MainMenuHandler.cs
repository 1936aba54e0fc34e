/*
 * Main-menu button hub. ButtonClicked compares a button's name with fixed case-sensitive strings;
 * a name that matches no case passes through without effect.
 */
using UnityEngine;

public class MainMenuHandler : MonoBehaviour 
{
	
	private string levelName;
	
	private int totalPoints;
	private int level_2_Points = 10000;
	private int level_3_Points = 10000;
	private int level_4_Points = 10000;
	private int level_5_Points = 10000;
	
	private PlayerData playerData;
	
	// Use this for initialization
	void Start () 
	{
		// Default scene name, set once at start.
		levelName = "BasicLevel_001";
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnGUI()
	{
		
		
		
	}
	
	
	public void ButtonClicked(string buttonName)
	{
		switch(buttonName)
		{
			case "Sounds":
				 break;
				
			case "NewGame" :
				 break;
			
			case "Music":
				break;
			
			case "Level1":
				 
				 break;
		
			case "Level2":
				
					 
				 break;
		
			
			case "Level3":
				 
				 break;
		
			
			
			case "Level4":
				 
				 break;
		
			
			case "Level5":
				 
				 break;
			
			case "Store":
				 break;
			
			case "Knife":
				 break;
		
		}
		
		
		
		
	}
}
