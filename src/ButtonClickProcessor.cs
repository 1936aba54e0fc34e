using UnityEngine;

public abstract class ButtonClickProcessor : MonoBehaviour 
{
	// Use this for initialization
	
	public void Start() 
	{
        ButtonClickProcessor.print("start of click processor");
	}

    /// <summary>
    /// Subclasses supply all four handlers. ButtonRayCast here only calls OnButtonClicked.
    /// </summary>
    public abstract void DragEnd(GameObject _obj);
    public abstract void OnButtonClicked(GameObject _obj);
    public abstract void ButtonSelected(GameObject _obj);
    public abstract void DragStarted(GameObject _obj);
	
	// Update is called once per frame

    void Update() 
	{
	
	}
}
