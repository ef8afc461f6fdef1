/*
 * Drives the hint panel. Inicio opens it, turns off the component on the "banner" object when no
 * "publicidad" pref exists, and calls Pistas(4) on the Player's SistemaPistas. Pista1 to Pista3
 * start a hint and close everything through CierreTotal and Salir. A transicion flag blocks In and
 * Salir while a half-second animation runs; Activ, scheduled with Invoke, clears it and makes both
 * child CanvasGroups interactable again. PistasAbiertas and Info record whether the hint view or
 * the info view is showing, and Salir uses them to decide whether SalirPista must unblock the game
 * through EstadoJuego.
 */
using UnityEngine;
using UnityEngine.UI;
public class BotonesPistas : MonoBehaviour {
	public bool PistasAbiertas;
  public bool Info;
  /// <summary>
  /// Set while an open or exit animation plays; In and Salir do nothing while it is true, and Activ
  /// resets it.
  /// </summary>
  bool transicion;
  private SistemaPistas pistasGen;

  public Text DiamantesText;
  public Text Titulo;
  public Text Descripcion;
  public Text DescripcionPaso1;
  public Text DescripcionPaso2;
  public Text DescripcionPaso3;
  public Text PrecioPaso2;
  public Text PrecioPaso3;

public void Inicio(){
  if(!PlayerPrefs.HasKey("publicidad")){
GameObject.Find("banner").GetComponent<EasyGoogleMobileAds>().enabled=false;
}
// Inicio must run before Pista1 to Pista3 or Cerrar, since they all dereference pistasGen.
pistasGen=GameObject.FindGameObjectWithTag("Player").GetComponent<SistemaPistas>();
PistasAbiertas=true;
 GetComponent<Animator>().SetTrigger("in");   
transform.GetChild(0).GetComponent<CanvasGroup>().interactable = true;
            transform.GetChild(1).GetComponent<CanvasGroup>().interactable = true;


pistasGen.Pistas(4);
   print("PistasAbiertas");
}

public void SalirPista(){
  if(!PlayerPrefs.HasKey("publicidad")){
GameObject.Find("banner").GetComponent<EasyGoogleMobileAds>().enabled=true;
}
         transicion=true;

          transform.GetChild(0).GetComponent<CanvasGroup>().interactable = false;
          transform.GetChild(1).GetComponent<CanvasGroup>().interactable = false;

GameObject.Find("EstadoJuego").GetComponent<EstadoJuego>().Desbloqueo();
        print("Pistas cerradas");
}

public void In(){
  Info=true;
  if(!transicion){
       transicion=true;
          transform.GetChild(0).GetComponent<CanvasGroup>().interactable = false;
          transform.GetChild(1).GetComponent<CanvasGroup>().interactable = false;
        GetComponent<Animator>().SetTrigger("in");
        // The children cannot be clicked until Activ runs half a second later.
        Invoke("Activ",0.5f);
  }

}



void Update () {
	
}

public void Salir(int boton){
   if(!transicion){
  // Button 1 while the hint view (not info) is open also stops the route through Cerrar before
  // closing.
  if(boton==1 && !Info && PistasAbiertas){
    Cerrar();
  }
   transicion=true;
        GetComponent<Animator>().SetTrigger("exit");   
          transform.GetChild(0).GetComponent<CanvasGroup>().interactable = false;
          transform.GetChild(1).GetComponent<CanvasGroup>().interactable = false;
        Invoke("Activ",0.5f);  

        if(PistasAbiertas && !Info){
          PistasAbiertas=false;
            SalirPista();
        }else if(PistasAbiertas && Info){
          Info=false;  
      }
  }
}


void Activ(){
transform.GetChild(0).GetComponent<CanvasGroup>().interactable = true;
            transform.GetChild(1).GetComponent<CanvasGroup>().interactable = true;  
transicion=false;
}

public void Pista1(){
 // Empezar blocks a second hint until Cerrar resets it.
 if(!pistasGen.Empezar){
      print("Activando pista 1");
      pistasGen.Empezar=true;
      pistasGen.Pistas(1);
      CierreTotal();
    }
}
public void Pista2(){
    if(!pistasGen.Empezar){
      print("Activando pista 2");
      pistasGen.Empezar=true;
      pistasGen.Pistas(2);
      CierreTotal();
    }
}
public void Pista3(){
    if(!pistasGen.Empezar){
      print("Activando pista 3");
      pistasGen.Empezar=true;
      pistasGen.Pistas(3);
      CierreTotal();
    }
}

public void Cerrar(){
  pistasGen.transform.GetChild(0).GetComponent<FastNav>().enabled=false;
  print("BorrandoRuta");
  StopAllCoroutines();
  

  pistasGen.Empezar=false;
  
}

public void CierreTotal(){
  // From info mode the panel closes with the "pista" trigger. SalirPista leaves transicion set, so
  // the Salir(0) below does nothing; otherwise Salir(0) performs the normal exit.
  if(PistasAbiertas && Info){
          PistasAbiertas=false;
            SalirPista();
            Info=false;
         GetComponent<Animator>().SetTrigger("pista");   
          transform.GetChild(0).GetComponent<CanvasGroup>().interactable = true;
          transform.GetChild(1).GetComponent<CanvasGroup>().interactable = true;
        Invoke("Activ",0.5f);
            SalirPista();
            print("Pistas cerradas");
       }else if(PistasAbiertas && Info){
    Info=false;
          
  }
  Salir(0);
}
}
