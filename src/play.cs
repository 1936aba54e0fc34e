using UnityEngine;

public class play : MonoBehaviour {
	
	public Animation cube;
	// Use this for initialization
	void Start () {

        // Delay runs two seconds later, by which time cube has been assigned below.
        Invoke("Delay", 2);
		
		
		cube = GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
	}


    void Delay()
    {
        cube.Play("New Animation");
    }
	
	
	
}
