using System.Collections;
using UnityEngine;

/// <summary>
/// On the player. Walks the block along the route that ControlRuta found, one quarter turn of the
/// level per spot (two for a spot straight above): 3 spots for hint 1, half the route for hint 2
/// and all of it for hint 3.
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
            if (d.y > Mathf.Abs(d.x) + Mathf.Abs(d.z))
            {
                // A spot above is a step up beside a block: a first turn lays the block against
                // it, a second one the same way makes the old up the new down.
                RaycastHit respaldo;
                foreach (Vector3 lado in new[] { Vector3.left, Vector3.right, Vector3.forward, Vector3.back })
                {
                    if (Physics.Raycast(transform.position, lado, out respaldo, 1.3f, 1 << 8))
                    {
                        d = lado;
                        break;
                    }
                }
                giro.GiroManual(Giro(d));
                yield return new WaitUntil(() => !giro.PistasActivadas && !giro.BloqueoGENERAL);
            }
            giro.GiroManual(Giro(d));
        }
        yield return new WaitUntil(() => !giro.PistasActivadas && !giro.BloqueoGENERAL);
        empezando = false;
    }

    // The quarter turn that brings the direction d down.
    static string Giro(Vector3 d)
    {
        if (Mathf.Abs(d.x) > Mathf.Abs(d.z))
        {
            return d.x < 0 ? "izquierda" : "derecha";
        }
        return d.z > 0 ? "delante" : "atras";
    }
}
