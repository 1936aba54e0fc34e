/*
 * Shows a combo popup. OnEnable resets its scale and starts a timer, Update enlarges it and
 * destroys the object after 1.5 seconds of game time, and SetText turns on one child label chosen
 * by the combo count.
 */
using UnityEngine;

public class ComboTextHandler : MonoBehaviour {
	
	
	TextMesh m_gTextMesh;
	
	float m_fComboTime;
	bool m_bIsActive;
	
	public int comboCount;
	
	Vector3 m_vStartScale;
	
	
	public GameObject[] comboList;
	
	void Awake()
	{
		m_vStartScale=transform.localScale;
		foreach(GameObject gameObj in comboList)
		{
			gameObj.SetActive(false);	
		}	
	}
	
	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
		if (m_bIsActive == true)
		{       
			m_fComboTime+=GameWorld.m_fDeltaTime;
			
			// Lerp clamps t at 1, so the popup reaches 1.4 times its width and height at 0.5
			// seconds and holds that size until it is destroyed.
			transform.localScale=Vector3.Lerp(m_vStartScale, new Vector3(m_vStartScale.x*1.4f, m_vStartScale.y*1.4f, m_vStartScale.z), (m_fComboTime*2));         	
			
			if (m_fComboTime > 1.5f)
			{
				m_fComboTime=0;
				m_bIsActive=false;
				Destroy(gameObject);
			}
			
		}
		
		
	}
	
	void OnEnable()
	{
		m_bIsActive=true;
		m_fComboTime=0;
		transform.localScale=m_vStartScale;
		m_gTextMesh=gameObject.GetComponent<TextMesh>();
	}
	
	public void SetText(int count, string text)
	{
		
		comboCount=count;
		// Counts 3 to 7 select entries 0 to 4. Any count above 7 is clamped to entry 4.
		int index =  comboCount - 3;
		
		if (comboCount > 7)
		{
			index =  4;	
		}
		
		comboList[index].SetActive(true);   			
	}
}
