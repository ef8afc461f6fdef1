using UnityEngine;

public class levitacion : MonoBehaviour {

	Vector3 startPos;
	public float delta = 1.5f; // Amount to move up and down from the start point
	public float speed = 2.0f;

	// Use this for initialization
	void Start () {
		startPos = transform.position;
	}
	
	void Update () {
		Vector3 v = startPos;
		// Bobs between startPos.y minus delta and plus delta; one cycle lasts 2π/speed, about 3.1
		// s at speed 2.
		v.y += delta * Mathf.Sin(Time.time * speed);
		transform.position = v;
	}
}
