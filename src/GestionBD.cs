/*
 * Runs the account screens and the web backend calls behind them. Each request goes to a remote or
 * a local address, chosen by Online at the moment the request is built. Start runs a connection
 * check that retries every 3 s until the reply is "200". Tiempo then starts a countdown and
 * enables the login, register and recovery buttons. After a "200" reply, Login chains into Datos,
 * which fills nombreUsuario, idUser and email. SubirRecord and Ranking use these values later.
 * Replies are compared as plain status strings, and user messages come from MultiTextos by index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class GestionBD : MonoBehaviour
{

  /// <summary>
  /// Read at the start of each request, so changing it with EsOnline only affects requests that
  /// begin afterwards.
  /// </summary>
  public bool Online;
    public NotificationExample Notificacion;
    public GameObject GestorDeDatos;
    public string nombreUsuario;
    /// <summary>
    /// Set only by Datos from the second '|' field. SubirRecord sends it, so until Datos succeeds
    /// it sends the default 0.
    /// </summary>
    public int idUser;
    public string email;
    public int CantidadNivellOnline;
    public string[] nombreLevels;

    public InputField Usuario;
    public InputField Contra;
    public InputField UsuarioReg;
    public InputField ContraReg;
    public InputField emailReg;
    public InputField emailRec;
    //---------
    public GameObject InicioSesionObj;
    public GameObject RegistrarObj;
    public GameObject RecuperarCuentaObj;
    public GameObject RankinObj;
    public GameObject MenuObj;
    public Button IniciarSesionBoton;
    public Button RegistrarUsuarioBoton;
    public Button RecuperarCuentaBoton;
    public TextMesh TiempoRestanteText;

    /// <summary>
    /// Becomes true as soon as Tiempo gets its reply. Before that, Update leaves the countdown
    /// fields untouched.
    /// </summary>
    private bool tiempoConseguido;

    /// <summary>
    /// Parts of the countdown. Tiempo fills them and Update decrements them. segundos keeps
    /// fractions, and "00" formatting rounds it for display.
    /// </summary>
    public float dias;
    public float horas;
    public float minutos;
    public float segundos;

    public bool SesionIniciada;
    /// <summary>
    /// Toggled by RemeberUser. Login saves the entered credentials only when this is true. Start
    /// does not set it from the stored "remember" flag.
    /// </summary>
    public bool Remember;

    void Start()
    {
        StartCoroutine(Conexion());
        // Fills the login fields with the credentials that a remembered login stored earlier.
        if (PlayerPrefs.GetInt("remember") == 1)
        {
            Usuario.text = PlayerPrefs.GetString("User");
            Contra.text = PlayerPrefs.GetString("Contra");
        }
    }
    /// <summary>
    /// Each Go* method hides four of the five panels and shows the remaining one, so only the
    /// chosen panel is visible.
    /// </summary>
    public void GoReg()
    {
        MenuObj.SetActive(false);
        RankinObj.SetActive(false);
        InicioSesionObj.SetActive(false);
        RecuperarCuentaObj.SetActive(false);
        RegistrarObj.SetActive(true);
    }
    public void GoLogin()
    {
        MenuObj.SetActive(false);
        RankinObj.SetActive(false);
        RegistrarObj.SetActive(false);
        RecuperarCuentaObj.SetActive(false);
        InicioSesionObj.SetActive(true);
    }
    public void GoInicio()
    {
        SceneManager.LoadScene("Menu");
    }
    public void GoRecu()
    {
        MenuObj.SetActive(false);
        RankinObj.SetActive(false);
        RegistrarObj.SetActive(false);
        InicioSesionObj.SetActive(false);
        RecuperarCuentaObj.SetActive(true);
    }
    public void GoRanking()
    {
        MenuObj.SetActive(false);
        RegistrarObj.SetActive(false);
        InicioSesionObj.SetActive(false);
        RecuperarCuentaObj.SetActive(false);
        RankinObj.SetActive(true);

    }
    public void GoMenu()
    {
        RegistrarObj.SetActive(false);
        InicioSesionObj.SetActive(false);
        RecuperarCuentaObj.SetActive(false);
        RankinObj.SetActive(false);
        MenuObj.SetActive(true); ;
    }

 public void RecuperarCuenta(){
   StartCoroutine(RecCuenta());
 }  
 public void EstablecerRecord(float tiempo){
     StartCoroutine(SubirRecord(tiempo));
 }
    public void Reto()
    {
        GetComponent<CargarNivelOnline>().Cargalvl();
    }

    public void RemeberUser()
    {
        // Writes the new state straight away as 1 or 0 under "remember", which Start reads on the
        // next run.
        Remember = !Remember;
        if (Remember)
        {
            PlayerPrefs.SetInt("remember", 1);
        }
        else
        {
            PlayerPrefs.SetInt("remember", 0);
        }
    }

 public void IniciarSesion(){
  StartCoroutine(Login());
 }
 public void RegistrarUsuario(){
  StartCoroutine(Registrar());
 }

    public void EsOnline()
    {
        Online = !Online;
    }

    public void FinReto()
    {
        GestorDeDatos.SetActive(true);
        GoRanking();
    }

    /// <summary>
    /// Counts down with borrowing. For example, 2 D 00:00:00.01 minus 0.02 s makes segundos
    /// negative, so it becomes 59. That pushes minutos to -1, so it becomes 59, then horas becomes
    /// 23 and dias drops to 1, giving 1 D 23:59:59.
    /// </summary>
    void Update()
 {
    if(tiempoConseguido){
        segundos -= Time.deltaTime;        
        if(segundos < 0)
        {
            segundos = 59;
            minutos--;
        }
        if(minutos < 0)
        {
            minutos = 59;
            horas--;
        }
        if(horas < 0)
        {
            horas = 23;
            dias--;
        }
        TiempoRestanteText.text = dias.ToString()+" D "+horas.ToString("00")+":"+minutos.ToString("00")+":"+segundos.ToString("00"); 
    }
 }
 
 /// <summary>
 /// Any reply other than "200", failed requests included, waits 3 s and starts a new copy of this
 /// coroutine, so it keeps trying until it succeeds. On success it shows the timer texts, removes
 /// "Loading", starts Tiempo and calls CargaMes.
 /// </summary>
 IEnumerator Conexion(){
       WWW conex;
       if(Online){
             conex = new WWW("http://gameserver.example/GravityBlock/Conexion.php");
       }else{
             conex = new WWW("http://localhost/test/Conexion.php");
       }
                              
        yield return conex;
        if(conex.text == "200"){
          GameObject.Find("TiempoText").GetComponent<MeshRenderer>().enabled = true;
          GameObject.Find("TiempoRestante").GetComponent<MeshRenderer>().enabled = true;
          GameObject.Find("Loading").SetActive(false);
          StartCoroutine(Tiempo());
          GetComponent<CargarNivelOnline>().CargaMes();
        }else{
          yield return new WaitForSeconds (3.0f);
          StartCoroutine(Conexion());
          print("Reintentando");
        }
 }
 IEnumerator Tiempo(){
       WWW tiempo;
     if(Online){
          tiempo = new WWW("http://gameserver.example/GravityBlock/tiempoOnline.php");
     }else{
          tiempo = new WWW("http://localhost/test/tiempoOnline.php");
     }
        yield return tiempo;        
        tiempoConseguido = true;
        // Expects a timestamp of the form yyyy-MM-ddTHH:mm:ss and counts down to the end of day 30
        // of the month. For example, day 17 at 10:20:30 gives dias 13, horas 13, minutos 39 and
        // segundos 29, shown as "13 D 13:39:29".
        string[] DatosTiempo = tiempo.text.Split('T');
        string[] Fecha = DatosTiempo[0].Split('-');
        string[] Hora = DatosTiempo[1].Split(':');
      print(30 - int.Parse(Fecha[2])+" Days  "+(23 - int.Parse(Hora[0]))+":"+(59 - int.Parse(Hora[1]))+":"+(59 - int.Parse(Hora[2]))); 
      dias = 30-int.Parse(Fecha[2]);

      horas =  23 - int.Parse(Hora[0]);

      minutos = 59 - int.Parse(Hora[1]);

      segundos = 59 - int.Parse(Hora[2]);
      TiempoRestanteText.text = dias.ToString()+" D "+horas.ToString("00")+":"+minutos.ToString("00")+":"+segundos.ToString("00");
        // The three account buttons become usable only here, after the server time has been read.
        IniciarSesionBoton.interactable = true;
        RegistrarUsuarioBoton.interactable = true;
        RecuperarCuentaBoton.interactable = true;
        GameObject.Find("TiempoText").GetComponent<MeshRenderer>().enabled = true;
        GameObject.Find("TiempoRestante").GetComponent<MeshRenderer>().enabled = true;

 }
 public IEnumerator SubirRecord(float tiempo){
        // Only minutes, seconds and milliseconds are sent. For example, 83.456 s becomes
        // "01:23:456", and 3725 s (1 h 2 m 5 s) becomes "02:05:00" because the hour is dropped.
        TimeSpan t = System.TimeSpan.FromSeconds(tiempo);
        string score = t.Minutes.ToString("00") + ":" + t.Seconds.ToString("00") + ":" + t.Milliseconds.ToString("00");
        //------------------
        WWW conexion;
        if(Online){
         conexion = new WWW("http://gameserver.example/GravityBlock/SubirRecord.php?iduser="+idUser+"&scoreuser="+score);
        }else{
         conexion = new WWW("http://localhost/test/SubirRecord.php?iduser="+idUser+"&scoreuser="+score);
        }
        yield return conexion;
        // Only "202" and "203" are recognised, and both are just logged. Any other reply is
        // ignored.
        if(conexion.text == "202"){
         print("actualziado");
         // bien
        }else if(conexion.text == "203"){
         print("Establecido record");
        }   
 }


 IEnumerator Login(){
     
  // With either field empty, message 61 is shown and no request is made.
  if(Usuario.text == string.Empty || Contra.text == string.Empty)
    {
        Notificacion.ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(69), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(61), 0);
    }
    else
    {
        // Clears the label of child 0 and turns on child 1 while the request runs. Every reply
        // branch below restores text 45 and turns child 1 off again.
        GameObject.Find("IniciarSesionStyle").transform.GetChild(0).GetComponent<Text>().text = string.Empty;
        GameObject.Find("IniciarSesionStyle").transform.GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        WWW conexion;
        if(Online){
         conexion = new WWW("http://gameserver.example/GravityBlock/login.php?uss="+WWW.EscapeURL(Usuario.text)+"&pss="+WWW.EscapeURL(Contra.text));
        }else{
         conexion = new WWW("http://localhost/test/login.php?uss="+WWW.EscapeURL(Usuario.text)+"&pss="+WWW.EscapeURL(Contra.text));
        }
        yield return conexion;
        // Login uses "200" for success and "401" for wrong credentials. Any other reply, including
        // a failed request, gets message 58.
        if(conexion.text == "200"){
         // bien
         SesionIniciada = true;
         if (Remember)
         {
             PlayerPrefs.SetString("User", Usuario.text);
             PlayerPrefs.SetString("Contra", Contra.text);
             PlayerPrefs.SetInt("remember", 1);
             Handheld.Vibrate();
         }
         // Datos runs on its own, and Login does not wait for it. The user data and the return to
         // the menu arrive when its request finishes.
         StartCoroutine(Datos());   
         GameObject.Find("IniciarSesionStyle").transform.GetChild(0).GetComponent<Text>().text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(45);
         GameObject.Find("IniciarSesionStyle").transform.GetChild(1).gameObject.SetActive(false);
         InicioSesionObj.SetActive(false);
            yield return new WaitForSeconds(1.0f);
        }else if(conexion.text == "401"){
     SesionIniciada = false;
     Notificacion.ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(69), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(57), 0);
            Debug.Log("Usuario o contraseña incorrecto");
            GameObject.Find("IniciarSesionStyle").transform.GetChild(0).GetComponent<Text>().text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(45);
            GameObject.Find("IniciarSesionStyle").transform.GetChild(1).gameObject.SetActive(false);
           // No existe
        }else{
     SesionIniciada = false;
     Notificacion.ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(69), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(58), 0);
            GameObject.Find("IniciarSesionStyle").transform.GetChild(0).GetComponent<Text>().text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(45);
            GameObject.Find("IniciarSesionStyle").transform.GetChild(1).gameObject.SetActive(false);
            Debug.Log("Error internet");
        }
    }
  
 }   
 /// <summary>
 /// Expects "name|id|email" for the name in the login field. With exactly three parts, it fills
 /// nombreUsuario, idUser and email, for example "nick|12|mail" gives idUser 12. With any other
 /// count, the previous values stay and the welcome notification shows the old name.
 /// </summary>
 IEnumerator Datos(){
        WWW conexion;
        if(Online){
            conexion = new WWW("http://gameserver.example/GravityBlock/datos.php?uss="+WWW.EscapeURL(Usuario.text));
        }else{
             conexion = new WWW("http://localhost/test/datos.php?uss="+WWW.EscapeURL(Usuario.text));
        }
        yield return conexion;
        if(conexion.text=="401"){
            Debug.Log("Usuario o contraseña incorrecto");
        }else{
            //bien
            string[] DatosUsuario  = conexion.text.Split ('|');
            if(DatosUsuario.Length != 3)
            {

                print("Error en la conexion");
            }
            else
            {
                nombreUsuario= DatosUsuario[0];
                idUser = int.Parse(DatosUsuario[1]);
                email = DatosUsuario[2];
            }
            Notificacion.ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(59), nombreUsuario, 3);
            
        }
     // Reached after every reply, "401" included, so the menu panel is always shown once this
     // request ends.
     GoMenu();
    }
 IEnumerator Registrar(){
     // A per-device counter of successful registrations kept in PlayerPrefs. It starts at 0 when
     // the key is missing.
     int cuentasCreadas = PlayerPrefs.GetInt("CuentasCreadas");
    // Checks run in order, and only the first failing one shows its message. The email needs '@'
    // and '.' after the first character, so "a@b" fails. An empty email also fails here, so it
    // gets message 60 instead of the empty-field message 61.
    if(emailReg.text.IndexOf('@') < 1 || emailReg.text.IndexOf('.') < 1 )
    {
         Notificacion.ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(69), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(60), 0);
         Debug.Log("Introduce un e-mail valido");
    }
    else if(UsuarioReg.text == string.Empty || ContraReg.text == string.Empty || emailReg.text == string.Empty)
    {
        Notificacion.ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(69), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(61), 0);
    }
    else if(ContraReg.text.Length < 5)
    {
        Notificacion.ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(69), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(62), 0);
        Debug.Log("Contraseña muy corta");
    }
    else if(UsuarioReg.text.Length < 5)
    {
        Notificacion.ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(69), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(64), 0);
        Debug.Log("Nombre de usuario muy corto");
    }
    else if(UsuarioReg.text.Length > 10)
    {
        Notificacion.ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(69), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(63), 0);
        Debug.Log("Nombre de usuario muy largo");
    }
    else if(cuentasCreadas > 1)
    {
        Notificacion.ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(69), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(65), 0);
        Debug.Log("Ya has creado demasiadas cuentas");
    }
    else
    {
       
        WWW conexion;
        if(Online){
          conexion = new WWW("http://gameserver.example/GravityBlock/registro.php?uss="+WWW.EscapeURL(UsuarioReg.text)+"&pss="+WWW.EscapeURL(ContraReg.text)+"&correo="+WWW.EscapeURL(emailReg.text));
        }else{
         conexion = new WWW("http://localhost/test/registro.php?uss="+WWW.EscapeURL(UsuarioReg.text)+"&pss="+WWW.EscapeURL(ContraReg.text)+"&correo="+WWW.EscapeURL(emailReg.text));
        }
                
        yield return conexion;
      

         // Registration uses "402" for a name that already exists and "201" for success. Recovery
         // below uses these same codes with other meanings.
         if(conexion.text == "402"){
           Notificacion.ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(69), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(66), 0);
           Debug.Log("El usuario ya existe");
        }else if(conexion.text ==  "201"){
          // After success, the login panel opens with the new user name filled in and an empty
          // password field.
          PlayerPrefs.SetInt("CuentasCreadas", cuentasCreadas + 1);
         nombreUsuario = UsuarioReg.text;
         Usuario.text = UsuarioReg.text;
           Contra.text = string.Empty;
         RegistrarObj.SetActive(false);
            InicioSesionObj.SetActive(true);

          Debug.Log("Usuario creado con exito");
        }else{
           Notificacion.ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(69), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(58), 0);
              Debug.Log("Error con internet");                                                           
        }
    }   
 }
 IEnumerator RecCuenta(){
    // Uses the same '@' and '.' rule as Registrar, since an index greater than 0 is the same as
    // not less than 1.
    if(emailRec.text.IndexOf('@') > 0 && emailRec.text.IndexOf('.') > 0){
        WWW comprobar;
        if(Online){
           comprobar = new WWW("http://gameserver.example/GravityBlock/comprobarDatos.php?correo="+WWW.EscapeURL(emailRec.text));
        }else{
                comprobar = new WWW("http://localhost/test/comprobarDatos.php?correo="+WWW.EscapeURL(emailRec.text));
        }
        yield return comprobar;
            // The reply is split on '|'. Here "402" means the email was found, and fields 1 and 2
            // are put into the recovery message in that order. "201" means the email is not
            // registered, and anything else counts as a connection error.
            string[] Datos = comprobar.text.Split('|');
            print(Datos);
            if(Datos[0] == "402"){
                Notificacion.ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(70), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(67), 2);
                Debug.Log("Se ha enviado un correo con la contraseña");
                // After a recovery mail is requested, the recovery button stays disabled until it
                // is enabled again elsewhere.
                RecuperarCuentaBoton.interactable = false;
                WWW rec;
                if(Online)
                {
                    rec = new WWW("http://gameserver.example/Correo/index.php?uss=appsender&correo="+emailRec.text+"&cabecera=PASSWORD RECOVERY&"+
                                        "mensaje=Your user is: '"+Datos[2]+"' and your password is: '"+Datos[1]+"'");
                }    
                else
                {
                    // In local mode the second request goes to the time endpoint, so no message is
                    // sent.
                    rec = new WWW("http://localhost/test/tiempoOnline.php");                    
                }
                yield return rec;
            }
            else if(Datos[0] == "201")
            {
                Notificacion.ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(69), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(68), 0);
                Debug.Log("Este correo no está registrado");
            }
            else
            {
                Notificacion.ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(69), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(58), 0);
                Debug.Log("Error con la conexion");

            }
    }
    else
    {
         Notificacion.ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(69), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(60), 0);
         Debug.Log("Introduce un correo valido");
    }          
 }
}
