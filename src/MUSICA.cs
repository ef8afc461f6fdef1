using UnityEngine;

/// <summary>
/// Menu music on the "MUSICA" object. BajarVol lowers it and SubirVol raises it back to VolumenMax.
/// </summary>
public class MUSICA : MonoBehaviour {

	public float VolumenMax = 1f;

	public void BajarVol(){
		GetComponent<AudioSource>().volume = 0;
	}

	public void SubirVol(){
		GetComponent<AudioSource>().volume = VolumenMax;
	}
}
