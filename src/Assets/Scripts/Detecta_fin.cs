using UnityEngine;

public class Detecta_fin : MonoBehaviour {

	public string tagPlayer;
	public Escena controlEscena;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Ends the scene when the entering object's tag equals tagPlayer; controlEscena must be
	/// assigned.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll){
		if(coll.gameObject.tag == tagPlayer){
			controlEscena.FinEscena();	
		}
	}

}
