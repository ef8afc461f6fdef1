/*
 * Help button that opens the hint panel and blocks the game when the rotation control is neither
 * blocked nor rotating.
 */
using UnityEngine;
using UnityEngine.UI;

public class ayudaBoton : MonoBehaviour {
    NuevoControlGiro giro;
    void Start(){
giro=GameObject.Find("Girador").GetComponent<NuevoControlGiro>();
        GetComponent<Button>().onClick.AddListener(()=>{     Ayuda();});
    }

   public void Ayuda(){
    if(!giro.BloqueoGENERAL && !giro.Rotando){
        // If the selected world is 3 or the general level is 20, a notification built from texts
        // 119 and 122 is shown instead.
        if(PlayerPrefs.GetInt("MundoSeleccionado")!=3 && PlayerPrefs.GetInt("LevelGeneral")!=20){
        GetComponent<Animator>().SetBool("activado",false);
        GetComponent<AudioSource>().Play();

        GameObject.Find("EstadoJuego").GetComponent<EstadoJuego>().Bloqueo();
        GameObject.Find("SistemaPistas").GetComponent<BotonesPistas>().Inicio();

        }else{
            GameObject.Find("Notificacion").GetComponent<NotificationExample>().ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(119),GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(122),1);
            print("Mundo no soportado");
        }
    }
    }
    
}
