/*
 * Shows the selected world number on the first child's text mesh, showing 1 when no world is
 * saved. A click asks the menu to handle the worlds button and then shows the value again.
 */
using UnityEngine;

public class BotonMundosMenu : MonoBehaviour {

    // Use this for initialization
    void Start () {

        transform.GetChild(0).GetComponent<TextMesh>().text = PlayerPrefs.GetInt("MundoSeleccionado").ToString();

        if(transform.GetChild(0).GetComponent<TextMesh>().text == "0")
        {
            transform.GetChild(0).GetComponent<TextMesh>().text = "1";
        }
		
	}

    void OnMouseDown()
    {
        GameObject.Find("MENU").GetComponent<SwipeMenu>().BotonMundos();

        // Read after BotonMundos so any change it made appears at once; unlike Start, a 0 is shown
        // as is here.
        transform.GetChild(0).GetComponent<TextMesh>().text = PlayerPrefs.GetInt("MundoSeleccionado").ToString();
    }
}
