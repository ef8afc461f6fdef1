/*
 * Finds the object tagged Player on start and prints a message when clicked.
 */
using UnityEngine;

public class botonPistas : MonoBehaviour {

    GameObject player;

	// Use this for initialization
	void Start () {

        player = GameObject.FindWithTag("Player");

    }

    void OnMouseDown()
    {
        print("clickaso");
    }
}
