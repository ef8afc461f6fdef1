/*
 * Snaps the local rotation angles to the nearest multiple of snapValue degrees each time Round is
 * called.
 */
using UnityEngine;

public class RotateExactlyGrid : MonoBehaviour
{

	public float snapValue;
	bool snapX = true, snapY = true, snapZ = true; 

	public void Round ()
	{
		// Scaling by 1/snapValue, rounding and scaling back gives the nearest multiple. With
		// snapValue 15, an angle of 37 becomes about 2.47, rounds to 2, and ends at 30.
		float snap = 1f / snapValue;
		float x, y, z;
		if (snapX) x = Mathf.Round (transform.localEulerAngles.x * snap) / snap;
			else x = transform.localPosition.x;
		if (snapY) y = Mathf.Round (transform.localEulerAngles.y * snap) / snap;
			else y = transform.localPosition.y;
		if (snapZ) z = Mathf.Round (transform.localEulerAngles.z * snap) / snap;
			else z = transform.localEulerAngles.z;
		this.transform.localEulerAngles = new Vector3 (x, y, z);
	}
}
