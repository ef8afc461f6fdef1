/*
 * Mute toggle for all sound. The saved musica key holds the state, with 1 meaning muted, and
 * boleano holds the value the next click switches to. Start reapplies the saved state and each
 * click flips it. Both then adjust the MUSICA volume, show linea while muted, and set mute on
 * every AudioSource found at that moment.
 */
using UnityEngine;

public class SoundOnOff : MonoBehaviour {
	public bool OnOff;
	private int boleano;
	public GameObject linea;
	AudioSource[] sources;
	
	// Use this for initialization
	void Start () {
		boleano = PlayerPrefs.GetInt ("musica");
		if (boleano == 1) {
				if (GameObject.Find ("MUSICA").gameObject) {
				GameObject.Find ("MUSICA").GetComponent<MUSICA>().BajarVol();
				}
			PlayerPrefs.SetInt ("musica", 1);
				linea.SetActive (true);	
				boleano = 0;
				
			
		} else {
				if (GameObject.Find ("MUSICA").gameObject) {
				GameObject.Find ("MUSICA").GetComponent<MUSICA>().SubirVol();
				}
			PlayerPrefs.SetInt ("musica", 0);
				linea.SetActive (false);		
				boleano = 1;
			
			
			
		}
		// FindObjectsOfType returns only active objects, so sources that are inactive now or
		// created later are not changed here.
		sources = FindObjectsOfType (typeof(AudioSource)) as AudioSource[];
		foreach (AudioSource audioS in sources) {
			if (PlayerPrefs.GetInt ("musica") == 1) {
				audioS.mute = true;
			} else {
				audioS.mute = false;
			}
				
	
		}
	}
	void OnMouseDown(){
		if (boleano == 1) {
				if (GameObject.Find ("MUSICA").gameObject) {
				GameObject.Find ("MUSICA").GetComponent<MUSICA>().BajarVol();
				}
			PlayerPrefs.SetInt ("musica", 1);
				linea.SetActive (true);	
				boleano = 0;	
			
		} else {
				if (GameObject.Find ("MUSICA").gameObject) {
				GameObject.Find ("MUSICA").GetComponent<MUSICA>().SubirVol();
				}
			PlayerPrefs.SetInt ("musica", 0);
				linea.SetActive (false);		
				boleano = 1;
				
			
		}
		sources = FindObjectsOfType (typeof(AudioSource)) as AudioSource[];
		foreach (AudioSource audioS in sources) {

			if (PlayerPrefs.GetInt ("musica") == 1) {
				audioS.mute = true;
			} else {
				audioS.mute = false;
			}
	
		}
	}
	
	


}
