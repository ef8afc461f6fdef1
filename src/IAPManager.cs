/*
 * Wraps Unity IAP. It registers three consumable diamond packs and one non-consumable ad-removal
 * product, starts purchases by id and applies completed ones. Awake publishes the component as
 * Instance for the shop buttons, and Start initializes only while the static controller is null.
 * Once ready, the controller is kept in static fields and ConseguirPrecios saves each localized
 * price and passes it to the shop. ProcessPurchase adds the pack's diamonds to the saved total,
 * updates the shop or plays an animation, shows a notification, sends a tracking request and
 * returns Complete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public class IAPManager : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Static, so a later instance finds the controller already set and skips initializing again.
	/// </summary>
	private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

	/// <summary>
	/// Must match the product ids set up in the store; they are public static and not readonly, so
	/// other code can change them.
	/// </summary>
	public static string PRODUCT_240 = "pack240";
	public static string PRODUCT_1680 = "pack1680";
	public static string PRODUCT_3650 = "pack3650";
	public static string PRODUCT_NO_ADS = "no_ads";
	
	void Awake()
    {
        // The most recent Awake wins, so the buttons always reach the newest instance.
        Instance = this;
    }

    void Start() {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }

    }

	public void InitializePurchasing() 
	{
		if (IsInitialized())
		{
			return;
		}


		// Consumables can be bought again and again; the non-consumable is owned once. Initialize
		// returns at once and reports later through OnInitialized or OnInitializeFailed.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(PRODUCT_240, ProductType.Consumable);
        builder.AddProduct(PRODUCT_1680, ProductType.Consumable);
        builder.AddProduct(PRODUCT_3650, ProductType.Consumable);

        builder.AddProduct(PRODUCT_NO_ADS, ProductType.NonConsumable);

		UnityPurchasing.Initialize(this, builder);
	}


	private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

	public static IAPManager Instance { get; set; }


	//COMPRAS
	public void Buy240Diamantes()
	{
		BuyProductID(PRODUCT_240);
	}

	public void Buy1680Diamantes()
	{
		BuyProductID(PRODUCT_1680);
	}

    public void Buy3650Diamantes()
    {
        BuyProductID(PRODUCT_3650);
    }

	public void BuyNoAds()
	{
		BuyProductID(PRODUCT_NO_ADS);
	}

	//COMPRAR
	void BuyProductID(string productId)
	{
		if (IsInitialized())
		{
			Product product = m_StoreController.products.WithID(productId);

			// WithID gives null for an unknown id; a purchase starts only for a known, available
			// product, and its result arrives later in ProcessPurchase or OnPurchaseFailed.
			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

				m_StoreController.InitiatePurchase(product);
			}
			else
			{
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}

	//CARGA DE PRECIOS
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("OnInitialized: PASS");

		m_StoreController = controller;

		m_StoreExtensionProvider = extensions;

		StartCoroutine(ConseguirPrecios());
    
	}

	IEnumerator ConseguirPrecios()
	{
		// Both fields are set just before this coroutine starts, so the loop normally exits on the
		// first check.
		while (!IsInitialized())
		{
			yield return null;
		}

		// Saved prices let a later shop show labels before the store has answered again.
		PlayerPrefs.SetString("precio240", m_StoreController.products.WithID(PRODUCT_240).metadata.localizedPriceString);
		PlayerPrefs.SetString("precio1680", m_StoreController.products.WithID(PRODUCT_1680).metadata.localizedPriceString);
		PlayerPrefs.SetString("precio3650", m_StoreController.products.WithID(PRODUCT_3650).metadata.localizedPriceString);
		PlayerPrefs.SetString("precioNo_Ads", m_StoreController.products.WithID(PRODUCT_NO_ADS).metadata.localizedPriceString);

		GameObject.Find("IAP").GetComponent<GestorTienda>().precio240 = PlayerPrefs.GetString("precio240");
		GameObject.Find("IAP").GetComponent<GestorTienda>().precio1680 = PlayerPrefs.GetString("precio1680");
		GameObject.Find("IAP").GetComponent<GestorTienda>().precio3650 = PlayerPrefs.GetString("precio3650");
		GameObject.Find("IAP").GetComponent<GestorTienda>().precioNoAds = PlayerPrefs.GetString("precioNo_Ads");

		GameObject.Find("IAP").GetComponent<GestorTienda>().ActualizarPrecios();

	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// The controller is still null after a failure, so calling Start again retries
		// initialization straight away, each time it fails.
		Start();
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

	//COMPRA REALIZADA
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// Ordinal comparison is exact and case-sensitive.
		if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_240, StringComparison.Ordinal))
		{
			GameObject.Find("Notificacion").GetComponent<NotificationExample>().ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(100), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(118), 0);

			PlayerPrefs.SetInt("diamantes", PlayerPrefs.GetInt("diamantes") + 240);

			

			if (SceneManager.GetActiveScene().name == "Menu")
			{
				GameObject.Find("IAP").GetComponent<GestorTienda>().ActualizarDiamantes(240);
			}
			else
			{
				// Outside Menu there is no count-up; the animator sits on the first child of the
				// eighth child of the IAP object and gets a trigger named after the pack.
				GameObject.Find("IAP").transform.GetChild(7).transform.GetChild(0).GetComponent<Animator>().SetTrigger("240");
			}

			//Carga de parametros al servidor
			WWW conexion = new WWW("http://stats.example/GravityBlock/recopilaDatos.php?actualizar=1");

		}
		else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_1680, StringComparison.Ordinal))
		{
			GameObject.Find("Notificacion").GetComponent<NotificationExample>().ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(100), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(120), 0);


			PlayerPrefs.SetInt("diamantes", PlayerPrefs.GetInt("diamantes") + 1680);

			

			if (SceneManager.GetActiveScene().name == "Menu")
			{
				GameObject.Find("IAP").GetComponent<GestorTienda>().ActualizarDiamantes(1680);
			}
			else
			{
				GameObject.Find("IAP").transform.GetChild(7).transform.GetChild(0).GetComponent<Animator>().SetTrigger("1680");
			}

			//Carga de parametros al servidor
			WWW conexion = new WWW("http://stats.example/GravityBlock/recopilaDatos.php?actualizar=2");

		}
		else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_3650, StringComparison.Ordinal))
		{
			GameObject.Find("Notificacion").GetComponent<NotificationExample>().ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(100), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(118), 0);


			PlayerPrefs.SetInt("diamantes", PlayerPrefs.GetInt("diamantes") + 3650);

			

			if (SceneManager.GetActiveScene().name == "Menu")
			{
				GameObject.Find("IAP").GetComponent<GestorTienda>().ActualizarDiamantes(3650);
			}
			else
			{
				GameObject.Find("IAP").transform.GetChild(7).transform.GetChild(0).GetComponent<Animator>().SetTrigger("3650");
			}

			//Carga de parametros al servidor
			WWW conexion = new WWW("http://stats.example/GravityBlock/recopilaDatos.php?actualizar=3");

		}
		else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_NO_ADS, StringComparison.Ordinal))
		{
			// The "publicidad" key marks ads as removed; a repeat purchase only shows the notice
			// with texts 115 and 116.
			if (!PlayerPrefs.HasKey("publicidad"))
			{
				//Carga de parametros al servidor
				WWW conexion = new WWW("http://stats.example/GravityBlock/recopilaDatos.php?actualizar=4");

				GameObject.Find("Notificacion").GetComponent<NotificationExample>().ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(100), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(117), 0);
				PlayerPrefs.SetInt("publicidad", 1);
				// Save writes to disk now instead of on a normal exit.
				PlayerPrefs.Save();

				// Removes the ad components from the banner and MUSICA objects in the current
				// scene.
				Destroy(GameObject.Find("banner").GetComponent<EasyGoogleMobileAds>());
				Destroy(GameObject.Find("MUSICA").GetComponent<ADMOB>());
			}
			else
			{
				print("Ads already removed");
				GameObject.Find("Notificacion").GetComponent<NotificationExample>().ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(115), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(116), 0);
			}


		}
		else
		{
			GameObject.Find("Notificacion").GetComponent<NotificationExample>().ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(115), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(116), 0);
		}

        // Complete tells Unity IAP the purchase is handled; it is returned for every id, known or
        // not.
        return PurchaseProcessingResult.Complete;
	}

	//ERROR
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// The reason is matched by its enum name; DuplicateTransaction is handled as ads already
		// owned, saving the flag and removing the ad components, while other reasons show text 69
		// with the reason name.
		if(failureReason.ToString() == "DuplicateTransaction")
		{
			GameObject.Find("Notificacion").GetComponent<NotificationExample>().ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(115), GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(116), 0);
			PlayerPrefs.SetInt("publicidad", 1);
			PlayerPrefs.Save();

			Destroy(GameObject.Find("banner").GetComponent<EasyGoogleMobileAds>());
			Destroy(GameObject.Find("MUSICA").GetComponent<ADMOB>());
		}
		else
		{
			GameObject.Find("Notificacion").GetComponent<NotificationExample>().ShowNotification(GameObject.Find("TEXTOS").GetComponent<MultiTextos>().GetText(69), failureReason.ToString(), 1);
		}
		
        
	}

	
}
