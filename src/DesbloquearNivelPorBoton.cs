/*
 * Forwards only the first mouse click to SwipeMenu.DesbloquearNivelPorBoton on the MENU object.
 */
using UnityEngine;

public class DesbloquearNivelPorBoton : MonoBehaviour {

	bool click;
	void OnMouseDown () {
		if(!click){
		click = true;
		print("desbloquando por boton");
		GameObject.Find("MENU").GetComponent<SwipeMenu>().DesbloquearNivelPorBoton();
		}
	}

	
}
