/*
 * Turns a 3D object into a textured button. Start gives it its own alpha-blended material and
 * picks a texture, Update can spin it, and public methods swap between the main and off textures.
 * A toggle button keeps its state in PlayerPrefs under the object's name, so the state survives
 * restarts and objects with the same name share it.
 */
using UnityEngine;
using System.Collections;

public class Button3D : MonoBehaviour 
{

	public Texture2D mainTexture;
	public Texture2D offTexture;
	
	//for rotate
	public bool rotateAround;
	
	public int X;
	public int Y;
	public int Z;
	
	public float rotationSpeed;
	public string _texture;
	
	private float speed;
	private Transform myTransform;
	private float deltaTime;
	
	//button functionality
	public bool IsButton;
	public bool IsToggle;
    public bool isLocked;
	
	//for toggle button
	private bool toggle;
	
	// Use this for initialization
	void Start () 
	{
		myTransform=transform;
		
		// The material is built from inline shader source, so texture changes made later affect
		// only this button's renderer.
		GetComponent<Renderer>().material=new Material(
"Shader \"Mobile/Particles/Alpha Blended\" {" +
"Properties {" +
"\t_MainTex (\"Particle Texture\", 2D) = \"white\" {}" +
"}" +
"Category {" +
"\tTags { \"Queue\"=\"Transparent\" \"IgnoreProjector\"=\"True\" \"RenderType\"=\"Transparent\" }" +
"Blend SrcAlpha OneMinusSrcAlpha" +
"\tCull Off Lighting Off ZWrite Off Fog { Color (0,0,0,0) }" +
"BindChannels {" +
"\t\tBind \"Color\", color" +
"\t\tBind \"Vertex\", vertex" +
"\t\tBind \"TexCoord\", texcoord " +
"}" +
"\tSubShader {" +
"\tPass {" +
"\tSetTexture [_MainTex] {" +
"\tcombine texture * primary" +
"\t}" +
"\t}" +
"}" +
"}" +
"}");
		
		/*****setting the toggle button functionality*****/
		if(IsToggle)
		{
			// A stored 1 means off. A missing key reads as 0, so a never-toggled button starts on
			// with the main texture, and the value is written back either way.
			toggle=(PlayerPrefs.GetInt(gameObject.name)>0)?false:true;
			if(!toggle)
			{
				PlayerPrefs.SetInt(gameObject.name, 1);
				GetComponent<Renderer>().material.mainTexture=offTexture;
			}
			else
			{
				PlayerPrefs.SetInt(gameObject.name, 0);
				GetComponent<Renderer>().material.mainTexture=mainTexture;	
			}
		}
		else
		{
			GetComponent<Renderer>().material.mainTexture=mainTexture;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(rotateAround)
		{
			deltaTime=Time.deltaTime;
			// Degrees per frame: a rotationSpeed of 90 at about 60 fps gives 1.5, and X, Y and Z
			// scale that per axis.
			speed=rotationSpeed*deltaTime;
			myTransform.Rotate(X*speed, Y*speed, Z*speed);
		}
	}
	
	public void ChangeToActiveTexture()
	{
		GetComponent<Renderer>().material.mainTexture = mainTexture;
	}
	public void ChangeToOffTexture()
	{
		GetComponent<Renderer>().material.mainTexture = offTexture;
	}
	public Renderer GetOffTexture()
	{
        return GetComponent<Renderer>();
	}
	
	/// <summary>
	/// Flips the state and saves it with the same encoding Start reads, 1 for off and 0 for on.
	/// </summary>
	public void OnToggle()
	{
		toggle=!toggle;
		if(!toggle)
		{
			PlayerPrefs.SetInt(gameObject.name, 1);
			GetComponent<Renderer>().material.mainTexture=offTexture;
		}
		else
		{
			PlayerPrefs.SetInt(gameObject.name, 0);
			GetComponent<Renderer>().material.mainTexture=mainTexture;	
		}
	}
}
