/*
 * Fades this object's material alpha from zero up to one, pauses, fades back down, then hands
 * control to GameWorld's game-over routine. startFade begins the cycle and Update drives it frame
 * by frame. Reaching full alpha schedules startFadeOut, which shows gameOverText. Reaching zero
 * schedules goForScore. startGameOver skips the fade and calls goForScore once.
 */
using UnityEngine;

public class FadeEffect : MonoBehaviour {
    /// <summary>
    /// Only the first instance whose Start runs is stored here.
    /// </summary>
    public static FadeEffect fadeEffect;

	public float speed = 1.0f;
	public bool fadeIn=false;
	public bool fadeOut = false;

    // RGBA values of the material colour
	private float alphaValue;
	private float redValue;
	private float greenValue;
	private float blueValue;

    public GameObject gameOverText;

    private bool startProcess = false;

    private bool gameOverCalled = false;

    private float timeOut;
	
    // Start method initializing
	void Start () {
        if (!fadeEffect)
        {
            fadeEffect = this;
        }
		redValue = gameObject.GetComponent<Renderer> ().material.color.r;
		greenValue = gameObject.GetComponent<Renderer> ().material.color.g;
		blueValue = gameObject.GetComponent<Renderer> ().material.color.b;
		// Alpha begins at zero, so the object stays invisible until startFade is called.
		alphaValue = 0;
		gameObject.GetComponent<Renderer>().material.color = new Color(redValue,greenValue,blueValue,alphaValue);
	}
	
	// Update is called once per frame
	void Update () {
		if (startProcess) {
			if(alphaValue>=1 && (fadeIn)){
				Invoke("startFadeOut",0.7f);
                // Clearing fadeIn here stops further rising and keeps the Invoke from being
                // scheduled again on later frames.
                fadeIn =  false;
			}

			if(alphaValue<=0 && (fadeOut)){
				fadeOut = false;
				Invoke("goForScore",0.3f);

			}

			if(fadeIn){
				// At speed 1, a full fade takes about one second, and alpha may overshoot by one
				// frame's step.
				alphaValue = alphaValue + speed * Time.smoothDeltaTime;
	
			}else if(fadeOut){
				alphaValue = alphaValue - speed * Time.smoothDeltaTime;
	
			}

			gameObject.GetComponent<Renderer>().material.color = new Color(redValue,greenValue,blueValue,alphaValue);
		}
	}

	public void startFade(){
        fadeIn = true;
        startProcess = true;
        Handheld.Vibrate();
    }

	public void startFadeOut(){
        fadeOut = true;
        gameOverText.SetActive(true);
	}

    public void startGameOver() {
        // gameOverCalled limits this path to a single run.
        if (!gameOverCalled)
        {
            GameWorld.instance.m_hitsText.gameObject.SetActive(false);
            startProcess = false;
            gameOverText.SetActive(true);
            gameOverCalled = true;
            Invoke("goForScore", 0.9f);
        }
    }

    private void goForScore() {
        startProcess = false;
        gameOverText.SetActive(false);
        GameObject.FindGameObjectWithTag("GameWorld").GetComponent<GameWorld>().gameOverOn();
    }
}
