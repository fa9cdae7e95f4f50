/*
 * When a Player-tagged collider enters, this reports its booster name and duration to the
 * interface, destroys the object, and notifies Player.
 */
using UnityEngine;




public class Control_Booster_Attract : MonoBehaviour {

	public string NombreBooster;

	public float tiempo = 5;



	void OnTriggerEnter2D (Collider2D collisiona)

	{

		if(collisiona.gameObject.tag == "Player")

		{



			Control_Interfaz.tomarBooster(NombreBooster,tiempo);

			Destroy(gameObject);

			Player.ActivaBoosterPlayer (transform.gameObject.name, tiempo);

		}



	}

}
