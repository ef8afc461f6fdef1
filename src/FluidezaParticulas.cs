using UnityEngine;

/// <summary>
/// Puts this object and its first child at the world origin with no rotation.
/// </summary>
public class FluidezaParticulas : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		transform.position =  new Vector3(0,0,0);
		transform.GetChild(0).transform.position =  new Vector3(0,0,0);

		// (0,0,0,1) is the identity rotation.
		transform.rotation = new Quaternion(0,0,0,1);
		transform.GetChild(0).rotation = new Quaternion(0,0,0,1);

	}
}
