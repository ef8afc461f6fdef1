/*
 * Fills a ranking list each time the object is enabled. It checks the connection with retries
 * every 3 s, then reads the current user name from GestionBD on "GestorBaseDatos". It downloads a
 * '|'-separated list of name and score pairs in rank order and creates one UserPref row per pair
 * under ListContent. The top three rows get colours and Copas[0..2], and all other ranks get
 * Copas[3]. If the local name appears, LocalUserObj gets the same treatment and Aviso is hidden.
 * OnDisable destroys the created rows so the next enable builds the list again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;

public class Ranking : MonoBehaviour {

 public bool Online;
    public GameObject UserPref;
    public Sprite[] Copas;
    public string LocalUserName;
    public GameObject LocalUserObj;
    public GameObject Aviso;
    public Text AvisoRank;
    public GameObject Contenido;
    public GameObject ListContent;
    public GameObject[] RankObj;

    void OnEnable () {
        StartCoroutine(Conexion());
        // Assigned after StartCoroutine, but the coroutine pauses at its first request, so
        // ListContent is set before GetRanking uses it.
        ListContent = GameObject.Find("ListContent");
    }
    void OnDisable()
    {
        int ObjetosTOTALES = Contenido.transform.childCount;
        // The loop stops at i > 0, so child 0 of Contenido is kept and all later children are
        // destroyed.
        for(int i= ObjetosTOTALES-1; i > 0; i--)
        {           
            Destroy(Contenido.transform.GetChild(i).gameObject);
            
        }        
    }
 IEnumerator Conexion(){
       WWW conex;
       if(Online){
             conex = new WWW("http://gameserver.example/GravityBlock/Conexion.php");
       }else{
             conex = new WWW("http://localhost/test/Conexion.php");
       }
                              
        yield return conex;
        if(conex.text == "200"){
         print("Conectado");
          StartCoroutine(GetRanking());
        }else{
          // Any reply other than "200" waits 3 s and starts a new copy of this coroutine, so
          // retries go on until the server answers.
          yield return new WaitForSeconds (3.0f);
          StartCoroutine(Conexion());
          print("Reintentando");
        }
 }
    IEnumerator GetRanking()
    {
        
        AvisoRank.text = GameObject.Find("GestorBaseDatos").GetComponent<GestionBD>().nombreUsuario;
        LocalUserName =  GameObject.Find("GestorBaseDatos").GetComponent<GestionBD>().nombreUsuario;
        WWW conex;
        if (Online)
        {
            conex = new WWW("http://gameserver.example/GravityBlock/ranking.php");
        }
        else
        {
            conex = new WWW("http://localhost/test/ranking.php");
        }

        yield return conex;
        string[] DatosRanking = conex.text.Split('|');

        // A pair at index i is used only when at least one more element follows it. For example,
        // "a|10|b|20|" splits into 5 parts: pairs at 0 and 2 are shown, and index 4 stops the
        // loop, matching RankObj's length of 5/2 = 2.
        RankObj = new GameObject[DatosRanking.Length / 2];
        int Posicion = 1;
        for (int i = 0; i < DatosRanking.Length; i += 2)
        {
            
            if (i + 2 < DatosRanking.Length)
            {
                // The name is compared exactly with the name Datos stored. Posicion at this point
                // is the rank that the row built below will also show.
                if (DatosRanking[i] == LocalUserName)
                {
                    LocalUserObj.SetActive(true);
                    Aviso.SetActive(false);
                        if (Posicion == 1)
                        {
                            LocalUserObj.GetComponent<Image>().color = new Color32(255, 255, 40, 255);
                            LocalUserObj.transform.GetChild(4).GetComponent<Image>().sprite = Copas[0];
                        }
                        else if(Posicion == 2)
                        {
                            LocalUserObj.GetComponent<Image>().color = new Color32(224, 224, 224, 255);
                            LocalUserObj.transform.GetChild(4).GetComponent<Image>().sprite = Copas[1];
                        }
                        else if (Posicion == 3)
                        {
                            LocalUserObj.GetComponent<Image>().color = new Color32(253, 227, 144, 255);
                            LocalUserObj.transform.GetChild(4).GetComponent<Image>().sprite = Copas[2];
                        }
                        else
                        {
                            LocalUserObj.transform.GetChild(4).GetComponent<Image>().sprite = Copas[3];
                        }
                  LocalUserObj.transform.GetChild(0).GetComponent<Text>().text = DatosRanking[i];
                  LocalUserObj.transform.GetChild(1).GetComponent<Text>().text = DatosRanking[i + 1];
                    LocalUserObj.transform.GetChild(2).GetComponent<Text>().text = Posicion.ToString();
                    }
                // The 0.1 s wait before each row makes the rows appear one at a time.
                yield return new WaitForSeconds (0.1f);
                GameObject pref = Instantiate (UserPref);
                // Posicion grows only when a row is created, so slot Posicion-1 matches the row's
                // rank.
                RankObj[Posicion-1] = pref;
                if (Posicion == 1)
                {
                    pref.GetComponent<Image>().color = new Color32(255, 255, 40, 255);
                    pref.transform.GetChild(4).GetComponent<Image>().sprite = Copas[0];
                    pref.transform.GetChild(3).GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                }
                else if (Posicion ==2)
                {
                    pref.GetComponent<Image>().color = new Color32(224, 224, 224, 255);
                    pref.transform.GetChild(4).GetComponent<Image>().sprite = Copas[1];
                    pref.transform.GetChild(3).GetComponent<Image>().color = new Color32(255, 255, 255, 255);

                }
                else if (Posicion == 3)
                {
                    pref.GetComponent<Image>().color = new Color32(253, 227, 144, 255);
                    pref.transform.GetChild(4).GetComponent<Image>().sprite = Copas[2];
                    pref.transform.GetChild(3).GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                }
                else
                {
                    pref.transform.GetChild(4).GetComponent<Image>().sprite = Copas[3];
                }
                // Scale is set after parenting, so each row ends at 0.8 relative to ListContent.
                // Child 0 gets the name, child 1 the score and child 2 the rank.
                pref.transform.parent = ListContent.transform;
                pref.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
                pref.transform.GetChild(0).GetComponent<Text>().text= DatosRanking[i];
                pref.transform.GetChild(1).GetComponent<Text>().text = DatosRanking[i+1];
                pref.transform.GetChild(2).GetComponent<Text>().text = Posicion.ToString();
                    Posicion++;
            }

        }

    }

}
