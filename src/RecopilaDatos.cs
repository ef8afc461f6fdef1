/*
 * Public entry points for purchases and world unlocks, each with an empty body, so calling them
 * has no effect.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine;

public class RecopilaDatos : MonoBehaviour {

	public void RecopilaCompra240(){

	}
	public void RecopilaCompra1480(){

	}
	public void RecopilaCompra3650(){

	}
	public void RecopilaCompraNoAds(){

	}


	public void RecopilaDesMundo2(){

	}
	public void RecopilaDesMundo3(){
	}
	public void RecopilaDesMundo4(){

	}
}
