/*
 * Fits objects laid out for a 1024×600 screen to the current aspect by multiplying x position and,
 * unless OnlyPostion is set, both x and y scale by the aspect ratio.
 */
using UnityEngine;

public class FitToResolution : MonoBehaviour {

	public bool OnlyPostion;
	float leftX;
	float topY;
	float scaleX;
	
	const float refWidth = 1024.0f;
	const float refHeight = 600.0f;

	float scaleY;
	float refLeftX;
	float refLeftY;
	
	void Start () 
	{
		float fieldOfView = Camera.main.fieldOfView;// axis is vertical
		float tanH = Mathf.Tan((fieldOfView/2)*Mathf.Deg2Rad);
		float topY = Camera.main.nearClipPlane * tanH;//top Y value of view port
		
		float topX = topY * (refWidth/refHeight);
		float offsetZ = (Camera.main.transform.position - transform.position).magnitude/Camera.main.nearClipPlane;
		refLeftX = offsetZ * -topX;
		refLeftY = offsetZ * topY;
		
		float aspectRatio = (float)Screen.width/Screen.height;
		float screenWidth = topY * aspectRatio;
		Vector3 scale =  transform.localScale;
		Vector3 pos = transform.position;
		
		if(!OnlyPostion)
		{
			// On a 1280×720 screen the factor is 1.778 / 1.707 ≈ 1.042. Scaling y by the same
			// factor keeps the sprite's proportions.
			scale.x= scale.x*screenWidth/topX;
			scale.y= scale.y*(screenWidth/topX);
			transform.localScale = scale;	
		}
			pos.x= pos.x*screenWidth/topX;
			transform.position = pos;
	}

}
