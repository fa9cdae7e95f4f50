/*
 * Slides two booster bars onto the screen and keeps them there: the "continuous" bar comes in from
 * the left edge and the "selective" bar from the right. Each frame both bars copy the camera's
 * rotation and scale in proportion to its orthographic size. ActivarBooster enables the collected
 * booster's icon, adds score, and sets a show flag. Update then moves that bar 700 screen pixels
 * per second until it docks. After that an inScene flag pins it in place. Bar widths are measured
 * in screen pixels between each bar's two foot markers.
 */
using UnityEngine;




public class Control_BarraBoosts : MonoBehaviour

{

	public Camera Camara;

	public float OrthInicial;

	public float ScaleInicial_C;

	public float ScaleInicial_S;



	public Transform barraContinuos;

	public Transform[] foot_c;



	public Transform barraSelectivos;

	public Transform[] foot_s;



	public Transform[] BoostsContinuos;

	public Transform[] BoostsSelectivos;



	private float tamXfinal_C;

	private float tamXfinal_S;



	public bool showContinuos;

	public bool showSelectivos;



	private int tomadosC;

	private int tomadosS;



	private Transform BoosterTomado;



	private bool inSceneS;

	private bool inSceneC;



	public float posZCamaraBarra = 1f;

	void Start ()

	{

		// Width is the screen-pixel distance between the two foot markers. The continuous bar
		// starts one width left of the screen and the selective bar one width past the right edge,
		// so both start hidden.
		tamXfinal_C = Camara.WorldToScreenPoint(foot_c[1].position).x - Camara.WorldToScreenPoint(foot_c[0].position).x;

		tamXfinal_S = Camara.WorldToScreenPoint(foot_s[1].position).x - Camara.WorldToScreenPoint(foot_s[0].position).x;

		barraContinuos.position = Camara.ScreenToWorldPoint(new Vector3(tamXfinal_C * -1,0,posZCamaraBarra));

		barraSelectivos.position = Camara.ScreenToWorldPoint(new Vector3(Screen.width + tamXfinal_S,0,posZCamaraBarra));



		// From here on tamXfinal_S holds the selective bar's docking x, which is the right screen
		// edge, not its width.
		tamXfinal_S = Screen.width;



		tomadosC = 0;

		tomadosS = 0;



		// Baselines are captured after placement. Update multiplies the initial scale by the ratio
		// of current to initial orthographic size.
		OrthInicial = Camara.orthographicSize;

		ScaleInicial_C = barraContinuos.localScale.x;

		ScaleInicial_S = barraSelectivos.localScale.x;

	}



	// Update is called once per frame

	void Update ()

	{

		float rotX = Camara.transform.eulerAngles.x;

		float rotY = Camara.transform.eulerAngles.y;

		float rotZ = Camara.transform.eulerAngles.z;



		barraContinuos.localRotation = Quaternion.Euler(rotX,rotY,rotZ);

		barraSelectivos.localRotation = Quaternion.Euler(rotX,rotY,rotZ);



		// Example: with OrthInicial 5 and ScaleInicial_C 1, an orthographic size of 7.5 gives a
		// uniform scale of 1.5.
		float factorC = Camara.orthographicSize * ScaleInicial_C / OrthInicial;

		barraContinuos.localScale = new Vector3(factorC,factorC,factorC);



		float factorS = Camara.orthographicSize * ScaleInicial_S / OrthInicial;

		barraSelectivos.localScale = new Vector3(factorS,factorS,factorS);





		// While hidden and idle, the width is measured again each frame because scaling changes
		// it, so the bar stays just offscreen.
		if(!inSceneC && !showContinuos)

		{

			tamXfinal_C = Camara.WorldToScreenPoint(foot_c[1].position).x - Camara.WorldToScreenPoint(foot_c[0].position).x;

			barraContinuos.position = Camara.ScreenToWorldPoint(new Vector3(tamXfinal_C * -1,0,posZCamaraBarra));

		}

		// Once docked, the bar is pinned to screen x 0 so camera movement cannot shift it.
		if(inSceneC && !showContinuos)

		{

			barraContinuos.position = Camara.ScreenToWorldPoint(new Vector3(0,0,posZCamaraBarra));

		}



		if(!inSceneS && !showSelectivos)

		{

			tamXfinal_S = Camara.WorldToScreenPoint(foot_s[1].position).x - Camara.WorldToScreenPoint(foot_s[0].position).x;

			barraSelectivos.position = Camara.ScreenToWorldPoint(new Vector3(Screen.width+tamXfinal_S,0,posZCamaraBarra));

			tamXfinal_S = Screen.width;

		}

		if(inSceneS && !showSelectivos)

		{

			// The docked selective bar is held at tamXfinal_S, which equals Screen.width at this
			// point.
			barraSelectivos.position = Camara.ScreenToWorldPoint(new Vector3(tamXfinal_S,0,posZCamaraBarra));

		}





		if(showContinuos)

		{

			Vector3 efect = Camara.WorldToScreenPoint(barraContinuos.position);

			// At 60 fps, 700 px/s moves about 11.7 px per frame. When x reaches 0 the bar snaps
			// into place and is marked docked.
			efect.x += Time.deltaTime*700;

			if(efect.x < 0)

			{

				barraContinuos.position = Camara.ScreenToWorldPoint(new Vector3(efect.x,0,posZCamaraBarra));

			}

			else

			{

				barraContinuos.position = Camara.ScreenToWorldPoint(new Vector3(0,0,posZCamaraBarra));

				showContinuos = false;

				inSceneC = true;

			}



		}



		if(showSelectivos)

		{

			Vector3 efect = Camara.WorldToScreenPoint(barraSelectivos.position);

			efect.x -= Time.deltaTime*700;

			// The selective bar moves left until it reaches Screen.width, then snaps there and is
			// marked docked.
			if(efect.x > tamXfinal_S)

			{

				barraSelectivos.position = Camara.ScreenToWorldPoint(new Vector3(efect.x,0,posZCamaraBarra));

			}

			else

			{

				barraSelectivos.position = Camara.ScreenToWorldPoint(new Vector3(Screen.width,0,posZCamaraBarra));

				inSceneS = true;

				showSelectivos = false;

			}



		}



	}



	/// <summary>
	/// The booster is matched by tag, then by name against the icon arrays. Each matching entry
	/// shows its icon and adds score once. A tag that is neither booster kind does nothing.
	/// </summary>
	public void ActivarBooster(Transform booster,int score)

	{

		if(booster.gameObject.tag == "Booster_Continuo")

		{

			for(int i = 0;i<BoostsContinuos.Length;i++)

			{

				if(BoostsContinuos[i].gameObject.name == booster.gameObject.name)

				{

					showContinuos = true;

					BoosterTomado = BoostsContinuos[i];

					Control_Interfaz.sumarScore(score);

					if(tomadosC >=0)

					{

						BoosterTomado.gameObject.SetActive(true);

					}

					tomadosC = tomadosC+1;

				}



			}

		}

		if(booster.gameObject.tag == "Booster_Selectivo")

		{

			for(int i = 0;i<BoostsSelectivos.Length;i++)

			{

				if(BoostsSelectivos[i].gameObject.name == booster.gameObject.name)

				{

					showSelectivos = true;

					BoosterTomado = BoostsSelectivos[i];

					Control_Interfaz.sumarScore(score);

					if(tomadosS>=0)

					{

						BoosterTomado.gameObject.SetActive(true);



					}

					tomadosS = tomadosS+1;

				}

			}

		}



	}

}
