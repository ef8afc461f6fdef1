/*
 * Downloads a list of apps and adds one AppContenido copy per app under Organizacion. The reply is
 * pipe-separated: a row count, then five fields per row (name, description, image link, app link,
 * package). For each row, the image is downloaded and turned into a sprite, and the package is
 * checked on Android to label the entry installed or not.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DataManager : MonoBehaviour {
    public GameObject Organizacion;
    public GameObject AppContenido;
    public string[] NombreApp;
    public string[] DescripcionApp;
    public string[] enlaceImagen;
    public string[] EnlaceApp;
    public string[] packeteApp;
    public Sprite[]ImagenApp;
    public Text[] textos;
    
    public void IniciarCargaLista(){
        StartCoroutine(GetData());
    }

    IEnumerator GetData(){
        WWW info=new WWW("http://gamebackend.example/rewards/appinfo.php");
        yield return info;
       string[] nDatos=info.text.Split('|');
       // Example: a count of 2 gives arrays of length 2 and a loop over i = 0 and 5, reading
       // fields 1–5 then 6–10.
       int numeroFilas=int.Parse(nDatos[0]);
       print(numeroFilas);

       NombreApp=new string[numeroFilas];
       DescripcionApp=new string[numeroFilas];
       enlaceImagen=new string[numeroFilas];
       EnlaceApp=new string[numeroFilas];
       packeteApp=new string[numeroFilas];
       ImagenApp=new Sprite[numeroFilas];
       // a indexes the arrays while i steps through the fields five at a time.
       int a=0;
       for(int i=0;i<numeroFilas*5;i+=5){
           NombreApp[a]=nDatos[1+i];
           DescripcionApp[a]=nDatos[2+i];
           enlaceImagen[a]=nDatos[3+i];
           EnlaceApp[a]=nDatos[4+i];
           packeteApp[a]=nDatos[5+i];
           // Images are fetched one after another, and each entry is created only after its image
           // arrives.
           using (WWW www = new WWW(enlaceImagen[a]))
            {
                yield return www;
                ImagenApp[a] = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), Vector2.zero);
            }
            GameObject contenido = Instantiate(AppContenido);
            contenido.transform.parent = Organizacion.transform;
            // Setting the parent keeps world scale, so local scale is reset to one.
            contenido.transform.localScale = Vector3.one;
           contenido.transform.GetChild(0).GetComponent<Image>().sprite=ImagenApp[a];
         // Child 1 holds the texts: its child 0 is the status, 1 the name and 2 the description.
         contenido.transform.GetChild(1).transform.GetChild(1).GetComponent<Text>().text=NombreApp[a];
             contenido.transform.GetChild(1).transform.GetChild(2).GetComponent<Text>().text=DescripcionApp[a];
           print("packete: "+packeteApp[a]);
        if(CheckAppInstallation(packeteApp[a])){
        contenido.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "Instalado";
        contenido.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().color=Color.white;
        }else{
        contenido.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "No instalado";
        contenido.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().color=Color.grey;
        }
           
           a++;
        } 
print("Lista cargada");   
    }


    public bool CheckAppInstallation(string bundleId){
         bool  isInstalled = false;
             AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
         AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
         AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
         AndroidJavaObject launchIntent = null;
            // No launch intent, or any exception from the call, counts as not installed.
            try {
               launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage",bundleId);
               if(launchIntent == null)
                  isInstalled = false;
              else
                  isInstalled = true;
            } catch (System.Exception){
                 isInstalled = false;
            } 
            return isInstalled;
    }
}
