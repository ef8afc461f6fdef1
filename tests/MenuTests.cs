// Jobs 5, 6, 7 (menu side) and 10: the level menu, worlds, opening or buying a level, the exit prompt.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Prueba
{
    /// <summary>
    /// Reads a saved integer; keys that were never set read as 0, which the tests below rely on for
    /// unset levels and counters.
    /// </summary>
    static int Pref(string k) => PlayerPrefs.GetInt(k);

    /// <summary>
    /// Builds the menu and runs the host for half a second before returning, so callers assert
    /// after that delay; the diamond test calls Menu() directly because it checks the very first
    /// frame.
    /// </summary>
    static SwipeMenu Abre()
    {
        var m = Menu();
        Host.Run(0.5f);
        return m;
    }

    [Fact]
    public void MenuMuestraNivelesEstrellasYTotales()
    {
        // Four star counts but only three are saved, so level 4 has no key and shows 0 stars; the
        // saved total 3+2+1 gives the 6 in 6/120.
        int[] estrellas = { 3, 2, 1, 0 };
        for (int i = 0; i < 3; i++) PlayerPrefs.SetInt("estrella" + (i + 1), estrellas[i]);
        PlayerPrefs.SetInt("diamantes", 57);
        var m = Abre();
        Assert.Equal("6/120", m.TotalEstrellasText.text);
        Assert.Equal("57", m.TotalDiamantesText.text);
        // Walks levels 1 to 4: level n shows title text n+11 and the label text 55 plus n, then a
        // right click and 0.4 s move to the next level.
        for (int n = 1; n <= 4; n++)
        {
            Assert.Equal(Texto(n + 11), m.Titulo.text);
            Assert.Equal(Texto(55) + " " + n, m.NivelText.text);
            // Star i is yellow when i is below that level's count, so level 2 with 2 stars expects
            // yellow, yellow, white.
            var colores = Enumerable.Range(0, 3).Select(i => i < estrellas[n - 1] ? Color.yellow : Color.white);
            Assert.Equal(colores, m.estrellas.Select(e => e.color));
            Clic(m.derecha);
            Host.Run(0.4f);
        }
        // After four right clicks the menu is on level 5; object 7 is already active and object 8
        // is not.
        Assert.True(m.NivelesObject[7].activeSelf);
        Assert.False(m.NivelesObject[8].activeSelf);
        // The left click takes the level from 5 back to 4 at once, while the slide to x = -80 is
        // only checked after 2 s, compared at precision 0.
        Clic(m.izquierda);
        Assert.Equal(4, m.nivel);
        Host.Run(2);
        Assert.Equal(-80, m.transform.position.x, 0);
        SinErrores();
    }

    [Fact]
    public void FlechasIgnoradasEnLosExtremosYConElPanelDeCompra()
    {
        // With nothing unlocked, clicking level 1 opens the purchase panel: evento turns on and
        // the banner is disabled while it is open.
        var m = Abre();
        Assert.False(m.izquierda.activeSelf);
        Clic(m.NivelesObject[1]);
        Assert.True(m.evento);
        Assert.False(GameObject.Find("banner").GetComponent<EasyGoogleMobileAds>().enabled);
        // Arrows are ignored during that event, so the level stays 1.
        Clic(m.derecha);
        Assert.Equal(1, m.nivel);
        // Declining restores the banner and sends "out" to the panel; evento and compra are both
        // clear only once 0.8 s have run.
        m.NoComprarLevel();
        Assert.True(GameObject.Find("banner").GetComponent<EasyGoogleMobileAds>().enabled);
        Assert.Equal("out", GameObject.Find("DesbloquearEstrellas").GetComponent<Animator>().Triggers.Last());
        Host.Run(0.8f);
        Assert.False(m.evento || m.compra);
        // Nine clicks reach level 10 from level 1; the tenth is ignored, and the right arrow is
        // hidden at that end as the left one was at level 1.
        for (int i = 0; i < 10; i++) Clic(m.derecha);
        Assert.Equal(10, m.nivel);
        Assert.False(m.derecha.activeSelf);
        SinErrores();
    }

    [Fact]
    public void TrasGanarCuentaLosDiamantesYDesbloqueaElSiguiente()
    {
        // Coming back from a first clear of level 1 with 24 diamonds earned this run, already
        // included in the saved 124.
        foreach (var (k, v) in new[] { ("des1", 1), ("estrella1", 3), ("diamantes", 124), ("ActualDiamant", 24), ("levelpasado", 1), ("Level", 1) })
            PlayerPrefs.SetInt(k, v);
        var m = Menu();
        Host.Frame();
        // The first frame shows 124 - 24 = 100, and the count then climbs (between 101 and 123
        // after 1.5 s) to 124; only then is ActualDiamant cleared.
        Assert.Equal("100", m.TotalDiamantesText.text);
        Host.Run(1.5f);
        Assert.InRange(int.Parse(m.TotalDiamantesText.text), 101, 123);
        Assert.True(Host.RunUntil(() => m.TotalDiamantesText.text == "124", 2));
        Assert.Equal(0, Pref("ActualDiamant"));
        // evento stays on through the unlock. des2 is set, the menu moves to level 2, child 1 of
        // its object gets "des" and its rotator starts, and evento clears with Level 2 and
        // levelpasado 0 saved.
        Assert.True(m.evento);
        Assert.True(Host.RunUntil(() => Pref("des2") == 1, 5));
        Assert.Equal(2, m.nivel);
        Assert.Contains("des", m.NivelesObject[2].transform.GetChild(1).GetComponent<Animator>().Triggers);
        Assert.True(m.NivelesObject[2].GetComponent<SimpleRotator>().enabled);
        Assert.Equal((2, 0), (Pref("Level"), Pref("levelpasado")));
        Assert.False(m.evento);
        SinErrores();
    }

    [Fact]
    public void BotonSaltarNivelDesbloqueaElSiguienteMundo()
    {
        // World 2 at Level 10 with des20 set, so skipping should open general level 21, level 1 of
        // world 3, and save both world and general level.
        PlayerPrefs.SetInt("MundoSeleccionado", 2);
        PlayerPrefs.SetInt("Level", 10);
        PlayerPrefs.SetInt("des20", 1);
        var m = Abre();
        var banner = GameObject.Find("banner").GetComponent<EasyGoogleMobileAds>();
        // The skip button is shown and the banner is off before the click; the banner comes back
        // after the jump.
        Assert.True(m.SaltrNivel.activeSelf);
        Assert.False(banner.enabled);
        Clic(m.SaltrNivel);
        Assert.True(Host.RunUntil(() => Pref("des21") == 1, 10));
        Assert.Equal((3, 1, 21), (m.MundoSeleccionado, m.nivel, m.NivelGeneral));
        Assert.Equal((3, 21), (Pref("MundoSeleccionado"), Pref("LevelGeneral")));
        Assert.Equal(Texto(100), GameObject.Find("Notificacion").GetComponent<NotificationExample>().title.text);
        Assert.True(m.NivelesObject[21].GetComponent<SimpleRotator>().enabled);
        Assert.True(banner.enabled);
        SinErrores();
    }

    [Fact]
    public void ElegirMundoGuardaYMuestraSusNiveles()
    {
        var m = Abre();
        Clic(GameObject.Find("BotonMundos"));
        // Opening world selection sets EnSeleccionMundo, shows SelMundoObj and fires
        // SeleccionMundo on the camera's animator.
        Assert.True(m.EnSeleccionMundo && m.SelMundoObj.activeSelf);
        Assert.Contains("SeleccionMundo", m.cam.GetComponent<Animator>().Triggers);
        Clic(GameObject.Find("MUNDO3"));
        Host.Run(1.3f);
        // After MUNDO3 and 1.3 s, world 3 is held and saved, only mundosObject[2] is active, the
        // title is text 32, the label shows 21 and level object 22 is active.
        Assert.Equal((3, 3), (m.MundoSeleccionado, Pref("MundoSeleccionado")));
        Assert.Equal(new[] { false, false, true, false }, m.mundosObject.Select(g => g.activeSelf));
        Assert.Equal(Texto(32), m.Titulo.text);
        Assert.Equal(Texto(55) + " 21", m.NivelText.text);
        Assert.True(m.NivelesObject[22].activeSelf);
        Assert.False(m.EnSeleccionMundo || m.SelMundoObj.activeSelf);
        SinErrores();
    }

    [Theory]
    [InlineData(false, 1, 0, 2)]
    [InlineData(false, 2, 1, 0)]
    [InlineData(true, 2, 0, 2)]
    public void NivelAbiertoCargaConIntersticialCadaTres(bool sinAnuncios, int contador, int anuncios, int contadorFinal)
    {
        // Rows: counter 1 loads with no interstitial and saves 2; counter 2 shows one and resets
        // to 0; with publicidad 1 none is shown and the counter stays 2.
        PlayerPrefs.SetInt("des1", 1);
        PlayerPrefs.SetInt("contadorpubli", contador);
        if (sinAnuncios) PlayerPrefs.SetInt("publicidad", 1);
        var ads = EasyGoogleMobileAds.GetInterstitialManager();
        int antes = ads.Shown;
        var m = Abre();
        Clic(m.NivelesObject[1]);
        // Music is muted at the click, and scene "1" becomes active only between 1.4 s and 1.6 s
        // later, with general and current level both saved as 1.
        Assert.Equal(0, GameObject.Find("MUSICA").GetComponent<AudioSource>().volume);
        Host.Run(1.4f);
        Assert.Equal("", EscenaActiva);
        Host.Run(0.2f);
        Assert.Equal("1", EscenaActiva);
        Assert.Equal((1, 1), (Pref("LevelGeneral"), Pref("Level")));
        Assert.Equal((anuncios, contadorFinal), (ads.Shown - antes, Pref("contadorpubli")));
        SinErrores();
    }

    [Theory]
    [InlineData(34, true)]
    [InlineData(33, false)]
    public void NivelBloqueadoCuesta17PorNivel(int gemas, bool alcanza)
    {
        // Level 1 is unlocked and Level 2 saved, so clicking level 2 opens the panel priced 34,
        // that is 17 × 2; row 34 pays exactly and row 33 is one short.
        PlayerPrefs.SetInt("des1", 1);
        PlayerPrefs.SetInt("Level", 2);
        PlayerPrefs.SetInt("diamantes", gemas);
        var m = Abre();
        Clic(m.NivelesObject[2]);
        var panel = GameObject.Find("DesbloquearEstrellas");
        Assert.Equal("in", panel.GetComponent<Animator>().Triggers.Last());
        Assert.Equal("34", panel.transform.GetChild(4).GetComponent<Text>().text);
        // Two seconds without buying must not load any scene.
        Host.Run(2);
        Assert.Equal("", EscenaActiva);
        m.ComprarLevel();
        Host.Run(3);
        Assert.Equal("out", panel.GetComponent<Animator>().Triggers.Last());
        // On success 0 diamonds remain, des2 is saved and level 2's rotator runs; on failure the
        // diamonds are untouched, the store opens and a notification shows texts 119 and 121.
        Assert.Equal(alcanza ? 0 : gemas, Pref("diamantes"));
        Assert.Equal(alcanza, Pref("des2") == 1 && m.NivelesObject[2].GetComponent<SimpleRotator>().enabled);
        Assert.Equal(!alcanza, GameObject.Find("IAP").GetComponent<GestorTienda>().tiendaAbierta);
        var aviso = GameObject.Find("Notificacion").GetComponent<NotificationExample>();
        Assert.Equal(!alcanza, aviso.panel.activeSelf);
        if (alcanza) Assert.Equal("0", m.TotalDiamantesText.text);
        else Assert.Equal((Texto(119), Texto(121)), (aviso.title.text, aviso.message.text));
        SinErrores();
    }

    [Fact]
    public void EscapePreguntaSalirNoRestauraSiCierra()
    {
        var m = Abre();
        Host.Run(0.6f);
        // Reads the title after a further 0.6 s so it can be compared once the prompt closes.
        var titulo = m.Titulo.text;
        var gui = GameObject.Find("CameraGUI").GetComponent<Camera>();
        Host.KeyDown(KeyCode.Escape);
        Host.Run(0.5f);
        // Escape shows text 11 as the title, sets evento and turns off the right arrow's collider
        // while the prompt is up.
        Assert.Equal(Texto(11), m.Titulo.text);
        Assert.True(m.evento && !m.derecha.GetComponent<Collider>().enabled);
        // NO and SI are clicked through the CameraGUI camera; NO restores the title and collider
        // without quitting, while a second Escape and SI request quit.
        Clic(GameObject.Find("NO"), gui);
        Host.Run(0.5f);
        Assert.Equal(titulo, m.Titulo.text);
        Assert.False(m.evento || Host.QuitRequested);
        Assert.True(m.derecha.GetComponent<Collider>().enabled);
        Host.KeyDown(KeyCode.Escape);
        Host.Run(0.5f);
        Clic(GameObject.Find("SI"), gui);
        Assert.True(Host.QuitRequested);
        SinErrores();
    }
}
