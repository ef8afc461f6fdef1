using UnityEngine;

/// <summary>
/// On "AppManager". GestionDB.Login calls Inicio once the user is signed in, which starts loading
/// the app list.
/// </summary>
public class AppManager : MonoBehaviour {

	public void Inicio () {
		GetComponent<DataManager>().IniciarCargaLista();
	}
}
