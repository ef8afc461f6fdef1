/*
 * Drops a block onto whatever lies under it in whole-unit steps, working with a shared
 * NuevoControlGiro. NuevoMovimiento, run after a delay by ActivarNuevoMovimiento, casts a ray down
 * from Direccionador, which Update keeps on the block. If the gap exceeds 1.3 it turns the
 * collider off, picks the target NuevaPos and sets MovCubo; otherwise it marks the block ready at
 * once. Update moves toward NuevaPos and, on arrival, snaps to the grid, restores the trigger
 * collider, sets readyPlayer1 and calls ContinuacionGiros. Trigger contacts with the goal finish
 * the level in single mode or report it in double mode.
 */
using UnityEngine;


public class ControlGravedad : MonoBehaviour
{
    public float velocidadMov = 2;


    public Transform VectorMovimiento;
    public RaycastHit hit;
    public GameObject ObjetoAnterior;
    Ray ray;

    bool accion;


    public GameObject Direccionador;
    public Vector3 NuevaPos;

    Vector3 AntMov;

    public NuevoControlGiro giro;

    public float tiempoActivar;

    public bool VePlayer;

    public bool readyCercania;

    Vector3 direccion;

    void Start()
    {
        tiempoActivar = 0.5f;

        AntMov = transform.position;

        if (Physics.Raycast(transform.position, Vector3.down, out hit, 10))
        {
            ObjetoAnterior = hit.transform.gameObject;
        }

        Direccionador = GameObject.Find("Direccionador");

        giro = GameObject.Find("Girador").GetComponent<NuevoControlGiro>();
    }

    void Update()
    {

        Direccionador.transform.position = transform.position;

        // Arrival counts within 0.01 units; movement happens only while readyPlayer1 is false,
        // which NuevoMovimiento and IrPlayer set.
        if (Vector3.Distance(transform.position, NuevaPos) < 0.01f && giro.MovCubo == true)
        {
            GetComponent<EditModeGridSnap>().Round();
            GetComponent<BoxCollider>().enabled = true;
            GetComponent<BoxCollider>().isTrigger = true;
            giro.readyPlayer1 = true;

            giro.ContinuacionGiros();
        }

        else if (giro.readyPlayer1 == false && giro.MovCubo == true)
        {
            transform.position = Vector3.MoveTowards(transform.position, NuevaPos, velocidadMov * Time.deltaTime);

        }
    }
  

    public void ActivarNuevoMovimiento()
    {
        Invoke("NuevoMovimiento", tiempoActivar);
    }

    public void CheckPlayer()
    {
        if (Physics.Raycast(Direccionador.transform.position, -Vector3.up, out hit))
        {
            if (hit.transform.tag == "Player")
            {
                VePlayer = true;
            }
        }

        // VePlayer is only ever set true here, never cleared; the check is then repeated for
        // Player2.
        GameObject.Find("Player2").GetComponent<ControlGravedad2>().CheckPlayer();
    }

    public void IrPlayer()
    {
        giro.readyPlayer1 = false;
        giro.MovCubo = true;

        if (giro.DoblePlayer)
        {
            GetComponent<BoxCollider>().enabled = false;
            GetComponent<BoxCollider>().isTrigger = false;
        }

         // Target height is Player2's last ray hit, rounded, plus 4; e.g. a hit at y 0.2 gives 0 +
         // 4 = 4, with x and z kept at this block's rounded position.
         NuevaPos = new Vector3(Mathf.Round(transform.position.x), Mathf.Round(GameObject.Find("Player2").GetComponent<ControlGravedad2>().hit.transform.position.y) + 4, Mathf.Round(transform.position.z));
        
    }

    public void NuevoMovimiento()
    {
        giro.readyPlayer1 = false;

        if (Physics.Raycast(Direccionador.transform.position, -Vector3.up, out hit, 256))
        {
            readyCercania = false;
            // A gap above 1.3 means there is room to fall; 1.3 or less means the block already
            // rests and is made ready without moving.
            if (hit.distance > 1.3)
            {
                giro.MovCubo = true;

                // The collider stays off during the fall and is turned back on as a trigger by
                // Update on arrival.
                GetComponent<BoxCollider>().enabled = false;
                GetComponent<BoxCollider>().isTrigger = false;

                if(hit.transform.tag == "Ground" )
                { 
                    // Ground below: rounded ground y plus 2, e.g. ground at 3.4 gives 3 + 2 = 5.
                    NuevaPos = new Vector3(Mathf.Round(transform.position.x), Mathf.Round(hit.transform.position.y) + 2, Mathf.Round(transform.position.z));
                }
                else if (hit.transform.tag == "Player")
                {
                    // A player below: uses that player's own ray hit plus 4, stacking this block
                    // above it.
                    NuevaPos = new Vector3(Mathf.Round(transform.position.x), Mathf.Round(hit.transform.GetComponent<ControlGravedad2>().hit.transform.position.y) + 4, Mathf.Round(transform.position.z));
                }
                else
                {
                    // Any other object: x and z are snapped to that object's rounded position as
                    // well, not just y.
                    NuevaPos = new Vector3(Mathf.Round(hit.transform.position.x), Mathf.Round(hit.transform.position.y) + 2, Mathf.Round(hit.transform.position.z));
                }
            }
            else
            {
                giro.readyPlayer1 = true;
                GetComponent<BoxCollider>().enabled = true;
                GetComponent<BoxCollider>().isTrigger = true;

                giro.ContinuacionGiros();

                readyCercania = true;

                print("PLAYER 1 READY POR CERCANIA");
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(giro.DoblePlayer == false)
        { 
            if(other.transform.tag == "Meta" || other.transform.tag == "coin")
            { 
                if(GameObject.Find("EstadoJuego").GetComponent<EstadoJuego>().nivelPasado == false)
                {
                    GameObject.Find("EstadoJuego").GetComponent<EstadoJuego>().LevelPasado();
                }
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        // OnTriggerStay fires every physics step while overlapping, so DobleMeta can run many
        // times while this block sits on the goal.
        if(giro.DoblePlayer == true && giro.readyPlayer1 == true && other.transform.tag == "Meta")
        { 
            giro.metaA = true;
            giro.DobleMeta();
        }
    }
}
