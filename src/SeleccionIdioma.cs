/*
 * Saves the clicked language. On a first run it also sets the starting progress keys to 1 and
 * opens Bienvenida; otherwise it stores Menu under Carga and opens the loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SeleccionIdioma : MonoBehaviour {
	public string Idioma;
	public bool first;
	void OnMouseDown(){
		if (first) {
			PlayerPrefs.SetInt ("primeraPartida",1);
			PlayerPrefs.SetInt ("PM", 1);
			PlayerPrefs.SetInt ("Level",1);
			PlayerPrefs.SetString ("IDIOMA", Idioma);
			SceneManager.LoadScene ("Bienvenida");
		}
		else{
			PlayerPrefs.SetString ("IDIOMA", Idioma);
			PlayerPrefs.SetString ("Carga", "Menu");
			SceneManager.LoadScene ("loading");
		}
	}
}
