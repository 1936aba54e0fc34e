/*
 * Starts OneSignal push notifications when the device has a network connection. It also offers
 * banner, full-screen ad and banner-removal calls that other scripts such as UserClass invoke, and
 * each of these only writes a log line.
 */
using Analytics;
using UnityEngine;

public class PluginHandler : MonoBehaviour
{
    void Start()
    {
        Init();
        // Either local-area or carrier data counts as reachable. With neither, OneSignal is not
        // initialized for this run.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            OneSignal.Init("YOUR_ONESIGNAL_APP_ID", null, HandleNotification);
        }
    }

    private static void HandleNotification(string message, System.Collections.Generic.Dictionary<string, object> additionalData, bool isActive)
    {
    }

    public void Init()
    {
        Debug.Log("Plugin Init found");
    }
    
    public void LoadBanner(int type, int location)
    {
        Debug.Log("LoadBanner *************************************************");
    }
    
     public void LoadFullScreenAd()
    {
        Debug.Log("LoadFullScreenAd *************************************************");
    }

    public void DeleteBanner()
    {
        Debug.Log("DeleteBannerAd *************************************************");
    }


}
