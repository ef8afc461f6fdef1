/*
 * When clicked while SwipeMenu on "MENU" is not already running an event, plays the click sound,
 * disables this collider, starts the menu event and opens the shop.
 */
using UnityEngine;

public class scr : MonoBehaviour
{
    private void OnMouseDown()
    {
        if (!GameObject.Find("MENU").GetComponent<SwipeMenu>().evento)
        {
            GameObject.Find("clickmenusound").GetComponent<AudioSource>().Play();
            GetComponent<BoxCollider>().enabled = false;
            GameObject.Find("MENU").GetComponent<SwipeMenu>().Evento();
            GameObject.Find("IAP").GetComponent<GestorTienda>().AbrirTienda();
        }
    }
}
