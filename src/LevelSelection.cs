/*
 * Locks each level entry past the unlocked count. With LevelsUnlocked at 2, entries from index 2
 * onward show their lock and get noCollsion set. A missing key reads as 0, which locks every
 * entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelSelection : MonoBehaviour 
{
	public GameObject lockPrefab;
	public GameObject[] levelObjects;
	public List<GameObject> levelLock;
	
	// Use this for initialization
	void Start () 
	{
		int numLevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked")-1;
		
		for(int i = numLevelsUnlocked+1; i < levelLock.Count; i++)
		{
			GameObject go = levelLock[i];
			
			go.SetActive(true);
			
			levelObjects[i].GetComponent<FruitMenu>().noCollsion = true;
		}
		
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
