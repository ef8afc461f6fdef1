/*
 * Runs the diamond shop UI. It shows the saved diamond count and fills button labels with prices
 * that IAPManager stores. It also opens and closes the shop panel, sends purchase buttons to
 * IAPManager and shows rewarded videos through Google Mobile Ads. After a gain,
 * ActualizarDiamantes lowers the shown count by that amount so Update counts it back up to the
 * saved total at a speed that depends on the amount. Video listeners are added in Start and
 * removed in OnDestroy; a completed video adds 25 diamonds to the saved total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GestorTienda : MonoBehaviour {

    private RewardBasedVideoAd rewardBasedVideoAd;

    public Text DiamantesText;
    /// <summary>
    /// Shown value only, a float so Update can add fractional steps; the real count is the
    /// "diamantes" key in PlayerPrefs.
    /// </summary>
    public float diamantes;
    public Animator animDiamantes;
    bool actualiza;
    float velocidadActualizacion;

    public string precio240;
    public string precio1680;
    public string precio3650;
    public string precioNoAds;

    public Button Boton240;
    public Button Boton1680;
    public Button Boton3650;
    public Button BotonNoAds;

    public bool tiendaAbierta;

    // Use this for initialization
    void Start () {

        diamantes = PlayerPrefs.GetInt("diamantes");
        DiamantesText.text = diamantes.ToString();

        // Shows whatever prices were saved earlier; IAPManager calls this again once the store
        // reports current prices.
        ActualizarPrecios();

        //Admob
        rewardBasedVideoAd = RewardBasedVideoAd.Instance;

        //Carga de listener de Eventos
        rewardBasedVideoAd.OnAdLoaded += HandleOnAdLoaded;
        rewardBasedVideoAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        rewardBasedVideoAd.OnAdOpening += HandleOnAdOpening;
        rewardBasedVideoAd.OnAdStarted += HandleOnAdStarted;
        rewardBasedVideoAd.OnAdRewarded += HandleOnAdRewarded;
        rewardBasedVideoAd.OnAdClosed += HandleOnAdClosed;
        rewardBasedVideoAd.OnAdLeavingApplication += HandleOnAdLeavingApplication;

        LoadRewardBaseAd();
    }

    // The video ad outlives the scene: the shop's listeners go with it.
    void OnDestroy () {
        RewardBasedVideoAd.Instance.OnAdLoaded -= HandleOnAdLoaded;
        RewardBasedVideoAd.Instance.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
        RewardBasedVideoAd.Instance.OnAdOpening -= HandleOnAdOpening;
        RewardBasedVideoAd.Instance.OnAdStarted -= HandleOnAdStarted;
        RewardBasedVideoAd.Instance.OnAdRewarded -= HandleOnAdRewarded;
        RewardBasedVideoAd.Instance.OnAdClosed -= HandleOnAdClosed;
        RewardBasedVideoAd.Instance.OnAdLeavingApplication -= HandleOnAdLeavingApplication;
    }
	
	// Update is called once per frame
	void Update () {

        // Escape is also the Android back key, so back closes an open shop.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(tiendaAbierta)
            {
                CerrarTienda();
            }
        }

        // Counts up only while actualiza is set and below the saved total; otherwise it snaps to
        // the saved total each frame, which also clears the overshoot of the last step.
        if(actualiza && diamantes < PlayerPrefs.GetInt("diamantes"))
        {
            diamantes += Time.deltaTime * velocidadActualizacion;
            // "00" rounds to a whole number padded to two digits, e.g. 7.6 shows as "08".
            DiamantesText.text = diamantes.ToString("00");
        }
        else
        {
            actualiza = false;
            diamantes = PlayerPrefs.GetInt("diamantes");
            DiamantesText.text = diamantes.ToString("00");
        }
		
	}

    public void ActualizarDiamantes(int datoDiamante)
    {
        // Starting below the new saved total makes the gain animate; e.g. a saved 265 after a 240
        // purchase starts the display at 25 and climbs back to 265.
        diamantes = PlayerPrefs.GetInt("diamantes") - datoDiamante;

        Debug.Log("Has comprado " + datoDiamante.ToString() + " diamantes!");

        // The trigger is named after the amount, e.g. "240" or "25", so the animator needs a
        // trigger for each amount used.
        animDiamantes.SetTrigger(datoDiamante.ToString());

        actualiza = true;

        // Speed tiers: up to 25 counts at 15 per second (25 takes about 1.7 s), up to 240 at 150
        // (1.6 s), above that at 750 (3650 takes about 4.9 s).
        if(datoDiamante <= 25)
        {
            velocidadActualizacion = 15;
        }
        else if(datoDiamante <= 240)
        {
            velocidadActualizacion = 150;
        }
        else
        {
            velocidadActualizacion = 750;
        }

        // The 3D text gets the saved total at once, without the count-up.
        GameObject.Find("DiamantesText").GetComponent<TextMesh>().text = PlayerPrefs.GetInt("diamantes").ToString();
    }

    public void ActualizarPrecios()
    {
        Boton240.GetComponentInChildren<Text>().text = PlayerPrefs.GetString("precio240");
        Boton1680.GetComponentInChildren<Text>().text = PlayerPrefs.GetString("precio1680");
        Boton3650.GetComponentInChildren<Text>().text = PlayerPrefs.GetString("precio3650");
        // Keys match the ones IAPManager writes; the precio fields it also fills are not read
        // here.
        BotonNoAds.GetComponentInChildren<Text>().text = PlayerPrefs.GetString("precioNo_Ads");
    }

    public void AbrirTienda()
    {
        tiendaAbierta = true;

        // A missing "publicidad" key means ads are still on, so the banner component is turned off
        // while the shop is open and back on in CerrarTienda.
        if(PlayerPrefs.HasKey("publicidad") == false)
        {
            GameObject.Find("banner").GetComponent<EasyGoogleMobileAds>().enabled = false;
        }

        transform.GetComponent<Animator>().SetTrigger("abirtienda");
    }

    public void CerrarTienda()
    {

        // Outside Menu, closing asks EstadoJuego to unlock; the Menu-only steps below play a
        // sound, turn the cruz collider back on and call QuitarEvento.
        if (SceneManager.GetActiveScene().name != "Menu")
        {
            GameObject.Find("EstadoJuego").GetComponent<EstadoJuego>().Desbloqueo();
        }

        tiendaAbierta = false;

        if (SceneManager.GetActiveScene().name == "Menu")
        {
            GameObject.Find("SELECT LVL").GetComponent<AudioSource>().Play();
        }

        transform.GetComponent<Animator>().SetTrigger("cerrartienda");

        if(SceneManager.GetActiveScene().name == "Menu")
        {
            GameObject.Find("cruz").GetComponent<BoxCollider>().enabled = true;
        }

        if(SceneManager.GetActiveScene().name == "Menu")
        {
            GameObject.Find("MENU").GetComponent<SwipeMenu>().QuitarEvento();
        }

        if(PlayerPrefs.HasKey("publicidad") == false)
        {
            GameObject.Find("banner").GetComponent<EasyGoogleMobileAds>().enabled = true;
        }

    }

    public void DiamantesPublicidad()
    {
    }

    public void QuitarAds()
    {
    }

    public void Comprar240()
    {
        IAPManager.Instance.Buy240Diamantes();
    }
    public void Comprar1680()
    {
        IAPManager.Instance.Buy1680Diamantes();
    }
    public void Comprar3650()
    {
        IAPManager.Instance.Buy3650Diamantes();
    }
    public void ComprarNoAds()
    {
        IAPManager.Instance.BuyNoAds();
    }

    //Boton Diamantes
    public void DiamantesGratisAnuncios()
    {
        // Asks for a load if none is ready, then the coroutine polls IsLoaded every frame and
        // shows the video once it is true; if loading never succeeds, it keeps waiting.
        if (!rewardBasedVideoAd.IsLoaded())
        {
            LoadRewardBaseAd();
        }
        StartCoroutine(ShowRewardBasedAd());

    }

    IEnumerator ShowRewardBasedAd()
    {
        yield return new WaitUntil(() => rewardBasedVideoAd.IsLoaded());

        rewardBasedVideoAd.Show();
    }

    void LoadRewardBaseAd()
    {
        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("TEST_DEVICE_ID_1")
            .AddTestDevice("TEST_DEVICE_ID_2")
            .AddTestDevice("TEST_DEVICE_ID_3")
            .Build();

        //Id de Reward Based Video
        string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";

        rewardBasedVideoAd.LoadAd(request, adUnitId);
    }

    //Trigger para cuando carga el Video
    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
    }

    //Trigger para cuando falla al cargar
    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleOnAdOpening(object sender, System.EventArgs args)
    {
    }

    public void HandleOnAdStarted(object sender, System.EventArgs args)
    {
    }

    public void HandleOnAdClosed(object sender, System.EventArgs args)
    {
    }


    //SEGUNDO TRIGGER PARA CUANDO SE TERMINA EL VIDEO PREGUNTANDO SI SE HA COMPLETADO
    public void HandleOnAdRewarded(object sender, Reward args)
    {
        // Fires only when a video is watched through; the notification uses localized texts 100
        // and 95.
        GameObject.Find("Notificacion").GetComponent<NotificationExample>().ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(100), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(95), 1);

        // The saved total is raised first, because ActualizarDiamantes subtracts 25 from it to
        // start the count-up in Menu.
        PlayerPrefs.SetInt("diamantes", PlayerPrefs.GetInt("diamantes") + 25);

        if (SceneManager.GetActiveScene().name == "Menu")
        {
            ActualizarDiamantes(25);
        }

        //Carga de parametros al servidor
        WWW conexion = new WWW("http://stats.example/GravityBlock/recopilaDatos.php?actualizar=9");
    }

    public void HandleOnAdLeavingApplication(object sender, System.EventArgs args)
    {
    }

}
