/*
 * Receives trigger-enter callbacks on its object, but takes no action.
 */
using UnityEngine;

public class FruitGarbage : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
	}
}
