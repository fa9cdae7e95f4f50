/*
 * Side-scrolling camera updated in LateUpdate. It moves forward at a speed set by how far the
 * player is ahead of a point near the left screen edge, and widens the view as speed rises. It
 * follows the player vertically between minY and maxY, and scrolls up to three background layers
 * plus a foreground through texture offsets. Static flags let other code freeze horizontal motion
 * (swStopCamara) or make the camera pull back toward the player after a crash (choque). After
 * moving, it drives the interface and pause-screen updates.
 */
using UnityEngine;




public class Camara : MonoBehaviour {



	static public bool lockCamara = true;

	public float factorVel = 0.2f;

	public Player player;

	public float velNormal;

	public float maxDeltaX;

	public float minSize;

	public float maxSize;

	public float factorSize;

	public float minY;

	public float maxY;

	public Transform retraso;

	public float porcentajeBordeX = 0.15f;

	public float porcentajeBordeY = 0.2f;

	public float facSeguirX = 100f;

	public float facSeguirY = 10f;



	Transform objEscena_Pausa;

	Escena_Pausada Escena_Pausa;





	public bool Act_Background1;

	public Transform background_1;

	public Renderer renderBg_1;

	public float factorBg_1;

	public float centroBgY_1;

	public float factorCentroBgY_1;

	float deltaBg_1;



	public bool Act_Background2;

	public Transform background_2;

	public Renderer render_2;

	public float factorBg_2;

	public float centroBgY_2;

	public float factorCentroBgY_2;



	float deltaBg_2;



	public bool Act_Background3;

	public Transform background_3;

	public Renderer render_3;

	public float factorBg_3;

	public float centroBgY_3;

	public float factorCentroBgY_3;

	float deltaBg_3;



	public bool Act_Foreground;

	public Transform Foreground;

	public Renderer renderForeground;

	public float factorForeground;

	public float centroForegroundY;

	public float factorCentroForegroundY;

	float deltaForeground;

	public float velForeground;



	public float anguloCamara;

	

	private bool stopCamara;

	private float ultimaPosX;

	private Transform objInterfaz;

	private Control_Interfaz Control_Interfaz;
	public static bool choque;

	public float FactorRetrocede;
	public float VelRetrocede;
	public static bool swStopCamara;



	private float deltaXCamara;

	public bool iniciaCamara;



	void Start()

	{

		PosicionPlayerInicial();

		deltaBg_1 = 0;

		stopCamara = false;

		swStopCamara = false;

		deltaXCamara = 0;



		camera.orthographicSize = minSize;

		

		iniciaCamara = false;

	}

	void Update()

	{

		// The interface and pause components are looked up through their static returnTransform
		// each frame until found.
		if(!Control_Interfaz)

		{

			objInterfaz = Control_Interfaz.returnTransform();

			Control_Interfaz = objInterfaz.transform.GetComponent<Control_Interfaz>();

		}

		if(!Escena_Pausa)

		{

			objEscena_Pausa = Escena_Pausada.returnTransform();

			Escena_Pausa = objEscena_Pausa.transform.GetComponent<Escena_Pausada>();

		}

	}



	void LateUpdate()

	{

		// Funcionalidades Camara

		Vector3 posInt = new Vector3();

		Camera camComponent = GetComponent<Camera>();



		// A stopped camera skips movement, parallax and the interface and pause updates below.
		if(stopCamara)

		{

			return;

		}



		// deltaX is the world x of the point porcentajeBordeX across the screen minus the player's
		// x. It is negative when the player is ahead of that point.
		float deltaX = camComponent.ScreenToWorldPoint(new Vector3(Screen.width*porcentajeBordeX,0,0)).x - player.transform.position.x;

		float velFinal;

		float sizeFinal;

		if(deltaX >= maxDeltaX)

		{

			velFinal = 0;

			sizeFinal = minSize;

		}
		else{
		
			// Example: velNormal 4 and maxDeltaX 2 give speed 4 at deltaX 0 and speed 8 at deltaX
			// -2. Any deltaX of 2 or more stops forward motion.
			velFinal = velNormal*(maxDeltaX-deltaX)/(maxDeltaX);

			// The target size grows linearly with speed before it is clamped to minSize..maxSize.
			sizeFinal = minSize + factorSize*velFinal;
		}



		if(sizeFinal < minSize) 

		{

			sizeFinal = minSize;

		}



		if(sizeFinal > maxSize)

		{

			sizeFinal = maxSize;

		}







		// The retraso marker is kept at a fixed screen fraction, one unit in front of the camera.
		retraso.position = camComponent.ScreenToWorldPoint(new Vector3(Screen.width*porcentajeBordeX,Screen.height*porcentajeBordeY,1));

		if(lockCamara)

		{

			// Zoom eases toward the target. After a crash clears lockCamara it eases back to
			// minSize, and nothing in this class sets the flag again.
			camera.orthographicSize = Mathf.Lerp(camera.orthographicSize,sizeFinal,Time.deltaTime*factorVel);

		}

		else

		{

			
			camera.orthographicSize = Mathf.Lerp(camera.orthographicSize,minSize,Time.deltaTime*factorVel);





		}


		if(!choque){
			// Mathf.Lerp clamps t. With facSeguirX 100 at 60 fps, t is about 1.67, which clamps to
			// 1, so the camera takes the full step deltaTime*velFinal.
			posInt.x = Mathf.Lerp(transform.position.x,transform.position.x+Time.deltaTime*velFinal,Time.deltaTime*facSeguirX);
		}
		else if(choque)
		{
			posInt.x = Mathf.Lerp(transform.position.x,player.transform.position.x-FactorRetrocede,Time.deltaTime*VelRetrocede);
			lockCamara=false;
		}



		if (!iniciaCamara)

		{

			// Vertical following stays off until a frame where x lands short of the full step, for
			// example when deltaTime*facSeguirX < 1 or during a crash pull-back. Once set, it
			// stays on.
			if (posInt.x < transform.position.x + Time.deltaTime * velFinal)

			{

				iniciaCamara = true;

			}

		}
			
		


		// This local shadows the maxY field; the clamp below reaches the field through this.maxY.
		float maxY;

		float stopGlitch = 0f ;





		stopGlitch = camComponent.WorldToScreenPoint(new Vector3(0f,player.transform.position.y,0f)).y;





		// Target y is the world height porcentajeBordeY of a screen above the player, so the
		// player sits that far below the camera center.
		maxY = camComponent.ScreenToWorldPoint(new Vector3(0f,stopGlitch+Screen.height*porcentajeBordeY,0f)).y;





		if (iniciaCamara) 

		{

			posInt.y = Mathf.Lerp(transform.position.y,maxY,Time.deltaTime*facSeguirY);



			if(posInt.y < minY)

			{

				posInt.y = minY;

			}



			if(posInt.y > this.maxY)

			{

				posInt.y = this.maxY;

			}

		} 

		else 

		{

			posInt.y = transform.position.y;

		}

		





		posInt.z = transform.position.z;



		// swStopCamara freezes only x; height, zoom and parallax still update.
		if(swStopCamara)

		{

			posInt.x = transform.position.x;

		}



		// This frame's horizontal step drives the parallax offsets below.
		deltaXCamara = posInt.x - transform.position.x;

		if(background_1 && Act_Background1)

		{

			// The layer's height shifts against camera height, scaled by its own factor.
			background_1.localPosition = new Vector3(background_1.localPosition.x,centroBgY_1 - posInt.y*factorCentroBgY_1,background_1.localPosition.z);

			// The offset wraps only upward, past 1.
			deltaBg_1 += factorBg_1*deltaXCamara;

			if(deltaBg_1 > 1)

			{

				deltaBg_1-= 1;

			}

			renderBg_1.material.mainTextureOffset = new Vector2(deltaBg_1,0);

		}

		if(background_2 && Act_Background2)

		{

			background_2.localPosition = new Vector3(background_2.localPosition.x,centroBgY_2 - posInt.y*factorCentroBgY_2,background_2.localPosition.z);

			deltaBg_2 += factorBg_2*deltaXCamara;

			if(deltaBg_2 > 1)

			{

				deltaBg_2-= 1;

			}

			render_2.material.mainTextureOffset = new Vector2(deltaBg_2,0);

		}

		if(background_3 && Act_Background3)

		{

			background_3.localPosition = new Vector3(background_3.localPosition.x,centroBgY_3 - posInt.y*factorCentroBgY_3,background_3.localPosition.z);

			deltaBg_3 += factorBg_3*deltaXCamara;

			if(deltaBg_3 > 1)

			{

				deltaBg_3-= 1;

			}

			render_3.material.mainTextureOffset = new Vector2(deltaBg_3,0);

		}



		if(Foreground && Act_Foreground)

		{

			Foreground.localPosition = new Vector3(Foreground.localPosition.x,centroForegroundY - posInt.y*factorCentroForegroundY,Foreground.localPosition.z);

			// velForeground is added every frame regardless of time, so the foreground drifts even
			// while the camera is still.
			deltaForeground += factorForeground*(deltaXCamara+velForeground);

			if(deltaForeground > 1)

			{

				deltaForeground-= 1;

			}

			renderForeground.material.mainTextureOffset = new Vector2(deltaForeground,0);

		}



		transform.position = posInt;

		// Rotation builds up at anguloCamara degrees per second.
		transform.Rotate(0,0,anguloCamara*Time.deltaTime);



		// These run after the camera has moved, so they use this frame's final position.
		if(Control_Interfaz)

		{

			Control_Interfaz.UpdateInterfaz();

		}

		if(Escena_Pausa)

		{

			Escena_Pausa.UpdateEscenePause();

		}

	}



	void PosicionPlayerInicial()

	{



	}



	public void StopCamara()

	{

		stopCamara = true;

	}

	public void StartCamara()

	{

		stopCamara = false;

	}

	

	/// <summary>
	/// Sets choque to match the argument.
	/// </summary>
	public static void ActivaRetroceder(bool swChoque)

	{

		if (swChoque) 

		{

			choque = true;

		}

		if (swChoque == false) 

		{

			choque = false;

		}

	}


}
