/*
 * Turns drags on three wall panels into 90-degree rotations of a cube held under this pivot
 * object, for one or two players. A press on a panel named Izquierda, Derecha or Arriba picks that
 * wall, a swipe (or the panel under the pointer) picks the axis, and the pivot then tilts with the
 * pointer within LimiteRotacion degrees of the target angles in grados. On release, a drag beyond
 * GradosMinimoMov adds or subtracts 90 on that axis, counts a move and hands control to the
 * gravity components, with BloqueoGENERAL locking input until it is cleared. When the pivot's
 * rounded angles match grados, the cube is detached, the pivot reset and the cube reattached, so
 * each finished turn is baked into the cube itself. On a first run of scene "1", a coroutine walks
 * the player through a scripted tutorial before normal play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class NuevoControlGiro : MonoBehaviour
{

    /// <summary>
    /// Set in Start when an object named Player1 exists; it switches ActivarMovimiento and
    /// ContinuacionGiros to their two-player paths.
    /// </summary>
    public bool DoblePlayer;
    /// <summary>
    /// Goal flags, one per player, read together by DobleMeta and cleared by DosPlayer.
    /// </summary>
    public bool metaA, metaB;
    /// <summary>
    /// In two-player mode both must be true before ContinuacionGiros unlocks input.
    /// </summary>
    public bool readyPlayer1, readyPlayer2;
    public bool InteraccionCubo;

    public ControlGravedad controlGravedad;
    public ControlGravedad2 controlGravedad1;

    public bool GiroLibre; //permite al player girar el cubo sin swiping, el cubo vuelve a la rotacion original

    /// <summary>
    /// Copied into EstadoJuego every frame; while true, release handling, new grabs and both settle
    /// steps are skipped.
    /// </summary>
    public bool EVENTO;
    public EstadoJuego estado;
    public bool BloqueoGENERAL;//bloquea el control del cubo temporalmente con una variable

    public float LimiteRotacion; //la distancia a la que se puede mover el cubo cuando esta cogido

    /// <summary>
    /// Drag offsets in degrees summed since the wall was grabbed, one per axis; they are compared
    /// with GradosMinimoMov on release and zeroed on every frame with no wall held.
    /// </summary>
    public float rotX, rotY, rotZ;


    AudioSource sonido;

    public float rotSpeed = 20f;

    public Animator ParedIzquierda, ParedDerecha, ParedArriba;

    /// <summary>
    /// Minimum drag offset, in degrees, that a release needs to commit a 90-degree turn; smaller
    /// drags let the pivot ease back to grados.
    /// </summary>
    public float GradosMinimoMov;

    public float TiempoLongPress;

    public bool LongPress;

    /// <summary>
    /// Clamp window recomputed on each drag frame as grados ± LimiteRotacion for the axis in use.
    /// </summary>
    public float minY, maxY, minX, maxX, minZ, maxZ;

    public GameObject Cubo;

    /// <summary>
    /// Factor on Time.deltaTime for the Lerp that eases the pivot toward grados when no wall is
    /// held.
    /// </summary>
    public float velocidadRotacion;
    /// <summary>
    /// Degrees of drag per unit of mouse axis input.
    /// </summary>
    public float VelocidadDrag;

    /// <summary>
    /// Target Euler angles of the pivot, moved in steps of 90 by releases and GiroManual and zeroed
    /// once a turn is baked into the cube.
    /// </summary>
    public Vector3 grados;

    /// <summary>
    /// The pivot's local Euler angles rounded to whole degrees each frame, so the settle tests can
    /// compare them with grados.
    /// </summary>
    public Vector3 GradosExactos;

    public bool MovCubo;

    /// <summary>
    /// True while the drag sits inside the ±10 degree dead zone, and after a release; the release
    /// sound only plays when this is false.
    /// </summary>
    public bool SoltandoSinRotacion;
    /// <summary>
    /// Set by OnSwipeDetected while a wall is held; it enables the swipe settle step and blocks new
    /// grabs until that step clears it.
    /// </summary>
    public bool Rotando;

    /// <summary>
    /// Which wall is currently held; a press sets at most one, and each drives its wall Animator's
    /// "activ" bool.
    /// </summary>
    public bool Arriba, Izquierda, Derecha;

    /// <summary>
    /// Free-rotation grab flag, used only when GiroLibre is set.
    /// </summary>
    bool activ;

    int primeraPartida;

    RaycastHit hit;
    /// <summary>
    /// Latches once any swipe flag is set while input is unlocked, which stops polling
    /// NuevoSwipeManager so the axis cannot change mid-drag.
    /// </summary>
    public bool SwipeDetectado;

    /// <summary>
    /// Direction chosen for the current drag, set by polling or by the panel under the pointer; all
    /// are cleared on the first frame with no wall held.
    /// </summary>
    public bool SwipeArriba, SwipeAbajo, SwipeIzquierda, SwipeDerecha, SwipeArribaIzquierda, SwipeAbajoIzquierda, SwipeDerechaArriba, SwipeDerechaAbajo;

    /// <summary>
    /// Only clips[1] is played in this class, so the array needs at least two entries.
    /// </summary>
    public AudioClip[] clips;

    /// <summary>
    /// Cooldown in seconds for the grab and release sounds; it counts down every frame and each
    /// sound resets it to 0.5.
    /// </summary>
    float controltiemposonido = 1f;

    /// <summary>
    /// Direction cues set during a drag and cleared in the dead zone or after a settle; sombra
    /// enlarges the shadow while the cube is pressed.
    /// </summary>
    public bool CuboAdelante, CuboAtras, CuboDerecha, CuboIzquierda, sombra;

    /// <summary>
    /// Scene object named "sombra" whose rotation and scale follow the pivot.
    /// </summary>
    GameObject Sombra;

    public GameObject wtf;

    public float AudioPitchMin = 0.8f;
    public float AudioPitchMax = 2f;



    /// <summary>
    /// Set by GiroManual so that the next frame where the pivot matches grados bakes the turn and
    /// unlocks input, with no swipe needed.
    /// </summary>
    public bool PistasActivadas;
    // Use this for initialization
	void Start()
	{

		Sombra = GameObject.Find("sombra");

		// GetInt returns 0 for a missing key, so the tutorial runs only when the stored value is
		// 1; the tutorial itself stores 0 when it finishes.
		primeraPartida = PlayerPrefs.GetInt("primeraPartida");

		controlGravedad = GameObject.FindGameObjectWithTag("Player").GetComponent<ControlGravedad>();

		if (primeraPartida == 1)
		{

			// The tutorial is tied to the scene named "1"; its three buttons stay disabled and
			// input stays locked until the coroutine hands them back.
			if(SceneManager.GetActiveScene().name == "1"){
				GameObject.Find("Ayuda").GetComponent<Button>().enabled = false;
				GameObject.Find("SalirLevel").GetComponent<Button>().enabled = false;
				GameObject.Find("3D").GetComponent<Button>().enabled = false;
				print("iniciando el tutorial");
				BloqueoGENERAL = true;
				StartCoroutine("Tutorial");
			}

		}


		// Overrides any Inspector value, so a drag always tilts at most 25 degrees each way from
		// grados.
		LimiteRotacion = 25;

		// Two-player mode is detected by the presence of Player1, and the second gravity
		// controller is then taken from Player2.
		if (GameObject.Find("Player1"))
		{
			controlGravedad1 = GameObject.Find("Player2").GetComponent<ControlGravedad2>();
			DoblePlayer = true;
		}

		estado = GameObject.Find("EstadoJuego").GetComponent<EstadoJuego>();

		// Subscribed here and removed in OnDestroy, so the static event keeps no reference to a
		// destroyed instance.
		NuevoSwipeManager.OnSwipeDetected += OnSwipeDetected;
		sonido = GetComponent<AudioSource>();


	}

	void OnDestroy()
	{
		NuevoSwipeManager.OnSwipeDetected -= OnSwipeDetected;
	}

	/// <summary>
	/// Scripted first-level tutorial: each step shows a text from MultiTextos, fires the camera's
	/// "evento" trigger and waits for a click, then the cube is briefly unlocked until EstadoJuego
	/// counts a move. Between steps, input stays locked through both BloqueoGENERAL and the
	/// BloqueaCubo collider. primeraPartida is written as 0 only after the last wait, so leaving
	/// the scene any earlier leaves the tutorial set to run again.
	/// </summary>
	IEnumerator Tutorial()
	{
		GameObject.Find("EstadoJuego").GetComponent<EstadoJuego>().Bloqueo();
		GameObject.Find("BloqueaCubo").GetComponent<BoxCollider>().enabled = true;

		bool pressed = false;

		GameObject.Find("textTutorial").GetComponent<TextMesh>().text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(8);
		Camera.main.GetComponent<Animator>().SetTrigger("evento");


		yield return new WaitForSeconds(4f);

		GameObject.Find("Click").GetComponent<SpriteRenderer>().enabled = true;

		pressed = false;

		// Polled once per frame; the Click sprite stays visible until the first mouse press after
		// it appears.
		while (!pressed)
		{
			if (Input.GetMouseButtonDown(0))
			{

				pressed = true;
				GameObject.Find("Click").GetComponent<SpriteRenderer>().enabled = false;
				Camera.main.GetComponent<Animator>().SetTrigger("evento");
				GameObject.Find("BUTTON2").GetComponent<AudioSource>().Play();

			}

			yield return null;

		}

		pressed = false;
		yield return new WaitForSeconds(2f);

		GameObject.Find("textTutorial").GetComponent<TextMesh>().text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(9);



		yield return new WaitForSeconds(2f);

		GameObject.Find("Click").GetComponent<SpriteRenderer>().enabled = true;

		while (!pressed)
		{
			if (Input.GetMouseButtonDown(0))
			{

				pressed = true;
				GameObject.Find("Click").GetComponent<SpriteRenderer>().enabled = false;
				Camera.main.GetComponent<Animator>().SetTrigger("evento");
				GameObject.Find("BUTTON2").GetComponent<AudioSource>().Play();

			}

			yield return null;


		}
		Camera.main.GetComponent<Animator>().SetTrigger("evento");
		pressed = false;
		yield return new WaitForSeconds(2f);

		GameObject.Find("textTutorial").GetComponent<TextMesh>().text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(10);
		// Frees both the input flag and the blocking collider so the player can make a move; the
		// loop below locks input again as soon as Movimientos becomes nonzero.
		BloqueoGENERAL = false;
		GameObject.Find("BloqueaCubo").GetComponent<BoxCollider>().enabled = false;


		while (!pressed)
		{
			if(estado.Movimientos != 0){
				
				pressed = true;
				GameObject.Find("dedo").GetComponent<SpriteRenderer>().enabled = false;
				BloqueoGENERAL = true;

			}

			yield return null;
		}
		GameObject.Find("Ayuda").GetComponent<Button>().enabled = true;
		GameObject.Find("SalirLevel").GetComponent<Button>().enabled = true;
		GameObject.Find("3D").GetComponent<Button>().enabled = true;
		Camera.main.GetComponent<Animator>().SetTrigger("evento");

		yield return new WaitForSeconds(1f);

		GameObject.Find("textTutorial").GetComponent<TextMesh>().text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(85);


		yield return new WaitForSeconds(4f);
		BloqueoGENERAL = false;
		// The camera Animator is disabled so no later "evento" trigger moves the camera.
		Camera.main.GetComponent<Animator>().enabled = false;
		GameObject.Find("GUILevel").GetComponent<CanvasGroup>().interactable = true;
		PlayerPrefs.SetInt("primeraPartida", 0);
	}

	/// <summary>
	/// Clears the lock set by ActivarMovimiento. In two-player mode it does nothing until both
	/// readyPlayer flags are true, so they must be set before this is called; in single-player mode
	/// it unlocks at once.
	/// </summary>
	public void ContinuacionGiros()
	{

		if (DoblePlayer)
		{
			if (readyPlayer1 && readyPlayer2)
			{
				BloqueoGENERAL = false;
				MovCubo = false;
			}
		}
		else
		{
			BloqueoGENERAL = false;
			MovCubo = false;
		}
	}

	// Update is called once per frame
	void Update()
	{


		// Settle step for turns started by GiroManual: once the rounded pivot angles equal grados
		// (Unity's approximate vector equality) and input is unlocked, the turn is baked in the
		// same way as the swipe settle step below, and BloqueoGENERAL and PistasActivadas are
		// cleared as well.
		if(PistasActivadas && GradosExactos == grados && !EVENTO && !BloqueoGENERAL){



			GetComponent<RotateExactlyGrid>().Round();

			Cubo.transform.localEulerAngles = new Vector3(Mathf.Round(Cubo.transform.localEulerAngles.x), Mathf.Round(Cubo.transform.localEulerAngles.y), Mathf.Round(Cubo.transform.localEulerAngles.z));

			// Setting parent to null keeps the cube's world pose, so resetting the pivot and then
			// reparenting leaves the cube where it was while its own rotation now carries the
			// turn.
			Cubo.transform.parent = null;

			transform.rotation = new Quaternion(0, 0, 0, 0);

			GradosExactos = Vector3.zero;
			grados = Vector3.zero;

			Cubo.transform.parent = transform;

			Rotando = false;
			GameObject.Find("GUILevel").GetComponent<CanvasGroup>().interactable = true;

			CuboAdelante = false;
			CuboAtras = false;
			CuboIzquierda = false;
			CuboDerecha = false;

			BloqueoGENERAL = false;
			PistasActivadas = false;

			// Puts all four cue sprites of each wall back to the idle gray.
			ParedIzquierda.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.gray;
			ParedIzquierda.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.gray;

			ParedIzquierda.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().color = Color.gray;
			ParedIzquierda.gameObject.transform.GetChild(3).GetComponent<SpriteRenderer>().color = Color.gray;

			ParedArriba.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.gray;
			ParedArriba.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.gray;

			ParedArriba.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().color = Color.gray;
			ParedArriba.gameObject.transform.GetChild(3).GetComponent<SpriteRenderer>().color = Color.gray;

			ParedDerecha.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.gray;
			ParedDerecha.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.gray;

			ParedDerecha.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().color = Color.gray;
			ParedDerecha.gameObject.transform.GetChild(3).GetComponent<SpriteRenderer>().color = Color.gray;




		}


		// The shadow follows only the pivot's yaw and lies flat at 90 degrees on X.
		Sombra.transform.localEulerAngles = new Vector3(90, transform.localEulerAngles.y, 0);
		if(!PistasActivadas){
			
			if (sombra)
			{
				// The shadow grows with tilt: the quaternion's z and x components are scaled by 14
				// on top of a base of 12, so localRotation.z = 0.2 gives 0.2 × 14 + 12 = 14.8 on
				// X.
				Sombra.transform.localScale = new Vector3(Mathf.Abs(transform.localRotation.z * 14) + 12, Mathf.Abs(transform.localRotation.x * 14) + 12, 12);
			}
			else
			{
				// With nothing pressed, the scale eases back toward 12 at a rate of Time.deltaTime
				// × 2.
				Sombra.transform.localScale = new Vector3(Mathf.Lerp(Sombra.transform.localScale.x, 12, Time.deltaTime * 2), Mathf.Lerp(Sombra.transform.localScale.y, 12, Time.deltaTime * 2), 12);
			}
		}

		ParedDerecha.SetBool("activ", Derecha);
		ParedIzquierda.SetBool("activ", Izquierda);
		ParedArriba.SetBool("activ", Arriba);



		estado.EVENTO = EVENTO;

		controltiemposonido -= Time.deltaTime;

		// Rounded to whole degrees so the small residue the Lerp leaves does not keep the settle
		// tests from passing.
		GradosExactos = new Vector3(Mathf.Round(transform.localEulerAngles.x), Mathf.Round(transform.localEulerAngles.y), Mathf.Round(transform.localEulerAngles.z));

		if (grados.x > 360) grados.x -= 360;
		else if (grados.x < 360) grados.x += 360;

		if (grados.y > 360) grados.y -= 360;
		else if (grados.y < 360) grados.y += 360;

		if (grados.z > 360) grados.z -= 360;
		else if (grados.z < 360) grados.z += 360;


		if (GradosExactos.x > 360) GradosExactos.x -= 360;
		else if (GradosExactos.x < 360) GradosExactos.x += 360;

		if (GradosExactos.y > 360) GradosExactos.y -= 360;
		else if (GradosExactos.y < 360) GradosExactos.y += 360;

		if (GradosExactos.z > 360) GradosExactos.z -= 360;
		else if (GradosExactos.z < 360) GradosExactos.z += 360;


		if (!SwipeDetectado)
		{

			// Swipe settle step: it runs only while no swipe is latched, after OnSwipeDetected has
			// set Rotando, and once the pivot's rounded angles reach grados. It bakes the turn
			// into the cube and re-enables the level GUI but, unlike the GiroManual branch, leaves
			// BloqueoGENERAL as it is.
			if(GradosExactos == grados && Rotando && !EVENTO && !BloqueoGENERAL){
				
				GetComponent<RotateExactlyGrid>().Round();

				Cubo.transform.localEulerAngles = new Vector3(Mathf.Round(Cubo.transform.localEulerAngles.x), Mathf.Round(Cubo.transform.localEulerAngles.y), Mathf.Round(Cubo.transform.localEulerAngles.z));

				Cubo.transform.parent = null;

				transform.rotation = new Quaternion(0, 0, 0, 0);

				GradosExactos = Vector3.zero;
				grados = Vector3.zero;

				Cubo.transform.parent = transform;

				Rotando = false;
				GameObject.Find("GUILevel").GetComponent<CanvasGroup>().interactable = true;

				CuboAdelante = false;
				CuboAtras = false;
				CuboIzquierda = false;
				CuboDerecha = false;

				ParedIzquierda.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.gray;
				ParedIzquierda.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.gray;

				ParedIzquierda.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().color = Color.gray;
				ParedIzquierda.gameObject.transform.GetChild(3).GetComponent<SpriteRenderer>().color = Color.gray;

				ParedArriba.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.gray;
				ParedArriba.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.gray;

				ParedArriba.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().color = Color.gray;
				ParedArriba.gameObject.transform.GetChild(3).GetComponent<SpriteRenderer>().color = Color.gray;

				ParedDerecha.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.gray;
				ParedDerecha.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.gray;

				ParedDerecha.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().color = Color.gray;
				ParedDerecha.gameObject.transform.GetChild(3).GetComponent<SpriteRenderer>().color = Color.gray;

			}

			// Only the first matching direction is taken, in this order, so polling never sets two
			// swipe flags in one frame.
			if (NuevoSwipeManager.IsSwipingUp())
			{
				SwipeArriba = true;
			}
			else if (NuevoSwipeManager.IsSwipingDown())
			{
				SwipeAbajo = true;
			}
			else if (NuevoSwipeManager.IsSwipingLeft())
			{
				SwipeIzquierda = true;
			}
			else if (NuevoSwipeManager.IsSwipingRight())
			{
				SwipeDerecha = true;
			}
			else if (NuevoSwipeManager.IsSwipingUpLeft())
			{
				SwipeArribaIzquierda = true;
			}
			else if (NuevoSwipeManager.IsSwipingUpRight())
			{
				SwipeDerechaArriba = true;
			}
			else if (NuevoSwipeManager.IsSwipingDownLeft())
			{
				SwipeAbajoIzquierda = true;
			}
			else if (NuevoSwipeManager.IsSwipingDownRight())
			{
				SwipeDerechaAbajo = true;
			}
		}

		// While input is locked, flags may still be set but SwipeDetectado does not latch, so
		// polling continues.
		if (!BloqueoGENERAL)
		{
			if (SwipeArriba || SwipeAbajo || SwipeIzquierda || SwipeDerecha || SwipeArribaIzquierda || SwipeDerechaArriba || SwipeAbajoIzquierda || SwipeDerechaAbajo)
			{
				SwipeDetectado = true;
			}
		}

		//MOVIMIENTOS INDIVIDUALES


		if (Input.GetMouseButtonUp(0) && !EVENTO)
		{
			// Release: dropping the held wall makes the no-wall branch below zero the drag offsets
			// in this same frame, after the commit checks here have read them.
			sonido.loop = false;
			Derecha = false;
			Izquierda = false;
			Arriba = false;
			sombra = false;


			// The release sound plays only when the drag left the dead zone and the 0.5 s cooldown
			// has run out.
			if (!SoltandoSinRotacion && controltiemposonido < 0)
			{
				controltiemposonido = 0.5f;
				sonido.clip = clips[1];
				sonido.pitch = 1f;
				sonido.volume = 0.15f;
				sonido.Play();
			}

			GameObject.Find("GUILevel").GetComponent<CanvasGroup>().interactable = true;

			SoltandoSinRotacion = true;


			// Commits a turn when the offset passes GradosMinimoMov. For example, with
			// GradosMinimoMov 15 and rotX 20, grados.x rises by 90, a move is counted and, outside
			// GiroLibre, the pivot then eases to the new angle. rotX is summed without a clamp, so
			// a drag that stopped visually at LimiteRotacion still counts by its full length.
			if (rotX > GradosMinimoMov) //frente
			{
				ActivarMovimiento();
				grados.x += 90f;

			}
			else if (rotX < -GradosMinimoMov) //atras
			{
				ActivarMovimiento();
				grados.x -= 90f;

			}

			// Turns around Y change grados but do not call ActivarMovimiento, so they count no
			// move, do not lock input and do not wake the gravity controllers.
			if (rotY > GradosMinimoMov) //izquierda
			{

				grados.y += 90f;

			}
			else if (rotY < -GradosMinimoMov) //derecha
			{
				grados.y -= 90f;

			}

			if (rotZ > GradosMinimoMov) //derecha
			{
				ActivarMovimiento();
				grados.z += 90f;

			}
			else if (rotZ < -GradosMinimoMov) //izquierda
			{
				ActivarMovimiento();
				grados.z -= 90f;

			}


		}



		// Left wall held: until an axis is chosen, the panel under the pointer stands in for a
		// swipe, with Derecha picking the right swipe and Arriba the up swipe.
		if (Izquierda)
		{




			if (!SwipeArriba && !SwipeAbajo && !SwipeIzquierda && !SwipeDerecha && !SwipeArribaIzquierda && !SwipeDerechaArriba && !SwipeAbajoIzquierda && !SwipeDerechaAbajo)
			{
				
				Ray raym = Camera.main.ScreenPointToRay(Input.mousePosition);

				if (Physics.Raycast(raym, out hit) && hit.collider != null)
				{
					if (hit.transform.name == "Derecha")
					{
						SwipeDerecha = true;
					}
					else if (hit.transform.name == "Arriba")
					{
						SwipeArriba = true;
					}
				}
			}



			// Vertical swipes tilt around X: rotX follows Mouse Y and only the applied angle is
			// clamped. With grados.x at 90 and LimiteRotacion at 25, the pivot stays between 65
			// and 115. The idle pair of cue sprites fades to clear.
			if (SwipeAbajo || SwipeArriba || SwipeDerechaArriba)
			{
				ParedIzquierda.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().color = Color.Lerp(ParedIzquierda.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().color, Color.clear, Time.deltaTime * 10);
				ParedIzquierda.gameObject.transform.GetChild(3).GetComponent<SpriteRenderer>().color = Color.Lerp(ParedIzquierda.gameObject.transform.GetChild(3).GetComponent<SpriteRenderer>().color, Color.clear, Time.deltaTime * 10);
				minX = grados.x - LimiteRotacion;
				maxX = grados.x + LimiteRotacion;

				rotX += Input.GetAxis("Mouse Y") * VelocidadDrag;
				transform.rotation = Quaternion.Euler(Mathf.Clamp(rotX + grados.x, (minX), (maxX)), grados.y, grados.z);

				// The ±10 degree band only drives the cyan cues and the CuboAdelante/CuboAtras
				// flags; committing a turn uses GradosMinimoMov on release.
				if (rotX > 10f) //frente
				{
					CuboAdelante = true;
					SoltandoSinRotacion = false;

					ParedIzquierda.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.gray;
					ParedIzquierda.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.cyan;
				}
				else if (rotX < -10f) //atras
				{
					CuboAtras = true;
					SoltandoSinRotacion = false;
					ParedIzquierda.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.gray;
					ParedIzquierda.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.cyan;

				}
				else
				{
					SoltandoSinRotacion = true;
					ParedIzquierda.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.gray;
					ParedIzquierda.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.gray;

					CuboAdelante = false;
					CuboAtras = false;
					CuboIzquierda = false;
					CuboDerecha = false;
				}




			}
			else if (SwipeIzquierda || SwipeDerecha || SwipeArribaIzquierda || SwipeDerechaAbajo || SwipeAbajoIzquierda)
			{
				// Horizontal and diagonal swipes turn around Y; rotY subtracts Mouse X, so
				// dragging right gives a negative offset.
				ParedIzquierda.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.Lerp(ParedIzquierda.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().color, Color.clear, Time.deltaTime * 5);
				ParedIzquierda.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.Lerp(ParedIzquierda.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().color, Color.clear, Time.deltaTime * 5);



				minY = grados.y - LimiteRotacion;
				maxY = grados.y + LimiteRotacion;

				rotY -= Input.GetAxis("Mouse X") * VelocidadDrag;
				transform.rotation = Quaternion.Euler(grados.x, Mathf.Clamp(rotY + grados.y, (minY), (maxY)), grados.z);

				if (rotY > 10f) //izquierda
				{
					SoltandoSinRotacion = false;
					ParedIzquierda.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().color = Color.gray;
					ParedIzquierda.gameObject.transform.GetChild(3).GetComponent<SpriteRenderer>().color = Color.cyan;
				}
				else if (rotY < -10f) //derecha
				{
					SoltandoSinRotacion = false;
					ParedIzquierda.gameObject.transform.GetChild(3).GetComponent<SpriteRenderer>().color = Color.gray;
					ParedIzquierda.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().color = Color.cyan;
				}
				else
				{
					SoltandoSinRotacion = true;
					ParedIzquierda.gameObject.transform.GetChild(3).GetComponent<SpriteRenderer>().color = Color.gray;
					ParedIzquierda.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().color = Color.gray;

					CuboAdelante = false;
					CuboAtras = false;
					CuboIzquierda = false;
					CuboDerecha = false;
				}
			}

		}


		else if (Arriba)
		{

			// Only the diagonal swipes suppress this check, so after a straight swipe the panel
			// under the pointer can still add a flag; Derecha picks the right swipe and Izquierda
			// the down-left one.
			if (!SwipeArribaIzquierda && !SwipeDerechaArriba && !SwipeAbajoIzquierda && !SwipeDerechaAbajo)
			{
				
				Ray raym = Camera.main.ScreenPointToRay(Input.mousePosition);

				if (Physics.Raycast(raym, out hit) && hit.collider != null)
				{
					if (hit.transform.name == "Derecha")
					{
						SwipeDerecha = true;
					}
					else if (hit.transform.name == "Izquierda")
					{
						SwipeAbajoIzquierda = true;
					}
				}
			}



			// Tilts around Z from Mouse Y scaled by 1.25, inside grados.z ± LimiteRotacion; a
			// positive rotZ marks CuboIzquierda and a negative one CuboDerecha.
			if (SwipeArribaIzquierda || SwipeIzquierda || SwipeDerecha || SwipeDerechaAbajo)
			{
				ParedArriba.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().color = Color.Lerp(ParedArriba.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().color, Color.clear, Time.deltaTime * 5);
				ParedArriba.gameObject.transform.GetChild(3).GetComponent<SpriteRenderer>().color = Color.Lerp(ParedArriba.gameObject.transform.GetChild(3).GetComponent<SpriteRenderer>().color, Color.clear, Time.deltaTime * 5);

				minZ = grados.z - LimiteRotacion;
				maxZ = grados.z + LimiteRotacion;

				rotZ += Input.GetAxis("Mouse Y") * VelocidadDrag * 1.25f;
				transform.rotation = Quaternion.Euler(grados.x, grados.y, Mathf.Clamp(rotZ + grados.z, minZ, maxZ));

				if (rotZ > 10f) //frente
				{
					SoltandoSinRotacion = false;
					CuboIzquierda = true;
					ParedArriba.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.gray;
					ParedArriba.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.cyan;

				}
				else if (rotZ < -10f) //atras
				{
					SoltandoSinRotacion = false;
					CuboDerecha = true;
					ParedArriba.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.gray;
					ParedArriba.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.cyan;

				}
				else
				{
					SoltandoSinRotacion = true;
					ParedArriba.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.gray;
					ParedArriba.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.gray;

					CuboAdelante = false;
					CuboAtras = false;
					CuboIzquierda = false;
					CuboDerecha = false;
				}
			}
			else if (SwipeAbajoIzquierda || SwipeDerechaArriba)
			{
				// The down-left and up-right diagonals tilt around X instead, also at 1.25 times
				// the drag speed.
				ParedArriba.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.Lerp(ParedArriba.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().color, Color.clear, Time.deltaTime * 5);
				ParedArriba.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.Lerp(ParedArriba.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().color, Color.clear, Time.deltaTime * 5);


				minX = grados.x - LimiteRotacion;
				maxX = grados.x + LimiteRotacion;

				rotX += Input.GetAxis("Mouse Y") * VelocidadDrag * 1.25f;
				transform.rotation = Quaternion.Euler(Mathf.Clamp(rotX + grados.x, (minX), (maxX)), grados.y, grados.z);

				if (rotX > 10f) //frente
				{
					SoltandoSinRotacion = false;
					CuboAdelante = true;
					ParedArriba.gameObject.transform.GetChild(3).GetComponent<SpriteRenderer>().color = Color.gray;
					ParedArriba.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().color = Color.cyan;

				}
				else if (rotX < -10f) //atras
				{
					SoltandoSinRotacion = false;
					CuboAtras = true;
					ParedArriba.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().color = Color.gray;
					ParedArriba.gameObject.transform.GetChild(3).GetComponent<SpriteRenderer>().color = Color.cyan;
				}
				else
				{
					SoltandoSinRotacion = true;
					ParedArriba.gameObject.transform.GetChild(3).GetComponent<SpriteRenderer>().color = Color.gray;
					ParedArriba.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().color = Color.gray;

					CuboAdelante = false;
					CuboAtras = false;
					CuboIzquierda = false;
					CuboDerecha = false;

				}



			}

		}


		else if (Derecha)
		{
			// Right wall: until an axis is chosen, the Izquierda panel picks the left swipe and
			// the Arriba panel the up swipe.
			if (!SwipeArriba && !SwipeAbajo && !SwipeIzquierda && !SwipeDerecha && !SwipeDerechaArriba && !SwipeAbajoIzquierda)
			{
				
				Ray raym = Camera.main.ScreenPointToRay(Input.mousePosition);

				if (Physics.Raycast(raym, out hit) && hit.collider != null)
				{
					if (hit.transform.name == "Izquierda")
					{
						SwipeIzquierda = true;

					}
					else if (hit.transform.name == "Arriba")
					{
						SwipeArriba = true;
					}
				}
			}
			// Vertical swipes tilt around Z at the plain drag speed.
			if (SwipeAbajo || SwipeArriba)
			{
				ParedDerecha.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().color = Color.Lerp(ParedDerecha.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().color, Color.clear, Time.deltaTime * 5);
				ParedDerecha.gameObject.transform.GetChild(3).GetComponent<SpriteRenderer>().color = Color.Lerp(ParedDerecha.gameObject.transform.GetChild(3).GetComponent<SpriteRenderer>().color, Color.clear, Time.deltaTime * 5);

				minZ = grados.z - LimiteRotacion;
				maxZ = grados.z + LimiteRotacion;

				rotZ += Input.GetAxis("Mouse Y") * VelocidadDrag;
				transform.rotation = Quaternion.Euler(grados.x, grados.y, Mathf.Clamp(rotZ + grados.z, minZ, maxZ));

				if (rotZ > 10f) //frente
				{
					SoltandoSinRotacion = false;
					CuboIzquierda = true;
					ParedDerecha.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.gray;
					ParedDerecha.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.cyan;

				}
				else if (rotZ < -10f) //atras
				{
					SoltandoSinRotacion = false;
					CuboDerecha = true;
					ParedDerecha.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.gray;
					ParedDerecha.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.cyan;
				}
				else
				{
					SoltandoSinRotacion = true;
					ParedDerecha.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.gray;
					ParedDerecha.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.gray;

					CuboAdelante = false;
					CuboAtras = false;
					CuboIzquierda = false;
					CuboDerecha = false;
				}



			}
			else if (SwipeIzquierda || SwipeDerecha || SwipeDerechaArriba || SwipeAbajoIzquierda)
			{
				// Horizontal and diagonal swipes turn around Y; here a positive rotY marks
				// CuboDerecha and a negative one CuboIzquierda.
				ParedDerecha.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.Lerp(ParedDerecha.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().color, Color.clear, Time.deltaTime * 5);
				ParedDerecha.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.Lerp(ParedDerecha.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().color, Color.clear, Time.deltaTime * 5);


				minY = grados.y - LimiteRotacion;
				maxY = grados.y + LimiteRotacion;

				rotY -= Input.GetAxis("Mouse X") * VelocidadDrag;
				transform.rotation = Quaternion.Euler(grados.x, Mathf.Clamp(rotY + grados.y, (minY), (maxY)), grados.z);

				if (rotY > 10f) //izquierda
				{
					SoltandoSinRotacion = false;
					CuboDerecha = true;
					ParedDerecha.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().color = Color.gray;
					ParedDerecha.gameObject.transform.GetChild(3).GetComponent<SpriteRenderer>().color = Color.cyan;

				}
				else if (rotY < -10f) //derecha
				{
					SoltandoSinRotacion = false;
					CuboIzquierda = true;
					ParedDerecha.gameObject.transform.GetChild(3).GetComponent<SpriteRenderer>().color = Color.gray;
					ParedDerecha.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().color = Color.cyan;
				}
				else
				{
					SoltandoSinRotacion = true;
					ParedDerecha.gameObject.transform.GetChild(3).GetComponent<SpriteRenderer>().color = Color.gray;
					ParedDerecha.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().color = Color.gray;
					CuboAdelante = false;
					CuboAtras = false;
					CuboIzquierda = false;
					CuboDerecha = false;
				}
			}


		}
		else
		{

			// No wall held: the drag offsets and every swipe flag are cleared so the next grab
			// starts fresh, and polling is released.
			rotY = 0;
			rotX = 0;
			rotZ = 0;

			SwipeDetectado = false;

			SwipeAbajo = false;
			SwipeArriba = false;
			SwipeDerecha = false;
			SwipeIzquierda = false;
			SwipeDerechaAbajo = false;
			SwipeArribaIzquierda = false;
			SwipeAbajoIzquierda = false;
			SwipeDerechaArriba = false;



			Quaternion quatGrados = Quaternion.Euler(grados);

			// In GiroLibre mode, a press on any wall arms free rotation, and the pivot is not
			// pulled toward grados in this branch.
			if (GiroLibre)
			{
				if (Input.GetMouseButtonDown(0))
				{
					
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

					if (Physics.Raycast(ray, out hit) && hit.collider != null && !BloqueoGENERAL && !Rotando)
					{
						if (hit.collider.name == "Izquierda" || hit.collider.name == "Derecha" || hit.collider.name == "Arriba")
						{
							activ = true;
						}
					}

				}

				else if (Input.GetMouseButtonUp(0))
				{
					activ = false;
				}


				if (activ)
				{
					int touchCount = Input.touchCount;
					if (touchCount > 0)
					{
						for (int i = 0; i < touchCount; i++)
						{
							Touch touch = Input.GetTouch(i);

							switch (touch.phase)
							{
								case TouchPhase.Began:
									
									break;
								case TouchPhase.Moved:
									// Each moving touch rotates the pivot in world space by 0.15
									// degree per pixel, so 20 pixels to the right gives −3 degrees
									// around Y; with several touches, each adds its own rotation.
									transform.Rotate(new Vector3(touch.deltaPosition.y * 0.15f, -touch.deltaPosition.x * 0.15f), Space.World);

									break;
								case TouchPhase.Ended:

									break;
							}
						}
					}

				}
			}
			else
			{
				// Eases toward grados with a factor of Time.deltaTime × velocidadRotacion; the
				// pivot slows near the target and does not land exactly on it, which is why
				// GradosExactos is rounded.
				transform.rotation = Quaternion.Lerp(transform.rotation, quatGrados, Time.deltaTime * velocidadRotacion);
			}

		}


		// Grab: this runs last in Update, so the wall branches above start acting on the next
		// frame. A press is ignored while a turn is settling, while an event runs or while input
		// is locked.
		if (Input.GetMouseButtonDown(0) && !Rotando && !EVENTO && !BloqueoGENERAL)
		{
			sombra = true;

			if (SwipeArriba || SwipeAbajo || SwipeIzquierda || SwipeDerecha || SwipeArribaIzquierda || SwipeDerechaArriba || SwipeAbajoIzquierda || SwipeDerechaAbajo)
			{
				SwipeDetectado = true;
			}
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			if (Physics.Raycast(ray, out hit) && hit.collider != null && !BloqueoGENERAL && !Rotando)
			{
				// A wall flag is set only if it was not already set. The level GUI stays
				// non-interactive until a release or a settle, and a grab sound plays, at a lower
				// pitch than the release sound, if the cooldown allows.
				if (hit.collider.name == "Izquierda" && !Izquierda)
				{
					Izquierda = true;
					GameObject.Find("GUILevel").GetComponent<CanvasGroup>().interactable = false;

					if (controltiemposonido < 0)
					{
						controltiemposonido = 0.5f;
						sonido.clip = clips[1];
						sonido.pitch = 0.8f;
						sonido.volume = 0.3f;
						sonido.Play();
					}
				}
				else if (hit.collider.name == "Derecha" && !Derecha)
				{
					Derecha = true;
					GameObject.Find("GUILevel").GetComponent<CanvasGroup>().interactable = false;

					if (controltiemposonido < 0)
					{
						controltiemposonido = 0.5f;
						sonido.clip = clips[1];
						sonido.pitch = 0.8f;
						sonido.volume = 0.3f;
						sonido.Play();
					}
				}
				else if (hit.collider.name == "Arriba" && !Arriba)
				{
					Arriba = true;
					GameObject.Find("GUILevel").GetComponent<CanvasGroup>().interactable = false;

					if (controltiemposonido < 0)
					{
						controltiemposonido = 0.5f;
						sonido.clip = clips[1];
						sonido.pitch = 0.8f;
						sonido.volume = 0.3f;
						sonido.Play();
					}
				}
			}
		}
	}

    /// <summary>
    /// Starts a committed turn: it locks input, counts a move in EstadoJuego and wakes the gravity
    /// logic, at once for one player or through CheckPlayer after controlGravedad.tiempoActivar
    /// seconds for two. Among the code here, ContinuacionGiros and the GiroManual settle step clear
    /// the lock.
    /// </summary>
    void ActivarMovimiento()
    {

        BloqueoGENERAL = true;

        GameObject.Find("EstadoJuego").GetComponent<EstadoJuego>().SumaMov();


        if (DoblePlayer)
        {
            controlGravedad.Invoke("CheckPlayer", controlGravedad.tiempoActivar);
        }
        else
        {
            controlGravedad.ActivarNuevoMovimiento();

        }
    }

    /// <summary>
    /// Resolves a two-player step: when a controller has VePlayer set, the other gets
    /// NuevoMovimiento and that one gets IrPlayer, and with neither set both get NuevoMovimiento.
    /// The first controller's check wins if both are set. Both VePlayer flags and both goal flags
    /// are then cleared, so each result is used once.
    /// </summary>
    public void DosPlayer()
    {
        metaA = false;
        metaB = false;
        if (controlGravedad.VePlayer)
        {
            controlGravedad1.NuevoMovimiento();
            controlGravedad.IrPlayer();
        }
        else if (controlGravedad1.VePlayer)
        {
            controlGravedad.NuevoMovimiento();
            controlGravedad1.IrPlayer();
        }
        else
        {
            controlGravedad1.NuevoMovimiento();
            controlGravedad.NuevoMovimiento();
        }

        controlGravedad.VePlayer = false;
        controlGravedad1.VePlayer = false;
    }

    /// <summary>
    /// Finishes the level only when both goal flags are set; nivelPasado keeps LevelPasado from
    /// being called a second time.
    /// </summary>
    public void DobleMeta()
    {
        if (metaA && metaB)
        {
            sombra = true;
            if (!GameObject.Find("EstadoJuego").GetComponent<EstadoJuego>().nivelPasado)
                GameObject.Find("EstadoJuego").GetComponent<EstadoJuego>().LevelPasado();

        }
    }

    /// <summary>
    /// Turns the cube from a command string: "delante" and "atras" step X by +90 and −90, and
    /// "izquierda" and "derecha" step Z by +90 and −90, each through ActivarMovimiento. Any other
    /// string still locks input and sets PistasActivadas without changing grados. The settle step
    /// in Update then waits until BloqueoGENERAL is cleared before baking the turn.
    /// </summary>
    public void GiroManual(string mov)
    {
        BloqueoGENERAL = true;

        if (mov == "delante") //frente
        {

            ActivarMovimiento();
            grados.x += 90f;


        }
        else if (mov == "atras") //atras
        {
            ActivarMovimiento();
            grados.x -= 90f;

        }

        if (mov == "izquierda") //derecha
        {
            ActivarMovimiento();
            grados.z += 90f;
        }
        else if (mov == "derecha") //izquierda
        {
            ActivarMovimiento();
            grados.z -= 90f;

        }

		PistasActivadas = true;
    }


    public void Click()
    {
        print("cliiiick");
		
    }
    /// <summary>
    /// Swipe event handler: it marks Rotando only when the swipe arrives while a wall is held, and
    /// swipes with no wall held are ignored.
    /// </summary>
    void OnSwipeDetected(Swipe direction, Vector2 swipeVelocity)
    {
        if (Derecha || Izquierda || Arriba)
        {
            Rotando = true;
        }
    }

}
