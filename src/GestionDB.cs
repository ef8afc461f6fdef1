/*
 * Logs a user in through a chain of web requests run as a coroutine. It records the sign-in host
 * and checks the id. When the check is not "200" and an fb or Google flag is set, it registers a
 * new account. It then fetches nick and idPrisaLia, loads nivel, and finally calls
 * AppManager.Inicio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GestionDB : MonoBehaviour {
public bool initFB;
public bool initGoogle;
public bool initEmail;
public string idPrisaLia;
public string nick;
public string firstName;
public string email;
public Sprite fotoPerfil;
public string nivel;

public IEnumerator Login(string id,string host,string nombre,string mail) {
    firstName=nombre;
    email=mail;
    if(host=="fb"){
        initFB=true;
    }else if(host=="Google"){
        initGoogle=true;
    }else{
        initEmail=true;
    }
     WWW comprobarDatos = new WWW("http://gamebackend.example/rewards/check.php?id="+WWW.EscapeURL(id));
        yield return comprobarDatos;
        if (comprobarDatos.text!="200"){
            print("CREANDO USUARIO NUEVO");
            // With neither flag set, no registration happens and the login request follows.
            if(initFB || initGoogle){
             idPrisaLia=Random.Range(100000000,999999999).ToString();
            // The id goes to idfb for fb and to idgoogle otherwise; the unused field is sent as "
            // NULL".
            WWW conexion = new WWW("http://gamebackend.example/rewards/registro.php?idfb="+(initFB ? WWW.EscapeURL(id) : " NULL")+
            "&idgoogle="+(initFB ? " NULL" : WWW.EscapeURL(id))+
            "&idprisalia=ka-"+idPrisaLia+
            "&nickname= CHANGE NICK"+
            "&name="+WWW.EscapeURL(nombre)+
            "&email="+WWW.EscapeURL(mail));
            yield return conexion;
            if(conexion.text=="201"){
                print("Usuario creado con exito");
            }else{
                print("Error al crear usuario. ¿se ha obtenido email?");
            }

            }
        }
         WWW conexionone = new WWW("http://gamebackend.example/rewards/login.php?id="+WWW.EscapeURL(id));
            yield return conexionone;

            string[] nDatos=conexionone.text.Split('|');
            // A reply without '|' leaves nick, idPrisaLia and nivel unchanged, yet Inicio still
            // runs.
            if(nDatos.Length>1){
            nick=nDatos[0];
            idPrisaLia=nDatos[1];

               WWW datos = new WWW("http://gamebackend.example/rewards/datos.php?uss="+WWW.EscapeURL(idPrisaLia));
            yield return datos;
            nivel=datos.text;
            }

            GameObject.Find("AppManager").GetComponent<AppManager>().Inicio();
        
}

}
