/*
 * Makes a trigger that plays animator events when the object named "Player" enters, and sets
 * NuevoControlGiro.EVENTO on "Girador" while an event runs. Entering sets EVENTO true, fires
 * "evento" and, in double-action mode, alternates "a" and "b". After 0.8 s Comp clears FinComprov.
 * Update then waits for the animator to reach "New State 0" and clears EVENTO. In single-action
 * mode it also turns the object red and removes its BoxCollider.
 */
using UnityEngine;

public class ActivarAnimacion : MonoBehaviour {

    public bool DobleAccion;

    public bool Primera;

    public Animator anim;

    private bool UnUso;

    private bool FinComprov;

	// Use this for initialization
	void Start () {
        

        // The colour marks the mode: cyan for single-action and yellow for double-action. A
        // single-action object turns red once it has been used.
        if (!DobleAccion)
        {
            GetComponent<Renderer>().material.color = Color.cyan;

        }
        else
        {
            GetComponent<Renderer>().material.color = Color.yellow;
        }
        
    }
	
	// Update is called once per frame
	void Update () {

        // FinComprov is set when this block runs, so the block runs once per pass through "New
        // State 0" until Comp clears the flag again.
        if(anim.GetCurrentAnimatorStateInfo(0).IsName("New State 0") && UnUso == false && FinComprov == false)
        {
            
            if (!DobleAccion)
            {
                GetComponent<Renderer>().material.color = Color.red;

                UnUso = true;

                Destroy(GetComponent<BoxCollider>());

            }
            GameObject.Find("Girador").GetComponent<NuevoControlGiro>().EVENTO = false;
            print("animacion finalizada");
            FinComprov = true;
        }
	}

    void OnTriggerEnter(Collider other)
    {

        if (other.transform.name == "Player" && UnUso == false)
        {

            GameObject.Find("Girador").GetComponent<NuevoControlGiro>().EVENTO = true;


            if (DobleAccion)
            {
                // Primera flips on every entry, starting from its inspector value. When it starts
                // false, the first entry fires "a", the next "b", and so on.
                Primera = !Primera;

                if (Primera)
                {
                    anim.SetTrigger("a");
                }
                else
                {
                    anim.SetTrigger("b");
                }

            }
            print("Estoy dentro de " + other.transform.name);
            GetComponent<AudioSource>().Play();
            anim.SetTrigger("evento");
            // Until Comp runs, FinComprov keeps whatever value it had, so Update does not react
            // again during these 0.8 s.
            Invoke("Comp", 0.8f);

            
        }
    }

    void Comp()
    {
        FinComprov = false;
    }
}
