/*
 * Turns mouse releases into button clicks. A ray from the main camera through the cursor is tested
 * only against layer 11 within 1000 units, and the hit object goes to the scene's
 * ButtonClickProcessor.
 */
using UnityEngine;

public class ButtonRayCast : MonoBehaviour 
{

	Camera currentCamera;
	[HideInInspector]
  public ButtonClickProcessor _bcProcessor;
	
  void Awake()
  {
    // Requires an object tagged InputHandler that carries a ButtonClickProcessor subclass, or
    // Awake throws.
    _bcProcessor = GameObject.FindGameObjectWithTag("InputHandler").GetComponent<ButtonClickProcessor>();
  }

	void OnLevelWasLoaded()
	{
        // A newly loaded scene may bring a different main camera, so the cached one is refreshed.
        currentCamera = Camera.main;
	}

	// Use this for initialization
	
	void Start () 
	{
        currentCamera = Camera.main;
	}
	
	// Update is called once per frame
	
	void Update () 
	{
	}
	
	void OnGUI()
	{
		if(Event.current.type==EventType.MouseUp || Event.current.type==EventType.MouseDown)
		{
           Ray ray = currentCamera.ScreenPointToRay (Input.mousePosition);
           LayerMask ignoreEverything = 1 << 11; // layer 11 is for buttons
           RaycastHit hit;
			
          if(Physics.Raycast (ray, out hit, 1000, ignoreEverything)) 
          {
             // Mouse-down events also cast a ray, but only a release reports the hit.
             if( Event.current.type == EventType.MouseUp)
             {
                _bcProcessor.OnButtonClicked(hit.collider.gameObject);
             }
          }
        }
	}
}
