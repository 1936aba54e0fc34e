/*
 * Turns a sliceable fruit into a menu button. It spins in place until cut, then splits into two
 * pieces and sends OnButtonClicked, with itself as the argument, to the object tagged
 * InputHandler. Start makes the body and both pieces kinematic. DropDown later releases the body
 * with a random sideways push.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
public class FruitMenu : MonoBehaviour {

	public GameObject splashEffectPrefab;

	private Transform myTransform;

	private Transform child1;
	private Transform child2;

	[HideInInspector]
	public bool	m_bSliced;

	private float		m_fDeltatime;
	
	private float		rotation;
	
	private float		m_fRotationSign;

	/// <summary>
	/// When true, SliceFruit ignores cuts entirely.
	/// </summary>
	public bool noCollsion = false;

	public float rotX = 0;
	public float rotY = 0;
	public float rotZ = 0;

	public bool isBomb;
	
	//******sound
	public AudioClip[] sliceSound;
	private AudioSource sliceAudio;

	void Awake() {
	}

	void Start () {
		sliceAudio = gameObject.AddComponent<AudioSource>();
		sliceAudio.volume = 1.0f;
		sliceAudio.loop = false;

		myTransform = this.transform;
		
		GetComponent<Rigidbody>().isKinematic  = true;
		child1 = myTransform.GetChild(0);
		child2 = myTransform.GetChild(1);
		
		child1.GetComponent<Rigidbody>().isKinematic = true;
		child2.GetComponent<Rigidbody>().isKinematic = true;
		
		m_bSliced			=	false;

		myTransform.Rotate(	Random.Range(0, 90)*100*Time.time, Random.Range(0, 45)*100*Time.time, Random.Range(0, 90)*100*Time.time);

		// The spin direction is +1 about 90% of the time and -1 otherwise.
		m_fRotationSign = Random.value > 0.1f ? 1 : -1;
	}
	
	void Update()
	{
		if(!m_bSliced)
		{
			m_fDeltatime	=	Time.deltaTime;

			// Each frame the rotation is rebuilt from the fixed rotX/rotY/rotZ tilt plus an
			// up-axis angle that grows with deltaTime.
			myTransform.rotation = Quaternion.identity;
			myTransform.Rotate(rotX, rotY, rotZ);

			rotation		+=	m_fDeltatime*m_fRotationSign;
			myTransform.RotateAround (myTransform.up, rotation);
		}
	}
	
	public void SliceFruit()
	{
		if (noCollsion)
			return;

		if(PlayerData.playerData.sfxState)
		{
			int r		=	Random.Range(0, 5);
			sliceAudio.clip = sliceSound[r];
			sliceAudio.Play();
		}

		m_bSliced = true;

		// used to detect missing
		gameObject.layer = child1.gameObject.layer;

		child1.GetComponent<Rigidbody>().isKinematic = false;		
		child2.GetComponent<Rigidbody>().isKinematic = false;		

		// Each piece is pushed 180 + 80 = 260 units: child1 left, child2 right.
		float sliceForce		=	180.0f;
		Vector3 pushForce	=	Vector3.left*sliceForce;
		pushForce		+=	Vector3.left*80.0f;					
		child1.GetComponent<Rigidbody>().AddForce(pushForce);
		
		pushForce			=	Vector3.right*sliceForce;
		pushForce			+=	Vector3.right*80.0f;
		child2.GetComponent<Rigidbody>().AddForce(pushForce);

		// Unparented so the pieces fly freely, independent of the parent's spin.
		child1.parent = null;
		child2.parent = null;

		child1.SendMessageUpwards("Activate");
		child2.SendMessageUpwards("Activate");

		Instantiate(splashEffectPrefab, myTransform.position, Quaternion.identity);

		GameObject.FindGameObjectWithTag ("InputHandler").SendMessageUpwards ("OnButtonClicked", gameObject);
	}
	
	public Color GetColor()
	{
		return Color.yellow;
	}

	public void DropDown()
	{
		GetComponent<Rigidbody>().isKinematic = false;
		
		float x = Random.Range(50, 100);
		// x is an integer from 50 to 99, and values above 75 are flipped left. For example, 90
		// becomes -90, while 60 stays +60.
		x	=	x > 75.0f ? -x : x; 

		GetComponent<Rigidbody>().AddForce(new Vector3(x, 150, 0));
	}
}
