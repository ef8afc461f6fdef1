/*
 * Runs a rate-the-game prompt. Abrir fills its texts from MultiTextos and fades it in. Puntuar
 * opens the store page and notes the time, and OnApplicationFocus then decides whether the player
 * stayed away long enough to count as having rated. A successful rating is stored in the
 * PlayerPrefs key puntua, which makes Start destroy the prompt in later sessions. Cerrar then
 * grants 100 diamonds through SwipeMenu and removes the object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Puntuacion : MonoBehaviour
{
    /// <summary>
    /// Tracks whether the prompt is showing, so Escape only closes it while it is open.
    /// </summary>
    public bool PuntuacionAbierta;
    public bool puntuando;
    private DateTime tiempoActual;
    public Text Titulo;
    public Text Descripcion;

    public Button CerrarBoton;
    public Button PuntuarBoton;
    public bool puntuado;
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.HasKey("puntua"))
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Escape is ignored after a successful rating, which leaves closing to the delayed Cerrar.
        if (Input.GetKeyDown(KeyCode.Escape) && !puntuado)
        {
            if (PuntuacionAbierta)
            {
                Cerrar();
            }
            
        }
    }

    public void Abrir()
    {
        if (!PlayerPrefs.HasKey("puntua"))
        {
            Titulo.text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(97);
            Descripcion.text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(101);
            PuntuarBoton.transform.GetChild(1).GetComponent<Text>().text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(98);
            CerrarBoton.transform.GetChild(1).GetComponent<Text>().text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(99);

            PuntuacionAbierta = true;
            GetComponent<Animator>().Play("Fade-in");
            // Paired with QuitarEvento in Cerrar, which undoes this call when the prompt closes.
            GameObject.Find("MENU").GetComponent<SwipeMenu>().Evento();
        }
    }

    public void Cerrar()
    {
        PuntuacionAbierta = false;
        GetComponent<Animator>().Play("Fade-out");
        GameObject.Find("MENU").GetComponent<SwipeMenu>().QuitarEvento();
        if (puntuado)
        {
            GameObject.Find("MENU").GetComponent<SwipeMenu>().ActualizaDiamantes(100);
            WWW www = new WWW("http://stats.example/recopilaDatos.php?actualizar=10");
            Destroy(gameObject);
        }
    }

    public void Puntuar()
    {

        puntuando = true;
        // Start of the timing; the elapsed time is measured when focus comes back.
        tiempoActual = System.DateTime.Now;


        Application.OpenURL("https://play.google.com/store/apps/details?id=com.prisalia.gravityblocklite");
    }
    void OnApplicationFocus(bool pauseStatus)
    {
        if (!PlayerPrefs.HasKey("puntua"))
        {
            // Only the first focus gain after Puntuar is judged, because puntuando is cleared
            // right away.
            if (pauseStatus && puntuando)
            {
                puntuado = false;
                puntuando = false;
                DateTime prevHora = System.DateTime.Now;
                TimeSpan tiempoPulsado = prevHora - tiempoActual;
                double tiempoPuntuado = tiempoPulsado.TotalSeconds;
                // More than 10 seconds away counts as a rating. Returning after 12 s succeeds,
                // while returning after 6 s shows the retry texts.
                if (tiempoPuntuado > 10)
                {
                    Titulo.text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(100);

                    PlayerPrefs.SetInt("puntua", 1);
                    PlayerPrefs.Save();
                    if (PuntuarBoton.gameObject)
                    {
                        Destroy(PuntuarBoton.gameObject);
                    }
                    if (CerrarBoton.gameObject)
                    {
                        Destroy(CerrarBoton.gameObject);
                    }
                    puntuado = true;
                    Descripcion.text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(102);
                    // Leaves the thank-you text up for 3.5 s before closing, and closing is what
                    // grants the reward.
                    Invoke("Cerrar", 3.5f);
                }
                else
                {

                    puntuando = false;
                    // Resets the timer; the player has to press Puntuar again, which starts a new
                    // timing.
                    tiempoActual = System.DateTime.Now;

                    Titulo.text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(69);
                    Descripcion.text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(103);
                    PuntuarBoton.transform.GetChild(1).GetComponent<Text>().text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(104);
                }
            }
        }
    }
}
