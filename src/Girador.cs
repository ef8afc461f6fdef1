/*
 * Turns the Girador pivot, which parents the cube Cubo, in 90-degree steps from keys or from the
 * public Q/E/A/D/W/S calls. Each call detaches Cubo, resets the pivot's rotation, reattaches Cubo
 * and sets a target angle in grados that Update eases toward. A timer tempMov restarts with each
 * turn. It raises MovCubo once it drops below tiempoMovCub and ends the turn when it passes zero,
 * clearing girando so the next turn is accepted. A, D, W and S count a move through EstadoJuego; Q
 * and E do not.
 */
using UnityEngine;

public class Girador : MonoBehaviour {

	public bool girando;

	public float tempMov = 2;
	public bool MovCubo;
	public float tiempoMovCub;
	public GameObject Cubo;
	public NuevoSwipeManager swipe;
	public bool GiroLibre;

	float tiempoMovInicio;
	public bool permisoMov;
	

	float UNPARENT;
	public ControlGravedad ControlCubo;
	// Use this for initialization
	
	void Start () {
		tiempoMovInicio = tempMov;
	}

	public Vector3 grados;

    public Vector3 exactly;

    public float Rotation_Speed;
    public float Rotation_Friction;
    public float Rotation_Smoothness;
    private float Resulting_Value_from_Input;
    public Quaternion Quaternion_Rotate_From;
    public Quaternion Quaternion_Rotate_To;

	public void Q(){

		if(!girando){
			swipe.Deteccion = true;

			// Detaching Cubo while the pivot resets keeps the cube's world pose; reattaching it
			// makes the cube follow the next rotation.
			Cubo.transform.parent = null;
			transform.rotation = new Quaternion(0,0,0,0);
			grados = new Vector3();
			Cubo.transform.parent = transform;

			girando = true;

			
			MovCubo = false;
			tempMov = tiempoMovInicio;
			grados.y += 90;
			// Q and E clear permisoMov, so Update leaves swipe.Deteccion on through that turn; the
			// timer's end sets permisoMov again.
			permisoMov = false;
		}
		
		
	}
	public void E(){
		if(!girando){
			swipe.Deteccion = true;

			Cubo.transform.parent = null;
			transform.rotation = new Quaternion(0,0,0,0);
			grados = new Vector3();
			Cubo.transform.parent = transform;

			girando = true;

			
			MovCubo = false;
			tempMov = tiempoMovInicio;
			grados.y -= 90;
			permisoMov = false;
		}
		

		
	}
	public void A(){
		if(!girando){
			swipe.Deteccion = true;

			GameObject.Find("EstadoJuego").GetComponent<EstadoJuego>().SumaMov();

			Cubo.transform.parent = null;
			transform.rotation = new Quaternion(0,0,0,0);
			grados = new Vector3();
			Cubo.transform.parent = transform;

			girando = true;

			MovCubo = false;
			tempMov = tiempoMovInicio;
			grados.z += 90;
		}
		
		
	}
	public void D(){
		if(!girando){
			swipe.Deteccion = true;

			GameObject.Find("EstadoJuego").GetComponent<EstadoJuego>().SumaMov();

			Cubo.transform.parent = null;
			transform.rotation = new Quaternion(0,0,0,0);
			grados = new Vector3();
			Cubo.transform.parent = transform;

			girando = true;

			MovCubo = false;
			tempMov = tiempoMovInicio;
			grados.z -= 90;
		}
		
	}
	public void W(){
		if(!girando){
			swipe.Deteccion = true;

			GameObject.Find("EstadoJuego").GetComponent<EstadoJuego>().SumaMov();

			Cubo.transform.parent = null;
			transform.rotation = new Quaternion(0,0,0,0);
			grados = new Vector3();
			Cubo.transform.parent = transform;

			girando = true;

			MovCubo = false;
			tempMov = tiempoMovInicio;
			grados.x += 90;
		}
		
	}
	public void S(){
		if(!girando){
			swipe.Deteccion = true;
			GameObject.Find("EstadoJuego").GetComponent<EstadoJuego>().SumaMov();

			Cubo.transform.parent = null;
			transform.rotation = new Quaternion(0,0,0,0);
			grados = new Vector3();
			Cubo.transform.parent = transform;

			girando = true;


			MovCubo = false;
			tempMov = tiempoMovInicio;
			grados.x -= 90;
		}
		
	}

	void Update(){

		// Keys are read only between turns. If several keys come in one frame, the first call sets
		// girando and the rest do nothing.
		if(!girando){
			if(Input.GetKeyDown(KeyCode.Q)){
			Q();
			}
			if(Input.GetKeyDown(KeyCode.E)){
			E();
			}
			if(Input.GetKeyDown(KeyCode.A)){
			A();
			}
			if(Input.GetKeyDown(KeyCode.D)){
			D();
			}
			if(Input.GetKeyDown(KeyCode.W)){
			W();
			}
			if(Input.GetKeyDown(KeyCode.S)){
			S();
			}
		}

		
		
		if(!GiroLibre){
			Resulting_Value_from_Input += Rotation_Speed * Rotation_Friction;

			 Quaternion_Rotate_From = transform.rotation;

			 // Target angles are rounded to whole degrees. Lerping by
			 // deltaTime*Rotation_Smoothness covers a fraction of the remaining angle each frame.
			 Quaternion Quaternion_Rotate_To = Quaternion.Euler(Mathf.Round(grados.x),Mathf.Round(grados.y),Mathf.Round(grados.z));
			    
				transform.rotation = Quaternion.Lerp(Quaternion_Rotate_From, Quaternion_Rotate_To, Time.deltaTime * Rotation_Smoothness);
		
		}

		// With tempMov 2 and tiempoMovCub 0.5, MovCubo rises 1.5 s into the turn and the turn ends
		// at 2 s. After that the timer keeps falling, so both blocks run every frame and MovCubo
		// stays false.
		tempMov -=Time.deltaTime;
		if(tempMov < tiempoMovCub){

			if(permisoMov){
				swipe.Deteccion = false;
			}
				
			
			MovCubo = true;
		}
		if(tempMov<0){
			
			permisoMov = true;
			MovCubo = false;
			girando = false;

			
		}
	}
}
