/*
 * Drives the pause and game-over overlay that follows the camera. Start takes the camera from
 * AddCamaraForChild, records the starting button scale and zoom, and hides the menu items. Each
 * frame, Update reads the shared Estado_Perdida and resetEstado flags: on a loss it slides the
 * buttons up into view and fades in the background. When resetEstado is 1, it slides them back
 * down and fades out until it can set resetEstado to 2. UpdateEscenePause is a separate public
 * step that parks the buttons below the camera and rescales them with the zoom.
 */
using UnityEngine;

public class Escena_Pausada : MonoBehaviour {

	[HideInInspector]
	public Transform Camara; //La camara a la que se le mostrara la escena pausada.
	public Transform objBotones;
	public Transform Imagen_Fondo;
	public Transform Menu_Pause;
	public Transform Menu_TextoPause;
	public Transform Menu_Inicio;
	public Transform Menu_Restar;
	public Transform Menu_FrreMP;
	public Transform Menu_Store;
	public Transform Menu_MuteMusic;
	public Transform Menu_MuteEffect;

	private float LastRealTime;
	private float RealDeltaTime;
	private float OrthInicial;
	private float ScaleInicial1;
	private float ScaleInicial2;
	private float ScaleInicial3;
	public static bool Estado_Perdida; //Estado si perdio el player.
	private bool verificacion;
	/// <summary>
	/// Value 3 is set in Start and allows the normal pause button and parking. Update sets 0 on a
	/// loss, runs the return animation while it is 1, and sets 2 when that ends.
	/// </summary>
	public static int resetEstado;
	public float minFade = 0.75f;
	public float maxFade = 1f;
	public float velFade = 0.01f;
	public float velUpDown = 5f;
	public float factorY = 4f;

	/// <summary>
	/// Published copy of this component's transform, so other scripts can reach the overlay through
	/// returnTransform.
	/// </summary>
	private static Transform thisTransform = null;

	void Start () {
	
		Camara = AddCamaraForChild.camaraEstatica;
		verificacion = false;
		resetEstado = 3;
		thisTransform = this.transform;

		Estado_Perdida = false; //El estado de la muerta por defecto es falso.

		if(Imagen_Fondo){
			Imagen_Fondo.gameObject.SetActive(false);
			Imagen_Fondo.GetComponent<SpriteRenderer>().color = new Color(1F,1F,1f,0F); //Se inicializa la imagen con el alpha en cero.
		}
		
		// Only the x scale is stored; UpdateEscenePause applies it uniformly to all three axes.
		ScaleInicial1 = objBotones.transform.localScale.x;
		OrthInicial = Camara.camera.orthographicSize;

		
		Menu_TextoPause.gameObject.SetActive(false);
		Menu_Inicio.gameObject.SetActive(false);
		Menu_Restar.gameObject.SetActive(false);
		Menu_FrreMP.gameObject.SetActive(false);
		Menu_Store.gameObject.SetActive(false);
		Menu_MuteMusic.gameObject.SetActive(false);
		Menu_MuteEffect.gameObject.SetActive(false);
	}

	public void UpdateEscenePause () {
		// Parking below the camera happens only in the normal state, so it does not fight the
		// slide-in after a loss.
		if (!Estado_Perdida && resetEstado == 3) {
				objBotones.transform.position = new Vector3 (Camara.transform.position.x,
					Camara.transform.position.y - factorY, objBotones.position.z);
			}
		// Button scale follows the zoom in proportion. Starting at scale 1 and size 5, a camera
		// size of 7.5 gives scale 1.5.
		float nuevaEscala = Camara.camera.orthographicSize * ScaleInicial1 / OrthInicial;
		objBotones.transform.localScale = new Vector3 (nuevaEscala, nuevaEscala, nuevaEscala);
	}

	void Update () {

		thisTransform = this.transform;

		// Calcula el tiempo que pasó realmente desde que se llamó al ultimo frame,ya que esta en modoPausa, que esta en update con Time.deltatime con la escala al 0% 
		RealDeltaTime = Time.realtimeSinceStartup - LastRealTime;
		// Saved for the next frame's difference. Lerp steps use RealDeltaTime so they keep moving
		// when scaled time is stopped.
		LastRealTime = Time.realtimeSinceStartup;

		if (Estado_Perdida) {
			verificacion = false;
			resetEstado = 0;

			// Eases the buttons up toward the camera's y; the check stops further easing once they
			// reach or pass it.
			if(objBotones.transform.position.y < Camara.transform.position.y) {
				objBotones.transform.position = new Vector3 (Camara.transform.position.x,
					Mathf.Lerp(objBotones.transform.position.y,Camara.transform.position.y, RealDeltaTime*velUpDown), objBotones.position.z);

			}

			Menu_Pause.gameObject.SetActive (false);
			Menu_TextoPause.gameObject.SetActive (true);
			Menu_Inicio.gameObject.SetActive (true);
			Menu_Restar.gameObject.SetActive (true);
			Menu_FrreMP.gameObject.SetActive (true);
			Menu_Store.gameObject.SetActive (true);
			Menu_MuteMusic.gameObject.SetActive (true);
			Menu_MuteEffect.gameObject.SetActive(true);

			if(Imagen_Fondo){
			Imagen_Fondo.gameObject.SetActive(true);
				// Fades the background alpha toward maxFade, and repositions it on the camera
				// every frame so it stays behind the menu while the camera moves.
				if(Imagen_Fondo.GetComponent<SpriteRenderer>().color.a < maxFade){
					Imagen_Fondo.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,Mathf.Lerp(Imagen_Fondo.GetComponent<SpriteRenderer>().color.a,maxFade, RealDeltaTime * velFade));
				}
			}			

			if(Imagen_Fondo){
				Imagen_Fondo.position = new Vector3(Camara.position.x,Camara.position.y,Imagen_Fondo.position.z);
			}		
		}else if(resetEstado == 3){
			Imagen_Fondo.gameObject.SetActive(false);
			Menu_Pause.gameObject.SetActive (true);
		}

		if(resetEstado == 1){
			// The target is 0.01 below the parking line so that Lerp, which only approaches its
			// target, can actually cross it and end the slide.
			if(objBotones.transform.position.y > Camara.transform.position.y - factorY) {
				objBotones.transform.position = new Vector3 (Camara.transform.position.x,
					Mathf.Lerp(objBotones.transform.position.y,Camara.transform.position.y-factorY-0.01f, RealDeltaTime*velUpDown), objBotones.position.z);
				verificacion = false;
			}else{
				verificacion = true;
			}

			// This check runs last and overwrites verificacion, so state 2 is reached once the
			// background alpha is at or below minFade.
			if(Imagen_Fondo.GetComponent<SpriteRenderer>().color.a > minFade){
				Imagen_Fondo.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,Mathf.Lerp(Imagen_Fondo.GetComponent<SpriteRenderer>().color.a,0, RealDeltaTime * velFade));
				verificacion = false;
			}else{
				verificacion = true;
			}


			if (verificacion == true) {
				resetEstado = 2;
			}
			
		}
	}

	public static Transform returnTransform(){
		return thisTransform;
	}
}
