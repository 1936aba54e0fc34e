using UnityEngine;

public class ApplyTexture : MonoBehaviour {
	
	public Texture normalTexture;
	// Use this for initialization
	void Start () {
	// Renderer.material gives this object its own material copy, so other objects sharing the
	// material keep their texture.
	gameObject.GetComponent<Renderer>().material.mainTexture=normalTexture;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
