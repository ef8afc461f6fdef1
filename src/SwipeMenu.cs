/*
 * Drives a level-select menu that slides between levels and worlds and unlocks them. Progress
 * lives in PlayerPrefs: the selected world, level, per-level unlock flags ("des"+n), star counts
 * ("estrella"+n) and diamonds. Mouse clicks on arrow colliders call Siguiente, which moves ValorX
 * and the local level number, and Update eases the menu toward that x position. Beating or buying
 * a level runs the SiguienteLvl coroutine, which plays rewards, advances the level or world, and
 * stores the unlock flag. While a sequence plays, Evento raises the bloqueador object and sets
 * evento, and QuitarEvento clears them; clicks and the worlds button are ignored while evento is
 * set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class SwipeMenu : MonoBehaviour
{

    public float otroValor;

    #region Variables

    /// <summary>
    /// World number from 1 to 4; the code subtracts 1 to index mundosObject and ColoresNivel, and
    /// the world-effect setup handles only these four values.
    /// </summary>
    public int MundoSeleccionado;

    /// <summary>
    /// True while the world selector is open. BotonMundos refuses to open it again, and Escape in
    /// Update closes it.
    /// </summary>
    public bool EnSeleccionMundo;
    public GameObject SelMundoObj;

    public GameObject[] mundosObject;

    /// <summary>
    /// Global level number across all worlds, always rebuilt as nivel + MundoSeleccionado*10 - 10;
    /// for example world 3, level 4 gives 24. It indexes NivelesObject and builds the "des" and
    /// "estrella" PlayerPrefs keys.
    /// </summary>
    public int NivelGeneral;
    public TextMesh MundoText;

    public int TotalNiveles;

    /// <summary>
    /// Set by Evento and cleared by QuitarEvento. While true, arrow clicks and BotonMundos do
    /// nothing.
    /// </summary>
    public bool evento = true;

    public bool GiroLibre;

    public GameObject izquierda;
    public GameObject derecha;

    public SpriteRenderer[] estrellas;
    public TextMesh NivelText;
    public TextMesh Titulo;

    public float AnimFloat;

    public Camera cam;
    public Color[] ColoresNivel;

    public float VelocidadTransicion;
    /// <summary>
    /// Target x position of the menu, kept at nivel * -20 (level 3 is -60). Update lerps
    /// transform.position toward it each frame.
    /// </summary>
    public int ValorX;

    /// <summary>
    /// Object switched on by Evento and off by QuitarEvento together with the evento flag.
    /// </summary>
    public GameObject bloqueador;

    public GameObject Diamantes;

    private Animator animTrans;
    public Textos textScript;

    public Animator anim;

    public float tiempoTransicion;

    public float transtiempo;

    /// <summary>
    /// Level number inside the current world, from 1 to TotalNiveles. The arrow checks in Update
    /// keep it within that range.
    /// </summary>
    public int nivel;

    public float tiempoEct;
    public MeshCollider colliderOpciones;
    public AudioSource audioo;

    /// <summary>
    /// Indexed by NivelGeneral from 1 to 40 (Start reads index 40), so index 0 is not used by the
    /// loops here.
    /// </summary>
    public GameObject[] NivelesObject;


    public TextMesh TotalEstrellasText;
    public TextMesh TotalDiamantesText;
    public int TotalEstrellas;
    /// <summary>
    /// Copy of the "levelpasado" pref. When it is 1, Start plays the unlock sequence instead of the
    /// normal menu intro.
    /// </summary>
    public int LevelPasado;

    public Renderer QuadFondoMenu;
    string idioma;
    /// <summary>
    /// True during a purchase. SiguienteLvl skips the reward animation while it is set, and Escape
    /// cancels through NoComprarLevel.
    /// </summary>
    public bool compra;

    public SelectLevel selectlvl;

    /// <summary>
    /// Shown diamond count during the Update count-up, compared against the stored total to know
    /// when to stop.
    /// </summary>
    float subediamamtes;
    bool actualizandoDiamantes;
    public GameObject[] EfectosMenu;
    /// <summary>
    /// Particle system of the current world's effect, or null for world 2. Siguiente only speeds it
    /// up when it is set.
    /// </summary>
    ParticleSystem particulaActual;
    /// <summary>
    /// Playback speed captured when the world's effect was chosen. AceleraPArticulas uses it as the
    /// value it returns to.
    /// </summary>
    public float inicioParticula;
    public float velocidadParticula;

    public GameObject SaltrNivel;
    #endregion

    /// <summary>
    /// Runs before Start so the banner objects are set up before any menu code enables or disables
    /// their ad components.
    /// </summary>
    private void Awake()
    {
        SetupAds();
    }

    private void SetupAds()
    {
        // When the "publicidad" key exists, the flag is rewritten to 1 and the ad components are
        // destroyed. Every later banner access here is guarded by !HasKey("publicidad"), so it
        // never touches the destroyed component.
        if (PlayerPrefs.HasKey("publicidad"))
        {
            PlayerPrefs.SetInt("publicidad", 1);
            PlayerPrefs.Save();
            if (GameObject.Find("banner").GetComponent<EasyGoogleMobileAds>())
            {
                Destroy(GameObject.Find("banner").GetComponent<EasyGoogleMobileAds>());
            }
            if (GameObject.Find("MUSICA").GetComponent<ADMOB>())
            {
                Destroy(GameObject.Find("MUSICA").GetComponent<ADMOB>());
            }
        }
        else
        {
            GameObject.Find("banner").SetActive(true);
        }

    }

    /// <summary>
    /// Evento is called first so input stays blocked during the whole setup. It is lifted later
    /// either directly or by a timed QuitarEvento, depending on whether a level was just passed.
    /// </summary>
    void Start() {
        Evento();
        idioma = PlayerPrefs.GetString("IDIOMA");

       


        // A stored world of 0, which is also what a missing key returns, falls back to world 1.
        if (PlayerPrefs.GetInt("MundoSeleccionado") != 0)
        {
            MundoSeleccionado = PlayerPrefs.GetInt("MundoSeleccionado");
        }
        else
        {
            MundoSeleccionado = 1;
        }
        // Chooses the world's effect objects and captures the particle speed before anything can
        // call Siguiente.
        ComprobacionMenuEfect();
       



        GameObject.Find("CameraGUI").GetComponent<Animator>().SetBool("poner", true);

        // Walks levels 1 to 40. Unlocked ones get their rotator enabled and their second child
        // destroyed, and stars from all levels are summed; for example stars 3, 2 and 1 give
        // TotalEstrellas 6, shown as "6/120".
        for (int i = 1; i <= 40; i++)
        {
            int desbloqueado = PlayerPrefs.GetInt("des" + i);
            if (desbloqueado == 1)
            {
                NivelesObject[i].GetComponent<SimpleRotator>().enabled = true;
                Destroy(NivelesObject[i].gameObject.transform.GetChild(1).gameObject);
            }

            if (PlayerPrefs.GetInt("estrella" + i.ToString()) > 0)
            {
                TotalEstrellas += PlayerPrefs.GetInt("estrella" + i.ToString());
            }
        }
        TotalEstrellasText.text = TotalEstrellas.ToString() + "/" + (40 * 3);   
        TotalDiamantesText.text = PlayerPrefs.GetInt("diamantes").ToString();
        

        mundosObject[MundoSeleccionado - 1].SetActive(true);


        LevelPasado = PlayerPrefs.GetInt("levelpasado");

        // A missing or zero "Level" pref starts at level 1.
        nivel = PlayerPrefs.GetInt("Level");
        if (nivel == 0)
        {
            nivel = 1;
        }
        NivelGeneral = nivel + ((MundoSeleccionado * 10) - 10);

        Titulo.text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(NivelGeneral + 11);


        ValorX = nivel * -20;

        // Coming back after passing a level: the diamond label first shows the total minus
        // "ActualDiamant" so AnimDiamante can count up from there. The unlock sequence then runs,
        // and the flag is cleared so it does not replay on the next load.
        if (LevelPasado == 1)
        {

            if (nivel < TotalNiveles + 1)
            {
                    TotalDiamantesText.text = (PlayerPrefs.GetInt("diamantes") - PlayerPrefs.GetInt("ActualDiamant")).ToString();

                    StartCoroutine("SiguienteLvl", false);
                
                PlayerPrefs.SetInt("levelpasado", 0);


                // If the next global level is still locked, its unlock animation will play, so the
                // input block is kept for 7 s instead of 5 s.
                if (PlayerPrefs.GetInt("des" + (NivelGeneral + 1).ToString()) == 0)
                    {
                        Invoke("QuitarEvento", 7f);
                    }
                    else
                    {
                        Invoke("QuitarEvento", 5f);
                    }
                    GameObject.Find("CameraGUI").GetComponent<Animator>().SetBool("poner", false);
                }
        }
        else
        {
            
            GameObject.Find("CameraGUI").GetComponent<Animator>().SetBool("poner", true);
            QuitarEvento();
            anim.SetTrigger("inicio");
        }

        transtiempo = tiempoTransicion;


        // The current level object is turned on before ActualizaGeneral, whose Fluideza call turns
        // on its neighbours.
        NivelesObject[NivelGeneral].SetActive(true);

        ActualizaGeneral();
        Next();
    }

    /// <summary>
    /// Runs the same unlock sequence as Start does after a passed level, but from a button,
    /// including the diamond label offset and the 7 s or 5 s delay before input returns.
    /// </summary>
    public void DesbloquearNivelPorBoton()
    {
        TotalDiamantesText.text = (PlayerPrefs.GetInt("diamantes") - PlayerPrefs.GetInt("ActualDiamant")).ToString();
        

        StartCoroutine("SiguienteLvl", false);



        PlayerPrefs.SetInt("levelpasado", 0);


        if (PlayerPrefs.GetInt("des" + (NivelGeneral + 1).ToString()) == 0)
        {
            Invoke("QuitarEvento", 7f);
        }
        else
        {
            Invoke("QuitarEvento", 5f);
        }
        GameObject.Find("CameraGUI").GetComponent<Animator>().SetBool("poner", false);
    }

    /// <summary>
    /// Moves the menu one level: valorinX is -20 with nivelin 1 for right, and 20 with -1 for left.
    /// When des is true, the caller keeps input blocked and lifts it itself; otherwise it is lifted
    /// at the end.
    /// </summary>
    void Siguiente(int valorinX, int nivelin, bool des)
    {
        Evento();

        if (particulaActual) {

            // Plays a short speed-up of the world particles from 2x to 4x the base speed, then
            // back to the base.
            StartCoroutine(AceleraPArticulas(inicioParticula * 2, inicioParticula * 4, 2.5f));
            
        }

        // ValorX changes even when the rest is skipped. -220 and -440 equal nivel 11 and 22 times
        // -20, and at those values nivel, the sounds and the labels are not updated.
        ValorX += valorinX;
        if (ValorX != -220 && ValorX != -440)
        {
            audioo.time = 0.1f;
            audioo.Play();
            nivel += nivelin;
            NivelGeneral = nivel + ((MundoSeleccionado * 10) - 10);
            ActualizaGeneral();
            anim.SetTrigger("next");
            // The star colours and title are refreshed 0.3 s later, while the "next" animation
            // plays.
            Invoke("Next", 0.3f);
            Fluideza();

        }
        if (!des)
        { 
        QuitarEvento();
        }
    }

    public void Evento() {
        bloqueador.SetActive(true);
        evento = true;
    }

    /// <summary>
    /// Returns early, leaving input blocked, when there is no "puntua" key and an open Puntuacion
    /// panel exists. That panel's flow is then the one that must release the menu.
    /// </summary>
    public void QuitarEvento() {
        if (!PlayerPrefs.HasKey("puntua"))
        {
            if (GameObject.Find("Puntuacion") && GameObject.Find("Puntuacion").GetComponent<Puntuacion>().PuntuacionAbierta == true)
            {
                return;
            }
        }
        
        bloqueador.SetActive(false);
        evento = false;
        compra = false;
		GameObject.Find("CameraGUI").GetComponent<Animator>().SetBool("poner", true);
    }

    /// <summary>
    /// The price is NivelGeneral * 17 diamonds; for example global level 13 costs 221. The prompt
    /// animation gets "out" in both branches.
    /// </summary>
    public void ComprarLevel()
    {
        compra = true;
        LevelPasado = 1;
        int gem;

        int gemRest = NivelGeneral * 17;

        gem = PlayerPrefs.GetInt("diamantes");


        if (gemRest <= gem)
        {
            GameObject.Find("clickmenusound1").GetComponent<AudioSource>().Play();
            gem -= gemRest;
            TotalDiamantesText.text = gem.ToString();
            PlayerPrefs.SetInt("diamantes", gem);
            // Resetting the unlock flag to 0 makes SiguienteLvl take its unlock branch. Because
            // compra is true, it skips the star and diamond reward part and goes straight to the
            // unlock animation, then stores the flag as 1.
            PlayerPrefs.SetInt("des" + NivelGeneral.ToString(), 0);
            StartCoroutine("SiguienteLvl", false);
            GameObject.Find("CameraGUI").GetComponent<Animator>().SetBool("poner", false);
        }
        else
        {
            GameObject.Find("clickmenusound").GetComponent<AudioSource>().Play();
            // With too few diamonds, the menu is blocked and the store opens through GestorTienda,
            // with a notification built from the text table.
            GameObject.Find("MENU").GetComponent<SwipeMenu>().Evento();
            GameObject.Find("IAP").GetComponent<GestorTienda>().AbrirTienda();
            GameObject.Find("Notificacion").GetComponent<NotificationExample>().ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(119), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(121), 2);
        }

        GameObject.Find("DesbloquearEstrellas").GetComponent<Animator>().SetTrigger("out");
    }

    /// <summary>
    /// Cancels the purchase prompt. The banner's ad component is re-enabled when ads are on, and
    /// input returns after 0.8 s so the prompt's "out" animation can finish.
    /// </summary>
    public void NoComprarLevel() {

        if (!PlayerPrefs.HasKey("publicidad"))
        {
            GameObject.Find("banner").GetComponent<EasyGoogleMobileAds>().enabled = true;

        }
        GameObject.Find("DesbloquearEstrellas").GetComponent<Animator>().SetTrigger("out");
        Invoke("QuitarEvento", 0.8f);

    }

    /// <summary>
    /// Shows or hides the arrows by position. Only one branch runs, so at level 1 the right arrow
    /// keeps its current state and at TotalNiveles the left one does. It ends by refreshing the
    /// visible level objects through Fluideza.
    /// </summary>
    void ActualizaGeneral() 
    {

        if (nivel == 1)
        {
            izquierda.SetActive(false);
        }
        else if (nivel == TotalNiveles)
        {
            derecha.SetActive(false);
        }
        else
        {
            derecha.SetActive(true);
            izquierda.SetActive(true);
        }
        
        Fluideza();
    }

    /// <summary>
    /// Opens the world selector only when it is not open and no sequence is running. It enables the
    /// four world-button colliders that SeleccionMun disables again, and plays the selector sound
    /// at pitch 0.8.
    /// </summary>
    public void BotonMundos()
    {

        if (!EnSeleccionMundo && !evento)
        {
            SaltrNivel.SetActive(false);
            if (!PlayerPrefs.HasKey("publicidad"))
            {
                GameObject.Find("banner").GetComponent<EasyGoogleMobileAds>().enabled = false;
            }

            GameObject.Find("CameraGUI").GetComponent<Animator>().SetBool("poner", false);
            SelMundoObj.transform.GetChild(0).transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
            SelMundoObj.transform.GetChild(0).transform.GetChild(1).GetComponent<BoxCollider>().enabled = true;
            SelMundoObj.transform.GetChild(0).transform.GetChild(2).GetComponent<BoxCollider>().enabled = true;
            SelMundoObj.transform.GetChild(0).transform.GetChild(3).GetComponent<BoxCollider>().enabled = true;
            SelMundoObj.SetActive(true);

            SelMundoObj.transform.GetChild(0).GetComponent<AudioSource>().Stop();
            SelMundoObj.transform.GetChild(0).GetComponent<AudioSource>().pitch = 0.8f;
            SelMundoObj.transform.GetChild(0).GetComponent<AudioSource>().Play();

            cam.GetComponent<Animator>().SetTrigger("SeleccionMundo");
            EnSeleccionMundo = true;
        }
    }

    public void BloquearLevels() {
        
    }

    public void DesbloquearLevels() {

    }




    /// <summary>
    /// Turns off every world effect first, then turns on the ones for MundoSeleccionado. For worlds
    /// 1, 3 and 4 it stores that world's particle system and base speed; world 2 has no particle
    /// system, so speed-ups are skipped there.
    /// </summary>
    void ComprobacionMenuEfect() {
        
        EfectosMenu[0].transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
        EfectosMenu[1].SetActive(false);
        EfectosMenu[2].SetActive(false);
        EfectosMenu[3].SetActive(false);
        EfectosMenu[4].SetActive(false);
        EfectosMenu[5].SetActive(false);

        if (MundoSeleccionado == 1)
        {

            EfectosMenu[0].transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
            EfectosMenu[1].SetActive(true);
            particulaActual = EfectosMenu[1].GetComponent<ParticleSystem>();
            inicioParticula = particulaActual.playbackSpeed;

        }
        else if (MundoSeleccionado == 2)
        {
            EfectosMenu[2].SetActive(true);
            particulaActual = null;
            inicioParticula = 0;

        }
        else if (MundoSeleccionado == 3)
        {
            EfectosMenu[3].SetActive(true);
            particulaActual = EfectosMenu[3].transform.GetChild(0).GetComponent<ParticleSystem>();
            inicioParticula = particulaActual.playbackSpeed;
        }
        else if (MundoSeleccionado == 4)
        {
            EfectosMenu[4].SetActive(true);
            EfectosMenu[5].SetActive(true);
            particulaActual = EfectosMenu[5].GetComponent<ParticleSystem>();
            inicioParticula = particulaActual.playbackSpeed;
        }

       
    }
  

    /// <summary>
    /// Each half starts with timeRemaining = duration/2 and decreases at 4x real time, so each half
    /// lasts duration/8 seconds (about 0.31 s for 2.5). The lerp factor InverseLerp(duration, 0, t)
    /// runs from 0.5 up to 1 in each half. At the end the speed is set exactly back to
    /// inicioParticula.
    /// </summary>
    public IEnumerator AceleraPArticulas(float startRange, float endRange, float duration)
    {
        float timeRemaining = duration / 2;
        while (timeRemaining > 0)
        {
            timeRemaining -= Time.deltaTime * 4;
            particulaActual.playbackSpeed = Mathf.Lerp(startRange, endRange, Mathf.InverseLerp(duration, 0, timeRemaining));
            yield return null;
        }

        timeRemaining = duration / 2;
        while (timeRemaining > 0)
        {
            timeRemaining -= Time.deltaTime * 4;
            particulaActual.playbackSpeed = Mathf.Lerp(endRange, inicioParticula, Mathf.InverseLerp(duration, 0, timeRemaining));
            yield return null;
        }

        particulaActual.playbackSpeed = inicioParticula;
    }


    /// <summary>
    /// Applies a chosen world. It disables the four selector colliders at once so only one pick
    /// registers, then after 0.2 s swaps the visible world object, saves the choice, and refreshes
    /// stars, title and level objects. One second after the camera returns, it shows the GUI and
    /// hides the selector. nivel is left unchanged.
    /// </summary>
    public IEnumerator SeleccionMun(int mundoNum)
    {
        MundoSeleccionado = mundoNum;
        ComprobacionMenuEfect();
       

        SelMundoObj.transform.GetChild(0).transform.GetChild(0).GetComponent<BoxCollider>().enabled = false;
        SelMundoObj.transform.GetChild(0).transform.GetChild(1).GetComponent<BoxCollider>().enabled = false;
        SelMundoObj.transform.GetChild(0).transform.GetChild(2).GetComponent<BoxCollider>().enabled = false;
        SelMundoObj.transform.GetChild(0).transform.GetChild(3).GetComponent<BoxCollider>().enabled = false;
       
        if (!PlayerPrefs.HasKey("publicidad"))
        {
            GameObject.Find("banner").GetComponent<EasyGoogleMobileAds>().enabled = true;
        }
        GameObject.Find("MUNDO" + mundoNum).GetComponent<Animator>().SetTrigger("a");
        GameObject.Find("clickmenusound").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.2f);

        mundosObject[0].SetActive(false);
        mundosObject[1].SetActive(false);
        mundosObject[2].SetActive(false);
        mundosObject[3].SetActive(false);

        SelMundoObj.transform.GetChild(0).GetComponent<AudioSource>().Stop();
        SelMundoObj.transform.GetChild(0).GetComponent<AudioSource>().pitch = 1.4f;
        SelMundoObj.transform.GetChild(0).GetComponent<AudioSource>().Play();

        MundoText.text = MundoSeleccionado.ToString();
        PlayerPrefs.SetInt("MundoSeleccionado", MundoSeleccionado);

        // mundosObject is indexed by world minus 1, so the four entries match worlds 1 to 4.
        mundosObject[MundoSeleccionado - 1].SetActive(true);
        Next();
        Fluideza();

        cam.GetComponent<Animator>().SetTrigger("FinSeleccion");
        EnSeleccionMundo = false;

        yield return new WaitForSeconds(1f);

        GameObject.Find("CameraGUI").GetComponent<Animator>().SetBool("poner", true);
        SelMundoObj.SetActive(false);
    }

    /// <summary>
    /// Advances to the next world after world completion. It blocks input, opens the selector,
    /// moves the menu to level 1's x position (-20) after 1 s, picks the new world after another
    /// second, and releases input one second after that, about 3 s in all.
    /// </summary>
    public IEnumerator SiguienteMundo() {
        Evento();
        MundoSeleccionado++;

        SelMundoObj.SetActive(true);
        cam.GetComponent<Animator>().SetTrigger("SeleccionMundo");
        EnSeleccionMundo = true;

        yield return new WaitForSeconds(1f);
        ValorX = -20;
        yield return new WaitForSeconds(1f);
        StartCoroutine("SeleccionMun", MundoSeleccionado);
          
        yield return new WaitForSeconds(1f);
        QuitarEvento();
    }

    void Update()
    {
        // Diamond count-up started by ActualizaDiamantes. It climbs about 60 per second while the
        // pitch rises, and stops once it passes the stored total, then shows the exact value with
        // at least two digits.
        if (actualizandoDiamantes)
        {
            if (subediamamtes > (PlayerPrefs.GetInt("diamantes")))
            {
                actualizandoDiamantes = false;
                GetComponent<AudioSource>().Stop();
                GetComponent<AudioSource>().pitch = 1;

                TotalDiamantesText.text = PlayerPrefs.GetInt("diamantes").ToString("00");
               

            } else
            {
                subediamamtes += Time.deltaTime * 60;
                GetComponent<AudioSource>().pitch += Time.deltaTime / 10;

                TotalDiamantesText.text = (subediamamtes).ToString("00");
            }
        }


        // Escape cancels an open purchase prompt. With the selector open, it reselects the current
        // world, which closes the selector.
        if (Input.GetKeyDown(KeyCode.Escape) && compra)
        {
            NoComprarLevel( );
        }
        if (Input.GetKeyDown(KeyCode.Escape) && EnSeleccionMundo)
        {
            StartCoroutine(SeleccionMun(MundoSeleccionado));
          
        }

        
        if (Input.GetMouseButtonDown(0)) {
            RaycastHit hit;
            Ray ray;

            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Clicks are matched by collider name. Right is allowed only below TotalNiveles and
            // left only above 1, and neither while evento is set.
            if (Physics.Raycast(ray, out hit, 100)) {
                if (hit.collider.name == "Derecha")
                {
                    if (nivel < TotalNiveles && !evento)
                    {
                        Siguiente(-20, 1,false);



                    }
                }
                else if (hit.collider.name == "Izquierda")
                {
                    if (nivel > 1 && !evento)
                    {
                        Siguiente(20, -1,false);

                    }
                }
            }

        }
        // Fades the background quad toward transparent. The camera colour eases toward the colour
        // of the current world, at index world minus 1.
        QuadFondoMenu.material.color = Color.Lerp(QuadFondoMenu.material.color, Color.clear, Time.deltaTime*5);

        cam.backgroundColor = Color.Lerp(cam.backgroundColor, ColoresNivel[MundoSeleccionado-1], Time.deltaTime * 2);

        Vector3 setpos = new Vector3(ValorX, 1, 0);
        transform.position = Vector3.Lerp(transform.position, setpos, VelocidadTransicion * Time.deltaTime);
    }
    /// <summary>
    /// Counts the diamond label up from the stored total minus "ActualDiamant". Each star earned on
    /// the current level adds 8 steps of 0.05 s, spawning a Diamantes object on every second step:
    /// 3 stars give 24 steps, 12 objects and about 1.2 s. Nothing happens when "ActualDiamant" is
    /// 0, and it is reset to 0 afterwards so the animation plays once.
    /// </summary>
    private IEnumerator AnimDiamante()
    {
        int subediam = PlayerPrefs.GetInt("diamantes") - PlayerPrefs.GetInt("ActualDiamant");
        if (PlayerPrefs.GetInt("ActualDiamant") != 0)
        {
            if (PlayerPrefs.GetInt("estrella" + NivelGeneral) > 2)
            {
                for (int i = 0; i < 8; i++)
                {
                    if (i % 2 == 0)
                    {
                        GameObject newObject = Instantiate(Diamantes);
                        newObject.GetComponent<Animator>().SetTrigger("a");
                    }
                    yield return new WaitForSeconds(0.05f);
                    subediam++;
                    TotalDiamantesText.text = subediam.ToString();
                }
          

                for (int i = 0; i < 8; i++)
                {
                    if (i % 2 == 0)
                    {
                        GameObject newObject = Instantiate(Diamantes);
                        newObject.GetComponent<Animator>().SetTrigger("b");
                    }
                    yield return new WaitForSeconds(0.05f);
                    subediam++;
                    TotalDiamantesText.text = subediam.ToString() ;
                }


                for (int i = 0; i < 8; i++)
                {
                    if (i % 2 == 0)
                    {
                        GameObject newObject = Instantiate(Diamantes);
                        newObject.GetComponent<Animator>().SetTrigger("c");
                    }
                    yield return new WaitForSeconds(0.05f);
                    subediam++;
                    TotalDiamantesText.text = subediam.ToString();
                }
            }
            else if (PlayerPrefs.GetInt("estrella" + NivelGeneral) > 1)
            {
                for (int i = 0; i < 8; i++)
                {
                    if (i % 2 == 0)
                    {
                        GameObject newObject = Instantiate(Diamantes);
                        newObject.GetComponent<Animator>().SetTrigger("a");
                    }
                    yield return new WaitForSeconds(0.05f);
                    subediam++;
                    TotalDiamantesText.text = subediam.ToString() ;
                }
                for (int i = 0; i < 8; i++)
                {
                    if (i % 2 == 0)
                    {
                        GameObject newObject = Instantiate(Diamantes);
                        newObject.GetComponent<Animator>().SetTrigger("b");
                    }
                    yield return new WaitForSeconds(0.05f);
                    subediam++;
                    TotalDiamantesText.text = subediam.ToString();
                }
            }
            else if (PlayerPrefs.GetInt("estrella" + NivelGeneral) > 0)
            {
                for (int i = 0; i < 8; i++)
                {
                    if (i % 2 == 0)
                    {
                        GameObject newObject = Instantiate(Diamantes);
                        newObject.GetComponent<Animator>().SetTrigger("a");
                    }
                    yield return new WaitForSeconds(0.05f);
                    subediam++;
                    TotalDiamantesText.text = subediam.ToString();
                }
            }
            PlayerPrefs.SetInt("ActualDiamant", 0);

        }
    }
    /// <summary>
    /// Unlock sequence. Unless it is a purchase, it plays the rewards (one sound per star, with
    /// pitch 1, 1.1 and 1.2 half a second apart), then advances. Below level 10 it moves one level
    /// right and keeps input blocked. At level 10 of worlds 1 to 3 it starts SiguienteMundo and
    /// resets to level 1. The quitar parameter is not read.
    /// </summary>
    private IEnumerator SiguienteLvl(bool quitar )
    {

        Evento();
        ActualizaGeneral();
        if (!compra)
        {
            anim.SetTrigger("desbloqueo");
            yield return new WaitForSeconds(1.3f);
            StartCoroutine(AnimDiamante());
          
            if (PlayerPrefs.GetInt("estrella" + NivelGeneral) > 0)
            {
                GameObject.Find("puntosmus").GetComponent<AudioSource>().pitch = 1;
                GameObject.Find("puntosmus").GetComponent<AudioSource>().Play();


            }
            yield return new WaitForSeconds(0.5f);
            if (PlayerPrefs.GetInt("estrella" + NivelGeneral) > 1)
            {
                GameObject.Find("puntosmus").GetComponent<AudioSource>().pitch = 1.1f;
                GameObject.Find("puntosmus").GetComponent<AudioSource>().Play();


            }
            yield return new WaitForSeconds(0.5f);
            if (PlayerPrefs.GetInt("estrella" + NivelGeneral) > 2)
            {
                GameObject.Find("puntosmus").GetComponent<AudioSource>().pitch = 1.2f;
                GameObject.Find("puntosmus").GetComponent<AudioSource>().Play();
            }
            yield return new WaitForSeconds(1.7f);


            // This uses 10 rather than TotalNiveles to detect the end of a world.
            if (nivel < 10)
            {
                Siguiente(-20, 1, true);
       
            }
            else if(MundoSeleccionado<4)
            {
                StartCoroutine("SiguienteMundo");
                yield return new WaitForSeconds(2f);
                audioo.time = 0.1f;
                audioo.Play();
                nivel = 1;
                derecha.SetActive(true);
                izquierda.SetActive(false);
                
                NivelGeneral = nivel + ((MundoSeleccionado * 10) - 10);
            }
        }

        // A still-locked level gets its unlock animation. Global levels 11, 21 and 31 also start a
        // WWW request and show a notification from text entries 100 and 120. At the listed levels
        // an existing Puntuacion panel is opened instead of releasing input, and QuitarEvento then
        // waits for that panel.
        if (PlayerPrefs.GetInt("des" + NivelGeneral) == 0){

            if (NivelGeneral == 11) {
                WWW ww = new WWW("http://stats.example/GravityBlock/recopilaDatos.php?actualizar=5");
                GameObject.Find("Notificacion").GetComponent<NotificationExample>().ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(100), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(120), 4);
              

            }

            else if (NivelGeneral == 21)
            {
                WWW ww = new WWW("http://stats.example/GravityBlock/recopilaDatos.php?actualizar=6");
                GameObject.Find("Notificacion").GetComponent<NotificationExample>().ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(100), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(120), 4);

            }
            else if (NivelGeneral == 31)
            {
                WWW ww = new WWW("http://stats.example/GravityBlock/recopilaDatos.php?actualizar=7");
                GameObject.Find("Notificacion").GetComponent<NotificationExample>().ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(100), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(120), 4);

            }


            yield return new WaitForSeconds(0.3f);
            NivelesObject[NivelGeneral].transform.GetChild(1).GetComponent<Animator>().SetTrigger("des");
            yield return new WaitForSeconds(1f);
            GameObject.Find("musdes").GetComponent<AudioSource>().Play();
            yield return new WaitForSeconds(1f);


            if (NivelGeneral == 4 || NivelGeneral == 8 || NivelGeneral == 12 || NivelGeneral == 16
               || NivelGeneral == 20 || NivelGeneral == 24 || NivelGeneral == 28 || NivelGeneral == 32
               || NivelGeneral == 36 || NivelGeneral == 39)
            {
                if (GameObject.Find("Puntuacion"))
                {
                    GameObject.Find("Puntuacion").GetComponent<Puntuacion>().Abrir();

                    if (NivelGeneral == 20) {
                        NivelesObject[NivelGeneral].GetComponent<Animator>().enabled =true;
                    }
                }
                else
                {
                    QuitarEvento();
                }
            }
            else
            {
                QuitarEvento();
            }

           

        }
        else
        {
            // An already unlocked level skips the animation. Input is blocked now and again 0.3 s
            // later, so a QuitarEvento that arrives in between, such as the one Siguiente runs
            // when des is false, does not leave it open.
            Evento();
            Invoke("Evento", 0.3f);
        }

        // The unlock flag, collider and rotator are set in every path, and progress is saved at
        // the end.
        PlayerPrefs.SetInt("des" + NivelGeneral.ToString(), 1);
        NivelesObject[NivelGeneral].GetComponent<BoxCollider>().enabled = true;
        NivelesObject[NivelGeneral].GetComponent<SimpleRotator>().enabled = true;

        ActualizaGeneral();
        compra = false;
        Guardar();
    }

    /// <summary>
    /// Stores nivel, the world and the global level, so Start can rebuild the menu where it was
    /// left.
    /// </summary>
    void Guardar() {
        PlayerPrefs.SetInt("Level", nivel);
        PlayerPrefs.SetInt("MundoSeleccionado", MundoSeleccionado);
        PlayerPrefs.SetInt("LevelGeneral", NivelGeneral);
    }

    /// <summary>
    /// Recomputes NivelGeneral, then keeps a window of level objects active: two on each side of
    /// the current one. The third one on each side is switched off. For example nivel 5 in world 1
    /// shows 3 to 7 and hides 2 and 8. The SaltrNivel option appears only on global level 20 when
    /// 20 is unlocked and 21 is not, and the banner's ad component is disabled while it shows.
    /// </summary>
    void Fluideza()
    {
        NivelGeneral = nivel + ((MundoSeleccionado * 10) - 10);

        if (NivelGeneral == 20 && PlayerPrefs.GetInt("des" + (NivelGeneral + 1).ToString()) == 0  &&  PlayerPrefs.GetInt("des" + NivelGeneral.ToString()) == 1)
        {
            SaltrNivel.SetActive(true);
            if (!PlayerPrefs.HasKey("publicidad") && GameObject.Find("banner").GetComponent<EasyGoogleMobileAds>())
            {
                GameObject.Find("banner").GetComponent<EasyGoogleMobileAds>().enabled = false;
            }
            } else
        {
            SaltrNivel.SetActive(false);
            if (!PlayerPrefs.HasKey("publicidad") && GameObject.Find("banner").GetComponent<EasyGoogleMobileAds>())
            {
                GameObject.Find("banner").GetComponent<EasyGoogleMobileAds>().enabled = true;

            }
        }

        NivelesObject[NivelGeneral].SetActive(true);

        if (nivel - 1 > 0)
        {
            NivelesObject[NivelGeneral - 1].SetActive(true);
        }
        if (nivel - 2 > 0)
        {
            NivelesObject[NivelGeneral - 2].SetActive(true);
        }
        if (nivel - 3 > 0)
        {
            NivelesObject[NivelGeneral - 3].SetActive(false);

        }



        if (nivel + 1 < (TotalNiveles + 1))
        {
            NivelesObject[NivelGeneral + 1].SetActive(true);
        }
        if (nivel + 2 < (TotalNiveles + 1))
        {
            NivelesObject[NivelGeneral + 2].SetActive(true);
        }
        if (nivel + 3 < (TotalNiveles + 1))
        {
            NivelesObject[NivelGeneral + 3].SetActive(false);
        }

    }
    /// <summary>
    /// Colours the three star sprites from the saved star count: yellow for earned, white for not.
    /// Counts outside 0 to 3 leave the colours as they were. The texts are refreshed afterwards.
    /// </summary>
    void Next()
    {
        NivelGeneral = nivel + ((MundoSeleccionado * 10) - 10);
        if (PlayerPrefs.GetInt("estrella" + NivelGeneral.ToString()) == 3)
        {
            estrellas[0].color = Color.yellow;
            estrellas[1].color = Color.yellow;
            estrellas[2].color = Color.yellow;
        }
        else if (PlayerPrefs.GetInt("estrella" + NivelGeneral.ToString()) == 2)
        {
            estrellas[0].color = Color.yellow;
            estrellas[1].color = Color.yellow;
            estrellas[2].color = Color.white;
        }
        else if (PlayerPrefs.GetInt("estrella" + NivelGeneral.ToString()) == 1)
        {
            estrellas[0].color = Color.yellow;
            estrellas[1].color = Color.white;
            estrellas[2].color = Color.white;
        }
        else if (PlayerPrefs.GetInt("estrella" + NivelGeneral.ToString()) == 0)
        {
            estrellas[0].color = Color.white;
            estrellas[1].color = Color.white;
            estrellas[2].color = Color.white;
        }

        ActualizarTexto();



    }
    void ActualizarTexto()
    {

        // The title text index is NivelGeneral + 11 for worlds 1 to 3 and NivelGeneral + 40 for
        // world 4, so the two ranges differ.
        if (MundoSeleccionado < 4)
        {
            Titulo.text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(NivelGeneral + 11);
            
        }
        else
        {
           Titulo.text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(NivelGeneral + 40);
        }

        GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(55);
        NivelText.text = GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(55) + " " + NivelGeneral;


        Titulo.transform.localScale = new Vector3(0.4f,0.4f,0.4f);
        // The title shrinks with text length. For "RU" each axis becomes 0.4 + (0.4 - 0.05*len),
        // so 6 characters give 0.5 and 12 give 0.2. Otherwise the scale is 0.5, and above 10
        // characters it is 0.5 + (0.5 - 0.05*len), so 12 characters give 0.4 and 14 give 0.3.
        if (idioma == "RU")
        {
            Titulo.transform.localScale = new Vector3(Titulo.transform.localScale.x + (0.4f-(.05f*(Titulo.text.Length))), Titulo.transform.localScale.y + (0.4f - (.05f * (Titulo.text.Length))), Titulo.transform.localScale.z + (0.4f - (.05f * (Titulo.text.Length))));

        }
        else
        {
            Titulo.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
            if (Titulo.text.Length > 10){
                Titulo.transform.localScale = new Vector3(Titulo.transform.localScale.x + (0.5f-(.05f*(Titulo.text.Length))), Titulo.transform.localScale.y + (0.5f - (.05f * (Titulo.text.Length))), Titulo.transform.localScale.z + (0.5f - (.05f * (Titulo.text.Length))));

            }
               
        }

    }

    /// <summary>
    /// Adds the amount to the stored total right away, then starts the Update count-up from the old
    /// total. For example, 100 stored plus 30 saves 130 and counts from 100, which takes about half
    /// a second.
    /// </summary>
    public void ActualizaDiamantes(float diamantes)
    {
        PlayerPrefs.SetInt("diamantes", PlayerPrefs.GetInt("diamantes")+ (int)diamantes);
        subediamamtes = PlayerPrefs.GetInt("diamantes") - (int)diamantes;
        GetComponent<AudioSource>().Play();

        actualizandoDiamantes = true;

    }

}
