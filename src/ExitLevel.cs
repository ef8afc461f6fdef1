/*
 * Handles leaving a level. The first Escape press shows a prompt, and a second press within 3
 * seconds calls SalirLevel. SalirLevel locks input, plays the white fade, closes any open hint
 * panel and loads the loading scene with Carga set to Menu after 1 second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitLevel : MonoBehaviour {
	bool salir;

	float tiempo;
	public void SalirLevel(){

		GameObject.Find("EstadoJuego").GetComponent<EstadoJuego>().Bloqueo();

		GameObject.Find("Blanco").GetComponent<Animator>().SetTrigger("salir");

		Invoke("Salir",1);

		if(GameObject.Find("SistemaPistas").GetComponent<BotonesPistas>().PistasAbiertas){
    	
        GameObject.Find("SistemaPistas").GetComponent<BotonesPistas>().CierreTotal();
		}
	}

	void Update(){

		if(salir){
			tiempo += Time.deltaTime;

			if(tiempo > 3){
				salir = false;
				tiempo = 0;
			}

		}
		
		if(Input.GetKeyDown(KeyCode.Escape)){

			if(!salir){


				GameObject.Find("SalirLevel").GetComponent<Animator>().SetTrigger("1");
				salir = true;

			}
			else{
				// The exit runs once: later presses are not read.
				enabled = false;
				SalirLevel();
			}
			
			

		}

	}



	void Salir(){
		PlayerPrefs.SetString("Carga","Menu");
		SceneManager.LoadScene("loading");
	}


	
}
