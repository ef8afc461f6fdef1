// The host's part of a level scene: the objects that Unity's scene "N" would hold, made in code and
// wired as the Inspector would wire them. Used by the example and by the tests.
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

/// <summary>
/// Each instance builds one whole level scene from nothing. The public fields keep the parts that
/// callers drive or inspect later; the other objects are made and left unreferenced.
/// </summary>
public class EscenaNivel
{
    public Camera Camara;
    public GameObject Girador, Nivel, GuardaCubos, Bloque, Player, Meta;
    public Animator Izquierda, Derecha, Arriba;
    public NuevoControlGiro Giro;
    public EstadoJuego Estado;
    public CargarGuardados Cargador;
    public BotonesPistas Pistas;

    /// <summary>
    /// Makes an empty object named nombre under padre's transform. When padre is null, the object
    /// stays at the scene root.
    /// </summary>
    public static GameObject Obj(string nombre, GameObject padre = null)
    {
        var g = new GameObject(nombre);
        if (padre) g.transform.parent = padre.transform;
        return g;
    }

    /// <summary>
    /// Each call makes one new object with a single added component of type T, and returns that
    /// component so its fields can be wired.
    /// </summary>
    public static T Con<T>(string nombre, GameObject padre = null) where T : Component => Obj(nombre, padre).AddComponent<T>();

    // A 2 x 2 x 2 block with a box collider, as the level's cubes are.
    public static GameObject Cubo(string nombre, string tag, int layer = 8)
    {
        var g = GameObject.CreatePrimitive(PrimitiveType.Cube);
        g.name = nombre;
        g.tag = tag;
        // Layer 8 is the mask that NavDirigida's side raycasts test (1 << 8), so blocks and the
        // goal are hit there. The player passes 0 and is not hit.
        g.layer = layer;
        g.transform.localScale = new Vector3(2, 2, 2);
        return g;
    }

    // The notification popup that the level and menu scripts show.
    public static NotificationExample Notificacion()
    {
        var n = Con<NotificationExample>("Notificacion");
        n.title = Con<Text>("titulo", n.gameObject);
        n.message = Con<Text>("mensaje", n.gameObject);
        n.icon = Con<Image>("icono", n.gameObject);
        // Five empty slots: ShowNotification reads icons[iconNumber], so numbers 0 to 4 give a
        // null sprite and any other number throws.
        n.icons = new Sprite[5];
        n.panel = Obj("panel", n.gameObject);
        // The popup starts hidden until ShowNotification activates the panel.
        n.panel.SetActive(false);
        return n;
    }

    /// <summary>
    /// One draggable wall: a 4 x 4 x 1 box collider at posicion, with four child sprite renderers
    /// named nombre0 to nombre3. The returned Animator is what NuevoControlGiro gets as that wall.
    /// </summary>
    Animator Pared(string nombre, Vector3 posicion)
    {
        var w = Obj(nombre);
        w.AddComponent<BoxCollider>();
        w.transform.position = posicion;
        w.transform.localScale = new Vector3(4, 4, 1);
        for (int i = 0; i < 4; i++) Con<SpriteRenderer>(nombre + i, w);
        return w.AddComponent<Animator>();
    }

    public EscenaNivel(int nivelOro)
    {
        var cam = Obj("Main Camera");
        // Tagged so that Camera.main returns it.
        cam.tag = "MainCamera";
        // A new camera looks along +z, so from z = -50 it sees the walls at z = -20 and
        // BloqueaCubo at z = -30 in front of the level at the origin.
        cam.transform.position = new Vector3(0, 0, -50);
        Camara = cam.AddComponent<Camera>();
        cam.AddComponent<Animator>();
        cam.AddComponent<NuevoSwipeManager>();

        Izquierda = Pared("Izquierda", new Vector3(-5, -8, -20));
        Derecha = Pared("Derecha", new Vector3(5, -8, -20));
        Arriba = Pared("Arriba", new Vector3(0, 10, -20));
        var bloquea = Obj("BloqueaCubo");
        bloquea.transform.position = new Vector3(0, 0, -30);
        bloquea.transform.localScale = new Vector3(40, 40, 1);
        bloquea.AddComponent<BoxCollider>().enabled = false;

        // These objects only have to exist; nothing here refers to them again.
        foreach (var n in new[] { "sombra", "Direccionador" }) Obj(n);
        Con<Button>("Salir");
        foreach (var n in new[] { "shin", "MusicGame", "BUTTON2" }) Con<AudioSource>(n);
        Con<Animator>("Blanco");
        Con<CanvasGroup>("Opciones");
        Con<CanvasGroup>("GUILevel");
        Con<Text>("movimientosText");
        Con<TextMesh>("textTutorial");
        Con<SpriteRenderer>("Click").enabled = false;
        Con<SpriteRenderer>("dedo");
        Con<MultiTextos>("TEXTOS");
        Notificacion();
        Con<EasyGoogleMobileAds>("banner");
        var ayuda = Obj("Ayuda");
        ayuda.AddComponent<Button>();
        ayuda.AddComponent<Animator>();
        ayuda.AddComponent<AudioSource>();
        ayuda.AddComponent<ayudaBoton>();
        var salir = Obj("SalirLevel");
        salir.AddComponent<Button>();
        salir.AddComponent<Animator>();
        salir.AddComponent<ExitLevel>();
        var libre = Obj("3D");
        libre.AddComponent<Button>();
        libre.AddComponent<Animator>();
        libre.AddComponent<AudioSource>();
        libre.AddComponent<Libre3D>();

        var pistas = Obj("SistemaPistas");
        pistas.AddComponent<Animator>();
        Con<CanvasGroup>("panel", pistas);
        Con<CanvasGroup>("info", pistas);
        Pistas = pistas.AddComponent<BotonesPistas>();
        Pistas.DiamantesText = Con<Text>("DiamantesPistas", pistas);
        Pistas.Titulo = Con<Text>("TituloPistas", pistas);
        Pistas.Descripcion = Con<Text>("Descripcion", pistas);
        Pistas.DescripcionPaso1 = Con<Text>("Paso1", pistas);
        Pistas.DescripcionPaso2 = Con<Text>("Paso2", pistas);
        Pistas.DescripcionPaso3 = Con<Text>("Paso3", pistas);
        Pistas.PrecioPaso2 = Con<Text>("Precio2", pistas);
        Pistas.PrecioPaso3 = Con<Text>("Precio3", pistas);

        Girador = Obj("Girador");
        Girador.AddComponent<AudioSource>();
        // A snapValue of 90 makes the snapped angles quarter turns.
        Girador.AddComponent<RotateExactlyGrid>().snapValue = 90;
        Girador.AddComponent<RotacionLibre>().enabled = false;
        Nivel = Obj("NIVEL", Girador);
        // GuardaCubos lies inside NIVEL under Girador. The search cubes that ControlRuta keeps as
        // its children, and walks back up to, therefore turn with the level.
        GuardaCubos = Obj("GuardaCubos", Nivel);
        Giro = Girador.AddComponent<NuevoControlGiro>();
        Giro.enabled = false;
        Giro.Cubo = Nivel;
        Giro.ParedIzquierda = Izquierda;
        Giro.ParedDerecha = Derecha;
        Giro.ParedArriba = Arriba;
        Giro.GradosMinimoMov = 15;
        Giro.velocidadRotacion = 10;
        Giro.VelocidadDrag = 1;
        Giro.clips = new[] { new AudioClip(), new AudioClip() };

        // After the Girador, so that the NuevoControlGiro it enables starts on the next frame.
        Estado = Con<EstadoJuego>("EstadoJuego");
        Estado.efectos = new PostProcessingProfile();
        Estado.NivelOro = nivelOro;

        // The prefabs that CargarGuardados places: Cubos[0] a block, [1] the player, [2] the goal.
        Bloque = Host.Prefab(Cubo("Bloque", "Ground"));
        Meta = Host.Prefab(Cubo("Meta", "Meta"));
        Player = Host.Prefab(Cubo("Player", "Player", 0));
        Player.GetComponent<BoxCollider>().isTrigger = true;
        // snapValue stays 1, so EditModeGridSnap.Round snaps to whole units: (1.6, 2.2, 3.7)
        // becomes (2, 2, 4).
        Player.AddComponent<EditModeGridSnap>();
        Player.AddComponent<ControlGravedad>().velocidadMov = 8;
        Player.AddComponent<SistemaPistas>();
        Player.AddComponent<NavDirigida>();
        // Maestro must stay the player's first child, since NavDirigida reads the route through
        // transform.GetChild(0). ControlRuta must also share this object with FastNav, which
        // BuscaRuta finds with GetComponent.
        var maestro = Obj("Maestro", Player);
        maestro.AddComponent<ControlRuta>().GuardaCubos = GuardaCubos;
        var nav = maestro.AddComponent<FastNav>();
        nav.Maestro = true;
        // Off until ControlRuta.BuscaRuta disables and re-enables it, which starts a search.
        nav.enabled = false;

        Cargador = Con<CargarGuardados>("CargarGuardados");
        Cargador.Cubos = new[] { Bloque, Player, Meta };
    }
}
