// Jobs 16 (hints), 17 (leave a level) and 18 (retry a level) on a small level of scene "5".
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static EscenaNivel;

public class PistasTests : Prueba
{
    /// <summary>
    /// Level helpers for the scene now loaded; Nivel's loader replaces this object on every load of
    /// scene "5", so the retry tests tell a reload from none by comparing references.
    /// </summary>
    EscenaNivel e;
    GameObject p;
    /// <summary>
    /// Read anew on each use from the player's first child, so it follows p, which only Nivel sets.
    /// </summary>
    ControlRuta Ruta => p.transform.GetChild(0).GetComponent<ControlRuta>();
    /// <summary>
    /// PlayerPrefs.GetInt gives 0 for a missing key, so a balance that was never set reads as 0.
    /// </summary>
    static int Diamantes => PlayerPrefs.GetInt("diamantes");
    static int Anuncios => EasyGoogleMobileAds.GetInterstitialManager().Shown;
    static Animator Anim(string nombre) => GameObject.Find(nombre).GetComponent<Animator>();
    /// <summary>
    /// Rounds each coordinate and joins them, so (5.999, 2.001, 0) compares as "6,2,0" without
    /// float noise.
    /// </summary>
    static string Pos(GameObject g) => string.Join(",", new[] { g.transform.position.x, g.transform.position.y, g.transform.position.z }.Select(Mathf.RoundToInt));

    // The block at (0,2,0) reaches the goal at (0,6,12) in five quarter turns: +x, +z, -x, +y, +z.
    static readonly (int, int, int, int)[] Cubos = { (0, 0, 0, 0), (1, 0, 2, 0), (0, 8, 2, 0), (0, 6, 2, 8), (0, -2, 2, 6), (0, 0, 8, 6), (2, 0, 6, 12) };

    // A closed box of blocks on every spot with |x|, |y| or |z| = 6, three blocks inside, the block
    // at (0,-4,0) and the goal at (-4,4,-4): the route has a step up beside a block.
    static (int, int, int, int)[] Caja()
    {
        // Range(-3, 7) yields -3 to 3, so r holds the seven even coordinates -6, -4, …, 6.
        var r = Enumerable.Range(-3, 7).Select(i => i * 2).ToArray();
        // Of the 7 × 7 × 7 = 343 spots, the 5 × 5 × 5 = 125 with every coordinate inside ±4 drop
        // out, leaving a shell of 218 type-0 blocks.
        var caja = from x in r from y in r from z in r where Math.Max(Math.Abs(x), Math.Max(Math.Abs(y), Math.Abs(z))) == 6 select (0, x, y, z);
        return caja.Concat(new[] { (0, 2, -4, 0), (0, -2, 2, 2), (0, 4, 0, -2), (1, 0, -4, 0), (2, -4, 4, -4) }).ToArray();
    }

    /// <summary>
    /// Cubos[..^1] drops the last tuple, the goal at (0,6,12), leaving a level with nothing for the
    /// search to reach.
    /// </summary>
    void Nivel(bool meta = true) => Nivel(meta ? Cubos : Cubos[..^1]);

    void Nivel((int, int, int, int)[] cubos)
    {
        // Find("Player") right after LoadScene relies on this loader having built the level by
        // then; any scene other than "5" gets nothing from it.
        Host.SceneLoader = n =>
        {
            if (n != "5") return;
            e = new EscenaNivel(4);
            // The shop, the retry button and the ads on MUSICA, then the level's blocks under NIVEL.
            Tienda();
            Con<Reintentar>("Reintentar");
            Obj("bannerHijo", Con<ADMOB>("MUSICA").gameObject);
            var prefabs = new[] { e.Bloque, e.Player, e.Meta };
            // Each tuple's first value indexes prefabs (0 block, 1 player, 2 goal) and the other
            // three give the world position.
            foreach (var (t, x, y, z) in cubos)
            {
                var g = UnityEngine.Object.Instantiate(prefabs[t], new Vector3(x, y, z), Quaternion.identity);
                g.transform.parent = e.Nivel.transform;
                // Named so that Find("Player") and the game's lookups find them; blocks keep their
                // clone names.
                if (t > 0) g.name = t == 1 ? "Player" : "Meta";
            }
            // Giro is switched on only once every block is placed; later checks see whether the
            // hint panel left it on or off.
            e.Giro.enabled = true;
        };
        SceneManager.LoadScene("5");
        p = GameObject.Find("Player");
        Host.Run(0.5f);
    }

    // The help button: the panel opens and fills in once the route search is over.
    void Ayuda()
    {
        GameObject.Find("Ayuda").GetComponent<ayudaBoton>().Ayuda();
        // Fails here if the route search has not finished within the limit of 5.
        Assert.True(Host.RunUntil(() => Ruta.CaminoPreparado, 5));
    }

    [Fact]
    public void PistaTresCobraYResuelveElNivel()
    {
        Nivel();
        // Exactly the Pista3 charge of 5 × 17, so the balance after the clear shows only the
        // reward.
        PlayerPrefs.SetInt("diamantes", 85);
        Ayuda();
        Assert.True(e.Pistas.PistasAbiertas);
        Assert.Contains("in", Anim("SistemaPistas").Triggers);
        Assert.Equal(string.Format(Texto(105), 5), e.Pistas.Titulo.text);
        Assert.Equal(string.Format(Texto(108), 2), e.Pistas.DescripcionPaso2.text);
        // Half route (5 + 1) / 2 * 9; the whole route shown as 5 steps * (5 + 1) * 17 / NivelOro 4.
        Assert.Equal(("85", "27", "127"), (e.Pistas.DiamantesText.text, e.Pistas.PrecioPaso2.text, e.Pistas.PrecioPaso3.text));
        // Leaving the panel switches Giro back on.
        e.Pistas.Salir(1);
        Assert.False(e.Pistas.PistasAbiertas);
        Assert.True(e.Giro.enabled);

        Host.Run(0.5f);
        Ayuda();
        e.Pistas.Pista3();
        // The hint walks the whole route itself; the test only waits for the level to count as
        // passed.
        Assert.True(Host.RunUntil(() => e.Estado.nivelPasado, 15));
        // Charged level 5 x 17 = 85, then 24 gems for three stars on a first clear.
        Assert.Equal(24, Diamantes);
        // One move per route entry.
        Assert.Equal(5, e.Estado.Movimientos);
        SinErrores();
    }

    [Fact]
    public void PistaTresSubeJuntoAUnBloque()
    {
        Nivel(Caja());
        PlayerPrefs.SetInt("diamantes", 85);
        Ayuda();
        // Up beside (2,-4,0), then to the first spot that touches the goal; the rays pass the block's own box.
        Assert.Equal("0,4,0 -4,4,0 -4,4,-2", string.Join(" ", Ruta.rutas.Select(Pos)));
        // The spot straight above the player is never among the searched routes.
        Assert.DoesNotContain(new Vector3(0, -2, 0), Ruta.TodasLasRutas);
        e.Pistas.Pista3();
        Assert.True(Host.RunUntil(() => e.Estado.nivelPasado, 15));
        Assert.Equal(4, e.Estado.Movimientos);
        SinErrores();
    }

    [Theory]
    [InlineData(1, 16, 3)]
    [InlineData(2, 27, 2)]
    public void PistaCobraYAvanzaSusPasos(int pista, int precio, int pasos)
    {
        Nivel();
        // A balance of exactly the price makes the later check for 0 prove that the whole price
        // and no more was taken: 16 for hint 1, 27 for hint 2.
        PlayerPrefs.SetInt("diamantes", precio);
        Ayuda();
        var sistema = p.GetComponent<SistemaPistas>();
        (pista == 1 ? (Action)e.Pistas.Pista1 : e.Pistas.Pista2)();
        // Finished once the player has moved and SistemaPistas has dropped Empezar.
        Assert.True(Host.RunUntil(() => e.Estado.Movimientos > 0 && !sistema.Empezar, 15));
        Assert.Equal(0, Diamantes);
        Assert.Equal(pasos, e.Estado.Movimientos);
        // rutas is zero-based: after 2 steps the player stands on rutas[1], "6,2,6".
        Assert.Equal(Pos(Ruta.rutas[pasos - 1]), Pos(p));
        Assert.False(e.Estado.nivelPasado);

        Ayuda();
        // The title counts the steps left: 5 − 3 = 2 after hint 1, 5 − 2 = 3 after hint 2.
        Assert.Equal(string.Format(Texto(105), 5 - pasos), e.Pistas.Titulo.text);
        SinErrores();
    }

    [Fact]
    public void PocosDiamantesAbrenLaTiendaSinCobrar()
    {
        Nivel();
        // One gem short of the 27 that hint 2 costs.
        PlayerPrefs.SetInt("diamantes", 26);
        Ayuda();
        e.Pistas.Pista2();
        Assert.True(Host.RunUntil(() => Ruta.CaminoPreparado, 5));
        Host.Run(1);
        Assert.Contains("abirtienda", Anim("IAP").Triggers);
        Assert.Equal(Texto(121), GameObject.Find("Notificacion").GetComponent<NotificationExample>().message.text);
        Assert.Equal(26, Diamantes);
        Assert.Equal(0, e.Estado.Movimientos);
        // Unlike Salir in the first test, the refused purchase leaves Giro off.
        Assert.False(e.Giro.enabled);
        Assert.False(p.GetComponent<SistemaPistas>().Empezar);
        SinErrores();
    }

    [Theory]
    [InlineData("MundoSeleccionado", 3)]
    [InlineData("LevelGeneral", 20)]
    public void SinPistasEnElMundo3NiEnElNivel20(string clave, int valor)
    {
        Nivel();
        PlayerPrefs.SetInt(clave, valor);
        // Ayuda() is not used, because it asserts that a route gets prepared.
        GameObject.Find("Ayuda").GetComponent<ayudaBoton>().Ayuda();
        Host.Run(1);
        var aviso = GameObject.Find("Notificacion").GetComponent<NotificationExample>();
        Assert.True(aviso.panel.activeSelf);
        Assert.Equal(Texto(122), aviso.message.text);
        Assert.False(e.Pistas.PistasAbiertas);
        Assert.Equal(0, e.GuardaCubos.transform.childCount);
        Assert.True(e.Giro.enabled);
        SinErrores();
    }

    [Fact]
    public void LaBusquedaAcabaConLaRutaHastaLaMetaOSinRuta()
    {
        Nivel();
        PlayerPrefs.SetInt("diamantes", 100);
        Ayuda();
        Assert.True(Ruta.Fin && Ruta.meta);
        // With a route found, raices and SinCamino hold the same value.
        Assert.Equal(Ruta.raices, Ruta.SinCamino);
        // The last entry, (0,6,10), is one block short of the goal at (0,6,12) along z.
        Assert.Equal("6,2,0 6,2,6 0,2,6 0,6,6 0,6,10", string.Join(" ", Ruta.rutas.Select(Pos)));
        // Opening the panel and searching costs nothing.
        Assert.Equal(100, Diamantes);

        // Reloading also re-finds the player, so Ruta reads the new level.
        Nivel(meta: false);
        Ayuda();
        Assert.True(Ruta.Fin && !Ruta.meta);
        Assert.Empty(Ruta.rutas);
        Assert.Equal(string.Format(Texto(105), 0), e.Pistas.Titulo.text);
        SinErrores();
    }

    [Fact]
    public void EscapeDosVecesSaleAlMenuYCierraLasPistas()
    {
        Nivel();
        Ayuda();
        Pulsa(KeyCode.Escape);
        // The first Escape only plays the warning trigger "1".
        Assert.Contains("1", Anim("SalirLevel").Triggers);
        Host.Run(2.5f);
        // 2.5 s after the first press still counts as a double press, while the next test's 3.5 s
        // does not.
        Pulsa(KeyCode.Escape);
        Assert.False(e.Pistas.PistasAbiertas);
        Assert.Contains("salir", Anim("Blanco").Triggers);
        Host.Run(1);
        Assert.Equal("loading", SceneManager.GetActiveScene().name);
        Assert.Equal("Menu", PlayerPrefs.GetString("Carga"));
        SinErrores();
    }

    [Fact]
    public void EscapeTrasMasDeTresSegundosSoloAvisa()
    {
        Nivel();
        Pulsa(KeyCode.Escape);
        Host.Run(3.5f);
        Pulsa(KeyCode.Escape);
        Host.Run(2);
        Assert.Equal("5", SceneManager.GetActiveScene().name);
        // Both presses only warned: "1" fired twice and the Blanco fade never started.
        Assert.Equal(2, Anim("SalirLevel").Triggers.Count(t => t == "1"));
        Assert.Empty(Anim("Blanco").Triggers);
        SinErrores();
    }

    [Fact]
    public void ReintentarRecargaYMuestraUnAnuncioAlSeptimo()
    {
        // The first retry raises the counter to 6; the second wraps it to 0 and shows one
        // interstitial.
        PlayerPrefs.SetInt("contadorpubli", 5);
        Nivel();
        int vistos = Anuncios;
        var antes = e;
        GameObject.Find("Reintentar").GetComponent<Reintentar>().Reintentarlo();
        // A new EscenaNivel means the loader ran again, so the scene was reloaded.
        Assert.NotSame(antes, e);
        Assert.Equal("5", SceneManager.GetActiveScene().name);
        Assert.Equal((6, vistos), (PlayerPrefs.GetInt("contadorpubli"), Anuncios));
        Host.Run(0.5f);
        GameObject.Find("Reintentar").GetComponent<Reintentar>().Reintentarlo();
        Assert.Equal((0, vistos + 1), (PlayerPrefs.GetInt("contadorpubli"), Anuncios));
        SinErrores();
    }

    [Fact]
    public void ReintentarNoRecargaUnNivelPasadoNiCuentaSinPublicidad()
    {
        PlayerPrefs.SetInt("contadorpubli", 6);
        Nivel();
        int vistos = Anuncios;
        var antes = e;
        // A passed level blocks the retry: no reload, and the counter stays at 6.
        e.Estado.nivelPasado = true;
        GameObject.Find("Reintentar").GetComponent<Reintentar>().Reintentarlo();
        Assert.Same(antes, e);
        Assert.Equal(6, PlayerPrefs.GetInt("contadorpubli"));

        e.Estado.nivelPasado = false;
        // With publicidad set the retry reloads but neither counts nor shows an ad, although at 6
        // it would otherwise wrap with an interstitial.
        PlayerPrefs.SetInt("publicidad", 1);
        GameObject.Find("Reintentar").GetComponent<Reintentar>().Reintentarlo();
        Assert.NotSame(antes, e);
        Assert.Equal((6, vistos), (PlayerPrefs.GetInt("contadorpubli"), Anuncios));
        SinErrores();
    }
}
