/*
 * Plays the death screen when LLamarMuerte is called. It hides the interface, waits TiempoCargar
 * seconds, then each frame zooms the camera toward PosCamara, stops it, and fades in a background
 * centred on it. Meanwhile it raises the button panel until it reaches the camera's height, which
 * ends the loop.
 */
using UnityEngine;
using System.Collections;

public class Escena_Perdida : MonoBehaviour {

	public Transform Camara;
	public Transform Imagen_Fondo;
	public Transform Botones;
	public Transform Interfaz;
	private bool EstadoWhile;

	public float YCamaraObj;
	public float TiempoCargar = 1;
	public float XCamaraInicial = 18;
	public float MinimoPanel = -20;
	public float VelFondo = 1.5f;
	public float VelPanel = 5;
	public float PosCamara = 6;
	

	void Start () {
		
		Imagen_Fondo.gameObject.SetActive(false);
		Imagen_Fondo.GetComponent<SpriteRenderer>().color = new Color(1F,1F,1f,0F);

		if(Botones){
			Botones.gameObject.SetActive(false);
		}		
		
		YCamaraObj = 0;
	
	}

	public void LLamarMuerte(){
		StartCoroutine(ActivaMenuMuerte());
	}
	
	IEnumerator ActivaMenuMuerte() {
		
		EstadoWhile = true;
		if (Interfaz) {
			Interfaz.gameObject.SetActive(false);
		}
		yield return new WaitForSeconds(TiempoCargar);
		if(Botones){
			// Starts the panel XCamaraInicial units left of the camera and MinimoPanel units off
			// its y; with the default -20 that is 20 units below.
			Botones.position = new Vector2(Camara.position.x - XCamaraInicial, Camara.position.y + MinimoPanel);
		
		}
		while (EstadoWhile) {
			YCamaraObj = Camara.position.y;
			Camara CamaraPlayer = Camara.GetComponent<Camara>();
			// Each frame closes part of the gap to PosCamara at rate deltaTime*2, so the zoom
			// slows as it nears the target.
			Camara.camera.orthographicSize = Mathf.Lerp(Camara.camera.orthographicSize, PosCamara, Time.deltaTime * 2);
			CamaraPlayer.StopCamara();

			if (Botones) {
				Botones.gameObject.SetActive (true);
			}

			if(Imagen_Fondo){
				Imagen_Fondo.position = new Vector2(Camara.position.x ,Camara.position.y);
			}

			Imagen_Fondo.gameObject.SetActive(true);
			if(Imagen_Fondo.GetComponent<SpriteRenderer>().color.a < 1F){
				Imagen_Fondo.GetComponent<SpriteRenderer>().color = new Color(1F,1F,1f,Mathf.Lerp(Imagen_Fondo.GetComponent<SpriteRenderer>().color.a,1F,Time.deltaTime * VelFondo));
			}

			// Raising the panel is the only exit: once it is at or above the camera's y, the
			// coroutine finishes after this frame.
			if(Botones.position.y< YCamaraObj){
				Botones.position = new Vector2(Botones.position.x ,Mathf.Lerp(Botones.position.y, YCamaraObj, Time.deltaTime * VelPanel));	
			}else{
				EstadoWhile = false;
			}
			yield return null;
			
		}
		
	}
}
