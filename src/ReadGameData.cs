using UnityEngine;
using System.Xml;

public class ReadGameData : MonoBehaviour
{
	XmlDocument xmlDocument;
	
	// Use this for initialization
	void Start ()
	{
		xmlDocument = new XmlDocument();
		// Null resolver stops the parser fetching external DTDs or entities.
		xmlDocument.XmlResolver = null;
		
		// Throws if XML/LevelData is missing from Resources, as DocTxt is null.
		TextAsset DocTxt = Resources.Load("XML/LevelData") as TextAsset;
		xmlDocument.LoadXml(DocTxt.text);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
