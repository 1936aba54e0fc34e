/*
 * Forwards ad requests to an assigned PluginHandler. DisplayBanner asks for a banner and then a
 * full-screen ad.
 */
using UnityEngine;

public class UserClass : MonoBehaviour 
{
    public PluginHandler m_PluginHandlerScript;
    
	void OnGUI () 
	{
      
	}


    public void DisplayBanner()
    {
        m_PluginHandlerScript.LoadBanner(1, 5);
        m_PluginHandlerScript.LoadFullScreenAd();
    }
    public void DeleteBanner()
    {
        m_PluginHandlerScript.DeleteBanner();
    }
}
