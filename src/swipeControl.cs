/*
 * Each frame snaps the Z rotation to the nearest multiple of 90 degrees: 130 has remainder 40 and
 * goes to 90, while 140 has remainder 50 and goes to 180.
 */
using UnityEngine;

public class swipeControl : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	Vector3 angle =  transform.eulerAngles ;
	float remainder = angle.z % 90;
		int result = (int)(angle.z / 90) * 90;
		
		if(remainder >= 45)
		{
	 transform.eulerAngles = new Vector3(transform.eulerAngles.x,transform.eulerAngles.y,result+90);
		}
		else
			{
			transform.eulerAngles = new Vector3(transform.eulerAngles.x,transform.eulerAngles.y,result);
			}
	}
}
