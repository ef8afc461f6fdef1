// Test base: a fresh engine world for each test, the game server stand-in, clicks, and the menu scene
// that the host's part would load from Unity's scene "Menu".
using System;
using System.IO;
using GameServerStub;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static EscenaNivel;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a fresh instance for each test, so this constructor resets the host and the saved
/// data before every test; tests run one at a time because they share the static Host, the server
/// and the prefs file.
/// </summary>
public abstract class Prueba
{
    /// <summary>
    /// Started once per process and shared by every test.
    /// </summary>
    protected static readonly GameServer Servidor = GameServer.Start();
    /// <summary>
    /// Never reset between tests, so buttons keep taking new grid cells across tests until the
    /// count wraps at 100.
    /// </summary>
    static int siguiente;

    protected Prueba()
    {
        WWW.ServerAddress = Servidor.Address;
        Host.Reset();
        Host.Silent = true;
        // One prefs file per process in the temp folder, so test runs going on at the same time do
        // not see each other's saved values.
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "pruebas-" + Environment.ProcessId + ".prefs");
        // Every test starts with no saved keys except the language set next, which Texto's lookups
        // depend on.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("IDIOMA", "ES");
    }

    /// <summary>
    /// Needs a "TEXTOS" object with MultiTextos in the current scene; without one, Find returns
    /// null and the call throws.
    /// </summary>
    protected static string Texto(int frase) => GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(frase);

    protected static string EscenaActiva => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    // Presses the key for one frame.
    protected static void Pulsa(KeyCode tecla)
    {
        Host.KeyDown(tecla);
        // The frame lets the scripts' Update see the key go down.
        Host.Frame();
    }

    protected static void SinErrores() => Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));

    // Presses and releases the mouse over the object, as seen by the camera.
    protected static void Clic(GameObject g, Camera cam = null)
    {
        // Projects the object's position through the given camera, or Camera.main when none is
        // given, so the press lands on its collider.
        var p = Host.WorldToScreen(cam ?? Camera.main, g.transform.position);
        Host.MouseDown(p.x, p.y);
        // One frame after the press and one after the release, so scripts see each of them in a
        // frame of its own.
        Host.Frame();
        Host.MouseUp();
        Host.Frame();
    }

    // A clickable collider at its own spot in front of the cameras.
    protected static GameObject Boton(string nombre, GameObject padre = null)
    {
        var g = Obj(nombre, padre);
        // The 101st button gets the cell of the first, and so on.
        int n = siguiente++ % 100;
        // A 10 × 10 grid of cells 1.5 apart, from −7 to 6.5 on x and y at z 0; for n = 23, x = 3 ×
        // 1.5 − 7 = −2.5 and y = 2 × 1.5 − 7 = −4.
        g.transform.position = new Vector3(n % 10 * 1.5f - 7, n / 10 * 1.5f - 7, 0);
        // The collider is what a click can hit.
        g.AddComponent<BoxCollider>();
        return g;
    }

    protected static Text TextoUI(string nombre, GameObject padre = null) => Con<Text>(nombre, padre);

    // The shop: "IAP" with GestorTienda and IAPManager, its buttons and the gem counters.
    protected static GestorTienda Tienda()
    {
        var iap = Obj("IAP");
        iap.AddComponent<Animator>();
        // Eight child animators, anim0 to anim7, each under its own hijo object.
        for (int i = 0; i < 8; i++) Con<Animator>("anim" + i, Obj("hijo" + i, iap));
        var t = iap.AddComponent<GestorTienda>();
        t.DiamantesText = TextoUI("DiamantesTienda");
        t.animDiamantes = Con<Animator>("animDiamantes");
        // Each button gets a child Text named "precio"; the price checks read it through
        // GetComponentInChildren<Text>.
        Button B(string n) { var b = Con<Button>(n); TextoUI("precio", b.gameObject); return b; }
        t.Boton240 = B("240");
        t.Boton1680 = B("1680");
        t.Boton3650 = B("3650");
        t.BotonNoAds = B("NoAds");
        iap.AddComponent<IAPManager>();
        return t;
    }

    // The menu scene: MENU with SwipeMenu and salir, its 40 level buttons, worlds, options, shop and prompts.
    protected static SwipeMenu Menu()
    {
        var cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        // Both cameras sit at z −20 and look along +z, with an orthographic half-height of 10 that
        // covers the grid's y range of −7 to 6.5.
        cam.transform.position = new Vector3(0, 0, -20);
        cam.AddComponent<Camera>().orthographicSize = 10;
        cam.AddComponent<Animator>();
        var gui = Obj("CameraGUI");
        gui.transform.position = cam.transform.position;
        gui.AddComponent<Camera>().orthographicSize = 10;
        gui.AddComponent<Animator>();

        Con<MultiTextos>("TEXTOS");
        Notificacion();
        Con<EasyGoogleMobileAds>("banner");
        var musica = Obj("MUSICA");
        musica.AddComponent<AudioSource>();
        musica.AddComponent<MUSICA>();
        musica.AddComponent<ADMOB>();
        Obj("bannerHijo", musica);
        foreach (var n in new[] { "puntosmus", "musdes", "clickmenusound", "clickmenusound1", "SELECT LVL" }) Con<AudioSource>(n);
        Con<Animator>("ClickNivel").enabled = false;
        var quad = Boton("Quad");
        // The Quad keeps its grid cell but cannot be clicked, and its animator starts off.
        quad.GetComponent<BoxCollider>().enabled = false;
        quad.AddComponent<Animator>().enabled = false;
        var desbloquear = Obj("DesbloquearEstrellas");
        desbloquear.AddComponent<Animator>();
        for (int i = 0; i < 5; i++) TextoUI("d" + i, desbloquear);
        Con<TextMesh>("DiamantesText");
        Boton("cruz").AddComponent<scr>();
        Tienda();

        var menu = Obj("MENU");
        menu.AddComponent<AudioSource>();
        var m = menu.AddComponent<SwipeMenu>();
        m.TotalNiveles = 10;
        m.VelocidadTransicion = 5;
        m.cam = cam.GetComponent<Camera>();
        m.anim = Con<Animator>("animMenu");
        m.audioo = Con<AudioSource>("audioo");
        m.bloqueador = Obj("bloqueador");
        m.izquierda = Boton("Izquierda");
        m.derecha = Boton("Derecha");
        m.Titulo = Con<TextMesh>("TITULO");
        m.NivelText = Con<TextMesh>("NivelText");
        m.MundoText = Con<TextMesh>("MundoText");
        m.TotalEstrellasText = Con<TextMesh>("TotalEstrellas");
        m.TotalDiamantesText = Con<TextMesh>("TotalDiamantes");
        m.estrellas = new[] { Con<SpriteRenderer>("e1"), Con<SpriteRenderer>("e2"), Con<SpriteRenderer>("e3") };
        m.QuadFondoMenu = Con<MeshRenderer>("QuadFondoMenu");
        m.ColoresNivel = new[] { Color.red, Color.cyan, Color.yellow, Color.white };
        // Diamante is registered as a prefab that the menu can spawn copies of.
        m.Diamantes = Host.Prefab(Con<Animator>("Diamante").gameObject);
        m.SaltrNivel = Boton("SaltarNivel");
        m.SaltrNivel.AddComponent<DesbloquearNivelPorBoton>();
        m.mundosObject = new GameObject[4];
        for (int i = 0; i < 4; i++) { m.mundosObject[i] = Obj("mundo" + (i + 1)); m.mundosObject[i].SetActive(false); }
        m.EfectosMenu = new GameObject[6];
        for (int i = 0; i < 6; i++) m.EfectosMenu[i] = Obj("efecto" + i);
        Con<MeshRenderer>("fondo", m.EfectosMenu[0]);
        // Effects 1 and 5 carry a particle system themselves; effect 3 has one on a child.
        foreach (int i in new[] { 1, 5 }) m.EfectosMenu[i].AddComponent<ParticleSystem>();
        Con<ParticleSystem>("particulas", m.EfectosMenu[3]);

        m.SelMundoObj = Obj("SeleccionMundo");
        var mundos = Obj("Mundos", m.SelMundoObj);
        mundos.AddComponent<AudioSource>();
        for (int i = 1; i <= 4; i++)
        {
            var b = Boton("MUNDO" + i, mundos);
            b.AddComponent<Animator>();
            b.AddComponent<SeleccionMundo>().MundoNum = i;
        }
        m.SelMundoObj.SetActive(false);
        var botonMundos = Boton("BotonMundos");
        Con<TextMesh>("numero", botonMundos);
        botonMundos.AddComponent<BotonMundosMenu>();

        // 41 slots, so each level's number is its index; slot 0 stays null.
        m.NivelesObject = new GameObject[41];
        for (int i = 1; i <= 40; i++)
        {
            var b = Boton("Nivel" + i);
            b.AddComponent<Animator>();
            b.AddComponent<SimpleRotator>().enabled = false;
            Obj("icono", b);
            Con<Animator>("candado", b);
            // Each level button loads the scene named after its number, "1" to "40", and starts
            // inactive.
            b.AddComponent<SelectLevel>().NombreEscena = i.ToString();
            b.SetActive(false);
            m.NivelesObject[i] = b;
        }

        var opciones = Obj("OPCIONES");
        opciones.AddComponent<Animator>();
        opciones.AddComponent<AudioSource>();
        opciones.AddComponent<MeshCollider>().enabled = false;
        // The options panel sits at z 50, behind the buttons, with its mesh collider off.
        opciones.transform.position = new Vector3(0, 0, 50);
        opciones.AddComponent<Opciones>().Bloqueador = Obj("BloqueadorOpciones");
        Boton("heagonoMenu");
        Boton("rombo").AddComponent<Animator>();
        foreach (var n in new[] { "Contactar", "flechaBlanca", "Configuracion", "tic", "X", "IDIOMA", "Reiniciar", "flechaIdioma" }) Boton(n);
        Con<Animator>("QuadSalir");
        foreach (var n in new[] { "SI", "NO" }) Boton(n);
        var s = menu.AddComponent<salir>();
        s.izquierda = m.izquierda.GetComponent<Collider>();
        s.derecha = m.derecha.GetComponent<Collider>();
        s.Bloqueador = Obj("BloqueadorSalir");
        // The exit blocker's collider starts off.
        s.Bloqueador.AddComponent<BoxCollider>().enabled = false;
        return m;
    }
}
