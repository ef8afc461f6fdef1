using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CargarNivelOnline : MonoBehaviour
{
	public GameObject[] CubosPrefabs;
	public GameObject[] CubosPrefabsMes;
	public GameObject[] TodoNivelObject;
	public GameObject Opciones;
	public string nivelText;
	string[] tagsNivel = new string[] { "Piedra", "coin", "Player" };
    public int NivelN;
    public GameObject[] MisMundos;
 
	public void CargaMes()
	{
              StartCoroutine(CuboDelMes());	
	}

	public void Cargalvl()
	{
	  StartCoroutine(CargaNivelOnline());
	  Opciones.SetActive(true);
	}

	public void Guardalvl()
	{
	}

IEnumerator CargaNivelOnline(){
       WWW conexion;
            if(GetComponent<GestionBD>().Online){
              conexion = new WWW("http://gamebackend.example/GravityBlock/bloqueMes.php");
            }else{

              conexion = new WWW("http://gamebackend.example/GravityBlock/CargarLevelOnline.php?iduser="+WWW.EscapeURL(GetComponent<GestionBD>().nombreUsuario+"_"+NivelN));
            }
            yield return conexion;
            print(conexion.text);
            // The reply "400" is treated as a failed connection, and nothing is built.
            if(conexion.text=="400"){
                print("No hay conexion");
            }else{
			nivelText = conexion.text;
			string[] LevelLine = nivelText.Split('|');
			for (int i = 0; i < LevelLine.Length; i += 4) {
				// A group is built only when at least one more field follows it. Example:
				// "0|1|2|3|" splits into 5 items; at i=0, 4<5, so a Player cube goes to (1,2,3),
				// and at i=4 the loop stops.
				if (i + 4 < LevelLine.Length) {

					GameObject Cubo = CubosPrefabs[int.Parse(LevelLine[i])];
					Vector3 Posicion = new Vector3(int.Parse(LevelLine[i + 1]), int.Parse(LevelLine[i + 2]), int.Parse(LevelLine[i + 3]));

					// The loader's own transform is moved to each position, and its rotation is
					// reused for every spawn.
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
			// After building, the TextMov counter is reset to "00" and GestorDeDatos is
			// deactivated.
			GameObject.Find("TextMov").GetComponent<TextMesh> ().text = "00";
			GameObject.Find("GestorDeDatos").SetActive(false);
            }
       
}

IEnumerator CuboDelMes(){
       WWW conexion;
            if(GetComponent<GestionBD>().Online){
              conexion = new WWW("http://gamebackend.example/GravityBlock/bloqueMes.php");
            }else{

                conexion = new WWW("http://localhost/test/bloqueMes.php");
            }
            yield return conexion;
            print(conexion.text);
            // Replies shorter than five characters count as failure; the coroutine waits five
            // seconds and ends without retrying.
            if(conexion.text.Length<5){
                print("No hay conexion con la base de datos o sin internet");
                yield return new WaitForSeconds(5);
     
            }else{
      nivelText = conexion.text;
			string[] LevelLine = nivelText.Split('|');
			for (int i = 0; i < LevelLine.Length; i += 4) {
				if (i + 4 < LevelLine.Length) {

					GameObject Cubo = CubosPrefabsMes[int.Parse(LevelLine[i])];
          // Positions are relative to CuboDelMes: a saved x of 1 with CuboDelMes at x 10 spawns at
          // x 11.
          float posX=int.Parse(LevelLine[i + 1])+GameObject.Find("CuboDelMes").transform.position.x;
          float posY= int.Parse(LevelLine[i + 2])+GameObject.Find("CuboDelMes").transform.position.y;
          float posZ= int.Parse(LevelLine[i + 3])+GameObject.Find("CuboDelMes").transform.position.z;
					Vector3 Posicion = new Vector3(posX, posY, posZ);

					this.transform.position = Posicion;
					GameObject cuboGen = Instantiate(Cubo, Posicion, this.transform.rotation);
					cuboGen.transform.parent = GameObject.Find("CuboMes").transform;
					if (LevelLine[i] == "0"){
						cuboGen.name = "Player";
					}
					else if(LevelLine[i] == "2")
					{
						cuboGen.name = "Meta";
					}
				}
			
			}
			// Scaling the parent after building shrinks all spawned children with it.
			GameObject.Find("CuboMes").transform.localScale=new Vector3(0.1710512f,0.1710512f,0.1710512f);
      GameObject.Find("CuboDelMes").transform.localEulerAngles=new Vector3(-24.136f,50.138f,-26.13f);
            }
       
}



	void CargarNivel()
	{
		string adres = "Assets/Scenes/ONLINE/NivelesOnline/NivelesDescargados"+NivelN.ToString()+".txt";
		StreamReader reader = new StreamReader(adres);
		nivelText = reader.ReadToEnd();

		string[] LevelLine = nivelText.Split('|');
		print(LevelLine.Length);
		for (int i = 0; i < LevelLine.Length; i += 4) {
			if (i + 4 < LevelLine.Length) {

				// Unlike the online loaders, spawns here are neither parented nor renamed.
				GameObject Cubo = CubosPrefabs[int.Parse(LevelLine[i])];
				Vector3 Posicion = new Vector3(int.Parse(LevelLine[i + 1]), int.Parse(LevelLine[i + 2]), int.Parse(LevelLine[i + 3]));

				this.transform.position = Posicion;
				Instantiate(Cubo, Posicion, this.transform.rotation);

			}
                //comprobar valor
            print(i);
		}
        reader.Close();
	}

	void GuardarLevel()
	{
		// Random.Range picks 0 to 998 for the file name, and the writer appends, so saves may
		// share or split files.
		string path = "Assets/Scenes/ONLINE/NivelesOnline/NivelesDescargados" + UnityEngine.Random.Range(0, 999) + ".txt";
		StreamWriter writter = new StreamWriter(path, true);
		GameObject Nivel = GameObject.Find("Nivel");
		int NumChilds = Nivel.transform.childCount;
		TodoNivelObject = new GameObject[NumChilds];

		for (int i = 0; i < NumChilds; i++) {
			TodoNivelObject[i] = Nivel.transform.GetChild(i).gameObject;
			int escogeObj = 0;

			int x = 0;
			int y = 0;
			int z = 0;
			// Positions are rounded so they parse back as integers.
			x = Mathf.RoundToInt(Nivel.transform.GetChild(i).transform.position.x);
			y = Mathf.RoundToInt(Nivel.transform.GetChild(i).transform.position.y);
			z = Mathf.RoundToInt(Nivel.transform.GetChild(i).transform.position.z);
			// Any tag other than "Meta" writes index 0.
			if(Nivel.transform.GetChild(i).tag=="Suelo")
			{
				escogeObj = 0;
			}
			else if(Nivel.transform.GetChild(i).tag=="Meta")
			{
				escogeObj = 1;
			}
			writter.WriteLine(escogeObj.ToString() + "|" + x.ToString() + "|" + y.ToString() + "|" + z.ToString() + "|");
		}
		writter.Close();
	}
}
