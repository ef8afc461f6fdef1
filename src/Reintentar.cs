/*
 * Reloads the current scene after a failed level and, for players without the publicidad key,
 * shows an interstitial every seventh retry, with a counter kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Reintentar : MonoBehaviour {
	int publi ;
	// Use this for initialization
	void Start () {
		publi = PlayerPrefs.GetInt ("contadorpubli");
	}
	
	// Update is called once per frame
	void Update () {

	}
	public void Reintentarlo(){

		if (!GameObject.Find ("EstadoJuego").GetComponent<EstadoJuego> ().nivelPasado) {

			if (!PlayerPrefs.HasKey ("publicidad")) {
				publi++;
				PlayerPrefs.SetInt ("contadorpubli", publi);
				// The counter is saved before this test, so it survives the reload. Starting from
				// 0, retries store 1 through 6; the seventh reaches 7, shows the ad and resets to
				// 0.
				if (publi > 6 && PlayerPrefs.GetInt ("publicidad") != 1) {
					if (GameObject.Find ("MUSICA")) {
						GameObject.Find ("MUSICA").GetComponent<ADMOB> ().MuestraIntersticial ();

					}
					publi = 0;
					PlayerPrefs.SetInt ("contadorpubli", 0);

				}
			}

			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}
	}
}
