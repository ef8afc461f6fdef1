/*
 * Runs the paid hint flow for a level. Pistas locks the game through EstadoJuego and starts
 * ActivarPistas. That coroutine asks the ControlRuta on the first child for a route, waits for
 * CaminoPreparado, and fills the BotonesPistas panel with step counts and prices. Hint 4 stops
 * after filling the panel. Other hints wait for Empezar, then either charge diamonds stored in
 * PlayerPrefs or open the shop when the balance is too low, and then hand the route to
 * NavDirigida, restoring the UI once its empezando flag clears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SistemaPistas : MonoBehaviour
{
    public bool TEST;
    public bool Empezar;
    BotonesPistas General;
    bool tiendaAbierta;
    /// <summary>
    /// Local copy of the PlayerPrefs balance, reloaded on each request so changes made elsewhere
    /// are picked up.
    /// </summary>
    int diamantes;
    public bool Boton;
    int pasosTotal;
    // Start is called before the first frame update
    void Start()
    {
        General = GameObject.Find("SistemaPistas").GetComponent<BotonesPistas>();
        diamantes = PlayerPrefs.GetInt("diamantes");

        General.DescripcionPaso1.text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(107);
        General.DescripcionPaso3.text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(109);
        // Step count for the gold rating, used as the divisor of the hint 3 price shown in the
        // panel.
        pasosTotal = GameObject.Find("EstadoJuego").GetComponent<EstadoJuego>().NivelOro;
    }
    public void Pistas(int pista)
    {
        GameObject.Find("EstadoJuego").GetComponent<EstadoJuego>().Bloqueo();
        StartCoroutine(ActivarPistas(pista));
    }

    public IEnumerator ActivarPistas(int pista)
    {
        print("BUSCANDO CAMINO");
        diamantes = PlayerPrefs.GetInt("diamantes");
        if (pista == 4)
        {
            // Hint 4 passes 0 to BuscaRuta; every other hint passes 1.
            transform.GetChild(0).GetComponent<ControlRuta>().BuscaRuta(0);
        }
        else
        {
            transform.GetChild(0).GetComponent<ControlRuta>().BuscaRuta(1);
        }

        print("Esperando a que el camino esté listo");
        // The step count read below is valid only after this flag is set.
        yield return new WaitUntil(() => transform.GetChild(0).GetComponent<ControlRuta>().CaminoPreparado);
        print("Camino listo");

        int pasos = transform.GetChild(0).GetComponent<ControlRuta>().rutas.Length;

        // World 2 uses fixed texts, greys out the fifth child of both hint panels and prices hint
        // 3 at the scene number plus 16.
        if (PlayerPrefs.GetInt("MundoSeleccionado") != 2)
        {
            General.DiamantesText.text = diamantes.ToString();
            General.Titulo.text = string.Format(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(105), pasos); 
            General.Descripcion.text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(106);
            General.DescripcionPaso2.text = string.Format(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(108), pasos / 2); 
            // Hint 2 costs 9 diamonds per half of the route, rounded up; 7 steps gives (7+1)/2*9 =
            // 36.
            General.PrecioPaso2.text = ((pasos + 1) / 2 * 9).ToString();
            // Works out to pasos itself; for example, 20 - (20 - 7) = 7.
            int restante = pasosTotal - (pasosTotal - pasos);
            print("restante: " + restante);

            // The scene name must parse as an integer; level 4 gives (4+1)*17 = 85.
            int precioDesbloquear = (int.Parse(SceneManager.GetActiveScene().name) + 1) * 17;
            print("precioDesbloquear: " + precioDesbloquear);
            // Integer math scaled by the route's share of the gold steps: 7 steps of 20 at 85
            // gives 7*85/20 = 29.
            int precioActual = restante * precioDesbloquear / pasosTotal;
            print("precioActual: " + precioActual);
            General.PrecioPaso3.text = precioActual.ToString();
        }
        else
        {
            General.DiamantesText.text = diamantes.ToString();
            General.Titulo.text = string.Format(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(114), 2); 
            General.Descripcion.text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(106);
            General.DescripcionPaso2.text = string.Format(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(108), 0);
            GameObject.Find("DescripcionTotal").transform.GetChild(4).GetComponent<CanvasGroup>().alpha = 0.2f;
            GameObject.Find("DescripcionTotal").transform.GetChild(4).GetComponent<CanvasGroup>().interactable = false;
            GameObject.Find("PistasFast").transform.GetChild(4).GetComponent<CanvasGroup>().alpha = 0.2f;
            GameObject.Find("PistasFast").transform.GetChild(4).GetComponent<CanvasGroup>().interactable = false;
            General.PrecioPaso3.text = (int.Parse(SceneManager.GetActiveScene().name) + 16).ToString();
        }
        if (pista == 4)
        {
            yield break;
        }
        print("Esperando a que se pueda empezar");
        // Empezar is set from outside this coroutine, which waits here until it becomes true.
        yield return new WaitUntil(() => Empezar);
        print("Se puede empezar");

        // Each branch charges only if the balance covers the cost; for hint 3 that cost is the
        // scene number times 17, which is 68 on level 4.
        if (pista == 1 && diamantes >= 16)
        {
            print(string.Format("diamantes actual: {0} \n coste de la pista: {1}", diamantes, 16));
            diamantes -= 16;
        }
        else if (pista == 2 && diamantes >= ((pasos + 1) / 2 * 9))
        {
            print(string.Format("diamantes actual: {0} \n coste de la pista: {1}", diamantes, (pasos + 1) / 2 * 9));
            diamantes -= (pasos + 1) / 2 * 9;
        }
        else if (pista == 3 && diamantes >= int.Parse(SceneManager.GetActiveScene().name) * 17)
        {
            print(string.Format("diamantes actual: {0} \n coste de la pista: {1}", diamantes, int.Parse(SceneManager.GetActiveScene().name) * 17));
            diamantes -= int.Parse(SceneManager.GetActiveScene().name) * 17;
        }
        else
        {
            if (pista == 4)
            {
                GameObject.Find("Salir").GetComponent<Button>().interactable = true;
                GameObject.Find("Ayuda").GetComponent<Button>().interactable = true;
            }
            else
            {
                // Too few diamonds: the hint is dropped, the shop and a notification are shown,
                // and the game is locked again through Bloqueo.
                Empezar = false;
                GameObject.Find("IAP").GetComponent<GestorTienda>().AbrirTienda();
                GameObject.Find("Notificacion").GetComponent<NotificationExample>().ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(119), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(121), 2);
                tiendaAbierta = true;
                GameObject.Find("EstadoJuego").GetComponent<EstadoJuego>().Bloqueo();
            }
            yield break;
        }
        // The new balance is saved only after a charge has gone through.
        PlayerPrefs.SetInt("diamantes", diamantes);
        GameObject.Find("Girador").GetComponent<NuevoControlGiro>().PistasActivadas = true;
        GetComponent<NavDirigida>().ComenzarNav(pista);
        GetComponent<NavDirigida>().empezando = true;
        GameObject.Find("BloqueaCubo").GetComponent<BoxCollider>().enabled = true;
        GameObject.Find("EstadoJuego").GetComponent<EstadoJuego>().PistasEvento = true;
        GameObject.Find("Opciones").GetComponent<CanvasGroup>().interactable = false;

        // Everything disabled above is re-enabled once NavDirigida clears empezando.
        yield return new WaitUntil(() => !GetComponent<NavDirigida>().empezando);
        GameObject.Find("Salir").GetComponent<Button>().interactable = true;
        GameObject.Find("Ayuda").GetComponent<Button>().interactable = true;
        GameObject.Find("Opciones").GetComponent<CanvasGroup>().interactable = true;

        transform.GetChild(0).GetComponent<FastNav>().enabled = false;
        GameObject.Find("EstadoJuego").GetComponent<EstadoJuego>().PistasEvento = false;
        GameObject.Find("BloqueaCubo").GetComponent<BoxCollider>().enabled = false;
        transform.GetChild(0).GetComponent<FastNav>().enabled = false;
        print("BorrandoRuta");
        // Also stops any other coroutine running on this component.
        StopAllCoroutines();
        Empezar = false;
        yield break;
    }
}
