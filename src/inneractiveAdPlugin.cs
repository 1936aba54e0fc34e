using UnityEngine;

public class inneractiveAdPlugin : MonoBehaviour {

	public AndroidJavaClass jc;
	public AndroidJavaClass ia;
	public AndroidJavaObject currentActivity;
	public AndroidJavaObject iaInstance;

	/// <summary>
	/// Public, so a value saved in the Inspector overrides this default.
	/// </summary>
	public  bool once = true;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}
	 
	void OnGUI () {
	}
}
