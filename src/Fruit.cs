/*
 * Runs one pooled, sliceable object of one of three kinds: a plain fruit, a bomb or a jack.
 * Initialize launches it from below the screen with random force and spin. SliceFruit handles a
 * cut, and Reset restores the child pieces and hands the object back to PoolManager. Start records
 * the children's local positions, and Reset puts the children back there so a reused object
 * appears whole. A plain fruit splits into two pieces and a bomb ends the game. A jack hangs in
 * place collecting hits, then bursts into four pieces aimed at the children of the Corner object.
 * The static m_fZ is shared by all instances and staggers spawn depth.
 */
using UnityEngine;

using Random = UnityEngine.Random;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]

public class Fruit : MonoBehaviour {

	/// <summary>
	/// Set by Reset and cleared by Initialize, so an object that falls below the screen is reset
	/// only once per launch.
	/// </summary>
	public bool isReset;
	/// <summary>
	/// Captured in Start, before any slice moves the pieces, and written back in Reset.
	/// </summary>
	private Vector3 positionChild01;
	private Vector3 positionChild02;
	private Vector3 positionChild03;
	private Vector3 positionChild04;

	public GameObject splashEffectPrefab;

	public TextMesh m_HitPref;

	[HideInInspector]
	public bool	m_bSliced;
	public bool m_bIsBomb;
	public bool m_bIsJack;
	public bool m_bIsChilli;

	private Transform myTransform;

	private Slice child1;
	private Slice child2;
	private Slice child3;
	private Slice child4;

	static ScoreManager	m_rScoreManager;
	static GameWorld	m_rGameWorld;

	private float		m_fDeltatime;
	
	private static float rotation;

	/// <summary>
	/// Seconds since the jack was launched. Above 1.2 its position freezes; above 9 it bursts.
	/// </summary>
	public float m_fJackTime;

	private bool		m_bOnGameOver;
	private bool		m_bOnGamePause;

	/// <summary>
	/// Number of jack hits in the current launch, shown as "N HITS!" and cleared by Reset.
	/// </summary>
	private int			m_iHitCount;

	private float		m_fRotationSign;

	/// <summary>
	/// Shared depth counter that steps by 0.5 on every Initialize and wraps once it passes 1.8, so
	/// spawns cycle through z = 0.5, 1.0, 1.5, 0.0.
	/// </summary>
	private static float		m_fZ;
	public bool m_bIsJackAnimating;
	
	public Color fruitColor;
	
	public AudioClip[] sliceSound;
	private AudioSource sliceAudio;
	
	public GameObject WallMarkPrefab; 
	/// <summary>
	/// Layer recorded in Start and restored by Reset after SliceFruit, AnimateJack or
	/// RemoveCollider has changed it.
	/// </summary>
	private int originalLayer;

	/// <summary>
	/// Tagged scene object; a jack needs it to have at least four children to use as burst targets.
	/// </summary>
	GameObject Corner;

	void Start()
	{
		m_rGameWorld	=	GameWorld.instance;
		m_rScoreManager	=	ScoreManager.instance;

		Corner = GameObject.FindGameObjectWithTag("Corner");

		positionChild01 = transform.GetChild(0).localPosition;
		positionChild02 = transform.GetChild(1).localPosition;


		if(m_bIsJack)
		{
			positionChild03 = transform.GetChild(2).localPosition;
			positionChild04 = transform.GetChild(3).localPosition;
		} 

		// A single AudioSource, added at runtime, plays every slice and burst sound of this
		// object.
		sliceAudio = gameObject.AddComponent<AudioSource>();
		sliceAudio.volume = 1.0f;
		sliceAudio.loop = false;

		m_fDeltatime	=	0.0f;

		myTransform = transform;

		// No pieces are cached for a bomb, which is why Reset returns before touching child1 and
		// child2.
		if(!m_bIsBomb && !m_bIsJack)
		{
			child1 = myTransform.GetChild(0).GetComponent<Slice>();
			child2 = myTransform.GetChild(1).GetComponent<Slice>();

			// Kinematic pieces move with the parent until a slice releases them.
			child1.GetComponent<Rigidbody>().isKinematic = true;
			child2.GetComponent<Rigidbody>().isKinematic = true;
		} else if(m_bIsJack)
		{
			child1 = myTransform.GetChild(0).GetComponent<Slice>();
			child2 = myTransform.GetChild(1).GetComponent<Slice>();
			child3 = myTransform.GetChild(2).GetComponent<Slice>();
			child4 = myTransform.GetChild(3).GetComponent<Slice>();

			child1.GetComponent<Rigidbody>().isKinematic = true;
			child2.GetComponent<Rigidbody>().isKinematic = true;
			child3.GetComponent<Rigidbody>().isKinematic = true;
			child4.GetComponent<Rigidbody>().isKinematic = true;

			m_fJackTime = 0.0f;
			m_bIsJackAnimating = false;
			GameWorld.m_bIsJack = false;
		}
		
		originalLayer = gameObject.layer;
	}

	//  **********Initialize fruit or jack once again.*************
	public void Initialize()
	{
		isReset = false;
		myTransform = transform;
		m_bSliced = false;

		Vector3 pos		= Vector3.zero;
		// Spawns below the view at y = -8, with x anywhere from -4.6 to 4.6.
		pos.x	= Random.Range (-4.6f, 4.6f);
		pos.y	= -8.0f;

		m_fZ = m_fZ + 0.5f;
		if (m_fZ > 1.8f){
			m_fZ = 0.0f;
		}

		pos.z = m_fZ;

		myTransform.position	= pos;	// spawn position.

		Vector3 force	= Vector3.zero;
		// Sideways force is 25 to 137.5 and is made negative when spawning right of centre. For
		// example, x = 3 pushes left, toward the middle. The upward force is 640 to 720.
		force.x =  Random.Range(0.1f, 0.55f)*250.0f;

		if(pos.x > 0)
			force.x *= -1.0f;
		
		force.y	=	Random.Range(0.8f, 0.9f)*800.0f;
		GetComponent<Rigidbody>().AddForce(force);
		
		// Bombs spin only about their local z axis.
		if(!m_bIsBomb)
			GetComponent<Rigidbody>().AddRelativeTorque(	Random.Range(0, 70), Random.Range(0, 70), Random.Range(0, 70) );
		else
			GetComponent<Rigidbody>().AddRelativeTorque(	0, 0, Random.Range(0, 70) );
		
		if( pos.x > 0)
		{
			m_fRotationSign = 1.0f;
		} else {
			m_fRotationSign = -1.0f;
		}

		myTransform.Rotate(	Random.Range(0, 90), Random.Range(0, 90), Random.Range(0, 90));
	}

	void FixedUpdate()
	{
		// While the power-up is active, objects whose names don't match the two strings are frozen
		// once their speed falls between 0.8 and 3. They become kinematic with gravity off.
		if(GameButtonsHandler.buttonsHandler.powerUpButtonClicked)
		{
			if((gameObject.name != "Jack(Clone)0") && (gameObject.name != "Bomb(Clone)"))
			{
				if(GetComponent<Rigidbody>().velocity.magnitude > 0.8f)
				{
					if(GetComponent<Rigidbody>().velocity.magnitude < 3.0f)
					{
						GetComponent<Rigidbody>().useGravity = false;
						GetComponent<Rigidbody>().isKinematic = true;
					}
				}
			}
		} else if(GameButtonsHandler.buttonsHandler.CanResetGravity())
		{
			if((gameObject.name == "Chilli(Clone)") && gameObject.GetComponent<Rigidbody>().isKinematic)
			{
				gameObject.GetComponent<Rigidbody>().isKinematic = false;
				gameObject.GetComponent<Rigidbody>().useGravity = true;
			}
		}
	}

	void Update()
	{
		if(!GameWorld.m_bGameOver)
		{
			m_fDeltatime	=	GameWorld.m_fDeltaTime;

			// An object that has dropped below y = -10 is reset and despawned, and the rest of the
			// frame is skipped.
			if(myTransform.position.y < -10.0f && !isReset)
			{
				Reset();
				return;
			}

			// The jack path returns early, so it reaches the game-over freeze below only once the
			// game is over.
			if(m_bIsJack)
			{
				m_fJackTime+= Time.deltaTime;

				if(m_fJackTime > 1.2f)
				{
					// After 1.2 s the jack stops moving and hangs in place to take hits; its
					// rotation stays free.
					transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
				}

				if(m_fJackTime > 9.0f)
				{
					// The burst fires once. The flag blocks repeats, and the timer restarts from
					// zero.
					if(!m_bIsJackAnimating)
					{							
						GameWorld.instance.m_hitsText.gameObject.SetActive(false);
						AnimateJack();

						if(PlayerData.playerData.sfxState)
						{
							int r		=	Random.Range(0, 5);
							sliceAudio.clip = sliceSound[r];
							sliceAudio.Play();
						}

						m_bIsJackAnimating = true;
						m_fJackTime = 0;
					}
				}

				// Reset waits for the burst sound to finish. With sound effects off, nothing
				// plays, so Reset runs in the same Update call that started the burst.
				if(m_bIsJackAnimating && !sliceAudio.isPlaying)
				{
					Reset();
				}
				return;
			}
		}

		if(GameWorld.m_bGameOver && !m_bOnGameOver)
		{
			// Freezes the object once when the game ends; m_bOnGameOver latches so this runs only
			// the first time.
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

			m_bOnGameOver = true;
		}
	}

	public void SetPosition(Vector3 newPosition)
	{
		myTransform.position = newPosition;
	}

	public void ApplyForce(Vector3 newForce)
	{
		GetComponent<Rigidbody>().AddForce(newForce);
	}

	public void RemoveCollider()
	{
		// Moves the object to the Default layer; Reset restores the original layer.
		gameObject.layer = 0;
	}

	public void Reset()
	{
		isReset = true;
		gameObject.layer = originalLayer;	// reset fruit collider.

		myTransform.rotation = Quaternion.identity;

		m_bSliced = false;

		// A bomb only gets its layer, rotation and flag back; it has no pieces and is not
		// despawned here.
		if(m_bIsBomb)
			return;

		GetComponent<Rigidbody>().useGravity = false;
		child1.GetComponent<Rigidbody>().useGravity = true;		
		child2.GetComponent<Rigidbody>().useGravity = true;

		GetComponent<Rigidbody>().isKinematic = false;
		child1.GetComponent<Rigidbody>().isKinematic = false;		
		child2.GetComponent<Rigidbody>().isKinematic = false;

		if(m_bIsJack)
		{
			child3.GetComponent<Rigidbody>().useGravity = true;
			child4.GetComponent<Rigidbody>().useGravity = true;
			
			child3.GetComponent<Rigidbody>().isKinematic = false;		
			child4.GetComponent<Rigidbody>().isKinematic = false;

			child3.GetComponent<Rigidbody>().velocity = Vector3.zero;
			child4.GetComponent<Rigidbody>().velocity = Vector3.zero;
			child3.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			child4.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

			child3.transform.localPosition = positionChild03;
			child4.transform.localPosition = positionChild04;
			
			child3.transform.localRotation = Quaternion.identity;
			child4.transform.localRotation = Quaternion.identity;

			child3.transform.localRotation = Quaternion.identity;
			child4.transform.localRotation = Quaternion.identity;
		
			// Inactive pieces are made kinematic again so they ride with the parent on the next
			// launch.
			child3.Deactivate();			
			child4.Deactivate();

			// disable physics for inactive pieces.
			child3.GetComponent<Rigidbody>().isKinematic = true;		
			child4.GetComponent<Rigidbody>().isKinematic = true;

			m_fJackTime = 0.0f;
			m_bIsJackAnimating = false;
			
			// Clears the position freeze that Update applied after 1.2 s.
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

			m_iHitCount = 0;
		}

		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		child1.GetComponent<Rigidbody>().velocity = Vector3.zero;
		child2.GetComponent<Rigidbody>().velocity = Vector3.zero;
		child1.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		child2.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

		child1.transform.localPosition = positionChild01;
		child2.transform.localPosition = positionChild02;

		child1.transform.localRotation = Quaternion.identity;
		child2.transform.localRotation = Quaternion.identity;

		child1.transform.localRotation = Quaternion.identity;
		child2.transform.localRotation = Quaternion.identity;

		child1.Deactivate();
		child2.Deactivate();

		// disable physics for inactive pieces.
		child1.GetComponent<Rigidbody>().isKinematic = true;		
		child2.GetComponent<Rigidbody>().isKinematic = true;

		GetComponent<Rigidbody>().useGravity = true;
		
		// Returns the object to the pool; the next spawn must call Initialize again.
		PoolManager.Despawn (gameObject);
	}

	public void SliceFruit()
	{
		m_bSliced = true;
		
		if(m_bIsBomb)
		{
			// Hitting a bomb ends the game immediately with argument 0.
			m_rGameWorld.GameOver(0);
		} else if(!m_bIsBomb && !m_bIsJack)
		{
			if(PlayerData.playerData.sfxState)
			{
				int r		=	Random.Range(0, 5);
				sliceAudio.clip = sliceSound[r];
				sliceAudio.Play();
			}

			// The whole object moves to the pieces' layer once it is cut.
			gameObject.layer = child1.gameObject.layer;		// for garbage detection, ref fruit garbage.
			child1.GetComponent<Rigidbody>().isKinematic = false;		
			child2.GetComponent<Rigidbody>().isKinematic = false;
		
			// Each piece inherits the fruit's velocity, then gets a push of 90 + 50 = 140 units:
			// left for child1, right for child2.
			child1.GetComponent<Rigidbody>().velocity = myTransform.GetComponent<Rigidbody>().velocity;		
			child2.GetComponent<Rigidbody>().velocity = myTransform.GetComponent<Rigidbody>().velocity;
			
			float sliceForce		=	90.0f;
			Vector3 pushForce	=	Vector3.left*sliceForce;
				pushForce		+=	Vector3.left*50.0f;					
			child1.GetComponent<Rigidbody>().AddForce(pushForce);

			pushForce	=	Vector3.right*sliceForce;
			pushForce	+=	Vector3.right*50.0f;
			child2.GetComponent<Rigidbody>().AddForce(pushForce);

			// SendMessageUpwards calls Activate on the piece and on each of its parents that
			// defines it.
			child1.SendMessageUpwards("Activate");
			child2.SendMessageUpwards("Activate");

			Instantiate(splashEffectPrefab, myTransform.position, Quaternion.identity);
		} else if(m_bIsJack)
		{
			if(PlayerData.playerData.sfxState)
			{
				int r		=	Random.Range(0, 5);
				sliceAudio.clip = sliceSound[r];
				sliceAudio.Play();
			}

			GameWorld.instance.m_hitsText.gameObject.SetActive (true);

			// The hit counter text is placed at the jack only on the first hit and stays there for
			// later hits.
			if( m_iHitCount == 0 )
			{
				GameWorld.instance.m_hitsText.gameObject.transform.position = myTransform.position;
			}
			
			m_iHitCount++;
			// Each hit adds 10 points. On the third hit, for example, the text reads "3 HITS!".
			GameWorld.instance.m_hitsText.text = m_iHitCount + " HITS!";

			m_rScoreManager.AddScore(10);

			Instantiate(splashEffectPrefab, myTransform.position, Quaternion.identity);
			
			JackFade.jackFade.startFade(transform.position);
		}
	}
	
	public Color GetColor()
	{
		return fruitColor;
	}
	//*************Animate Jack fruit if hit count has exceeded **************
	void AnimateJack()
	{				
		GameWorld.jackAdded = false;
			
		GameWorld.instance.m_hitsText.gameObject.SetActive (false);
		
		// Unit vectors from the jack toward each of the four Corner children, one per piece.
		Vector3 directionNorm	=	(Corner.transform.GetChild(0).transform.position-transform.position);
		directionNorm.Normalize();
		Vector3 directionNorm1	=	(Corner.transform.GetChild(1).transform.position-transform.position);
		directionNorm1.Normalize();
		Vector3 directionNorm2	=	(Corner.transform.GetChild(2).transform.position-transform.position);
		directionNorm2.Normalize();
		Vector3 directionNorm3	=	(Corner.transform.GetChild(3).transform.position-transform.position);
		directionNorm3.Normalize();
		
		gameObject.layer = child1.gameObject.layer;		// for garbage detection, ref fruit garbage.
		child1.GetComponent<Rigidbody>().isKinematic = false;		
		child2.GetComponent<Rigidbody>().isKinematic = false;
		child3.GetComponent<Rigidbody>().isKinematic = false;		
		child4.GetComponent<Rigidbody>().isKinematic = false;
		
		child1.GetComponent<Rigidbody>().velocity = myTransform.GetComponent<Rigidbody>().velocity;		
		child2.GetComponent<Rigidbody>().velocity = myTransform.GetComponent<Rigidbody>().velocity;
		child3.GetComponent<Rigidbody>().velocity = myTransform.GetComponent<Rigidbody>().velocity;		
		child4.GetComponent<Rigidbody>().velocity = myTransform.GetComponent<Rigidbody>().velocity;
		
		// Each piece's velocity is then replaced by 18 units per second toward its corner. A
		// corner straight above gives (0, 18, 0).
		float sliceForce		=	18.0f;
		Vector3 pushForce		=	directionNorm*sliceForce;
		child1.GetComponent<Rigidbody>().velocity = pushForce;
		
		pushForce				=	directionNorm1*sliceForce;
		child2.GetComponent<Rigidbody>().velocity = pushForce;
		
		pushForce				=	directionNorm2*sliceForce;
		child3.GetComponent<Rigidbody>().velocity = pushForce;
		
		pushForce				=	directionNorm3*sliceForce;
		child4.GetComponent<Rigidbody>().velocity = pushForce;

		child1.SendMessageUpwards("Activate");
		child2.SendMessageUpwards("Activate");
		child3.SendMessageUpwards("Activate");
		child4.SendMessageUpwards("Activate");

		Instantiate(splashEffectPrefab, myTransform.position, Quaternion.identity);
	}
	
	void ResetTime()
	{
		// Restores normal game speed and a 0.02 s physics step (50 Hz).
		Time.timeScale	= 1.0f;
		Time.fixedDeltaTime	=	0.02f;
	}

	void OnDestroy()
	{
		// Clears the shared jack flag whenever a Fruit is destroyed.
		GameWorld.m_bIsJack = false;
	}
	
	public void wallMark(Vector3 pos)
	{
		// Spawns a mark at pos tinted with this fruit's fruitColor.
		WallMark fruitMark = (GameObject.Instantiate(WallMarkPrefab, pos, Quaternion.identity) 
			as GameObject).GetComponent<WallMark>();
		
		fruitMark.SetColor (GetColor());
	}
}
