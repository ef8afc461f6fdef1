/*
 * Exit confirmation for the menu. Escape toggles the exit prompt only when options are closed,
 * world selection is not open, SwipeMenu.evento is false and the tiempo cooldown has passed.
 * Opening saves the TITULO text, disables the two side colliders and raises the blocker; closing
 * undoes this. While the prompt is open, SI quits the application and NO closes it the way Escape
 * does.
 */
using UnityEngine;

public class salir : MonoBehaviour {
	public Collider izquierda;
	public Collider derecha;
	public GameObject Bloqueador;
	public GameObject quadexit;
	public GameObject banner;
	private string lvlTemp;
	private float tiempo = 1;
	bool exit;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		// tiempo starts at 1 and is reset to 0.8 on opening and 1.5 on closing, so Escape is
		// ignored for that long after each toggle.
		tiempo -= Time.deltaTime;

		if (Input.GetMouseButtonDown (0)) {

			if (exit == true) {

				RaycastHit hit;
				Ray ray = GameObject.Find ("CameraGUI").GetComponent<Camera> ().ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit, 100)) {
					if (hit.collider.name == "SI") {
						Application.Quit ();
					} else if (hit.collider.name == "NO") {
						izquierda.enabled = true;
						derecha.enabled = true;
						Bloqueador.SetActive (false);
						Bloqueador.GetComponent<Collider> ().enabled = false;
						exit = false;
						GameObject.Find ("QuadSalir").GetComponent<Animator> ().SetTrigger ("b");
						GetComponent <SwipeMenu> ().anim.SetTrigger ("salir");
						Invoke ("Frase", 0.4f);
					}
				}
			}
		}
		if (Input.GetKeyDown (KeyCode.Escape) && GameObject.Find ("OPCIONES").GetComponent<Opciones> ().OpcionesAbiertas == false &&
			tiempo<0f && GameObject.Find ("MENU").GetComponent<SwipeMenu> ().EnSeleccionMundo == false && GameObject.Find ("MENU").GetComponent<SwipeMenu> ().evento == false){
			exit = !exit;
			GetComponent <SwipeMenu> ().anim.SetTrigger ("salir");
			// FraseSalir is scheduled on every toggle; closing also schedules Frase, both 0.4 s
			// later.
			Invoke ("FraseSalir", 0.4f);
			if (exit == true) {
				// The title is saved only on opening; Frase writes this saved text back.
				lvlTemp =GameObject.Find("TITULO").GetComponent<TextMesh>().text ;
				tiempo=0.8f;
				izquierda.enabled = false;
				derecha.enabled = false;
				Bloqueador.SetActive (true);
				Bloqueador.GetComponent<Collider> ().enabled = true;
				GameObject.Find ("QuadSalir").GetComponent<Animator> ().SetTrigger ("a");
			} else {
				tiempo=1.5f;
				izquierda.enabled = true;
				derecha.enabled = true;
				Bloqueador.SetActive (false);
				Bloqueador.GetComponent<Collider>().enabled = false;
				GameObject.Find ("QuadSalir").GetComponent<Animator> ().SetTrigger ("b");
				GameObject.Find ("QuadSalir").GetComponent<Animator> ().SetTrigger ("b");
				GetComponent <SwipeMenu> ().anim.SetTrigger ("salir");
				Invoke ("Frase", 0.4f);
				
			}
		}
		
	}
	void Frase (){
		GameObject.Find ("MENU").GetComponent<SwipeMenu> ().QuitarEvento ();
		GameObject.Find ("TITULO").GetComponent<TextMesh> ().text = lvlTemp;
	}
	void FraseSalir (){
		GameObject.Find ("MENU").GetComponent<SwipeMenu> ().Evento ();
		GameObject.Find ("TITULO").GetComponent<TextMesh> ().text = GameObject.Find ("TEXTOS").GetComponent<MultiTextos> ().GetText (11);
	}
}
