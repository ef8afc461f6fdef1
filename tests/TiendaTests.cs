// Jobs 8 (options), 9 (sound), 19 (shop), 20 (ads), 21 (rate prompt) and 28 (daily bonus wheel), in the menu scene.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static EscenaNivel;

public class TiendaTests : Prueba
{
    // A fresh app start: the store controller is static and outlives earlier tests' scenes.
    public TiendaTests()
    {
        // Setting the private static field to null through reflection makes IAPManager set up its
        // store again, as on a fresh launch.
        typeof(IAPManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // Keyed by product ID; the shop test expects these on the buttons in the order 240, 1680,
        // 3650, no ads.
        UnityPurchasing.Prices["pack240"] = "0,99 €";
        UnityPurchasing.Prices["pack1680"] = "4,99 €";
        UnityPurchasing.Prices["pack3650"] = "9,99 €";
        UnityPurchasing.Prices["no_ads"] = "1,99 €";
    }

    static SwipeMenu Escena()
    {
        SwipeMenu m = null;
        // The loader builds the menu only for "Menu" and hands its SwipeMenu back through the
        // captured variable.
        Host.SceneLoader = n => { if (n == "Menu") m = Menu(); };
        SceneManager.LoadScene("Menu");
        // A second of play lets the menu and shop start before the test acts.
        Host.Run(1);
        return m;
    }

    static GestorTienda TiendaMenu => GameObject.Find("IAP").GetComponent<GestorTienda>();
    static NotificationExample Aviso => GameObject.Find("Notificacion").GetComponent<NotificationExample>();

    [Fact]
    public void OpcionesAbrePanelesCierraYContacta()
    {
        Escena();
        var panel = GameObject.Find("OPCIONES").GetComponent<Animator>();
        var rombo = GameObject.Find("rombo").GetComponent<Animator>();
        var op = panel.GetComponent<Opciones>();
        foreach (var n in new[] { "rombo", "Configuracion", "IDIOMA", "Reiniciar", "flechaIdioma", "X", "flechaBlanca", "rombo", "Contactar" })
            Clic(GameObject.Find(n));
        Assert.True(op.OpcionesAbiertas && op.Bloqueador.activeSelf);
        Assert.False(GameObject.Find("heagonoMenu").GetComponent<BoxCollider>().enabled);
        Pulsa(KeyCode.Escape);
        // Nine clicks give nine triggers, so the Escape adds none to the panel.
        Assert.Equal(new[] { "Opciones", "Configuracion", "Idioma", "Reiniciar", "Idioma1", "Exit", "Exit", "Opciones", "Exit" }, panel.Triggers);
        Assert.Equal(new[] { "menu", "back", "menu", "back" }, rombo.Triggers);
        Assert.False(op.OpcionesAbiertas || op.Bloqueador.activeSelf);
        // Contactar opened exactly one page.
        Assert.Equal(new[] { "https://www.studio.example/apps" }, Host.OpenedUrls);
        SinErrores();
    }

    [Theory, InlineData(true), InlineData(false)]
    public void OpcionesTicBorraDatosSalvoPublicidadYCargaBanner(bool sinAnuncios)
    {
        if (sinAnuncios) PlayerPrefs.SetInt("publicidad", 1);
        PlayerPrefs.SetInt("diamantes", 80);
        Escena();
        var anuncios = GameObject.Find("banner").GetComponent<EasyGoogleMobileAds>();
        // With the options closed, tic does nothing: the 80 gems stay.
        Clic(GameObject.Find("tic"));
        Assert.Equal(80, PlayerPrefs.GetInt("diamantes"));
        Clic(GameObject.Find("rombo"));
        // Once the options are open, tic wipes saved data except publicidad and loads scene
        // "Banner".
        Clic(GameObject.Find("tic"));
        Assert.Equal("Banner", SceneManager.GetActiveScene().name);
        Assert.False(PlayerPrefs.HasKey("diamantes"));
        Assert.Equal(sinAnuncios, PlayerPrefs.HasKey("publicidad"));
        // Unity's == null is true for a destroyed component: with ads removed the banner component
        // is gone, otherwise it is only disabled.
        Assert.True(sinAnuncios ? anuncios == null : !anuncios.enabled);
        SinErrores();
    }

    [Fact]
    public void SonidoGuardadoApagadoSeEnciendeYApagaAlTocar()
    {
        // A saved 1 means sound off, as the first pass checks.
        PlayerPrefs.SetInt("musica", 1);
        Escena();
        var b = Boton("Sonido");
        var s = b.AddComponent<SoundOnOff>();
        s.linea = Obj("linea");
        var musica = GameObject.Find("MUSICA").GetComponent<AudioSource>();
        // Collected before the loop, so only the sources that exist once the menu has loaded are
        // checked.
        var fuentes = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().ToList();
        for (int i = 0; i < 3; i++)
        {
            // The passes go off, on, off: the first only runs a frame to apply the saved value,
            // the other two toggle by clicking.
            bool apagado = i != 1;
            if (i == 0) Host.Frame(); else Clic(b);
            Assert.Equal(apagado ? 1 : 0, PlayerPrefs.GetInt("musica"));
            Assert.Equal(apagado, s.linea.activeSelf);
            Assert.Equal(apagado ? 0 : 1, musica.volume);
            Assert.All(fuentes, a => Assert.Equal(apagado, a.mute));
        }
        SinErrores();
    }

    [Fact]
    public void TiendaAbreConPreciosYCierraConEscape()
    {
        PlayerPrefs.SetInt("diamantes", 50);
        var menu = Escena();
        var t = TiendaMenu;
        Assert.Equal("50", t.DiamantesText.text);
        Assert.Equal(new[] { "0,99 €", "4,99 €", "9,99 €", "1,99 €" },
            new[] { t.Boton240, t.Boton1680, t.Boton3650, t.BotonNoAds }.Select(b => b.GetComponentInChildren<Text>().text));
        var anuncios = GameObject.Find("banner").GetComponent<EasyGoogleMobileAds>();
        var cruz = GameObject.Find("cruz");
        Clic(cruz);
        Assert.True(t.tiendaAbierta && menu.evento);
        // While the shop is open, the banner script and the cruz collider are off and menu.evento
        // is set.
        Assert.False(anuncios.enabled || cruz.GetComponent<BoxCollider>().enabled);
        Pulsa(KeyCode.Escape);
        // Escape sends the closing trigger and restores all three.
        Assert.Equal(new[] { "abirtienda", "cerrartienda" }, t.GetComponent<Animator>().Triggers);
        Assert.False(t.tiendaAbierta || menu.evento);
        Assert.True(anuncios.enabled && cruz.GetComponent<BoxCollider>().enabled);
        SinErrores();
    }

    [Fact]
    public void CompraSinPagarFallaSinDiamantes()
    {
        Escena();
        // Without PayNextPurchase the purchase is declined.
        TiendaMenu.Comprar3650();
        Host.Run(1);
        Assert.True(Aviso.panel.activeSelf);
        Assert.Equal(Texto(69), Aviso.title.text);
        Assert.Equal("PaymentDeclined", Aviso.message.text);
        Assert.Equal(0, PlayerPrefs.GetInt("diamantes"));
        // A zero balance is shown as "00".
        Assert.Equal("00", TiendaMenu.DiamantesText.text);
        SinErrores();
    }

    [Theory, InlineData(240, 118), InlineData(1680, 120), InlineData(3650, 118)]
    public void CompraPagadaAbonaDiamantes(int pack, int frase)
    {
        Escena();
        var t = TiendaMenu;
        UnityPurchasing.PayNextPurchase();
        ((Action)(pack == 240 ? t.Comprar240 : pack == 1680 ? t.Comprar1680 : t.Comprar3650))();
        // Gems are credited at once, while the counter text only matches after the 6 s run.
        Assert.Equal(pack, PlayerPrefs.GetInt("diamantes"));
        Assert.Equal(Texto(frase), Aviso.message.text);
        // The trigger is named after the pack size, e.g. "240".
        Assert.Equal(new[] { pack.ToString() }, t.animDiamantes.Triggers);
        Host.Run(6);
        Assert.Equal(pack.ToString(), t.DiamantesText.text);
        SinErrores();
    }

    [Fact]
    public void CompraPagadaQuitaAnunciosYLaSegundaAvisaYaQuitados()
    {
        Escena();
        UnityPurchasing.PayNextPurchase();
        TiendaMenu.ComprarNoAds();
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("publicidad"));
        Assert.Equal(Texto(117), Aviso.message.text);
        // The banner and the ADMOB component are both destroyed, hence the == null checks.
        Assert.True(GameObject.Find("banner").GetComponent<EasyGoogleMobileAds>() == null);
        Assert.True(GameObject.Find("MUSICA").GetComponent<ADMOB>() == null);
        UnityPurchasing.PayNextPurchase();
        TiendaMenu.ComprarNoAds();
        // A second paid no-ads purchase only brings up a notice.
        Assert.Equal(Texto(115), Aviso.title.text);
        Assert.Equal(Texto(116), Aviso.message.text);
        SinErrores();
    }

    [Fact]
    public void VideoRecompensadoAbona25()
    {
        // One video on each of three menu visits.
        for (int i = 1; i <= 3; i++)
        {
            Escena();
            TiendaMenu.DiamantesGratisAnuncios();
            // Three seconds let the reward arrive; the total grows by 25 per visit: 25, 50, 75.
            Host.Run(3);
            Assert.Equal(25 * i, PlayerPrefs.GetInt("diamantes"));
            Assert.Equal(Texto(95), Aviso.message.text);
            Assert.Equal((25 * i).ToString(), TiendaMenu.DiamantesText.text);
        }
        // A second video in the same visit.
        TiendaMenu.DiamantesGratisAnuncios();
        Host.Run(3);
        Assert.Equal(100, PlayerPrefs.GetInt("diamantes"));
        SinErrores();
    }

    [Fact]
    public void PublicidadIntersticialYBannerCada45s()
    {
        Escena();
        var hijo = GameObject.Find("bannerHijo");
        // Hidden first so the test can see the banner come back.
        hijo.SetActive(false);
        var inter = EasyGoogleMobileAds.GetInterstitialManager();
        int antes = inter.Shown;
        GameObject.Find("MUSICA").GetComponent<ADMOB>().MuestraIntersticial();
        Host.Frame();
        Assert.Equal(antes + 1, inter.Shown);
        // Host time adds up to 40, 46 and 92: still hidden at 40, shown again by 46, hidden once
        // more by 92.
        Host.Run(40, 0.5f);
        Assert.False(hijo.activeSelf);
        Host.Run(6, 0.5f);
        Assert.True(hijo.activeSelf);
        Host.Run(46, 0.5f);
        Assert.False(hijo.activeSelf);
        SinErrores();
    }

    static Puntuacion Valoracion()
    {
        var p = Con<Puntuacion>("Puntuacion");
        p.gameObject.AddComponent<Animator>();
        p.Titulo = TextoUI("TituloPuntua");
        p.Descripcion = TextoUI("Descripcion");
        // Each button gets "fondo" before "texto", so the Text is child 1, which TextoBoton reads.
        Button B(string n) { var b = Con<Button>(n); Obj("fondo", b.gameObject); TextoUI("texto", b.gameObject); return b; }
        p.PuntuarBoton = B("Puntuar");
        p.CerrarBoton = B("Cerrar");
        return p;
    }

    static string TextoBoton(Button b) => b.transform.GetChild(1).GetComponent<Text>().text;

    // The store page is left and the app focused again: at once (retry text), then after more than 10 s of real time.
    [Fact]
    public void PuntuarVolviendoProntoPideReintentarYTardeDa100()
    {
        var menu = Escena();
        var p = Valoracion();
        // One frame lets the panel start before Abrir.
        Host.Frame();
        p.Abrir();
        Assert.Equal(Texto(97), p.Titulo.text);
        Assert.Equal(Texto(98), TextoBoton(p.PuntuarBoton));
        Assert.True(menu.evento);
        p.Puntuar();
        // Losing and regaining focus at once counts as coming back too soon: retry texts, and no
        // "puntua" key.
        Host.Focus(false);
        Host.Focus(true);
        Assert.Equal(new[] { Texto(69), Texto(103), Texto(104) }, new[] { p.Titulo.text, p.Descripcion.text, TextoBoton(p.PuntuarBoton) });
        Assert.False(PlayerPrefs.HasKey("puntua"));
        p.Puntuar();
        Host.Focus(false);
        // The wait has to be real time, since the rule counts more than 10 s of wall clock.
        Thread.Sleep(10100);
        Host.Focus(true);
        Assert.Equal(new[] { Texto(100), Texto(102) }, new[] { p.Titulo.text, p.Descripcion.text });
        Assert.Equal(1, PlayerPrefs.GetInt("puntua"));
        // After 4 s the 100 gems are paid, the panel object is destroyed and menu.evento clears.
        Host.Run(4);
        Assert.Equal(100, PlayerPrefs.GetInt("diamantes"));
        Assert.True(p == null);
        Assert.False(menu.evento);
        // Each Puntuar opened the store page, so it was opened twice.
        Assert.Equal(2, Host.OpenedUrls.Count(u => u.StartsWith("https://play.google.com/store/apps/details?id=")));
        SinErrores();
    }

    [Fact]
    public void PuntuacionEscapeCierraSinPremio()
    {
        var menu = Escena();
        var p = Valoracion();
        Host.Frame();
        p.Abrir();
        Pulsa(KeyCode.Escape);
        Assert.False(p.PuntuacionAbierta || menu.evento);
        // Escape plays the fade-out and pays nothing.
        Assert.Equal("Fade-out", p.GetComponent<Animator>().State);
        Assert.Equal(0, PlayerPrefs.GetInt("diamantes"));
        SinErrores();
    }

    [Fact]
    public void RuletaSeAbreAlTocar()
    {
        Escena();
        var ruleta = Obj("Ruleta");
        ruleta.AddComponent<DailyBonusController>();
        // The wheel starts inactive, so activeSelf shows the click opened it.
        ruleta.SetActive(false);
        var b = Boton("EntrarRuleta");
        b.AddComponent<EntrarRuleta>().ruletaObj = ruleta;
        Clic(b);
        Assert.True(ruleta.activeSelf);
        SinErrores();
    }
}
