using UnityEngine;

public class EditModeGridSnap : MonoBehaviour
{

	public float snapValue = 1;

	/// <summary>
	/// Rounds the position to the nearest multiple of snapValue, as RotateExactlyGrid does with the
	/// angles.
	/// </summary>
	public void Round ()
	{
		float snap = 1f / snapValue;
		transform.position = new Vector3 (Mathf.Round (transform.position.x * snap) / snap, Mathf.Round (transform.position.y * snap) / snap, Mathf.Round (transform.position.z * snap) / snap);
	}
}
