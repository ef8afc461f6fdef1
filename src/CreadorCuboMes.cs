/*
 * Editor for the monthly cube. Pressing C downloads it and rebuilds it under "NIVEL"; pressing G
 * serializes the children of "NIVEL" and uploads them. Both use the four-field pipe format of the
 * loaders, with Player as index 0, Piedra as 1 and Meta as 2. The Online flag chooses between the
 * remote server and a localhost test server.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CreadorCuboMes : MonoBehaviour
{
	public bool Online;
	public GameObject[] CubosPrefabs;
	public GameObject[] TodoNivelObject;
	public string nivelText;
	string[] tagsNivel = new string[] { "Piedra", "coin", "Player" };

	// Use this for initialization
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.G))
		{
			Guardalvl();
		}
		if (Input.GetKeyDown(KeyCode.C))
		{
			Cargalvl();
		}
	}

	public void Cargalvl()
	{
	  StartCoroutine(CuboDelMes());
	}

	public void Guardalvl()
	{
		StartCoroutine(GuardaNivelOnline());
	}
IEnumerator CuboDelMes(){
       WWW conexion;
            if(Online){
              conexion = new WWW("http://gamebackend.example/GravityBlock/bloqueMes.php");
            }else{

                conexion = new WWW("http://localhost/test/bloqueMes.php");
            }
            yield return conexion;
            print(conexion.text);
            // Only "400" is taken as failure; after a build, the Girador rotation control is
            // enabled.
            if(conexion.text=="400"){
                print("No hay conexion");
            }else{
			nivelText = conexion.text;
			string[] LevelLine = nivelText.Split('|');
			for (int i = 0; i < LevelLine.Length; i += 4) {
				// As in the other loaders, a group is built only when at least one more field
				// follows it.
				if (i + 4 < LevelLine.Length) {

					GameObject Cubo = CubosPrefabs[int.Parse(LevelLine[i])];
					Vector3 Posicion = new Vector3(int.Parse(LevelLine[i + 1]), int.Parse(LevelLine[i + 2]), int.Parse(LevelLine[i + 3]));

					this.transform.position = Posicion;
					GameObject cuboGen = Instantiate(Cubo, Posicion, this.transform.rotation);
					cuboGen.transform.parent = GameObject.Find("NIVEL").transform;
					if (LevelLine[i] == "0"){
						cuboGen.name = "Player";
					}
					else if(LevelLine[i] == "2")
					{
						cuboGen.name = "Meta";
					}
				}
			
			}
			GameObject.Find("Girador").GetComponent<NuevoControlGiro>().enabled=true;
            }
       
}

IEnumerator GuardaNivelOnline(){
// Cleared first so a repeated save does not resend the previous data.
nivelText=string.Empty;
        GameObject Nivel = GameObject.Find("NIVEL");
		int NumChilds = Nivel.transform.childCount;
		TodoNivelObject = new GameObject[NumChilds];

		for (int i = 0; i < NumChilds; i++) {
			TodoNivelObject[i] = Nivel.transform.GetChild(i).gameObject;
			int escogeObj = 0;

			int x = 0;
			int y = 0;
			int z = 0;
			x = Mathf.RoundToInt(Nivel.transform.GetChild(i).transform.position.x);
			y = Mathf.RoundToInt(Nivel.transform.GetChild(i).transform.position.y);
			z = Mathf.RoundToInt(Nivel.transform.GetChild(i).transform.position.z);
			// Children with any other tag are skipped by the continue below.
			if (Nivel.transform.GetChild(i).tag == "Player")
			{
				escogeObj = 0;
			}
			else if (Nivel.transform.GetChild(i).tag == "Piedra")
			{
				escogeObj = 1;
			}
			else if(Nivel.transform.GetChild(i).tag=="Meta")
			{
				escogeObj = 2;
			}
			else
			{
				continue;
			}

			// Example: a Meta child at (2.4, 0.6, -1) adds "2|2|1|-1|" after rounding.
			nivelText+=escogeObj.ToString() + "|" + x.ToString() + "|" + y.ToString() + "|" + z.ToString() + "|";
		}
       WWW conexion;
            if(Online){
              // The whole level travels URL-escaped in the query string.
              conexion = new WWW("http://gamebackend.example/GravityBlock/actualizarCuboMes.php?datoslvl="+WWW.EscapeURL(nivelText));
            }else{

                conexion = new WWW("http://localhost/test/actualizarCuboMes.php?datoslvl="+WWW.EscapeURL(nivelText));
            }
            yield return conexion;
            // "202" is the only reply reported as success.
            if(conexion.text=="202"){
                print("El cubo del mes se ha actualizado");
            }else{
                print("No se ha podido conectar a la base de datos");
            }
       
}



}
