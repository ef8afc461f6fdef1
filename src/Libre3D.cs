/*
 * Toggles a free-rotation mode when nothing is rotating. It flips Activado and copies it to the
 * NuevoControlGiro on "Girador", to the Animator and to EstadoJuego. It locks the Salir and Ayuda
 * buttons on entry and unlocks them on exit, playing the sound forward on entry and backward on
 * exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Libre3D : MonoBehaviour
{
    public bool Activado;
    NuevoControlGiro gira;
    EstadoJuego rot;

    void Start()
    {
        // Both lookups go by object name, so Start must run before Giro3D is called.
        gira = GameObject.Find("Girador").GetComponent<NuevoControlGiro>();
        rot = GameObject.Find("EstadoJuego").GetComponent<EstadoJuego>();
    }

    public void Giro3D()
    {
        if (gira.Rotando == false)
        {
            Activado = !Activado;
            gira.GiroLibre = Activado;
            GetComponent<Animator>().SetBool("girolibre", Activado);

            if (Activado)
            {
                GameObject.Find("Salir").GetComponent<Button>().interactable = false;
                GameObject.Find("Ayuda").GetComponent<Button>().interactable = false;
                GetComponent<AudioSource>().volume = 1;
                GetComponent<AudioSource>().time = 0.5f;
                GetComponent<AudioSource>().pitch = 1;
                GetComponent<AudioSource>().Play();
                gira.EVENTO = true;
                rot.Rotacion3D = true;
            }
            else
            {
                GameObject.Find("Salir").GetComponent<Button>().interactable = true;
                GameObject.Find("Ayuda").GetComponent<Button>().interactable = true;
                GetComponent<AudioSource>().volume = 0.4f;
                // A negative pitch makes Unity play the clip backward, from its current time.
                GetComponent<AudioSource>().pitch = -1;
                GetComponent<AudioSource>().Play();
                gira.BloqueoGENERAL = true;
                gira.EVENTO = false;
                // xd runs by name one second later, so BloqueoGENERAL and Rotacion3D stay set
                // until then, and renaming xd stops it from running.
                Invoke("xd", 1);
            }
        }
    }

    void xd()
    {
        gira.BloqueoGENERAL = false;
        rot.Rotacion3D = false;
    }
}
