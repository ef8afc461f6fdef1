/*
 * Explores the level grid with raycasts to build a tree of reachable spots for ControlRuta. The
 * object marked Maestro starts a search when enabled. Each search casts in six directions against
 * layer 8; where a run longer than 1.3 ends at a block, it records the spot two units before that
 * block in the shared TodasLasRutas list. It then spawns a hidden trigger cube there with its own
 * FastNav, whose Start repeats the search while control.Fin is false. The caminos, raices and
 * SinCamino counters on ControlRuta are updated as branches open or end, and the trigger cubes
 * report goals and buttons they touch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FastNav : MonoBehaviour
{
    /// <summary>
    /// Marks the root searcher; only the root starts searching from OnEnable and resets its state
    /// on disable.
    /// </summary>
    public bool Maestro;
    public RaycastHit hit;
    /// <summary>
    /// Spot this node was spawned from; a destination equal to it is not added, so a node never
    /// recreates its parent's spot.
    /// </summary>
    public Vector3 NoVolver;
    ControlRuta control;
    public bool FinRecursiva;
    public bool YoAbro;
    /// <summary>
    /// Number of child spots this node created, tallied when the back direction finishes.
    /// </summary>
    public int Abierto;

    private void OnEnable()
    {
        if (Maestro)
        {
            NoVolver = transform.parent.transform.position;
            control = GetComponent<ControlRuta>();
            StartCoroutine(Buscador());
        }
    }
    private void OnDisable()
    {
        if (Maestro)
        {
            Abierto = 0;
            YoAbro = false;
            FinRecursiva = false;
        }
    }
    // Use this for initialization
    void Start()
    {
        if (!Maestro)
        {
            // Spawned nodes share the root's ControlRuta, found through the object named Maestro.
            control = GameObject.Find("Maestro").GetComponent<ControlRuta>();
            if (!control.Fin)
            {
                StartCoroutine(Buscador());
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator Buscador()
    {
        if (Maestro) //El maestro es el que empieza
        {
            RaycastHit respaldo;
            // The root searches upward only when a layer-8 block lies within one unit on some
            // horizontal side.
            if (Physics.Raycast(transform.position, Vector3.left, out respaldo, 1f, 1 << 8) || Physics.Raycast(transform.position, Vector3.right, out respaldo, 1f, 1 << 8) || Physics.Raycast(transform.position, Vector3.forward, out respaldo, 1f, 1 << 8) || Physics.Raycast(transform.position, Vector3.back, out respaldo, 1f, 1 << 8))
            {
                BuscaDirecciones(Vector3.up);

            }
            else
            {
                print("COMO NO HE ENCONTRADO NINGUN RESPALDO NO SUBO");
            }
        }
        else
        {
            BuscaDirecciones(Vector3.up);

        }
        // Back is cast last, and the back pass is the one that tallies this node's branches, so
        // this order matters.
        BuscaDirecciones(Vector3.down);
        BuscaDirecciones(Vector3.left);
        BuscaDirecciones(Vector3.right);
        BuscaDirecciones(Vector3.forward);
        BuscaDirecciones(Vector3.back);

        yield break;
    }

    void BuscaDirecciones(Vector3 DireccionMov)
    {
        if (Physics.Raycast(transform.position, DireccionMov, out hit, 256f, 1 << 8))
        {
            if (hit.distance > 1.3)//Siempre habrá un bloque blanco ocupando hit, así que hit nunca será nulo
            {
                if (!control.Fin)
                {
                    // Snaps the hit block to whole units and steps two units back toward this
                    // node. For example, moving forward and hitting a block at (0.9,0,5.1) gives
                    // (1,0,3).
                    Vector3 Destino = new Vector3(Mathf.Round(hit.transform.position.x) - DireccionMov.x * 2, Mathf.Round(hit.transform.position.y) - DireccionMov.y * 2, Mathf.Round(hit.transform.position.z) - DireccionMov.z * 2);
                    // A spot that is already known ends this direction. If the direction is back,
                    // the node is tallied before returning, because the tally at the end of the
                    // method is then skipped.
                    for (int i = 0; i < control.TodasLasRutas.Count; i++)
                    {
                        if (control.TodasLasRutas[i] == Destino)
                        {
                            if (DireccionMov == Vector3.back)
                            {
                                if (Maestro)
                                {
                                    control.raices += 1;
                                }
                                // More than one child means extra branches, so Abierto 3 adds 2 to
                                // raices. A node with no children counts as a dead end in
                                // SinCamino.
                                if (Abierto > 1)
                                {
                                    control.raices += Abierto - 1;
                                    GetComponent<FastNav>().YoAbro = true;
                                }
                                else if (Abierto == 0)
                                {
                                    control.SinCamino += 1;
                                }
                            }
                            

                            return;

                        }
                    }
                    if (NoVolver != Destino)
                    {
                        control.TodasLasRutas.Add(Destino);


                        // Each node is an invisible 2x2x2 trigger on the built-in Ignore Raycast
                        // layer, so it reports contacts through OnTriggerEnter.
                        GameObject Respaldo = GameObject.CreatePrimitive(PrimitiveType.Cube);
                        Respaldo.GetComponent<MeshRenderer>().enabled = false;
						Respaldo.layer = 2;
                        Respaldo.transform.localScale = new Vector3(2, 2, 2);
                        Respaldo.GetComponent<BoxCollider>().isTrigger = true;
                        // Named after caminos before the increment, so nodes carry sequential path
                        // numbers.
                        Respaldo.name = control.caminos.ToString();
                        
                        Abierto += 1;
                        control.caminos += 1;
                        if (Maestro)
                        {
                            // The root's children go under GuardaCubos, while deeper nodes are
                            // parented to the node that created them, forming the tree.
                            Respaldo.transform.parent = control.GuardaCubos.transform;
                        }
                        else
                        {
                            Respaldo.transform.parent = transform;
                        }
                        Respaldo.AddComponent<FastNav>();
                        if (Maestro)
                        {
                            Respaldo.GetComponent<FastNav>().YoAbro = true; //Ya no lo abro, lo abres TU porque eres el padre. ya no soy raiz
                        }
                        Respaldo.GetComponent<FastNav>().NoVolver = transform.position;
                        Respaldo.transform.position = Destino;
                    }
                }

            }
            if (DireccionMov == Vector3.back)
            {
                FinRecursiva = true;
            }
        }
        else
        {

        }

        // Runs after the back direction whether or not the cast hit anything, except when the
        // known-spot branch above has already returned.
        if (DireccionMov == Vector3.back)
        {
            if (Maestro)
            {
                control.raices += 1;
            }
            if (Abierto > 1)
            {
                control.raices += Abierto - 1;
                GetComponent<FastNav>().YoAbro = true;
            }
            else if (Abierto == 0)
            {
                control.SinCamino += 1;
            }
        }


    }

    private void OnTriggerEnter(Collider other)
    {
        // A trigger can fire before a spawned node's Start has set control, so it is looked up
        // here when still missing.
        if(!control){

            control = GameObject.Find("Maestro").GetComponent<ControlRuta>();
        }
        string tag = other.tag;
		Debug.Log("Yo " + transform.name + " me he encontrado a " + other.name);

        // The first spot that touches a goal (Meta or coin) is the one recorded.
        if ((tag == "Meta" || tag == "coin") && !control.meta)
        {
			
            control.objectMeta = gameObject;
            control.meta = true;
        }


        if (tag == "boton" || tag == "BOTON")
        {
            // Double-action buttons go into their own lists along with the button's name; a normal
            // button instead renames this node after itself.
            if (other.GetComponent<ActivarAnimacion>().DobleAccion)
            {
                Debug.Log("añadiendo boton doble: " + other.name);

                control.BotonesDobleAccionList.Add(gameObject);
                control.NombreDobleBoton.Add(other.gameObject.name);
            }
            else
            {
                Debug.Log("añadiendo boton normal: " + other.name);
                name = other.gameObject.name;
                control.BotonesList.Add(gameObject);
            }
        }

    }
}
