/*
 * Spins a sliced piece while it is active and switches an optional TrailRenderer with the active
 * state. In play the spin stops while GameWorld is paused; in the menu it never stops.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
public class Slice : MonoBehaviour 
{
	public bool isActive;
	public bool changeRotation;
	public bool isMenu;
	
	TrailRenderer	onlyForJackSlice;
	// Use this for initialization
	void Start () 
	{
		isActive = false;
		
		changeRotation = Random.value > 0.5f;
		
		onlyForJackSlice = gameObject.GetComponent<TrailRenderer>();
		if(onlyForJackSlice != null)
			onlyForJackSlice.enabled = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!isMenu)
		{
			if(isActive && !GameWorld.m_bGamePause)
			{
				if(changeRotation)
				{
					// Integer Random.Range gives 1 to 9 degrees. The turn is applied each frame,
					// so the spin speed depends on the frame rate.
					transform.Rotate(0f,0f, Random.Range(1,10));
				}
				else
				{
					transform.Rotate(Vector3.forward, Random.Range(1,10));
				}
			}
		}
		else 
		{
			if(isActive)
			{
				if(changeRotation)
				{
					transform.Rotate(0f,0f, Random.Range(1,10));
				}
				else
				{
					transform.Rotate(Vector3.forward, Random.Range(1,10));
				}
			}
		}
	}
	
	public void Activate()
	{
		isActive = true;
		
		if(onlyForJackSlice != null)
			onlyForJackSlice.enabled = true;
	}
	
	public void Deactivate()
	{
		isActive = false;
		if(onlyForJackSlice != null)
			onlyForJackSlice.enabled = false;
	}
}
