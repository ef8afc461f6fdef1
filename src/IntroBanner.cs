/*
 * After 2 seconds, loads Idioma while PlayerPrefs PM is 0 or unset; otherwise loads the menu
 * through the loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroBanner : MonoBehaviour {

	int PrimeraPartida;
	// Use this for initialization
	void Start () {
		PrimeraPartida = PlayerPrefs.GetInt("PM");
		Invoke("NextScene",2);
	}
	
	void NextScene(){
		if(PrimeraPartida == 0){
			SceneManager.LoadScene("Idioma");
		}
		else{
			PlayerPrefs.SetString("Carga","Menu");
		SceneManager.LoadScene("loading");
		}
		
	}

}
