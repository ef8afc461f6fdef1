/*
 * On click, asks the MENU object's SwipeMenu for the coroutine for world MundoNum and starts it on
 * that SwipeMenu, so it runs under the menu's lifetime rather than this button's.
 */
using UnityEngine;
using System.Collections;

public class SeleccionMundo : MonoBehaviour {
	IEnumerator coroutine;
	public int MundoNum = 0;
	// Use this for initialization
	void Start () {
	
	}

	void OnMouseDown(){

	coroutine = GameObject.Find ("MENU").GetComponent<SwipeMenu> ().SeleccionMun (MundoNum);
	GameObject.Find ("MENU").GetComponent<SwipeMenu> ().StartCoroutine (coroutine);
	}
		
}
