/*
 * Averages the frame rate over updateInterval seconds and shows it in a GUIText, colored red below
 * 10 FPS, yellow below 30 and magenta otherwise.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
	public float updateInterval = 0.5f;
	private float accum = 0;
	private int frames = 0;
	private float timeleft;
	
	void Start()
	{
		GetComponent<GUIText>().text = string.Empty;
	}
	
	void Update()
	{
		timeleft -= Time.deltaTime;
		// Each frame adds its own instant rate. Since timeleft starts at 0, the first reading
		// covers a single frame.
		accum = accum + Time.timeScale/Time.deltaTime;
       	++frames;
		 if( timeleft <= 0.0 )
        {
			float fps = accum/frames;
			string format = System.String.Format("{0:F2} FPS",fps);
			GetComponent<GUIText>().text = format;
			
			if(fps < 10)
				GetComponent<GUIText>().material.color = Color.red;
			else
				if(fps < 30)
					GetComponent<GUIText>().material.color = Color.yellow;
				else
					GetComponent<GUIText>().material.color = Color.magenta;
			
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
