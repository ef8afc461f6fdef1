using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Leaves the camera intro animation running only when primeraPartida is 1.
/// </summary>
public class eliminaranim : MonoBehaviour {
private int primeraPartida;
	// Use this for initialization
	void Start () {
		primeraPartida = PlayerPrefs.GetInt("primeraPartida");
		if(primeraPartida ==1 ){

		}else{
			// Any other stored value, including the default 0, stops the intro animation.
			Camera.main.GetComponent<Animator>().enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
