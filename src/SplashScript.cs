/*
 * Waits 0.8 seconds, asks for a banner and a full-screen ad when a plugin handler is assigned,
 * then loads the MainMenu scene.
 */
using UnityEngine;

public class SplashScript : MonoBehaviour
{
	public GUITexture	splashScreen;
	float				elapsedTime;
	
	public PluginHandler		m_PluginHandlerScript;
		
	void Awake()
	{
		
	}
	
	// Use this for initialization
	void Start ()
	{
		elapsedTime = 0.0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		elapsedTime += Time.deltaTime;
		
		if(elapsedTime > 0.8f)
  		{
			if(m_PluginHandlerScript != null)
			{
				m_PluginHandlerScript.LoadBanner(2, 5);
				m_PluginHandlerScript.LoadFullScreenAd ();
			}
			
			Application.LoadLevel("MainMenu");
		}
	}
}
