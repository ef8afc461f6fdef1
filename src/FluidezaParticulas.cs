/*
 * At start, moves this object and its first child to the world origin with no rotation.
 */
using UnityEngine;

public class FluidezaParticulas : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		transform.position =  Vector3.zero;
		transform.GetChild(0).transform.position =  Vector3.zero;

		transform.rotation = Quaternion.identity;
		transform.GetChild(0).rotation = Quaternion.identity;

	}
}
