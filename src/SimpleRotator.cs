using UnityEngine;

/// <summary>
/// Turns a level button of the menu around y while enabled. Being enabled marks the level as
/// unlocked.
/// </summary>
public class SimpleRotator : MonoBehaviour {

	public float velocidad = 30f;

	void Update () {
		transform.Rotate(new Vector3(0, velocidad * Time.deltaTime, 0), Space.Self);
	}
}
