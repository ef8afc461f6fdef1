// Jobs 11-15 and 29: playing a level, two blocks, event button, free 3D view, tutorial, keyboard turning.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static EscenaNivel;

public class NivelTests : Prueba
{
    // Loads the level scene "nombre", which the host builds with EscenaNivel.
    static EscenaNivel Escena(int oro, string nombre = "1")
    {
        EscenaNivel e = null;
        // The loader is set before LoadScene and e is returned right after it, so e is non-null
        // only if the host builds that named scene inside the call.
        Host.SceneLoader = n => { if (n == nombre) e = new EscenaNivel(oro); };
        SceneManager.LoadScene(nombre);
        return e;
    }

    static GameObject Pon(GameObject prefab, float x, float y, float z, string nombre = null)
    {
        // Places an unrotated copy under NIVEL and renames it, since Instantiate appends "(Clone)"
        // and tests find objects by name; a given name tells two copies of one prefab apart.
        var g = Object.Instantiate(prefab, new Vector3(x, y, z), Quaternion.identity);
        g.transform.parent = GameObject.Find("NIVEL").transform;
        g.name = nombre ?? prefab.name;
        return g;
    }

    // A block with the player on it; dragging the left wall up drops the player onto "destino".
    // The scene holds its blocks, so its NuevoControlGiro is on from the start.
    static GameObject Nivel(EscenaNivel e, GameObject destino)
    {
        // Block at the origin, player 2 units above it, destination at (0, 2, 6); the placed
        // destination is returned.
        Pon(e.Bloque, 0, 0, 0);
        Pon(e.Player, 0, 2, 0);
        e.Giro.enabled = true;
        return Pon(destino, 0, 2, 6);
    }

    // Holds the wall, moves the mouse by (dx, dy) a frame, then releases it.
    static void Arrastra(EscenaNivel e, float dx, float dy, int pasos = 10)
    {
        // Offsets grow with i from the first point, so the pointer ends dx·pasos, dy·pasos away:
        // the default (0, 30) drags 300 pixels up, while 4 steps drag 120.
        var p = Host.WorldToScreen(e.Camara, e.Izquierda.transform.position);
        Host.MouseDown(p.x, p.y);
        Host.Frame();
        for (int i = 1; i <= pasos; i++)
        {
            Host.MouseMove(p.x + dx * i, p.y + dy * i);
            Host.Frame();
        }
        Host.MouseUp();
        Host.Frame();
    }

    static void Orientado(Transform t, float x, float y, float z)
    {
        // Compares where up and forward point instead of Euler angles, since one rotation has
        // several Euler triples; 0.01 is the allowed distance between unit vectors.
        var q = Quaternion.Euler(x, y, z);
        Assert.True((t.rotation * Vector3.up - q * Vector3.up).magnitude < 0.01f && (t.rotation * Vector3.forward - q * Vector3.forward).magnitude < 0.01f, t.name + " " + t.eulerAngles);
    }

    static Vector3 Pos(string nombre) => GameObject.Find(nombre).transform.position;

    [Fact]
    public void JugarNivel()
    {
        // One drag makes one move and the player lands at (0, -4, 2). With NivelOro 1 that move
        // earns 3 stars and 24 diamonds on a first clear, then loading follows with Menu as the
        // target.
        var e = Escena(1);
        Nivel(e, e.Meta);
        Host.Run(0.5f);
        Arrastra(e, 0, 30);
        Assert.Equal(1, e.Estado.Movimientos);
        Assert.True(Host.RunUntil(() => e.Estado.nivelPasado));
        Assert.True(Pos("Player") == new Vector3(0, -4, 2), Pos("Player").ToString());
        Assert.Equal(3, PlayerPrefs.GetInt("estrella1"));
        Assert.Equal(24, PlayerPrefs.GetInt("diamantes"));
        Assert.Equal(1, PlayerPrefs.GetInt("des1"));
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "loading"));
        Assert.Equal("Menu", PlayerPrefs.GetString("Carga"));
        SinErrores();
    }

    // NivelOro 4: silver from 6 moves, bronze from 8. Replays of level 1 after a first clear of level 2.
    [Fact]
    public void EstrellasYDiamantes()
    {
        int diamantes = 0;
        // Each tuple is level, moves, stars and diamonds gained, against a running total: 8 per
        // newly earned star. A first clear with 2 stars gives 16, a later 8-move run keeps the
        // best 2 and gives 0, and 5 moves lifts it to 3 for 8 more.
        foreach (var (nivel, movs, estrellas, gana) in new[] { ("2", 6, 2, 16), ("1", 8, 1, 8), ("1", 7, 2, 8), ("1", 8, 2, 0), ("1", 5, 3, 8) })
        {
            var e = Escena(4, nivel);
            Nivel(e, e.Meta);
            Host.Frame();
            // Sets the count and calls LevelPasado directly instead of dragging.
            e.Estado.Movimientos = movs;
            e.Estado.LevelPasado();
            diamantes += gana;
            Assert.Equal(estrellas, PlayerPrefs.GetInt("estrella" + nivel));
            Assert.Equal(diamantes, PlayerPrefs.GetInt("diamantes"));
        }
    }

    [Fact]
    public void AyudaSeEnciende()
    {
        var e = Escena(2);
        Nivel(e, e.Meta);
        Host.Frame();
        var ayuda = GameObject.Find("Ayuda").GetComponent<Animator>();
        // Counts from 0 to 12 through SumaMov, clearing activado before each call so each recorded
        // number is the move that set it.
        List<int> Luces()
        {
            var l = new List<int>();
            e.Estado.Movimientos = 0;
            for (int i = 1; i <= 12; i++)
            {
                ayuda.SetBool("activado", false);
                e.Estado.SumaMov();
                if (ayuda.GetBool("activado")) l.Add(i);
            }
            return l;
        }
        // With NivelOro 2 the help lights at moves 4, 6, 8 and 10; in world 3, or in world 1 at
        // general level 20, it never lights.
        Assert.Equal(new[] { 4, 6, 8, 10 }, Luces());
        PlayerPrefs.SetInt("MundoSeleccionado", 3);
        Assert.Empty(Luces());
        PlayerPrefs.SetInt("MundoSeleccionado", 1);
        PlayerPrefs.SetInt("LevelGeneral", 20);
        Assert.Empty(Luces());
    }

    // A drag of 12 degrees (below GradosMinimoMov 15) commits nothing; a turn around y is not counted.
    [Fact]
    public void ArrastresSinMovimiento()
    {
        var e = Escena(1);
        Nivel(e, e.Meta);
        Host.Run(0.5f);
        // Four steps of 30 pixels stay below the minimum, and the level must not turn at all.
        Arrastra(e, 0, 30, 4);
        Host.Run(1);
        Assert.Equal(0, e.Estado.Movimientos);
        Orientado(e.Nivel.transform, 0, 0, 0);
        // A horizontal drag turns the level 90 degrees around y, yet counts no move, leaves the
        // player in place and does not clear the level.
        Arrastra(e, -30, 0);
        Host.Run(2);
        Assert.Equal(0, e.Estado.Movimientos);
        Orientado(e.Nivel.transform, 0, 90, 0);
        Assert.True(Pos("Player") == new Vector3(0, 2, 0), Pos("Player").ToString());
        Assert.False(e.Estado.nivelPasado);
    }

    [Fact]
    public void DosBloques()
    {
        var e = Escena(1);
        // A second player built by hand, with its own Direccionador and sharing e.Giro, which then
        // reports DoblePlayer.
        var p2 = Cubo("Player2", "Player", 0);
        p2.GetComponent<BoxCollider>().isTrigger = true;
        p2.AddComponent<EditModeGridSnap>();
        var g2 = p2.AddComponent<ControlGravedad2>();
        g2.velocidadMov = 8;
        g2.giro = e.Giro;
        g2.Direccionador = Obj("Direccionador2");
        Host.Prefab(p2);
        Pon(e.Bloque, 0, 0, 0);
        Pon(e.Bloque, 4, 0, 0);
        Pon(e.Player, 0, 2, 0, "Player1");
        Pon(p2, 4, 2, 0, "Player2");
        // The first turn lays both blocks on plain blocks, the second on the goals.
        Pon(e.Bloque, 0, 2, 6);
        Pon(e.Bloque, 4, 2, 10);
        Pon(e.Meta, 0, 8, 4);
        Pon(e.Meta, 4, 8, 8);
        e.Giro.enabled = true;
        Host.Run(0.5f);
        Assert.True(e.Giro.DoblePlayer);
        Arrastra(e, 0, 30);
        // Player 1 is ready first; 0.2 s later player 2 is still not, and it ends farther down, at
        // y -8 against -4.
        Assert.True(Host.RunUntil(() => e.Giro.readyPlayer1));
        Host.Run(0.2f);
        Assert.False(e.Giro.readyPlayer2);
        Assert.True(Host.RunUntil(() => e.Giro.readyPlayer2));
        Host.Run(1);
        Assert.True(Pos("Player1") == new Vector3(0, -4, 2) && Pos("Player2") == new Vector3(4, -8, 2));
        Assert.False(e.Estado.nivelPasado);
        Arrastra(e, 0, 30);
        // The second drag lands both on their goals, checked within 0.1 units.
        Assert.True(Host.RunUntil(() => e.Estado.nivelPasado));
        Assert.True(Vector3.Distance(Pos("Player1"), new Vector3(0, -6, -4)) < 0.1f && Vector3.Distance(Pos("Player2"), new Vector3(4, -6, -8)) < 0.1f);
        SinErrores();
    }

    [Fact]
    public void BotonDeEvento()
    {
        var e = Escena(1);
        // A Ground-tagged cube whose ActivarAnimacion drives its own Animator becomes the
        // destination.
        var b = Cubo("Evento", "Ground");
        b.AddComponent<AudioSource>();
        b.AddComponent<ActivarAnimacion>().anim = b.AddComponent<Animator>();
        b = Nivel(e, Host.Prefab(b));
        // Drives the online account scene against the in-process GameServerStub: registration,
        // login, password recovery, the ranking, the monthly challenge, the month cube editor,
        // loading a saved level and app rewards. Escena builds that scene by hand. It wires
        // GestionBD, CargarNivelOnline and Ranking to panels, input fields and buttons, and can
        // reuse an EscenaNivel's prefabs so that a downloaded level can be played. Each test first
        // seeds Servidor's users, ranking, rewards or level strings. It then calls GestionBD's
        // panel and action methods in the order a player would, runs the host, and checks both the
        // UI and what Servidor now holds.
        var anim = b.GetComponent<Animator>();
        Host.Run(0.5f);
        // Cyan before the turn; the drag sets EVENTO and fires only the evento trigger, and the
        // camera's size drops below 14.
        Assert.Equal(Color.cyan, b.GetComponent<Renderer>().material.color);
        Arrastra(e, 0, 30);
        Assert.True(Host.RunUntil(() => e.Giro.EVENTO));
        Assert.Equal(new[] { "evento" }, anim.Triggers);
        Host.Run(2);
        Assert.True(e.Camara.orthographicSize < 14);
        // Jumping to that state ends the event: EVENTO clears, the cube turns red and its
        // BoxCollider is gone, which Unity's bool conversion reports as false.
        anim.Play("New State 0");
        Host.Frame();
        Assert.False(e.Giro.EVENTO);
        Assert.Equal(Color.red, b.GetComponent<Renderer>().material.color);
        Assert.False(b.GetComponent<BoxCollider>());
        SinErrores();
    }

    [Fact]
    public void Vista3DLibre()
    {
        var e = Escena(1);
        Nivel(e, e.Meta);
        Host.Run(0.5f);
        var libre = GameObject.Find("3D").GetComponent<Libre3D>();
        Button Boton(string n) => GameObject.Find(n).GetComponent<Button>();
        // Giro3D switches free view on: Salir and Ayuda stop being interactable, and a drag on the
        // wall counts no move.
        libre.Giro3D();
        Assert.False(Boton("Salir").interactable || Boton("Ayuda").interactable);
        Arrastra(e, 0, 30);
        Assert.Equal(0, e.Estado.Movimientos);
        var p = Host.WorldToScreen(e.Camara, e.Izquierda.transform.position);
        Host.MouseDown(p.x, p.y);
        Host.Frame();
        // A touch moved 100 pixels up tilts the Girador 15 degrees around x.
        Host.Touches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(0, 100) });
        Host.Frame();
        Orientado(e.Girador.transform, 15, 0, 0);
        // Switching off restores both buttons, clears BloqueoGENERAL and Rotacion3D, and after 2 s
        // returns the Girador to identity.
        libre.Giro3D();
        Host.Run(2);
        Assert.True(Boton("Salir").interactable && Boton("Ayuda").interactable);
        Assert.False(e.Giro.BloqueoGENERAL || e.Estado.Rotacion3D);
        Orientado(e.Girador.transform, 0, 0, 0);
        SinErrores();
    }

    [Fact]
    public void Tutorial()
    {
        // primeraPartida 1 starts the tutorial, and the destination is a plain block instead of
        // the goal.
        PlayerPrefs.SetInt("primeraPartida", 1);
        var e = Escena(1);
        Nivel(e, e.Bloque);
        var texto = GameObject.Find("textTutorial").GetComponent<TextMesh>();
        var click = GameObject.Find("Click").GetComponent<SpriteRenderer>();
        Host.Frame();
        Assert.Equal(Texto(8), texto.text);
        Assert.False(GameObject.Find("Ayuda").GetComponent<Button>().enabled);
        // A drag during texts 8 and 9 counts no move; each text waits for the click sprite and
        // moves on only after it is clicked.
        Arrastra(e, 0, 30);
        Assert.Equal(0, e.Estado.Movimientos);
        foreach (int frase in new[] { 8, 9 })
        {
            Assert.Equal(Texto(frase), texto.text);
            Assert.True(Host.RunUntil(() => click.enabled));
            Clic(click.gameObject);
            Assert.True(Host.RunUntil(() => texto.text != Texto(frase)));
        }
        Assert.Equal(Texto(10), texto.text);
        // At text 10 the drag counts, then text 85 shows, primeraPartida is reset to 0 and the
        // help button is enabled again.
        Arrastra(e, 0, 30);
        Assert.Equal(1, e.Estado.Movimientos);
        Assert.True(Host.RunUntil(() => texto.text == Texto(85)));
        Assert.True(Host.RunUntil(() => PlayerPrefs.GetInt("primeraPartida") == 0));
        Assert.True(GameObject.Find("Ayuda").GetComponent<Button>().enabled);
        SinErrores();
    }

    // A turns level and camera; W during the turn is ignored; Q turns around y without counting a move.
    [Fact]
    public void GiroConTeclas()
    {
        var e = Escena(1);
        Nivel(e, e.Meta);
        // A keyboard Girador and a GirarCam, each turning its own child cube; only the Girador
        // reads the camera's NuevoSwipeManager.
        var g = Con<Girador>("Teclas");
        g.Cubo = Obj("CuboTeclas", g.gameObject);
        g.swipe = e.Camara.GetComponent<NuevoSwipeManager>();
        g.Rotation_Smoothness = 10;
        var c = Con<GirarCam>("Camara3D");
        c.Cubo = Obj("CuboCam", c.gameObject);
        c.duracion = 0.5f;
        Host.Frame();
        Pulsa(KeyCode.A);
        // W is pressed while A's turn is running (Deteccion is set); after 2.5 s only one move
        // counts and both cubes sit at 90 degrees around z.
        Pulsa(KeyCode.W);
        Assert.True(g.swipe.Deteccion);
        Host.Run(2.5f);
        Assert.Equal(1, e.Estado.Movimientos);
        Orientado(g.Cubo.transform, 0, 0, 90);
        Orientado(c.Cubo.transform, 0, 0, 90);
        // Q adds 90 degrees around y to that orientation without counting a second move.
        Host.KeyDown(KeyCode.Q);
        Host.Run(2.5f);
        Assert.Equal(1, e.Estado.Movimientos);
        Orientado(g.Cubo.transform, 0, 90, 90);
        SinErrores();
    }
}
