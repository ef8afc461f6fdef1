/*
 * Drives the options panel by turning GUI-camera clicks and the Escape key into animator triggers,
 * click sounds and PlayerPrefs changes. OpcionesAbiertas records that the panel is open and EnMenu
 * that it was opened from the rombo button. The rombo click sets both flags, and closing from that
 * state clears both. Nothing runs while the MENU object's SwipeMenu has evento set. The hexagon
 * menu's box collider is turned off whenever the panel is open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;



public class Opciones : MonoBehaviour {

	Animator anim;
	public GameObject Bloqueador;
	public bool EnMenu;
	public bool OpcionesAbiertas;



	void Start () {
		anim = GetComponent<Animator> ();



		
		}
	
	void Update () {
		if (GameObject.Find ("MENU").GetComponent<SwipeMenu>().evento == false) {
			if (OpcionesAbiertas == true) {
				GameObject.Find ("heagonoMenu").GetComponent<BoxCollider> ().enabled = false;
				GetComponent<MeshCollider> ().enabled = true;
				
			} else {
				GameObject.Find ("heagonoMenu").GetComponent<BoxCollider> ().enabled = true;
			}
			if (Input.GetKeyDown (KeyCode.Escape)) {
				if (OpcionesAbiertas == true) {
					// With EnMenu false only the sound and exit animation play; the flags are left
					// set, so the panel still counts as open.
					if (EnMenu == true) {
						GetComponent<AudioSource> ().Play ();
						Bloqueador.SetActive (false);
						GameObject.Find ("rombo").gameObject.GetComponent<Animator> ().SetTrigger ("back");
						anim.SetTrigger ("Exit");
						EnMenu = false;
						OpcionesAbiertas = false;
					} else {
						GetComponent<AudioSource>().Play();
						anim.SetTrigger ("Exit");	
					}
				} else {
					GameObject.Find ("heagonoMenu").GetComponent<BoxCollider> ().enabled = true;
					GameObject.Find ("heagonoMenu").GetComponent<BoxCollider> ().enabled = true;
				}
				
		}

				if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			// A click is resolved by raycasting up to 100 units from the CameraGUI camera and
			// matching the hit collider's name; the names tested are all distinct, so one hit
			// triggers at most one branch.
			Ray ray=GameObject.Find("CameraGUI").GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 100))
			{
					if (hit.collider.name == "Contactar") {
						Application.OpenURL("https://www.studio.example/apps");
						
					}
					if (hit.collider.name == "flechaBlanca") {
						if (EnMenu == true) {
							GetComponent<AudioSource> ().Play ();
							Bloqueador.SetActive (false);
							GameObject.Find ("rombo").gameObject.GetComponent<Animator> ().SetTrigger ("back");
							anim.SetTrigger ("Exit");
							EnMenu = false;
							OpcionesAbiertas = false;
						} else {
							GetComponent<AudioSource>().Play();
							anim.SetTrigger ("Exit");	
						}
					
				}
				if (hit.collider.name == "rombo") {
					
						GameObject.Find ("heagonoMenu").GetComponent<BoxCollider> ().enabled = false;
						GetComponent<AudioSource>().Play();
						GameObject.Find ("rombo").gameObject.GetComponent<Animator> ().SetTrigger ("menu");	
						anim.SetTrigger ("Opciones");
						EnMenu = true;
						OpcionesAbiertas=true;
						Bloqueador.SetActive (true);
				}	
				if (hit.collider.name == "Configuracion") {
						GetComponent<AudioSource>().Play();
						anim.SetTrigger ("Configuracion");	
				}
					// The tic and X buttons respond only while the panel is open.
					if (OpcionesAbiertas == true) {
						if (hit.collider.name == "tic") {
							if (GameObject.Find ("banner")) {
								GameObject.Find ("banner").SetActive (true);
							}
							GetComponent<AudioSource>().Play();
							GameObject.Find ("MUSICA").GetComponent<MUSICA> ().BajarVol ();
							// Clears all saved data. A player who has the publicidad key gets it
							// back set to 1, whatever its old value was. Anyone without the key
							// loses every key. Both branches then load the Banner scene.
							if (PlayerPrefs.HasKey ("publicidad")) {
								PlayerPrefs.DeleteAll ();
								PlayerPrefs.SetInt ("publicidad", 1);
								print ("has comprado la publi asi que sigues sin ella");
								PlayerPrefs.Save ();
							} else {
								print ("no has comprado la publi");
								PlayerPrefs.Save ();
								GameObject.Find ("banner").GetComponent<EasyGoogleMobileAds> ().enabled = false;
								PlayerPrefs.DeleteAll ();
							}
							SceneManager.LoadScene ("Banner");
						}
						if (hit.collider.name == "X") {
							GetComponent<AudioSource>().Play();
							anim.SetTrigger ("Exit");	
						
						}
					}
				if (hit.collider.name == "IDIOMA") {
							GetComponent<AudioSource>().Play();
							anim.SetTrigger ("Idioma");	
				}
				if (hit.collider.name == "Reiniciar") {
						GetComponent<AudioSource>().Play();
						anim.SetTrigger ("Reiniciar");	
				}
				if (hit.collider.name == "flechaIdioma") {
							GetComponent<AudioSource>().Play();
							anim.SetTrigger ("Idioma1");	
				}
			}	
		}
		}
	}
}
