// Jobs 1 to 4: splash, choose language, welcome and the loading scene.
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static EscenaNivel;

public class InicioTests : Prueba
{

    /// <summary>
    /// Tagged MainCamera so a lookup by that tag finds it, set 20 units back on z with orthographic
    /// size 10.
    /// </summary>
    static Camera Camara()
    {
        var c = Con<Camera>("Main Camera");
        c.tag = "MainCamera";
        c.transform.position = new Vector3(0, 0, -20);
        c.orthographicSize = 10;
        return c;
    }

    /// <summary>
    /// PM 0 leads to Idioma with no Carga, PM 1 to loading with Carga "Menu"; the 1.9 s and 0.2 s
    /// runs pin the switch between 1.9 and 2.1 seconds.
    /// </summary>
    [Theory]
    [InlineData(0, "Idioma", "")]
    [InlineData(1, "loading", "Menu")]
    public void SplashPasaALos2Segundos(int pm, string escena, string carga)
    {
        PlayerPrefs.SetInt("PM", pm);
        Con<IntroBanner>("Banner");
        Host.Run(1.9f);
        Assert.NotEqual(escena, EscenaActiva);
        Host.Run(0.2f);
        Assert.Equal(escena, EscenaActiva);
        Assert.Equal(carga, PlayerPrefs.GetString("Carga"));
        SinErrores();
    }

    /// <summary>
    /// A first game leads to Bienvenida with PM, primeraPartida and Level all 1 and Carga empty;
    /// otherwise to loading with all three 0 and Carga "Menu".
    /// </summary>
    [Theory]
    [InlineData(true, "Bienvenida")]
    [InlineData(false, "loading")]
    public void ElegirIdioma(bool primera, string escena)
    {
        Camara();
        var b = Boton("EN");
        var s = b.AddComponent<SeleccionIdioma>();
        s.Idioma = "EN";
        s.first = primera;
        Clic(b);
        Assert.Equal("EN", PlayerPrefs.GetString("IDIOMA"));
        Assert.Equal(escena, EscenaActiva);
        int p = primera ? 1 : 0;
        Assert.Equal(new[] { p, p, p }, new[] { PlayerPrefs.GetInt("PM"), PlayerPrefs.GetInt("primeraPartida"), PlayerPrefs.GetInt("Level") });
        Assert.Equal(primera ? "" : "Menu", PlayerPrefs.GetString("Carga"));
        SinErrores();
    }

    [Fact]
    public void BienvenidaMuestraTextosYGoCargaElNivel1()
    {
        Camara().gameObject.AddComponent<Kirnu.ScreenTextureBlend>();
        Con<MultiTextos>("TEXTOS");
        foreach (var n in new[] { "mov", "click", "shin", "CancionBienvenida" }) Con<AudioSource>(n);
        var b = Con<Bienvenida>("Bienvenida");
        b.anim = Con<Animator>("anim");
        b.letra = TextoUI("letra");
        b.particulas = Con<ParticleSystem>("particulas");
        b.boton = Obj("boton");
        b.boton.SetActive(false);
        // Each of texts 81 to 84 must show within 4.1 seconds of the one before.
        for (int i = 81; i <= 84; i++) Assert.True(Host.RunUntil(() => b.letra.text == Texto(i), 4.1f), "texto " + i);
        // The button must stay hidden at 1.9 seconds after the last text and show by 2.1.
        Host.Run(1.9f);
        Assert.False(b.boton.activeSelf);
        Host.Run(0.2f);
        Assert.True(b.boton.activeSelf);
        // By then the animator has received exactly four triggers.
        Assert.Equal(4, b.anim.Triggers.Count);
        b.GO();
        Assert.False(b.boton.activeSelf);
        // After GO the scene stays unchanged at 2.9 seconds and is loading by 3.1, with Carga "1"
        // for level 1.
        Host.Run(2.9f);
        Assert.Equal("", EscenaActiva);
        Host.Run(0.2f);
        Assert.Equal("loading", EscenaActiva);
        Assert.Equal("1", PlayerPrefs.GetString("Carga"));
        SinErrores();
    }

    [Fact]
    public void CargandoAbreLaEscenaDeCargaYArrancaElMenu()
    {
        PlayerPrefs.SetString("Carga", "Menu");
        SwipeMenu m = null;
        // The loader builds a menu only for "Menu" and keeps it in m, so the test can check the
        // level and event it was given.
        Host.SceneLoader = n => m = n == "Menu" ? Menu() : null;
        Con<Cargando>("Cargando");
        Host.Run(1);
        Assert.Equal("Menu", EscenaActiva);
        Assert.Equal(1, m.nivel);
        Assert.False(m.evento);
        SinErrores();
    }
}
