using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds only a duration field.
/// </summary>
public class ParpardoTextura : MonoBehaviour {
	public float duracion;
	

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
