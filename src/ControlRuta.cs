using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On "Maestro", child 0 of the player, beside the master FastNav. Holds the counts that the
/// FastNav cubes keep while they spread over the resting spots. The search is over when every open
/// branch has ended (raices equals SinCamino); rutas then holds the spots from the first step to the
/// one that touched the goal.
/// </summary>
public class ControlRuta : MonoBehaviour
{
    public bool Fin;
    public bool CaminoPreparado;
    public List<Vector3> TodasLasRutas = new List<Vector3>();
    public int raices;
    public int SinCamino;
    public int caminos;
    public GameObject GuardaCubos;
    public bool meta;
    public GameObject objectMeta;
    public List<GameObject> BotonesList = new List<GameObject>();
    public List<GameObject> BotonesDobleAccionList = new List<GameObject>();
    public List<string> NombreDobleBoton = new List<string>();
    public GameObject[] rutas = new GameObject[0];

    /// <summary>
    /// Clears the last search and starts a new one from the player's spot.
    /// </summary>
    public void BuscaRuta(int modo)
    {
        for (int i = GuardaCubos.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(GuardaCubos.transform.GetChild(i).gameObject);
        }
        Fin = false;
        CaminoPreparado = false;
        TodasLasRutas.Clear();
        raices = 0;
        SinCamino = 0;
        caminos = 0;
        meta = false;
        objectMeta = null;
        BotonesList.Clear();
        BotonesDobleAccionList.Clear();
        NombreDobleBoton.Clear();
        rutas = new GameObject[0];

        GetComponent<FastNav>().enabled = false;
        GetComponent<FastNav>().enabled = true;
    }

    void Update()
    {
        if (!Fin && raices > 0 && raices == SinCamino)
        {
            Fin = true;
            List<GameObject> camino = new List<GameObject>();
            if (meta)
            {
                for (Transform t = objectMeta.transform; t != GuardaCubos.transform; t = t.parent)
                {
                    camino.Insert(0, t.gameObject);
                }
            }
            rutas = camino.ToArray();
            CaminoPreparado = true;
        }
    }
}
