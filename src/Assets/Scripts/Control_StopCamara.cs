/*
 * Freezes the game camera by setting Camara.swStopCamara when a Player-tagged collider enters this
 * trigger.
 */
using UnityEngine;

public class Control_StopCamara : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D col){
		if(col.gameObject.tag == "Player"){
			Camara.swStopCamara = true;
		}
	}
}
