/*
 * Turns this sprite into an end-of-round menu button that fires on a key press or a tap. Each
 * frame it looks up the menu through the static Control_Menu_Deletreo.returnTransform(), pins a
 * Next button to the screen's top-left corner, and tracks touches into presionado. When presionado
 * is set, every enabled flag acts. Next calls VerificarExito. Next2, Menu and Replay pass their
 * configured state to MainController.SetGameState, and Menu and Replay first restore
 * Time.timeScale to 1.
 */
using UnityEngine;

public class Control_Menu_Final_Botonera : MonoBehaviour 
{
	public Control_Menu_Deletreo Control_Menu_Final;
    public bool Next;
    public bool Next2;
	public int estadoNext2 = -1;
	public bool Menu;
	public int estadoMenu = -1;
	public bool Replay;
	public int estadoReplay = -1;
	/// <summary>
	/// Key that triggers the same action as a tap; it is checked with GetKeyDown, so holding it
	/// fires only once.
	/// </summary>
	public KeyCode aplicaTecla;

	private Transform Menu_Final;
    private Control_Menu_Deletreo Control_Menu;
	/// <summary>
	/// True from a touch's Began until the fingers drift more than Variables.MaxDeltaPress() in
	/// total; only while it is true does an Ended count as a tap.
	/// </summary>
	private bool swPresValido;

	private bool presionado;
	/// <summary>
	/// Summed deltaPosition of the first two touches, cleared only when no finger is down.
	/// </summary>
	private Vector2 distTotal;
	
	void Start () 
	{
        presionado = false;
        swPresValido = false;
        distTotal = Vector2.zero;
	}
	void Update () 
	{
        Menu_Final = Control_Menu_Deletreo.returnTransform();
        Control_Menu = Control_Menu_Deletreo.returnTransform().GetComponent<Control_Menu_Deletreo>();

		if (Input.GetKeyDown(aplicaTecla) && !presionado)
		{
			presionado = true;
		}

        if (Next)
        {
            Sprite SpriteBoton = transform.GetComponent<SpriteRenderer>().sprite;
            float rectWidth = SpriteBoton.textureRect.width;
            float rectHeight = SpriteBoton.textureRect.height;

            // The margin grows with the menu's scale beyond 1. A 100-pixel-wide sprite at
            // localScale.x 1.5 gives Ancho 50, so the button's screen x is 50/2 + 5 = 30.
            float Ancho = rectWidth * (Menu_Final.localScale.x - 1);
            float Alto = rectHeight * (Menu_Final.localScale.y - 1);

            Vector3 posiMouse = Control_Menu.camara.ScreenToWorldPoint(new Vector3(0f + Ancho/2 + 5,Screen.height - Alto/2 - 5, 0));
            transform.position = new Vector3(posiMouse.x, posiMouse.y, transform.position.z);

            // Screens wider than 1200 pixels get a 30-pixel margin instead of 5.
            if (Screen.width > 1200)
            {
                posiMouse = Control_Menu.camara.ScreenToWorldPoint(new Vector3(0f + Ancho / 2 + 30, Screen.height - Alto / 2 - 30, 0));
                transform.position = new Vector3(posiMouse.x, posiMouse.y, transform.position.z);
            }

        }

		if(Input.touchCount >= 1 && !presionado)
		{

			Touch anyFinger = Input.GetTouch(0);
			
			if(anyFinger.phase == TouchPhase.Began)
			{
				swPresValido = true;
			}
			
			distTotal += anyFinger.deltaPosition;
			
			if(anyFinger.phase == TouchPhase.Moved)
			{
				if(distTotal.magnitude > Variables.MaxDeltaPress())
				{
					swPresValido = false;
				}
			}
			
			if(anyFinger.phase == TouchPhase.Ended && swPresValido)
			{
				Vector2 PosInicialTouch = new Vector2(Camera.main.ScreenToWorldPoint (anyFinger.position).x,Camera.main.ScreenToWorldPoint (anyFinger.position).y);
				Collider2D ColliderInicialTouch = Physics2D.OverlapPoint(PosInicialTouch);
				
				if(ColliderInicialTouch != null && collider2D == ColliderInicialTouch)
				{
					presionado = true;
				}
			}
			
			
			// A second finger is handled like the first and shares swPresValido and distTotal, so
			// movement of either one can cancel the tap.
			if(Input.touchCount > 1)
			{
				Touch secondFinger = Input.GetTouch(1);
			
				if(secondFinger.phase == TouchPhase.Began)
				{
					swPresValido = true;
				}
			
				distTotal += secondFinger.deltaPosition;
			
				if(secondFinger.phase == TouchPhase.Moved)
				{
					if(distTotal.magnitude > Variables.MaxDeltaPress())
					{
						swPresValido = false;
					}
				}
			
				if(secondFinger.phase == TouchPhase.Ended && swPresValido)
				{
					Vector2 PosInicialTouch = new Vector2(Camera.main.ScreenToWorldPoint (secondFinger.position).x,Camera.main.ScreenToWorldPoint (secondFinger.position).y);
					Collider2D ColliderInicialTouch = Physics2D.OverlapPoint(PosInicialTouch);
				
					if(ColliderInicialTouch != null && collider2D == ColliderInicialTouch)
					{
						presionado = true;
					}
				}
			}
			
			
			
		}
		else if(Input.touchCount == 0)
		{
			swPresValido = false;
			distTotal = Vector2.zero;
		}

		if(presionado)
		{
            if (Next)
            {
                    Control_Menu_Final.VerificarExito();
            }
            if (Next2)
            {
                MainController.SetGameState(estadoNext2);
            }
			if(Menu)
			{
				Time.timeScale = 1;
                MainController.SetGameState(estadoMenu);
			}
			
			if(Replay)
			{
				Time.timeScale = 1;
                MainController.SetGameState(estadoReplay);
			}
			// Cleared in the same frame, so each press runs the actions once.
			presionado = false;
		}
	}
	
}
