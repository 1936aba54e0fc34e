/*
 * Sets up the store from stored flags. A zero diffuserActive shows the diffuser lock and blocks
 * slicing of its entry; a zero knifeActive shows the knife lock. Knife buttons are restyled 0.1 s
 * after Start, with the SelectedKnife entry marked active and the rest off. Then the object tagged
 * Knife switches its trail to match.
 */
using UnityEngine;

public class StoreHandler : MonoBehaviour
{
	public GameObject selectObj;
	
	public GameObject[] knifeList;
	public GameObject bombD;
	
	public GameObject bombDLock;
	public GameObject knifeLock;
	
	string selectedKnife;
	
	// Use this for initialization
	void Start ()
	{
		int diffuserActive = PlayerPrefs.GetInt("diffuserActive");
		
		if(diffuserActive == 0)
		{
			bombDLock.SetActive(true);
			bombD.GetComponent<FruitMenu>().noCollsion = true;
		}
		else
		{
			bombDLock.SetActive(false);
			bombD.GetComponent<FruitMenu>().noCollsion = false;
		}
		
		
		int knifeActive = PlayerPrefs.GetInt("knifeActive");
		
		if(knifeActive == 0)
		{
			knifeLock.SetActive(true);
		}
		else
		{
			knifeLock.SetActive(false);
		}
		
		Invoke("InitializeKnifes", 0.1f);
	}
	
	void InitializeKnifes()
	{
		selectedKnife = PlayerPrefs.GetString("SelectedKnife");
		
		foreach(GameObject obj in knifeList)
		{
			if(!selectedKnife.Equals(obj.name))
			{	
				obj.GetComponent<Button3D>().ChangeToOffTexture();
			}
			else if(selectedKnife.Equals(obj.name)) 
			{
				Debug.Log("StoreHandler   ");
				obj.GetComponent<Button3D>().ChangeToActiveTexture();
			}	
		}
		
		GameObject.FindGameObjectWithTag("Knife").GetComponent<Knife>().ChangeKnife();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void OnSelect()
	{
		Invoke("ShowSelect", 0.5f);
	}
	
	public void ShowSelect()
	{
	}
	
	public void OnKnifeClicked(GameObject knifeObject)
	{
		
		// Only knives whose own PlayerPrefs key is above zero can be chosen; the choice is stored
		// but not saved here.
		if(PlayerPrefs.GetInt(knifeObject.name) > 0)
		{
			selectedKnife = knifeObject.name;
			PlayerPrefs.SetString("SelectedKnife", selectedKnife);
			
			InitializeKnifes();
		}
	}
}
