/*
 * Pressing C rebuilds a saved level from a text file. The difficulty flags pick a folder and
 * NivelCargar picks the file number. The file's pipe-separated records become instances of the
 * prefabs in Cubos, placed under the NIVEL object, and the NuevoControlGiro on Girador is enabled
 * only at the end. Each record has four fields: a prefab index, then x, y and z. Index 1 is
 * renamed Player and index 2 Meta, so other code can find them by name.
 */
using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;

public class CargarGuardados : MonoBehaviour
{

    /// <summary>
    /// Number appended to the file name; for example, 3 with epico set reads Epic-3.txt.
    /// </summary>
    public int NivelCargar;
    /// <summary>
    /// The flags are checked in the order epico, dificil, normal, and the first true one wins; with
    /// none set, the file in the Guardados root is read.
    /// </summary>
    public bool epico;
    public bool dificil;
    public bool normal;
    /// <summary>
    /// Prefabs indexed by the first field of each record; an index outside the array throws.
    /// </summary>
    public GameObject[] Cubos;


    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            CargarNiveles();
        }
    }

    void CargarNiveles()
    {
        StreamReader READ;
        if (epico)
        {
            READ = new StreamReader("Assets/Scenes/GENERADOS/Guardados/Epic/Epic-" + NivelCargar + ".txt");
        }
        else if (dificil)
        {
            READ = new StreamReader("Assets/Scenes/GENERADOS/Guardados/Dificil/Dificil-" + NivelCargar + ".txt");
        }
        else if (normal)
        {
            READ = new StreamReader("Assets/Scenes/GENERADOS/Guardados/Normal/Normal-" + NivelCargar + ".txt");

        }
        else
        {
            READ = new StreamReader("Assets/Scenes/GENERADOS/Guardados/Generados-" + NivelCargar + ".txt");
        }

        // The whole file is read at once and the reader is closed before parsing starts.
        string paraLeer = READ.ReadToEnd();
        READ.Close();
        string[] platform = paraLeer.Split(new char[] { '|' });
        for (int i = 0; i < platform.Length; i += 4)
        {
            // A block is built only when more fields follow it. For example, "a|b|c|d|e|f|g|h|"
            // splits into 9 fields, and both i=0 (4<9) and i=4 (8<9) pass.
            if (i + 4 < platform.Length)
            {
                GameObject Ladrillos = Cubos[int.Parse(platform[i])];
                // float.Parse uses the current culture, so the decimal separator in the file has
                // to match it.
                Vector3 Posiciones = new Vector3(float.Parse(platform[i + 1]), float.Parse(platform[i + 2]), float.Parse(platform[i + 3]));
                // The loader itself moves to each block's position, and its rotation is reused for
                // the instance.
                transform.position = Posiciones;
                GameObject ins = Instantiate(Ladrillos, Posiciones, transform.rotation);
                // NIVEL is looked up by name for every block; if it is missing, this line throws.
                ins.transform.parent = GameObject.Find("NIVEL").transform;

                if (platform[i] == "1")
                {
                    ins.name = "Player";
                }
                else if (platform[i] == "2")
                {
                    ins.name = "Meta";
                }

            }
        }
        // Rotation control is turned on only after every block has been created.
        GameObject.Find("Girador").GetComponent<NuevoControlGiro>().enabled = true;

    }
}
