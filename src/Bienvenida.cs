/*
 * Plays a welcome sequence when the scene starts. Start sends a one-off tracking request on the
 * first launch only, guarded by a saved flag, and then runs Inicio. Inicio shows four localized
 * texts in turn, each with a sound and an animator trigger, then freezes the animator and shows
 * the button. Pressing the button calls GO, whose Vamos coroutine hides the button and sets
 * colorsin. While colorsin is set, Update fades the camera background to white and lowers the
 * welcome song and the vignette, and Vamos then loads the loading scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Bienvenida : MonoBehaviour {

    public Animator anim;
    public Text letra;
    MultiTextos textos;
    public GameObject boton;
    /// <summary>
    /// Set only by Vamos; once true, Update keeps fading every frame with no lower or upper stop
    /// until the scene is replaced.
    /// </summary>
    bool colorsin;

    public ParticleSystem particulas;

    public float valorPing;

    // Use this for initialization
    void Start () {

        // GetInt returns 0 for a missing key, so only a fresh install sends the request; the flag
        // is saved right after, so later launches skip it.
        if (PlayerPrefs.GetInt("FirstBienvenida") != 1)
        {
            //Carga parametros del DOCUMENTO
            WWW conexion = new WWW("http://tracker.example/recopilaDatos.php?actualizar=8");

            PlayerPrefs.SetInt("FirstBienvenida", 1);
        }

        textos = GameObject.Find("TEXTOS").GetComponent<MultiTextos>();

        StartCoroutine("Inicio");

        // Jumps the particle system 20 seconds ahead so it looks already in progress on the first
        // frame.
        particulas.time = 20;
    }
	
	// Update is called once per frame
	void Update () {
		
        if(colorsin)
        {
            // Lerp by deltaTime*2 closes a share of the remaining gap each frame, so the colour
            // nears white gradually and never at a fixed moment.
            Camera.main.backgroundColor = Color.Lerp(Camera.main.backgroundColor, Color.white, Time.deltaTime * 2);
            GameObject.Find("CancionBienvenida").GetComponent<AudioSource>().volume -= Time.deltaTime / 2;
            Camera.main.GetComponent<Kirnu.ScreenTextureBlend>().vignetteMaxValue -= Time.deltaTime * 2;
        }
	}

    IEnumerator Inicio()
    {
        GameObject.Find("mov").GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(1);

        letra.text = textos.GetText(81);

        anim.SetTrigger("go");

        yield return new WaitForSeconds(3);

        GameObject.Find("mov").GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(1);

        letra.text = textos.GetText(82);

        anim.SetTrigger("go");

        yield return new WaitForSeconds(3);

        GameObject.Find("mov").GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(1);

        letra.text = textos.GetText(83);

        anim.SetTrigger("go");

        yield return new WaitForSeconds(3);

        GameObject.Find("mov").GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(1);

        letra.text = textos.GetText(84);

        anim.SetTrigger("go");

        yield return new WaitForSeconds(2);

        // Setting speed to 0 holds the last text on screen while the player decides to press the
        // button.
        anim.speed = 0;
        boton.SetActive(true);
    }

    public void GO()
    {
        StartCoroutine("Vamos");
        GameObject.Find("click").GetComponent<AudioSource>().Play();
    }

    IEnumerator Vamos()
    {
        boton.SetActive(false);

        yield return new WaitForSeconds(0.5f);
        GameObject.Find("shin").GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(0.5f);

        // Starting the fade here leaves about 2 seconds of fading before the scene switch.
        colorsin = true;

        yield return new WaitForSeconds(2);

        PlayerPrefs.SetString("Carga", "1");

        SceneManager.LoadScene("loading");
    }
}
