/*
 * A button triggered by a key press or by a single-finger tap that ends on this object's collider
 * without dragging farther than Variables.MaxDeltaPress. A trigger makes the button shrink for
 * tiempo seconds, run Acciona once, then grow back for another tiempo seconds before it accepts
 * input again. An inactive button ignores all input and shows lockIcon.
 */
using UnityEngine;




public class BotonGUI : MonoBehaviour

{

	

	public float factorTamano;

	public float tiempo;

	public KeyCode aplicaTecla;

	public bool swContinue;

	public int nuevoEstadoEscena;

	public bool activo;

	public Transform lockIcon;

	public bool reiniciarEscena;



	bool presionado;

	float actual;

	int etapa;

	bool swPresValido;

	Vector2 distTotal;



	bool enCuadro;



	void Start()

	{

		presionado = false;

		actual = 0;

		etapa = 0;

		swPresValido = false;

		distTotal = Vector2.zero;



		if(lockIcon)

		{

			if(activo)

			{

				lockIcon.gameObject.SetActive(false);

			}

			else

			{

				lockIcon.gameObject.SetActive(true);

			}

		}

		

	}

	void Update()

	{

		

		if(!activo)

		{

			return;

		}



		if(Input.GetKeyDown(aplicaTecla) && !presionado)

		{

			presionado = true;

		}

		if(Input.touchCount == 1 && !presionado)

		{

			Touch touch = Input.GetTouch(0);

			if(touch.phase == TouchPhase.Began)

			{

				swPresValido = true;

			}

			// Drag distance adds up over the whole touch and resets only when no finger is down.
			distTotal += touch.deltaPosition;

			if(touch.phase == TouchPhase.Moved && distTotal.magnitude > Variables.MaxDeltaPress())

			{

				swPresValido = false;

			}

			

			if(touch.phase == TouchPhase.Ended && swPresValido)

			{

				Vector2 worldPos = new Vector2(Camera.main.ScreenToWorldPoint(touch.position).x,Camera.main.ScreenToWorldPoint(touch.position).y);

				Collider2D col2d = Physics2D.OverlapPoint(worldPos);

				// The tapped world point must hit this object's own 2D collider.
				if(col2d != null && collider2D == col2d)

				{

					presionado = true;

				}

			}

		}

		else if (Input.touchCount == 0)

		{

			swPresValido = false;

			distTotal = Vector2.zero;

		}

		if(presionado)

		{

			actual+= Time.deltaTime;

			// Stage 0 shrinks the button. When the timer passes tiempo, the action fires and stage
			// 1 grows it back over the same time, so the scale roughly returns to where it
			// started.
			if(actual > tiempo)

			{

				if(etapa == 0)

				{

					Acciona();

				}

				etapa++;

				actual = 0;

			}

			if(etapa == 0)

			{

				transform.localScale -= new Vector3(1f,1f,1f)*factorTamano*Time.deltaTime;

			}

			if(etapa == 1)

			{

				transform.localScale += new Vector3(1f,1f,1f)*factorTamano*Time.deltaTime;

			}

			if(etapa>1)

			{

				presionado = false;

				actual = 0;

				etapa = 0;

			}

		}

	}



	/// <summary>
	/// Priority: continue first, then reload the scene, then change state. A negative
	/// nuevoEstadoEscena does nothing.
	/// </summary>
	void Acciona()

	{

		if(swContinue)

		{

			MainController.SwitchContinueGame();

		}

		else if(reiniciarEscena)

		{

			Application.LoadLevel(Application.loadedLevel);

		}

		else if(nuevoEstadoEscena >= 0)

		{

			MainController.SetGameState(nuevoEstadoEscena);

		}


		

	}
}
