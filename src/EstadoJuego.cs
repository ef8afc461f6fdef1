/*
 * Tracks one level's play state: it counts moves, drives camera zoom, music volume and bloom, and
 * grades and rewards the level when it is completed. Start derives the silver and bronze move
 * limits from NivelOro and, unless challenge mode (RetoActivado) is on, reads the level number
 * from the scene name. SumaMov is called once per move and LevelPasado on reaching the goal. In
 * normal mode LevelPasado stores stars and diamonds in PlayerPrefs and leaves through the loading
 * scene; in challenge mode it sends the timer to GestionBD. Reto runs a 3.5-second countdown
 * before the timer starts and turning is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;

public class EstadoJuego : MonoBehaviour {

	[Header("EFECTOS")]
	public PostProcessingProfile efectos;
	[Header("LOGICA")]
	public bool nivelPasado;
	public bool EVENTO;

	[Header("RECURSOS")]
	public bool Rotacion3D;
	[Header("NIVELES")]
	private int NIVEL;
	private int NivelEstrella = 3;

	
	

	

	public int NivelOro;
	private int NivelPlata;
	private int NivelBronce;

	[Header("SETUP")]
	private GameObject player;
	private	Camera cam;
	public int Movimientos;


	public Text TextMov;
	
	[Header("EXTRAS")]

	float Volumenmusic;
	
	public bool PistasEvento;
	private GameObject sombra;

	[Header("RETO CUBO MES")]

	public bool RetoActivado;
	private bool RetoEmpezado;
	private bool cuentaAtras;

	float contador = 3.5f;
	TextMesh milisec;

	void Start () {
		
		InicioConfig();
		sombra = GameObject.Find("sombra");
		if(!RetoActivado){
		// In normal mode scene names must be integers, because int.Parse throws otherwise. NIVEL
		// builds the des and estrella PlayerPrefs keys.
		NIVEL = int.Parse(SceneManager.GetActiveScene().name);
		}
		// With NivelOro 10, silver is 15 moves and bronze is 20.
		NivelPlata = Mathf.RoundToInt(NivelOro * 1.5f);
		NivelBronce = Mathf.RoundToInt(NivelOro * 2);

		if(GameObject.Find("MusicGame")){
		// Stores the music's volume and mutes it; Update fades it back up to the stored level.
		Volumenmusic = GameObject.Find("MusicGame").GetComponent<AudioSource>().volume;
		GameObject.Find("MusicGame").GetComponent<AudioSource>().volume = 0;
		}


		player = GameObject.Find("Player");
		cam = Camera.main;
		TextMov = GameObject.Find("movimientosText").GetComponent<Text>();
		
		


		Desbloqueo();

	}
	void Update(){

		if(cuentaAtras){
			contador -= Time.deltaTime;
			// The countdown shows contador rounded to whole seconds, starting from 3.5.
			TextMov.text = contador.ToString("0");
			}
			else if(RetoEmpezado && !nivelPasado){

				contador += Time.deltaTime;

				// After the countdown, contador counts elapsed seconds, shown as minutes:seconds
				// with milliseconds in a separate text.
				var ts = System.TimeSpan.FromSeconds(contador);
				TextMov.text = ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
				milisec.text =  ":" + ts.Milliseconds.ToString("00");
			}

		if(GameObject.Find("MusicGame")){
			if(GameObject.Find("MusicGame").GetComponent<AudioSource>().volume < Volumenmusic){
		// Volume rises by 0.01 per second, so a fade from 0 to 1 takes about 100 seconds.
		GameObject.Find("MusicGame").GetComponent<AudioSource>().volume += Time.deltaTime / 100;
			}
		}
		// Events and hints ease the zoom toward 13 and normal play toward 15. InicioConfig starts
		// the size at 70, so each level opens by zooming in.
		if(EVENTO){
		Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize,13,Time.deltaTime*2);
		}
		else if(PistasEvento){
			Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize,13,Time.deltaTime*2);
		}
		else{
			
			if(!nivelPasado){
				Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize,15,Time.deltaTime*2.5f);
			}
		}

		if(nivelPasado && !RetoActivado){

			sombra.transform.localEulerAngles = new Vector3(90,GameObject.Find("Girador").transform.localEulerAngles.y,0);

			// After completion the camera widens slowly toward 20.
			Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize,20,Time.deltaTime/6);

			
			
			// This runs every frame while nivelPasado holds, so each frame starts another
			// AceleraPArticulas coroutine writing the same bloom settings.
			StartCoroutine(AceleraPArticulas(2,6,3));
			

			if(GameObject.Find("MusicGame")){
				GameObject.Find("MusicGame").GetComponent<AudioSource>().volume = Mathf.Lerp(GameObject.Find("MusicGame").GetComponent<AudioSource>().volume,0,Time.deltaTime);
			}
		}
	}

	void InicioConfig(){
		Camera.main.orthographicSize = 70;
		// Bloom settings are a struct, so each change is made on a copy and assigned back to the
		// profile.
		var bloom = efectos.bloom.settings;
		bloom.bloom.intensity = 2;
		efectos.bloom.settings = bloom;


		var bloomR = efectos.bloom.settings;
		bloomR.bloom.radius = 2;
		efectos.bloom.settings = bloomR;
	}


	public void SumaMov(){
		
		if(!RetoActivado){
			Movimientos++;
			
			
			TextMov.text = Movimientos.ToString("00");
			// Help prompts are skipped when MundoSeleccionado is 3 or LevelGeneral is 20.
			if(PlayerPrefs.GetInt("MundoSeleccionado") != 3 && PlayerPrefs.GetInt("LevelGeneral") != 20){

				// Help is triggered at 2, 3, 4 and 5 times the gold count; with NivelOro 6 that is
				// at moves 12, 18, 24 and 30.
				if(Movimientos == NivelOro * 2){
					
					GameObject.Find("Ayuda").GetComponent<Animator>().SetBool("activado",true);
					
				}
				if(Movimientos == NivelOro * 3){
					
					GameObject.Find("Ayuda").GetComponent<Animator>().SetBool("activado",true);
				}
				if(Movimientos == NivelOro * 4){
					
					GameObject.Find("Ayuda").GetComponent<Animator>().SetBool("activado",true);
				}
				if(Movimientos == NivelOro * 5){
					
					GameObject.Find("Ayuda").GetComponent<Animator>().SetBool("activado",true);
				}
			}
		}
	}

	/// <summary>
	/// Bloqueo turns off both turning and the options panel; Desbloqueo turns both back on and also
	/// runs from Start.
	/// </summary>
	public void Bloqueo(){

		GameObject.Find("Girador").GetComponent<NuevoControlGiro>().enabled = false;
		GameObject.Find("Opciones").GetComponent<CanvasGroup>().interactable = false;
		

	}
	public void Desbloqueo(){
		GameObject.Find("Girador").GetComponent<NuevoControlGiro>().enabled = true;

		GameObject.Find("Opciones").GetComponent<CanvasGroup>().interactable = true;


	}

	public void LevelPasado(){
		GameObject.Find("shin").GetComponent<AudioSource>().time = 0.5f;
		GameObject.Find("shin").GetComponent<AudioSource>().Play();
		nivelPasado = true;
		Camera.main.GetComponent<NuevoSwipeManager>().enabled = false;
		GameObject.FindGameObjectWithTag("Player").GetComponent<ControlGravedad>().enabled = false;
		GameObject.Find("Girador").GetComponent<NuevoControlGiro>().enabled = false;
		
		if(!RetoActivado){
        GameObject.Find("Girador").GetComponent<RotacionLibre>().enabled = true;

				// NivelEstrella starts at 3, so any count below NivelPlata keeps 3 stars. With
				// NivelOro 10: 20 or more moves gives 1 star, 15 to 19 gives 2, fewer gives 3.
				if(Movimientos >= NivelBronce){
					NivelEstrella = 1;

				}
				else if(Movimientos >= NivelPlata){
					//2 ESTRELLAS
					NivelEstrella = 2;
				}
				else if(Movimientos >= NivelOro){
					NivelEstrella = 3;
				}
				
				// Diamonds are 8 per star. A first clear (des is 0) gives 8 per star; if the
				// stored stars are below the new rating, the award becomes 8 per newly gained
				// star. Example: stored 1, new 3 gives (3-1)*8 = 16.
				int ActualDiamant = 0;
				
				
				if(PlayerPrefs.GetInt("des" + NIVEL) == 0){
					
					ActualDiamant = NivelEstrella*8;
					
				
				}
					if(PlayerPrefs.GetInt("estrella" + NIVEL) < NivelEstrella){
						ActualDiamant = (NivelEstrella-PlayerPrefs.GetInt("estrella" + NIVEL))*8;
						PlayerPrefs.SetInt("estrella" + NIVEL, NivelEstrella);
					}
				
				
				
				// ActualDiamant holds this clear's award, diamantes the running total, and des
				// marks the level as cleared.
				PlayerPrefs.SetInt("ActualDiamant",ActualDiamant);
				PlayerPrefs.SetInt("diamantes", PlayerPrefs.GetInt("diamantes") + ActualDiamant);
				PlayerPrefs.SetInt("levelpasado", 1);

				PlayerPrefs.SetInt("des"+ NIVEL, 1);
				
				StartCoroutine("Salir");
		}
		else{
			// Challenge mode skips stars and diamonds and submits the elapsed time as the record.
			GameObject.Find("GestorBaseDatos").GetComponent<GestionBD>().EstablecerRecord(contador);
			GameObject.Find("GestorBaseDatos").GetComponent<GestionBD>().FinReto();

		}
		
		
	}

	IEnumerator Salir(){


		
		
		// Waits 2 s, starts the white fade, then after 1 s more loads the loading scene with Carga
		// set to Menu.
		yield return new WaitForSeconds(2);




		GameObject.Find("Blanco").GetComponent<Animator>().SetTrigger("salir");
		

		yield return new WaitForSeconds(1);

		PlayerPrefs.SetString("Carga","Menu");
		SceneManager.LoadScene("loading");
	
	}

	public void Reto(){
		StartCoroutine(EmpiezaReto());
	}

	public IEnumerator EmpiezaReto(){

		cuentaAtras =true;
		milisec = GameObject.Find("MiliSec").GetComponent<TextMesh>();


		// This wait matches contador's starting 3.5, so the countdown ends just as the timer is
		// reset to zero.
		yield return new WaitForSeconds(3.5f);
		

		cuentaAtras =false;

		contador = 0;


		RetoEmpezado = true;
		GameObject.Find("Girador").GetComponent<NuevoControlGiro>().enabled = true;
		
		
		

		
	}


	/// <summary>
	/// Ramps bloom intensity and radius together from startRange to endRange over duration seconds.
	/// InverseLerp(duration, 0, remaining) turns the time left into 0..1 progress; with 2, 6 and 3
	/// at 1.5 s left, progress 0.5 gives 4.
	/// </summary>
	public IEnumerator AceleraPArticulas(float startRange, float endRange, float duration){
		float timeRemaining = duration;
		while (timeRemaining > 0){
   		timeRemaining -= Time.deltaTime;
    	
    	var bloom = efectos.bloom.settings;
    
    	bloom.bloom.intensity = Mathf.Lerp(startRange, endRange, Mathf.InverseLerp(duration, 0, timeRemaining));
    
    	efectos.bloom.settings = bloom;
    	
    	var bloomRadius = efectos.bloom.settings;
    	
    	bloomRadius.bloom.radius = Mathf.Lerp(startRange, endRange, Mathf.InverseLerp(duration, 0, timeRemaining));

    	efectos.bloom.settings = bloomRadius;

    	yield return null;

    }
		
	}
}
