/*
 * Loads an interstitial ad at startup and shows it when asked, once the load callback has fired.
 * The publiCargada flag links the callback and the inter coroutine: the coroutine waits for it,
 * shows the ad and clears it, so the next request waits for a new load. Update also switches the
 * first child object on and off.
 */
using System.Collections;
using UnityEngine;

public class ADMOB : MonoBehaviour
{

    bool publiCargada;
    bool desactivaBanner;
    float tiempo;

    private void Awake()
    {
        string[] devices = new string[] { "YOUR_TEST_DEVICE_ID" };        
        EasyGoogleMobileAds.GetInterstitialManager().SetTestDevices(true, devices);


        EasyGoogleMobileAds.GetInterstitialManager().PrepareInterstitial("YOUR_AD_UNIT_ID");
        EasyGoogleMobileAds.GetInterstitialManager().GetInterstitial().OnAdLoaded = delegate
        {
            publiCargada = true;
        };

    }

    public void MuestraIntersticial()
    {
        // The load callback is set again before waiting, so an ad that loads after this call still
        // sets publiCargada.
        EasyGoogleMobileAds.GetInterstitialManager().GetInterstitial().OnAdLoaded = delegate
        {
            publiCargada = true;
        };        
        StartCoroutine(inter());
    }

    IEnumerator inter()
    {
        while (!publiCargada)
        {
            yield return null;
        }
        print("ejecutndo we publi");
        EasyGoogleMobileAds.GetInterstitialManager().ShowInterstitial();
        publiCargada = false;
    }
    void Update()
    {
        tiempo += Time.deltaTime;
        // tiempo counts up in seconds and resets after each switch. desactivaBanner starts false,
        // so the first switch, just after 45 s, turns child 0 on.
        if (tiempo > 45)
        {
            desactivaBanner = !desactivaBanner;
            transform.GetChild(0).gameObject.SetActive(desactivaBanner);
            tiempo = 0.0f;
        }
    }
}
