/*
 * Plays a comic sequence by moving an orthographic camera across panels. Each panel first holds
 * position while rotating and zooming from its start to its end values over tiempo seconds. A
 * transition phase (inter) then pans, rotates and zooms toward the next panel over tiempoSiguiente
 * seconds. After the last panel, waiting tiempoFinal seconds, or any touch or key after
 * tiempoMinimo, switches to nextScene through MainController. The music is restarted whenever it
 * stops.
 */
using UnityEngine;




public class Control_Comic : MonoBehaviour

{

	[System.Serializable]

	public class ItemComic

	{

		public Transform itemTrans;

		public float anguloInicial;

		public float anguloFinal;

		public float tiempoSiguiente;

		public float tiempo = 1;

		public float camSizeInicial = 5;

		public float camSizeFinal = 5;

	}



	public ItemComic[] comics;

	public Camera camara;

	public Vector3 deltaCamara;

	public float tiempoFinal;

	public float tiempoMinimo;

	public KeyCode activaTecla;

	public int nextScene;

	public AudioSource musica;



	int lugar;

	float tiempoActual;

	bool inter;

	bool activaSiguiente;



	// Use this for initialization

	void Start ()

	{

		// Framing the first panel here prevents the camera from jumping on the first frame.
		if(comics.Length > 0 && camara)

		{

			ItemComic comic = comics[0];

			camara.transform.position = comic.itemTrans.position + deltaCamara;

			camara.transform.rotation = Quaternion.Euler(0,0,comic.anguloInicial);

			camara.orthographicSize = comic.camSizeInicial;



		}

		lugar = 0;

		inter = false;

		activaSiguiente = false;

	}

	

	// Update is called once per frame

	void Update ()

	{

		if(!musica.isPlaying)

		{

			musica.Play();

		}

		if(lugar >= comics.Length)

		{

			tiempoActual += Time.deltaTime;

			if(tiempoActual > tiempoFinal)

			{

				activaSiguiente = true;

			}



		}

		// tiempoActual resets at every phase change, so the minimum applies within the current
		// phase. Example: with tiempoMinimo 0.5, a touch is ignored during the first half second
		// of each phase.
		if(Input.touchCount > 0 || Input.GetKeyDown(activaTecla))

		{

			if(tiempoActual > tiempoMinimo)

			{

				activaSiguiente = true;

			}



		}

		if(activaSiguiente)

		{

			MainController.SetGameState(nextScene);

		}

		if(camara && lugar < comics.Length)

		{

			ItemComic comic = comics[lugar];

			if(inter)

			{

				// The last panel has no successor, so its transition ends at once and lugar
				// reaches Length, which starts the final wait.
				if(lugar + 1 == comics.Length || tiempoActual > comic.tiempoSiguiente)

				{

					inter = false;

					lugar++;

					tiempoActual = 0;

				}

				else

				{

					ItemComic comicSiguiente = comics[lugar+1];

					// The interpolation fraction is elapsed over duration. For example, 0.5 s of a
					// 2 s transition places the camera a quarter of the way; Lerp clamps the
					// fraction to 1.
					camara.transform.position = Vector3.Lerp(comic.itemTrans.position + deltaCamara,comicSiguiente.itemTrans.position + deltaCamara,tiempoActual / comic.tiempoSiguiente);

					camara.transform.rotation = Quaternion.Slerp(Quaternion.Euler(0,0,comic.anguloFinal),Quaternion.Euler(0,0,comicSiguiente.anguloInicial),tiempoActual / comic.tiempoSiguiente);

					camara.orthographicSize = Mathf.Lerp(comic.camSizeFinal,comicSiguiente.camSizeInicial,tiempoActual / comic.tiempoSiguiente);

					tiempoActual+= Time.deltaTime;

				}

			}

			else

			{

				camara.transform.position = comic.itemTrans.position + deltaCamara;

				camara.transform.rotation = Quaternion.Lerp(Quaternion.Euler(0,0,comic.anguloInicial),Quaternion.Euler(0,0,comic.anguloFinal),tiempoActual / comic.tiempo);

				camara.orthographicSize = Mathf.Lerp(comic.camSizeInicial,comic.camSizeFinal,tiempoActual / comic.tiempo);

				tiempoActual+= Time.deltaTime;

				// Once the hold time passes, the transition starts and the timer is reset.
				if(tiempoActual > comic.tiempo)

				{

					inter = true;

					tiempoActual = 0;

				}

			}

		}

	}

}
