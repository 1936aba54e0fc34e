using UnityEngine;

//logic for moving and rotation of the jack fruit

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
public class JackSlice : MonoBehaviour {
	
	public bool isActive;							//activation state
	public bool changeRotation;						//rotation direction
	
	// Use this for initialization
	void Start () {
		isActive = false;	
		
		// Picks a spin direction at random for each instance.
		changeRotation = (Random.value > 0.5f);	
		
		 //disable trail render till activate
		gameObject.GetComponent<TrailRenderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(isActive && !GameWorld.m_bGamePause)
		{
			// Both branches spin about local Z by 1 to 9 degrees a frame, so speed depends on
			// frame rate.
			if (changeRotation)
			{
				transform.Rotate(0,0,Random.Range(1,10));
			}
			else
			{
				transform.Rotate(Vector3.forward, Random.Range(1,10));
			}
		}
	}
	
	
	public void Activate()
	{
		// The trail stays off until Activate so it draws no streak before launch.
		gameObject.GetComponent<TrailRenderer>().enabled = true;
		isActive = true;
	}
	
}
