using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Script of the "loading" scene: loads the scene named by PlayerPrefs "Carga".
/// </summary>
public class Cargando : MonoBehaviour {

	void Start () {
		SceneManager.LoadScene(PlayerPrefs.GetString("Carga"));
	}
}
