/*
 * Turns this object 90 degrees about one of its own axes for each A/S/D/W press, over duracion
 * seconds. Rotate slerps to the target, snaps exactly onto it and detaches Cubo. After 0.4 s,
 * Avanzar zeroes the local rotation, reattaches Cubo, rounds its angles and sets permite so the
 * next key is accepted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GirarCam : MonoBehaviour {

	public bool Rotando;
	public float elapsed;
	public float duracion;

	public GameObject Cubo;

	public bool permite = true;
    
	void Update()
	{
		
		if(!Rotando)        
        {
			if(permite){

				if (Input.GetKeyDown(KeyCode.A))
            {
                Rotando = true;
				permite = false;
                StartCoroutine(Rotate(Vector3.forward, 90, duracion));
            }
            else if (Input.GetKeyDown(KeyCode.S))
            {
                Rotando = true;
				permite = false;
                StartCoroutine(Rotate(Vector3.left, 90, duracion));
            }
            else if (Input.GetKeyDown(KeyCode.D))
            {
                Rotando = true;
				permite = false;
                StartCoroutine(Rotate(Vector3.back, 90, duracion));
            }
            else if (Input.GetKeyDown(KeyCode.W))
            {
                Rotando = true;
				permite = false;
                StartCoroutine(Rotate(Vector3.right, 90, duracion));
            }
			}
 			
		
            
        }
	}

    IEnumerator Rotate (Vector3 axis, float angle, float duration = 1.0f) {
		Quaternion from = transform.rotation;
		Quaternion to = transform.rotation;
		// Right-multiplying applies the turn in this object's local axes.
		to *= Quaternion.Euler(axis * angle);
		
		elapsed = 0.0f;
		while (elapsed < duration)
		{       
			transform.rotation = Quaternion.Slerp(from, to, elapsed / duration);
			elapsed += Time.deltaTime;
			yield return null;
		}       
		transform.rotation = to;
		Cubo.transform.parent = null;
		Rotando = false;

		Invoke("Avanzar", 0.4f);
		
	}

	void Avanzar(){
		transform.localEulerAngles = Vector3.zero;

		Cubo.transform.parent = transform;
		permite = true;

			// Snaps Cubo to whole-degree angles, reading its local Euler angles and writing them
			// as its world rotation.
			Cubo.transform.rotation = Quaternion.Euler(Mathf.Round(Cubo.transform.localEulerAngles.x)
			,Mathf.Round(Cubo.transform.localEulerAngles.y)
			,Mathf.Round(Cubo.transform.localEulerAngles.z));
	}
}
