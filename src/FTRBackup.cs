/*
 * Stretches this object's x position and, unless OnlyPostion is set, its x scale. Layouts are
 * built for a 1024×768 screen and adjusted to the current aspect ratio.
 */
using UnityEngine;

public class FTRBackup : MonoBehaviour {

	public bool OnlyPostion;
	float leftX;
	float topY;
	float scaleX;
	
	const float refWidth = 1024.0f;
	const float refHeight = 768.0f;

	float scaleY;
	float refLeftX;
	float refLeftY;
	
	void Start () 
	{
		float fieldOfView = Camera.main.fieldOfView;
		float tanH = Mathf.Tan((fieldOfView/2)*Mathf.Deg2Rad);
		float topY = Camera.main.nearClipPlane * tanH;//top Y value of view port
		
		// topX is the view's half-width at the reference aspect. screenWidth is the half-width at
		// the real aspect, so their ratio is real aspect over 4:3. On a 16:9 screen that is 1.778
		// / 1.333 = 1.333, and x is multiplied by 1.333.
		float topX = topY * (refWidth/refHeight);
		float offsetZ = (Camera.main.transform.position - transform.position).magnitude/Camera.main.nearClipPlane;
		refLeftX = offsetZ * -topX;
		refLeftY = offsetZ * topY;
		
		float aspectRatio = (float)Screen.width/Screen.height;
		float screenWidth = topY * aspectRatio;
		
		
		Vector3 scale =  transform.localScale;
		float width = screenWidth - topX;
		
		Debug.Log(topX+"   "+screenWidth+"   "+screenWidth/topX +"    "+ width);
		
		Vector3 pos = transform.position;
		
		if(!OnlyPostion)
		{
		scale.x= scale.x*screenWidth/topX;
		transform.localScale = scale;	
		}
		
		pos.x= pos.x*screenWidth/topX;
		Debug.Log(topX+"   "+screenWidth+"   "+screenWidth/topX +"    "+ width);
		transform.position = pos;
	}
	
	// Update is called once per frame
	void Update () 
	{

		
		
	}

}
