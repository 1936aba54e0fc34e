/*
 * Menu blade that slices on trigger contact. OnGUI moves the object to the cursor, projected 11
 * units from the camera, and arms slicing once a drag step exceeds 0.03 units. While armed,
 * trigger enter and stay events slice each touched object once. Touched objects go into a list
 * that is cleared about one second after it first fills, and after that the same object can be cut
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

public class KnifeRay : MonoBehaviour 
{
	private bool _isTouchDown = false; 
	/// <summary>
	/// Created at runtime from the InputData type; it holds the start, previous and end blade
	/// points.
	/// </summary>
	private InputData _input;
	private	bool _sliceCame = false;
	/// <summary>
	/// Every touched object goes in here, including ones sliceFruit ignores, so those are skipped
	/// too until the clear.
	/// </summary>
	private List<GameObject> _fruitSliced = new List<GameObject>();
	private bool _refreshDone = false;
	
	public bool isMenu = true;
	
	TrailRenderer[] m_rTrailRenderer;
	Transform		myTransform;
	
	#region Collider
	
	void OnTriggerEnter(Collider col)
	{
		if(_sliceCame && !_fruitSliced.Contains(col.gameObject))
		{
			sliceFruit(col.gameObject);
			_fruitSliced.Add(col.gameObject);
		}
	}
	
	void OnTriggerStay(Collider col)
	{
		if(_sliceCame && !_fruitSliced.Contains(col.gameObject))
		{
			sliceFruit(col.gameObject);
			_fruitSliced.Add(col.gameObject);
		}
	}
	#endregion
	// Use this for initialization
	void Start () 
	{
		_input = (InputData)ScriptableObject.CreateInstance("InputData");
		myTransform = transform;
	
		m_rTrailRenderer = new TrailRenderer[gameObject.transform.childCount];
		
		
		for(int i=0; i < gameObject.transform.childCount; i++)
		{
			m_rTrailRenderer[i] = gameObject.transform.GetChild(i).GetComponent<TrailRenderer>();
		}
		
		ChangeKnife();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	
		// _refreshDone keeps only one Invoke pending, so the clear comes one second after the
		// first slice rather than the last.
		if(!_refreshDone && _fruitSliced.Count > 0)
		{
			Invoke("refreshList",1.0f);
			_refreshDone = true;
		}
		
	}
	
	void refreshList()
	{
		_fruitSliced.Clear();
		_refreshDone = false;
	}
	
	/// <summary>
	/// Acts only in menu mode and only on objects tagged FruitMenu; locked entries with noCollsion
	/// set are recorded but not sliced.
	/// </summary>
	void sliceFruit(GameObject obj)
	{
		// Here goes the check if fruit is a proper object
		// based upon a tag
		
		if(isMenu && obj.tag == "FruitMenu")
	  	{
			FruitMenu _fruit = obj.GetComponent<FruitMenu>();
			
			if(!_fruit.noCollsion)
				_fruit.SliceFruit();
		}
		
	}
	
	void OnGUI()
    {
        if(Event.current.type == EventType.MouseDown && !_isTouchDown)
        {
			
			Vector3 newPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 11.0f);					
			newPosition = Camera.main.ScreenToWorldPoint(newPosition);						
            _input.startPos = newPosition;
            _input.endPos = newPosition;
			
			_input.prevPos = newPosition;
			
			transform.position = _input.startPos;
			
            _isTouchDown = true;	
			_sliceCame = false;
        }
        
		
		if(Event.current.type == EventType.MouseDrag)
        {
        	if(!_isTouchDown)
        	{
				
				Vector3 newPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 11.0f);					
				newPosition = Camera.main.ScreenToWorldPoint(newPosition);						
	            _input.startPos = newPosition;
	            _input.endPos = newPosition;
				
				_input.prevPos = newPosition;
				
				transform.position = _input.startPos;
				
	            _isTouchDown = true;	
	        	_sliceCame = false;
        	}
        	
			Vector3 newPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 11.0f);					
			newPos = Camera.main.ScreenToWorldPoint(newPos);						
            _input.endPos = newPos;
           
            // An unchanged position skips the update. Once a step passes 0.03 units, _sliceCame
            // stays true until the next press or release.
            if(_input.endPos != _input.prevPos)
            {
				transform.position = _input.endPos;
            	
                Vector3 vDiff = _input.endPos - _input.prevPos;
				
				
                if(vDiff.magnitude > 0.03f)
                {
					_sliceCame = true;
                }
                
                _input.prevPos = _input.endPos;
            }
        }
       
        if(Event.current.type == EventType.MouseUp )
        {
            _isTouchDown = false;
            _input.startPos = Vector3.zero;
            _input.prevPos = Vector3.zero;
            _input.endPos = Vector3.zero;
            
			_sliceCame = false;
        }
    }
	
	/// <summary>
	/// Shows only the trail named by SelectedKnife, and myTransform ends up on that trail.
	/// </summary>
	public void ChangeKnife()
	{
		foreach(TrailRenderer trail in m_rTrailRenderer)
		{
			if(PlayerPrefs.GetString("SelectedKnife").Equals(trail.name))
			{
				trail.gameObject.SetActive(true);
				myTransform = trail.gameObject.transform;
				continue;
			}
			else
				trail.gameObject.SetActive(false);	
		}
	}
	
}
