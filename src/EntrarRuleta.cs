/*
 * A mouse click calls AbrirRuleta on ruletaObj's DailyBonusController.
 */
using UnityEngine;

public class EntrarRuleta : MonoBehaviour {
	public GameObject ruletaObj;
	void OnMouseDown () {
		ruletaObj.GetComponent<DailyBonusController>().AbrirRuleta();
	}
	
	
}
