using System.Collections;
using UnityEngine;

/// <summary>
/// On the player. Walks the block along the route that ControlRuta found, one quarter turn of the
/// level per spot: 3 spots for hint 1, half the route for hint 2 and all of it for hint 3.
/// </summary>
public class NavDirigida : MonoBehaviour
{
    public bool empezando;

    public void ComenzarNav(int pista)
    {
        StartCoroutine(Navegar(pista));
    }

    IEnumerator Navegar(int pista)
    {
        NuevoControlGiro giro = GameObject.Find("Girador").GetComponent<NuevoControlGiro>();
        GameObject[] rutas = transform.GetChild(0).GetComponent<ControlRuta>().rutas;

        int pasos = rutas.Length;
        if (pista == 1)
        {
            pasos = Mathf.Min(3, rutas.Length);
        }
        else if (pista == 2)
        {
            pasos = rutas.Length / 2;
        }

        for (int i = 0; i < pasos; i++)
        {
            // Each turn starts only once the last turn and fall are over.
            yield return new WaitUntil(() => !giro.PistasActivadas && !giro.BloqueoGENERAL);

            // The level is turned so that the next spot lies below the block.
            Vector3 d = rutas[i].transform.position - transform.position;
            if (Mathf.Abs(d.x) > Mathf.Abs(d.z))
            {
                giro.GiroManual(d.x < 0 ? "izquierda" : "derecha");
            }
            else
            {
                giro.GiroManual(d.z > 0 ? "delante" : "atras");
            }
        }
        yield return new WaitUntil(() => !giro.PistasActivadas && !giro.BloqueoGENERAL);
        empezando = false;
    }
}
