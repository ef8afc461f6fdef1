/*
 * Moves a second cube down after a turn and reports back to a shared NuevoControlGiro through its
 * flags. NuevoMovimiento or IrPlayer sets a rounded target NuevaPos. Update then slides the cube
 * there while giro.MovCubo is set and giro.readyPlayer2 is false. On arrival, or when the surface
 * below is already within 1.3 units, the cube turns its trigger collider back on, sets
 * readyPlayer2 and calls giro.ContinuacionGiros. Trigger callbacks report reaching a goal: to
 * EstadoJuego in single-player mode, or through giro.DobleMeta in two-player mode.
 */
using UnityEngine.UI;
using UnityEngine;


public class ControlGravedad2 : MonoBehaviour {
	public Transform VectorMovimiento;
	public RaycastHit hit;
	public GameObject ObjetoAnterior;
	private Ray ray;
	private bool accion;
	public GameObject Direccionador;
	public Vector3 NuevaPos;
	private Vector3 AntMov;
	public NuevoControlGiro giro;
	public float tiempoActivar;

	// Use this for initialization
	void Start () {

		tiempoActivar = 0.5f;

		
		AntMov = transform.position;

		// Records what lies up to 10 units below at start. The field hit is shared and is
		// overwritten by every later raycast in this class.
		if(Physics.Raycast( transform.position, Vector3.down, out hit, 10) ){

			
			ObjetoAnterior = hit.transform.gameObject;

		}

	}

	

	public void ActivarNuevoMovimiento(){

		// Invoke finds the method by name, so NuevoMovimiento must keep that name. The delay is
		// tiempoActivar, 0.5 s as set in Start.
		Invoke("NuevoMovimiento",tiempoActivar);

	}

	public float velocidadMov = 2;

	public bool VePlayer;
	public void CheckPlayer(){

		if(Physics.Raycast(Direccionador.transform.position, -Vector3.up, out hit)){


			// VePlayer is only ever set to true in this class and is never reset here.
			if(hit.transform.tag == "Player"){

				VePlayer = true;
			}
		}

		// giro.DosPlayer runs whether or not the player was found below.
		giro.DosPlayer();

	}

	Vector3 direccion;
	public void IrPlayer(){

		giro.readyPlayer2 = false;

		
		giro.MovCubo = true;
		
		if(giro.DoblePlayer){
			// In two-player mode the collider is off for the move; Update turns it back on as a
			// trigger on arrival.
			GetComponent<BoxCollider>().enabled = false;
			GetComponent<BoxCollider>().isTrigger = false;
		}
		
		

		// The target is 4 units above whatever the Player's own ControlGravedad last hit, which
		// puts it on top of the player cube; x and z keep this cube's rounded position.
		NuevaPos = new Vector3(Mathf.Round(transform.position.x),Mathf.Round(GameObject.Find("Player").GetComponent<ControlGravedad>().hit.transform.position.y) + 4,
		Mathf.Round(transform.position.z));


	}

	public void NuevoMovimiento(){

		giro.readyPlayer2 = false;

		if(Physics.Raycast(Direccionador.transform.position, -Vector3.up, out hit, 256)){



			// A surface closer than 1.3 units counts as already resting, so the else branch
			// readies the cube without moving it.
			if(hit.distance > 1.3f){
				giro.MovCubo = true;
				print("PLAYER2: Me muevo a :" + hit.transform.name + " distancia: " + hit.transform.position.y);

					
				if(hit.transform.tag == "Player"){


					// If the player stands on ground at y 3, the target y is 3 + 4 = 7; a Ground
					// hit at y 3 would give 5, one cube above it.
					NuevaPos = new Vector3(Mathf.Round(transform.position.x),
								Mathf.Round(hit.transform.GetComponent<ControlGravedad>().hit.transform.position.y) + 4,
								Mathf.Round(transform.position.z));
					

				}
				else if(hit.transform.tag == "Ground"){
					

					
					NuevaPos = new Vector3(Mathf.Round(transform.position.x),
								Mathf.Round(hit.transform.position.y) + 2,
								Mathf.Round(transform.position.z));
					
				}
				else{
					


					// Landing on any other object also takes that object's x and z, which centres
					// the cube over it.
					NuevaPos = new Vector3(Mathf.Round(hit.transform.position.x),
								Mathf.Round(hit.transform.position.y) + 2,
								Mathf.Round(hit.transform.position.z));


				}


			}
			else{
				
				// The cube is already resting, so it is readied and control goes back to giro at
				// once.
				giro.readyPlayer2 = true;
				GetComponent<BoxCollider>().enabled = true;
				GetComponent<BoxCollider>().isTrigger = true;
				giro.ContinuacionGiros();
				print("PLAYER 2 READY POR CERCANIA");
			}
		}


	}

	// Update is called once per frame
	void Update () {


		// The raycast origin follows the cube every frame.
		Direccionador.transform.position = transform.position;


		// MoveTowards lands exactly on NuevaPos, so the 0.01 tolerance is met on the frame the
		// cube arrives.
		if( (Vector3.Distance(transform.position, NuevaPos) < 0.01f) && giro.MovCubo){

			GetComponent<EditModeGridSnap>().Round();
			
				GetComponent<BoxCollider>().enabled = true;
				GetComponent<BoxCollider>().isTrigger = true;
			giro.readyPlayer2 = true;

			giro.ContinuacionGiros();

			
		}
		else if(!giro.readyPlayer2 && giro.MovCubo){
			// Speed is velocidadMov units per second (2 by default), so a 4-unit drop takes 2
			// seconds.
			transform.position = Vector3.MoveTowards(transform.position, NuevaPos , velocidadMov * Time.deltaTime);
		}
		
	}


	void OnTriggerEnter(Collider other){

		print("PLAYER2: Estoy dentro de " + other.transform.name);

		
		// Single-player mode matches the goal by its object name; two-player mode matches it by
		// tag in OnTriggerStay.
		if(!giro.DoblePlayer && other.transform.name == "Meta"){

			GameObject.Find("EstadoJuego").GetComponent<EstadoJuego>().LevelPasado();
		}

	}

	void OnTriggerStay(Collider other){

		// Reports goal B every physics step while resting inside a goal in two-player mode.
		if(giro.DoblePlayer && giro.readyPlayer2 && other.transform.tag == "Meta"){
			giro.metaB = true;
			giro.DobleMeta();
		}

		
	}


}
