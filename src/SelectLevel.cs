/*
 * Level button in the world menu. Start reads the level number from the scene name and places the
 * level 20 button. A click counts only while SwipeMenu.evento is false. It loads the scene after a
 * 1.5 s transition, but only if the button's SimpleRotator is enabled or the button is online.
 * Otherwise it opens the DesbloquearEstrellas panel with a price. Ad counters and the banner are
 * handled only for players whose publicidad value is not 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class SelectLevel : MonoBehaviour {
	public string NombreEscena;
	public bool ignorar;
	public bool online;

	int bloqueo;
	int contadorPubli;
	int nivel;

	// Use this for initialization
	void Start () {

		if (online == false) {
			// Offline buttons need a wholly numeric NombreEscena, since int.Parse is applied to
			// all of it below. The level is its last digit, with 0 read as 10: "13" gives 3 and
			// "20" gives 10.
			nivel = int.Parse (NombreEscena.Substring (NombreEscena.Length - 1));
			if (nivel == 0) {
				nivel = 10;
			}
			contadorPubli = PlayerPrefs.GetInt ("contadorpubli");
			if (int.Parse (NombreEscena) == 20) {
				if (int.Parse (NombreEscena) == 20) {
					// The smaller placement applies only when des20 is 1 and des21 is 0; any other
					// combination falls through to the default position at full scale.
					if (PlayerPrefs.GetInt ("des" + ((int.Parse (NombreEscena) + 1).ToString())) == 0) {
						if (PlayerPrefs.GetInt ("des" + (int.Parse (NombreEscena)).ToString()) == 1) {
							transform.localPosition = new Vector3 (177.92f, -38.87f, 0.57f);
							transform.localScale = new Vector3 (0.64f, 0.64f, 0.64f);
							return;
						}
					} 
				}
				this.transform.localPosition = new Vector3 (177.92f, -40.35f, 1.726f);
				this.transform.localScale = Vector3.one;
		}
		}

	}
	void OnMouseDown(){

		
		if (GameObject.Find ("MENU").GetComponent<SwipeMenu> ().evento == false) {
			GameObject.Find ("MENU").GetComponent<SwipeMenu> ().Evento ();
			GameObject.Find ("MENU").GetComponent<SwipeMenu> ().selectlvl = GetComponent <SelectLevel> ();
			if (GetComponent <SimpleRotator> ().enabled == true || online == true) {
				if (online == false) {
					if (PlayerPrefs.GetInt ("publicidad") != 1) {
						contadorPubli++;
						PlayerPrefs.SetInt ("contadorpubli", contadorPubli);
						// Every third level pick shows an interstitial: the counter goes 1, 2,
						// then 3 triggers the ad and resets it to 0.
						if (contadorPubli > 2) {
							GameObject.Find ("MUSICA").GetComponent<ADMOB> ().MuestraIntersticial ();
							PlayerPrefs.SetInt ("contadorpubli", 0);
							contadorPubli = 0;
						}
					}
				}
				GameObject.Find ("SELECT LVL").GetComponent<AudioSource> ().Play ();
				GameObject.Find ("ClickNivel").GetComponent<Animator> ().enabled = true;
				GameObject.Find ("Quad").GetComponent<BoxCollider> ().enabled = true;
				GameObject.Find ("Quad").GetComponent<Animator> ().enabled = true;
				if (GameObject.Find ("MUSICA").gameObject) {
					GameObject.Find ("MUSICA").GetComponent<MUSICA> ().BajarVol ();
				}

				// Loading is deferred 1.5 s through Invoke, during which the click sound and the
				// animators enabled above play.
				Invoke ("CargarEscena", 1.5f);
				
			} else {

				if (GameObject.Find ("MENU").GetComponent<SwipeMenu> ().compra == false) {

					if (PlayerPrefs.GetInt ("publicidad") != 1) {
						GameObject.Find ("banner").GetComponent<EasyGoogleMobileAds> ().enabled = false;
					}



				GameObject.Find ("MENU").GetComponent<SwipeMenu> ().Evento ();
				// With compra now true, a further click that reaches this branch does nothing.
				GameObject.Find ("MENU").GetComponent<SwipeMenu> ().compra = true;
				GameObject obj = GameObject.Find ("DesbloquearEstrellas");				
				// The price is the level number times 17, so scene "5" costs 85.
				int valorDiamantes = int.Parse(NombreEscena)*17;
				obj.GetComponent<Animator> ().SetTrigger ("in");
				obj.transform.GetChild (4).GetComponent<Text> ().text = valorDiamantes.ToString ();

				}
			}
		} 
	}

	void CargarEscena () {
		// Login leaves the saved levels untouched; any other name must parse as an integer, stored
		// as LevelGeneral.
		if (NombreEscena == "Login") {

			if (PlayerPrefs.GetInt ("publicidad") != 1) {
				GameObject.Find ("banner").GetComponent<EasyGoogleMobileAds> ().enabled = false;
			}

		
		} else {
			PlayerPrefs.SetInt ("LevelGeneral", int.Parse (NombreEscena));
			// Online buttons skip Start's parsing, so nivel is still 0 here for them.
			PlayerPrefs.SetInt ("Level", nivel);
		}
		SceneManager.LoadScene (NombreEscena);
		
	}
}
