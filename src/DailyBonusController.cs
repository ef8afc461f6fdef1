using UnityEngine;

/// <summary>
/// The daily bonus wheel. EntrarRuleta opens it.
/// </summary>
public class DailyBonusController : MonoBehaviour {

	public void AbrirRuleta () {
		gameObject.SetActive(true);
	}
}
