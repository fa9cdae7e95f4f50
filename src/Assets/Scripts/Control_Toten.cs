/*
 * Shows this object's renderer when the Player enters its trigger and hides it once TiempoCargar
 * seconds pass without another entry.
 */
using UnityEngine;
using System.Collections;

public class Control_Toten : MonoBehaviour {

	private bool EstadoWhile;
	private float TiempoCargarAct;
	public float TiempoCargar = 2;

	void Start () {
		TiempoCargarAct = 0;
		EstadoWhile = false;
	}

	void OnTriggerEnter2D(Collider2D player) {
		if(player.gameObject.tag == "Player")
		{
			this.renderer.enabled = true;
			// Re-entering restarts the countdown, and the flag keeps a second coroutine from
			// starting while one is running.
			TiempoCargarAct = TiempoCargar;
			if(!EstadoWhile)
				StartCoroutine(DesactivaCaraToten());
		}
	}
	
	IEnumerator DesactivaCaraToten() {
		
		EstadoWhile = true;
		while(EstadoWhile){
			// Counts down by frame time once per frame, so the renderer hides on the first frame
			// where the remaining time drops below zero.
			TiempoCargarAct -= Time.deltaTime;
			if(TiempoCargarAct < 0)
			{
				this.renderer.enabled = false;
				EstadoWhile = false;
				
			}
			yield return null;
		}
	}
}
