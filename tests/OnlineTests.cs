using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStub;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static EscenaNivel;
using Object = UnityEngine.Object;

public class OnlineTests : Prueba
{
    /// <summary>
    /// An 8-character name, "u" plus 7 hex digits of a fresh Guid, so repeated runs don't meet
    /// names already registered on the server.
    /// </summary>
    static string Unico() => "u" + Guid.NewGuid().ToString("N")[..7];
    static string T(Transform t, int i) => t.GetChild(i).GetComponent<Text>().text;

    static void Aviso(int titulo, string mensaje)
    {
        // The title must be text number titulo and the message must match exactly.
        var n = GameObject.Find("Notificacion").GetComponent<NotificationExample>();
        Assert.Equal(Texto(titulo), n.title.text);
        Assert.Equal(mensaje, n.message.text);
    }

    // A ranking row: Image with name, score and position texts, a mark and the cup.
    static GameObject Fila(string n, GameObject padre)
    {
        var f = Con<Image>(n, padre).gameObject;
        // Indexes 0 to 2 get Text and 3 and 4 get Image; tests read texts by child index and the
        // cup at child 4.
        for (int i = 0; i < 5; i++) if (i < 3) TextoUI("t" + i, f); else Con<Image>("i" + i, f);
        return f;
    }

    // The account scene: GestorBaseDatos with GestionBD and CargarNivelOnline, the panels under GestorDeDatos, the month's cube.
    static GestionBD Escena(EscenaNivel nivel = null)
    {
        // TEXTOS and the notification are created only when no level scene is passed.
        if (nivel == null) { Con<MultiTextos>("TEXTOS"); Notificacion(); }
        // The countdown renderers start off, so CuentaOnline can see them switched on.
        foreach (var n in new[] { "TiempoText", "TiempoRestante" }) Con<MeshRenderer>(n).enabled = false;
        Obj("Loading");
        Obj("CuboMes", Obj("CuboDelMes"));
        Con<TextMesh>("TextMov");
        var estilo = Obj("IniciarSesionStyle");
        TextoUI("texto", estilo);
        Obj("rueda", estilo);
        var datos = Obj("GestorDeDatos");
        var rk = Obj("Ranking", datos);
        // Ranking starts inactive, with the user's own row hidden.
        rk.SetActive(false);
        var r = rk.AddComponent<Ranking>();
        // A parentless row made into a prefab; the ranking tests expect one row per entry after
        // Cabecera in ListContent.
        r.UserPref = Host.Prefab(Fila("Fila", null));
        r.LocalUserObj = Fila("Propia", rk);
        r.LocalUserObj.SetActive(false);
        r.Aviso = Obj("Aviso", rk);
        r.AvisoRank = TextoUI("AvisoRank", rk);
        r.Contenido = Obj("ListContent", rk);
        Obj("Cabecera", r.Contenido);
        // Four distinct sprites, so Assert.Same can tell which cup a row got.
        r.Copas = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };

        var go = Obj("GestorBaseDatos");
        var c = go.AddComponent<CargarNivelOnline>();
        c.CubosPrefabsMes = new[] { Host.Prefab(Obj("m0")), Host.Prefab(Obj("m1")), Host.Prefab(Obj("m2")) };
        // With a level scene, the downloaded level uses its Player, Bloque and Meta; otherwise the
        // month prefabs are reused.
        c.CubosPrefabs = nivel != null ? new[] { nivel.Player, nivel.Bloque, nivel.Meta } : c.CubosPrefabsMes;
        c.Opciones = Obj("Reto");
        var g = go.AddComponent<GestionBD>();
        g.Notificacion = GameObject.Find("Notificacion").GetComponent<NotificationExample>();
        g.GestorDeDatos = datos;
        g.InicioSesionObj = Obj("InicioSesion", datos);
        g.RegistrarObj = Obj("Registrar", datos);
        g.RecuperarCuentaObj = Obj("Recuperar", datos);
        g.MenuObj = Obj("MenuOnline", datos);
        g.RankinObj = rk;
        InputField I(string n) => Con<InputField>(n);
        g.Usuario = I("Usuario"); g.Contra = I("Contra");
        g.UsuarioReg = I("UsuarioReg"); g.ContraReg = I("ContraReg"); g.emailReg = I("emailReg"); g.emailRec = I("emailRec");
        // Action buttons start non-interactable so a test can see the scene enable them.
        Button B(string n) { var b = Con<Button>(n); b.interactable = false; return b; }
        g.IniciarSesionBoton = B("IniciarSesion"); g.RegistrarUsuarioBoton = B("Registrarse"); g.RecuperarCuentaBoton = B("RecuperarCuenta");
        g.TiempoRestanteText = Con<TextMesh>("TiempoRestanteText");
        return g;
    }

    static void Registrar(GestionBD g, string user, string pass, string mail)
    {
        // Opens the register panel before filling its fields, presses register and runs 0.2 s for
        // the reply.
        g.GoReg();
        g.UsuarioReg.text = user; g.ContraReg.text = pass; g.emailReg.text = mail;
        g.RegistrarUsuario();
        Host.Run(0.2f);
    }

    [Fact]
    public void CuentaOnline()
    {
        Servidor.CuboMes = GameServer.NivelBase;
        var g = Escena();
        Host.Run(0.2f);
        // After 0.2 s the loading object is gone, the countdown is visible and all three buttons
        // are interactable.
        Assert.False(GameObject.Find("Loading"));
        Assert.True(GameObject.Find("TiempoRestante").GetComponent<MeshRenderer>().enabled);
        Assert.True(g.IniciarSesionBoton.interactable && g.RegistrarUsuarioBoton.interactable && g.RecuperarCuentaBoton.interactable);
        // Days left are 30 minus today's day, e.g. "18 D " on the 12th; the time after it must
        // equal the time to the next midnight within -1 to 3 seconds.
        Assert.StartsWith(30 - DateTime.Now.Day + " D ", g.TiempoRestanteText.text);
        // The countdown reaches midnight, not an hour past it.
        var resta = TimeSpan.Parse(g.TiempoRestanteText.text.Split(" D ")[1]);
        Assert.InRange((DateTime.Today.AddDays(1) - DateTime.Now - resta).TotalSeconds, -1, 3);
        // Three children are expected under CuboMes for NivelBase, and the countdown text must
        // change within a second.
        Assert.Equal(3, GameObject.Find("CuboMes").transform.childCount);
        string cuenta = g.TiempoRestanteText.text;
        Host.Run(1);
        Assert.NotEqual(cuenta, g.TiempoRestanteText.text);

        string n = Unico();
        Registrar(g, n, "clave1", n + "@correo.com");
        // Registration switches to the login panel with the name filled in and counts one created
        // account.
        Assert.True(g.InicioSesionObj.activeSelf && !g.RegistrarObj.activeSelf);
        Assert.Equal(n, g.Usuario.text);
        Assert.Equal(1, PlayerPrefs.GetInt("CuentasCreadas"));
        g.Contra.text = "clave1";
        // RemeberUser before IniciarSesion keeps name and password, which reappear in the fields
        // after Host.Reset and a rebuilt scene.
        g.RemeberUser();
        g.IniciarSesion();
        Assert.True(Host.RunUntil(() => g.MenuObj.activeSelf, 3));
        Assert.True(g.SesionIniciada);
        // idUser must be the server's id for that name; the welcome notice is text 59 with the
        // name.
        Assert.Equal(Servidor.Usuarios.Single(u => u.Nombre == n).Id, g.idUser);
        Aviso(59, n);
        g.GoInicio();
        Assert.Equal("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        SinErrores();

        Host.Reset();
        g = Escena();
        Host.Frame();
        Assert.Equal((n, "clave1"), (g.Usuario.text, g.Contra.text));
    }

    [Theory]
    [InlineData("nombre1", "clave1", "correo.com", 0, 60)]
    [InlineData("nombre1", "clave1", "a@correo", 0, 60)]
    [InlineData("", "clave1", "a@b.com", 0, 61)]
    [InlineData("nombre1", "cla", "a@b.com", 0, 62)]
    [InlineData("abcdefghijk", "clave1", "a@b.com", 0, 63)]
    [InlineData("abcd", "clave1", "a@b.com", 0, 64)]
    [InlineData("nombre1", "clave1", "a@b.com", 2, 65)]
    [InlineData("tomado", "clave1", "a@b.com", 0, 66)]
    public void RegistroRechazado(string user, string pass, string mail, int cuentas, int frase)
    {
        // Refusal per row: mail without @ or with no dot after it, 60; empty name, 61; short
        // password, 62; 11-letter name, 63; 4-letter name, 64; two accounts already created, 65; a
        // taken name, 66, seeded here.
        if (frase == 66) Servidor.AddUser(user, "otra1", "t@b.com");
        PlayerPrefs.SetInt("CuentasCreadas", cuentas);
        var g = Escena();
        // Refused again on a second press.
        for (int i = 0; i < 2; i++)
        {
            Registrar(g, user, pass, mail);
            Aviso(69, Texto(frase));
        }
        Assert.True(g.RegistrarObj.activeSelf);
        // Only the seeded account may exist for that name, so no refused row reaches the server.
        Assert.Equal(frase == 66 ? 1 : 0, Servidor.Usuarios.Count(u => u.Nombre == user));
    }

    [Theory]
    [InlineData("", 61)]
    [InlineData("mala1", 57)]
    public void LoginRechazado(string pass, int frase)
    {
        // An empty password gives text 61 and a wrong one 57; the login panel stays and no session
        // starts.
        string n = Unico();
        Servidor.AddUser(n, "buena1", n + "@correo.com");
        var g = Escena();
        g.GoLogin();
        g.Usuario.text = n; g.Contra.text = pass;
        g.IniciarSesion();
        Host.Run(1.5f);
        Aviso(69, Texto(frase));
        Assert.True(g.InicioSesionObj.activeSelf && !g.SesionIniciada);
    }

    [Theory]
    [InlineData(true, 70, 67)]
    [InlineData(false, 69, 68)]
    public void Recuperacion(bool conocido, int titulo, int frase)
    {
        string n = Unico(), mail = n + "@correo.com";
        if (conocido) Servidor.AddUser(n, "clave9", mail);
        var g = Escena();
        // EsOnline runs first. A known mail gives title 70 with text 67 and mails that address; an
        // unknown one gives 69 with 68 and leaves the button interactable.
        g.EsOnline();
        Host.Run(0.2f);
        g.GoRecu();
        g.emailRec.text = mail;
        g.RecuperarCuenta();
        Host.Run(0.2f);
        Aviso(titulo, Texto(frase));
        Assert.Equal(!conocido, g.RecuperarCuentaBoton.interactable);
        // UltimoCorreo may be null, and then the comparison is false, as the unknown row expects.
        Assert.Equal(conocido, Servidor.UltimoCorreo?["correo"] == mail);
        // The recovery mail must carry the name and stored password.
        if (conocido) Assert.Contains("'" + n + "' and your password is: 'clave9'", Servidor.UltimoCorreo["mensaje"]);
    }

    [Fact]
    public void Clasificacion()
    {
        Servidor.Ranking.Clear();
        var n = new[] { Unico(), Unico(), Unico(), Unico() };
        // Ranking keys are the ids AddUser returns, with times 00:01:00 to 00:04:00 in user order.
        for (int i = 0; i < 4; i++) Servidor.Ranking[Servidor.AddUser(n[i], "clave1", "r@b.com")] = "00:0" + (i + 1) + ":00";
        var g = Escena();
        g.nombreUsuario = n[1];
        g.GoRanking();
        var lista = GameObject.Find("ListContent").transform;
        // Five children are Cabecera plus four rows, so row i+1 holds user i with its time,
        // position i+1 and cup Copas[i].
        Assert.True(Host.RunUntil(() => lista.childCount == 5, 2));
        var r = g.RankinObj.GetComponent<Ranking>();
        for (int i = 0; i < 4; i++)
        {
            var f = lista.GetChild(i + 1);
            Assert.Equal((n[i], "00:0" + (i + 1) + ":00", "" + (i + 1)), (T(f, 0), T(f, 1), T(f, 2)));
            Assert.Same(r.Copas[i], f.GetChild(4).GetComponent<Image>().sprite);
        }
        // The current user's row, in second place at child 2, is tinted 224 grey.
        Assert.Equal((Color)new Color32(224, 224, 224, 255), lista.GetChild(2).GetComponent<Image>().color);
        var propia = r.LocalUserObj;
        // The own row shows that user's name, position 2 and cup, AvisoRank holds the name, and
        // Aviso stays hidden.
        Assert.True(propia.activeSelf && !r.Aviso.activeSelf);
        Assert.Equal((n[1], "2"), (T(propia.transform, 0), T(propia.transform, 2)));
        Assert.Same(r.Copas[1], propia.transform.GetChild(4).GetComponent<Image>().sprite);
        Assert.Equal(n[1], r.AvisoRank.text);
        // Leaving for the menu removes the rows, leaving only Cabecera.
        g.GoMenu();
        Host.Frame();
        Assert.Equal(1, lista.childCount);
        SinErrores();
    }

    [Fact]
    public void RetoDelMes()
    {
        Servidor.Reto = GameServer.NivelBase;
        Servidor.CuboMes = "1|0|0|0|";
        Servidor.Ranking.Clear();
        // A level scene whose prefabs the downloaded challenge uses.
        var e = new EscenaNivel(1);
        var g = Escena(e);
        Con<TextMesh>("MiliSec");
        // The level's state and its 3D button wait under Opciones, which the challenge shows.
        var reto = g.GetComponent<CargarNivelOnline>().Opciones;
        e.Estado.transform.parent = reto.transform;
        GameObject.Find("3D").transform.parent = reto.transform;
        e.Estado.RetoActivado = true;
        reto.SetActive(false);
        string n = Unico();
        g.idUser = Servidor.AddUser(n, "clave1", "r@b.com");
        g.nombreUsuario = n;
        Host.Run(0.2f);

        // The challenge button calls GestionBD.Reto and EstadoJuego.Reto.
        g.Reto();
        e.Estado.Reto();
        // The clock starts 3.5 s after Reto: at 1.5 s TextMov shows the countdown "2", and at 9 s
        // it reads 9 - 3.5 = 5.5 s, shown as "00:05".
        float inicio = Time.time + 3.5f;
        Host.Run(1.5f);
        // Three pieces are built under NIVEL besides the child it already had, and the account
        // panels are hidden while playing.
        Assert.Equal(3, GameObject.Find("NIVEL").transform.childCount - 1);
        Assert.True(GameObject.Find("Player") && GameObject.Find("Meta"));
        Assert.False(g.GestorDeDatos.activeSelf);
        Assert.Equal("2", e.Estado.TextMov.text);
        Host.Run(7.5f);
        Assert.Equal("00:05", e.Estado.TextMov.text);

        // A 300-pixel upward drag from the wall in ten steps, as in NivelTests.
        var p = Host.WorldToScreen(e.Camara, e.Izquierda.transform.position);
        Host.MouseDown(p.x, p.y);
        Host.Frame();
        for (int i = 1; i <= 10; i++) { Host.MouseMove(p.x, p.y + 30 * i); Host.Frame(); }
        Host.MouseUp();
        Assert.True(Host.RunUntil(() => e.Estado.nivelPasado, 10));
        // Time since the clock started; the saved record, split as minutes:seconds:milliseconds,
        // must match it within 0.04 s.
        float tiempo = Time.time - inicio;
        var lista = GameObject.Find("ListContent").transform;
        // Clearing the challenge opens the ranking with Cabecera plus the player's row.
        Assert.True(Host.RunUntil(() => lista.childCount == 2, 2));
        var record = Servidor.Ranking[g.idUser].Split(':').Select(int.Parse).ToArray();
        Assert.Equal(tiempo, record[0] * 60 + record[1] + record[2] / 1000.0, 0.04);
        Assert.True(g.GestorDeDatos.activeSelf && g.RankinObj.activeSelf && !g.MenuObj.activeSelf);
        Assert.Equal(n, T(lista.GetChild(1), 0));
        SinErrores();
    }

    [Fact]
    public void EditorCuboMes()
    {
        // The editor scene: a level whose NIVEL holds only blocks, EstadoJuego idle and no saved-level loader.
        var e = new EscenaNivel(1);
        Object.Destroy(e.GuardaCubos);
        e.Estado.enabled = false;
        e.Cargador.enabled = false;
        var piedra = Host.Prefab(Cubo("Piedra", "Piedra"));
        var editor = Con<CreadorCuboMes>("CreadorCuboMes");
        // Prefab order sets the block kind: Player 0, Piedra 1, Meta 2.
        editor.CubosPrefabs = new[] { e.Player, piedra, e.Meta };
        var pos = new[] { new Vector3(0, 2, 0), Vector3.zero, new Vector3(0, 2, 6) };
        for (int i = 0; i < 3; i++) Object.Instantiate(editor.CubosPrefabs[i], pos[i], Quaternion.identity).transform.parent = e.Nivel.transform;
        // A coin has no block kind and is not saved.
        Object.Instantiate(Host.Prefab(Cubo("Moneda", "coin")), new Vector3(0, 10, 0), Quaternion.identity).transform.parent = e.Nivel.transform;
        Host.KeyDown(KeyCode.G);
        Host.Run(0.3f);
        // G saves one kind|x|y|z| group per block in child order: Player at (0,2,0), Piedra at the
        // origin, Meta at (0,2,6); the coin adds nothing.
        Assert.Equal("0|0|2|0|1|0|0|0|2|0|2|6|", Servidor.CuboMes);

        // Destroys all four children from the last. C then rebuilds the three saved blocks with
        // their positions and tags, names Player and Meta without the clone suffix, and enables
        // NuevoControlGiro with controlGravedad.
        for (int i = 3; i >= 0; i--) Object.Destroy(e.Nivel.transform.GetChild(i).gameObject);
        Host.KeyDown(KeyCode.C);
        Host.Run(0.3f);
        var nivel = e.Nivel.transform;
        Assert.Equal(3, nivel.childCount);
        for (int i = 0; i < 3; i++) Assert.True(nivel.GetChild(i).position == pos[i] && nivel.GetChild(i).tag == editor.CubosPrefabs[i].tag);
        Assert.Equal(("Player", "Meta"), (nivel.GetChild(0).name, nivel.GetChild(2).name));
        Assert.True(e.Giro.enabled && e.Giro.controlGravedad);
        SinErrores();
    }

    [Fact]
    public void CargarGuardado()
    {
        // Relative paths now resolve against the test output folder.
        Environment.CurrentDirectory = AppContext.BaseDirectory;
        var e = new EscenaNivel(1);
        e.Estado.enabled = false; // so that only the loader enables NuevoControlGiro
        // C loads saved level 1: Player at (0,2,0), Meta at (0,2,6), four children under NIVEL.
        e.Cargador.NivelCargar = 1;
        Host.KeyDown(KeyCode.C);
        Host.Run(0.3f);
        Assert.True(GameObject.Find("Player").transform.position == new Vector3(0, 2, 0));
        Assert.True(GameObject.Find("Meta").transform.position == new Vector3(0, 2, 6));
        Assert.Equal(4, e.Nivel.transform.childCount);
        Assert.True(e.Giro.enabled && e.Giro.controlGravedad);
        SinErrores();
    }

    [Theory]
    [InlineData(false, "fb", "CHANGE NICK", "1")]
    [InlineData(false, "Google", "CHANGE NICK", "1")]
    [InlineData(true, "fb", "Ana", "4")]
    [InlineData(false, "email", null, null)]
    public void Recompensas(bool existe, string host, string nick, string nivel)
    {
        string id = Unico();
        // Rows: fb or Google without stored rewards gets CHANGE NICK and level 1, a stored record
        // gives Ana and level 4, and email gets neither.
        if (existe) Servidor.Rewards[id] = new UsuarioRewards("Ana", "ka-7", 4);
        // Only the first listed app's package is installed.
        Host.InstalledPackages.Add(Servidor.Apps[0].Paquete);
        var db = Con<GestionDB>("GestionDB");
        var am = Obj("AppManager");
        am.AddComponent<AppManager>();
        var dm = am.AddComponent<DataManager>();
        dm.Organizacion = Obj("Organizacion");
        var app = Obj("App");
        Con<Image>("imagen", app);
        var info = Obj("info", app);
        for (int i = 0; i < 3; i++) TextoUI("t" + i, info);
        dm.AppContenido = Host.Prefab(app);
        // Login runs as a coroutine; the app list fills under Organizacion with one child per
        // server app.
        db.StartCoroutine(db.Login(id, host, "Ana", "ana@correo.com"));
        var lista = dm.Organizacion.transform;
        Assert.True(Host.RunUntil(() => lista.childCount == Servidor.Apps.Count, 3));
        Assert.Equal((nick, nivel), (db.nick, db.nivel));
        // idPrisaLia matches the stored IdInterno, or null when no record exists.
        Assert.Equal(Servidor.Rewards.GetValueOrDefault(id)?.IdInterno, db.idPrisaLia);
        // The first two rows show a 1-pixel-wide icon, the install state, then name and
        // description.
        for (int i = 0; i < 2; i++)
        {
            var f = lista.GetChild(i);
            var a = Servidor.Apps[i];
            Assert.Equal(1, f.GetChild(0).GetComponent<Image>().sprite.texture.width);
            Assert.Equal((i == 0 ? "Instalado" : "No instalado", a.Nombre, a.Descripcion), (T(f.GetChild(1), 0), T(f.GetChild(1), 1), T(f.GetChild(1), 2)));
        }
        SinErrores();
    }
}
