using UnityEngine;

public class JackFade : MonoBehaviour {
    /// <summary>
    /// Holds the first instance whose Start runs; later instances leave it unchanged.
    /// </summary>
    public static JackFade jackFade;
    public bool fadeIn;
    public bool fadeOut;
    private float alphaValue;
    private float redValue;
    private float greenValue;
    private float blueValue;
    public float speed = 1f;
     
	void Start () {
		if (!jackFade) {
			jackFade = this;
		}
        redValue = GetComponent<Renderer>().material.color.r;
        greenValue = GetComponent<Renderer>().material.color.g;
        blueValue = GetComponent<Renderer>().material.color.b;
        // Keeps the material's original RGB but starts fully transparent, so the object stays
        // invisible until startFade is called.
        alphaValue = 0;
        GetComponent<Renderer>().material.color = new Color(redValue, greenValue, blueValue, alphaValue);
    }

    void Update()
    {
        // One call gives a full cycle: alpha rises to 1, flips to fading out, and stops once it
        // drops back to 0.
        if (alphaValue >= 1 && fadeIn)
        {
            fadeIn = false;
            fadeOut = true;
        }

        if (alphaValue <= 0 && fadeOut)
        {
            fadeOut = false;
        }
        if (fadeIn)
        {
            // With speed 1, fading in takes about one second.
            alphaValue += speed * Time.smoothDeltaTime;
        }
        else if (fadeOut)
        {
            alphaValue -= speed * Time.smoothDeltaTime;
        }
        GetComponent<Renderer>().material.color = new Color(redValue, greenValue, blueValue, alphaValue);
    }

    public void startFade(Vector3 pos)
    {
        // Calls during a running fade are ignored, so the object only moves when idle.
        if (!fadeOut && !fadeIn) {
            this.transform.position = pos;
            fadeIn = true;
        }
    }

}
