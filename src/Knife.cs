/*
 * Drives the swipe blade. Mouse events in OnGUI move it along the camera ray, play a random swipe
 * sound and raycast layer 8 to slice whatever lies under the cursor. In menu mode the hits go to
 * FruitMenu objects and nothing is scored. In play, hits on Fruit objects add to a per-swipe fruit
 * count and a chilli count, add score through the shared ScoreManager, spend bomb diffusers or end
 * the game through GameWorld, and freeze a jack in place. Once half a second passes with no
 * ordinary fruit cut, the counts are settled into bonuses and reset.
 */
using UnityEngine;

public class Knife : MonoBehaviour
{
	
	
	public bool isMenu;
	public GameObject WallMarkPrefab;
	public GameObject	m_gComboPrefab;
	TrailRenderer[] m_rTrailRenderer;
	Transform		myTransform;
	float			m_fSliceTime, m_fPrevSliceTime, m_fComboDisplayTime;
	int				m_iSliceCount, m_iMirchiCount;
	bool 			m_bOnDrag;
	Vector3			m_vWorldTouchPos;
	/// <summary>
	/// Static, so every Knife shares one lookup. Unity's implicit bool is false for a destroyed
	/// object, so after a scene reload Start looks both up again.
	/// </summary>
	static ScoreManager m_rScoreManager;
	static GameWorld m_rGameWorld;
	public AudioClip[] knifeSound;
	private AudioSource currentAudio;
	
	
	Vector3 _prevPos = new Vector3(0f,0f,0f);
	Vector3 _endPos = new Vector3(0f,0f,0f);
	private bool _isTouchDown = false;
	
	private bool justHitBomb = false;
	private bool justHitJack = false;
	
	void Start()
	{
		currentAudio = gameObject.AddComponent<AudioSource>();	
		currentAudio.volume = 0.5f;
		currentAudio.loop = false;
		
		if(!m_rScoreManager && !isMenu)
		{
			m_rScoreManager = GameObject.FindGameObjectWithTag("ScoreManager").GetComponent<ScoreManager>();
		}
		
		if(!m_rGameWorld && !isMenu)
		{
			m_rGameWorld = GameObject.FindGameObjectWithTag("GameWorld").GetComponent<GameWorld>();
		}
		
		m_rTrailRenderer = new TrailRenderer[gameObject.transform.childCount];
		
		
		for(int i=0; i < gameObject.transform.childCount; i++)
		{
			m_rTrailRenderer[i] = gameObject.transform.GetChild(i).GetComponent<TrailRenderer>();
		}
		
		
		// Called before myTransform is set below, so at start the blade moves through its own
		// transform. A later ChangeKnife call points myTransform at the active trail child.
		ChangeKnife();
		
		myTransform = transform;
		
		Vector3 pos = Camera.main.transform.position;	
		pos.z += 5.0f;
		myTransform.position = pos;

	}
	
	void Update()
	{	
		if(isMenu)
			return;
		
		if(m_fComboDisplayTime > 2.0f)
		{
			m_fComboDisplayTime = 0.0f;
		}

	}
	
	void OnGUI()
    {
		
		if(Event.current.type == EventType.MouseDown && !_isTouchDown)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            _prevPos = ray.origin + ray.direction * 2.0f;
            _endPos = ray.origin + ray.direction * 2.0f;
            
            _isTouchDown = true;
        }
       
        if(Event.current.type == EventType.MouseUp )
        {
            _isTouchDown = false;
            _prevPos = Vector3.zero;
            _endPos = Vector3.zero;
        }
		
		if(isMenu)
		{
			if(Event.current.type == EventType.MouseDrag)
			{
				
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				
				if(!_isTouchDown)
				{
		            _prevPos = ray.origin + ray.direction * 2.0f;
		            _endPos = ray.origin + ray.direction * 2.0f;
					
		            _isTouchDown = true;
				}
				
				_endPos = ray.origin + ray.direction * 2.0f;
				
				if(_endPos != _prevPos)
	            {
	            	myTransform.position = ray.origin + ray.direction * 2.0f;
	                Vector3 vDiff = _endPos - _prevPos;
					
	                // Integer Random.Range excludes the upper bound, so one of knifeSound[0..2]
	                // plays, which needs at least three clips. Only steps longer than 0.1 units
	                // make a sound.
	                if(vDiff.magnitude > 0.1f && PlayerData.playerData.sfxState)
					{
						int num = Random.Range(0, 3);
						currentAudio.clip = knifeSound[num];
						currentAudio.Play();
					}
	                
	                if(vDiff.magnitude > 0.01f)
	                {
	                    LayerMask lm = (1<<8);
	                    RaycastHit[] hit;
	                    hit = Physics.RaycastAll(ray, 100.0f, lm);
	
	                    foreach(RaycastHit rh in hit)
	                    {
							FruitMenu _fruit = rh.collider.gameObject.GetComponent<FruitMenu>();
							_fruit.SliceFruit();
						}      
					}
	                
	                _prevPos = _endPos;
	            }
			}	
			return;
		}
			
		// Slicing happens only on drag events while neither GameWorld flag is set; every other
		// event falls into the settle branch below.
		if(!GameWorld.m_bGameOver && !GameWorld.m_bGamePause && Event.current.type == EventType.MouseDrag)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
			if(!_isTouchDown)
			{
	            _prevPos = ray.origin + ray.direction * 2.0f;
	            _endPos = ray.origin + ray.direction * 2.0f;
				
	            _isTouchDown = true;
			}
			
			_endPos = ray.origin + ray.direction * 2.0f;
			
            Vector3 vDiff = _endPos - _prevPos;
			
            if(vDiff.magnitude > 0.1f && PlayerData.playerData.sfxState)
			{
				int num = Random.Range(0, 3);
				currentAudio.clip = knifeSound[num];
				currentAudio.Play();
			}
            
            _prevPos = _endPos;
			
			m_bOnDrag = true;
			myTransform.position = ray.origin + ray.direction * 2.0f;
			
			LayerMask lm = (1<<8);
			
			RaycastHit[] hit;
			
			hit = Physics.RaycastAll(ray, 100.0f, lm);
				
			
			
			for (int i = 0; i < hit.Length; i++)
			{
				RaycastHit rh = hit[i];
				
				Fruit _fruit = rh.collider.gameObject.GetComponent<Fruit>();
				
				// Ordinary fruits and bombs get SliceFruit on every drag event whose ray touches
				// them. A jack gets it only on a step longer than 0.05 units, and then not again
				// for 0.1 s.
				if(!_fruit.m_bIsJack)
				{
					_fruit.SliceFruit();
				}
				else if(_fruit.m_bIsJack && !justHitJack && vDiff.magnitude > 0.05f)
				{
					_fruit.SliceFruit();
					
					justHitJack = true;
					Invoke("canHitJackAgain", 0.1f);
				}
				
				if(!_fruit.m_bIsBomb && !_fruit.m_bIsJack)
				{	
					// Places the mark 1.2 times as far from the camera as the fruit, then pins z
					// to 6. With origin (0,0,-10) and the fruit at (1,2,0), this gives
					// (1.2,2.4,2), stored as (1.2,2.4,6).
					Vector3 newLocation = (rh.collider.gameObject.transform.position - ray.origin) * 1.2f + ray.origin;
                	Vector3 position = new Vector3(newLocation.x, newLocation.y,6.0f);
					
					_fruit.wallMark(position);
					
					if(!_fruit.m_bIsChilli)
					{
						m_iSliceCount++;
					}
					
					if(_fruit.m_bIsChilli)
					{
						m_iMirchiCount++;
					}
					
					// Each ordinary hit is worth five times the running count, so three fruits in
					// one swipe add 5+10+15 = 30. A chilli pays the current count's worth without
					// raising the count.
					if(m_iSliceCount > 0)
					{
						m_rScoreManager.AddScore(m_iSliceCount * 5);
					}
					
					m_fSliceTime = Time.time;
					m_vWorldTouchPos = ray.origin + (Vector3.zero - ray.origin).magnitude * ray.direction;
				}
				
				// A bomb spends one diffuser, and the game ends once the count drops below zero.
				// The return leaves OnGUI, so the remaining hits of this raycast are skipped.
				if(_fruit.m_bIsBomb && !justHitBomb)
				{
					
					m_rGameWorld.bombDiffuserNum--;
					if(m_rGameWorld.bombDiffuserNum >= 0)
					{
						m_rGameWorld.BombDiffused();
					}
					else
					{
						m_rGameWorld.bombHit = true;
    					GameWorld.m_bGameOver = true;
					}
					
					justHitBomb = true;
					Invoke("canHitBombAgain", 1.2f);
					
					return;
				}
				
				if(_fruit.m_bIsJack && !GameWorld.m_bIsJack && vDiff.magnitude > 0.05f)
				{
					rh.collider.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
					GameWorld.m_bIsJack = true;
				}	
			}
			m_fPrevSliceTime = Time.time;
		}
		else
		{
			// Runs on every non-drag event, often several per frame. Once the counts are settled
			// they are zero, so later runs add nothing.
			if(Time.time - m_fSliceTime > 0.5f)
			{
				m_bOnDrag = false;
				// Three or more fruits pay the count times 5 once more; four fruits show a combo
				// of 4 and add 20. One chilli then costs 5 points, and two or more earn 30.
				if(m_iSliceCount > 2)
				{
					ComboTextHandler m_rComboTextHandler = (Instantiate(m_gComboPrefab, m_vWorldTouchPos, Quaternion.identity) as GameObject).GetComponent<ComboTextHandler>();
					m_rComboTextHandler.SetText(m_iSliceCount, string.Empty);
					m_rScoreManager.AddScore(m_iSliceCount * 5);
				}
				if(m_iMirchiCount == 1)
				{
					m_rScoreManager.AddScore(-5);
				}
				else if(m_iMirchiCount > 1)
				{
					m_rScoreManager.AddScore(30);
				}
				
				m_iSliceCount = 0;
				m_iMirchiCount = 0;
			}
			
			m_bOnDrag = false;
		}
		
	}
	
	void canHitBombAgain()
	{
		justHitBomb = false;
	}
	
	void canHitJackAgain()
	{
		justHitJack = false;
	}
	
	/// <summary>
	/// Activates only the trail whose name equals the SelectedKnife preference and hides the rest;
	/// if no name matches, every trail is hidden.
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
