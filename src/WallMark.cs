/*
 * Fades and removes a slash mark on a clock scaled by 0.15. The mark holds for about 3.3 s, its
 * alpha falls from 1 to 0 by about 6.7 s, and it is destroyed after 20 s.
 */
using UnityEngine;

public class WallMark : MonoBehaviour
{
	static Texture[] m_tWallMarkTextures = new Texture[3];
	float	m_fElapsedTime;
	Color	m_cColor;
	
	public Texture	wallMarkTexture;
	
	void Awake()
	{
		
	}
	
	void Start()
	{
		transform.Rotate(0.0f, 180.0f, 0.0f);
		m_fElapsedTime = 0.0f;
	}
	
	void Update()
	{
		m_fElapsedTime += Time.deltaTime;
		
		if(m_fElapsedTime * 0.15f > 0.5f)
		{
			m_cColor.a = Mathf.Lerp(1.0f, 0.0f, (m_fElapsedTime * 0.15f - 0.5f) * 2.0f);
			
			GetComponent<Renderer>().material.SetColor("_Color", m_cColor);
		}
		
		if(m_fElapsedTime * 0.15f > 3.0f)
			Destroy(gameObject);
	}
	
	/// <summary>
	/// Must be called before the fade begins, because the fade keeps this color's RGB.
	/// </summary>
	public void SetColor(Color newColor)
	{
		m_cColor = newColor;
		GetComponent<Renderer>().material.mainTexture = wallMarkTexture;
	}
}
