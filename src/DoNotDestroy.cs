using UnityEngine;

/// <summary>
/// Keeps this object across scene loads; a copy placed in a reloaded scene is not removed here.
/// </summary>
public class DoNotDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		
		DontDestroyOnLoad(this.gameObject);		
	}

}
