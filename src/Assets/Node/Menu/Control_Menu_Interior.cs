/*
 * Drives an in-game menu button that, once pressed by key or tap, shrinks for tiempo seconds of
 * real time, performs its action through Acciona, then snaps back to its starting scale. Real time
 * comes from Time.realtimeSinceStartup, so the animation keeps running while Time.timeScale is 0.
 * Flags choose the action: pausing or resuming through the shared static state of Escena_Pausada,
 * restarting the game state, or toggling the music and effect mute values stored through
 * Variables. Awake, Start and the toggles apply those values to tagged audio sources and button
 * sprites.
 */
using UnityEngine;

public class Control_Menu_Interior : MonoBehaviour 
{
	public KeyCode aplicaTecla;

    [HideInInspector]
    public Camara Control_Camara;
    public Transform EscenaPausada;
    public Transform BotonPause;
	public Transform Imagen_Fondo;
	public Transform Menu_MuteMusic;
	public Transform Menu_MuteEffect;

	public bool ControlPause 		= false;
    public bool ControlInicio       = false;
	public bool ControlRestart 		= false;
	public bool ControlFreeMP 		= false;
	public bool ControlStore 		= false;
	
	public bool ControlMuteMusic 	= false;
	public bool ControlMuteEffect 	= false;

	public Sprite MusicOn;
	public Sprite MusicOff;

	public Sprite EffectOn;
	public Sprite EffectOff;

	public int estadoRestart   = -1;
	public int estadoFreeMP    = -1;
	public int estadoStore     = -1;

    public bool swPresValido        = false;
	public bool presionado      = false;

	/// <summary>
	/// Scale units lost per real second while shrinking; with factorTamano 0.5 and tiempo 0.2 the
	/// button shrinks by about 0.1 before acting.
	/// </summary>
	public float factorTamano;
	public float tiempo;

	private Vector2 distTotal;
	private float actual;
	/// <summary>
	/// Animation stage: 0 shrinks and waits to act, 1 restores the scale, and above 1 ends the
	/// press.
	/// </summary>
	private int 	etapa;
	private float LastRealTime;
	private float RealDeltaTime;

	private bool veri;

	/// <summary>
	/// Captured in Start as localScale.x and reused for all three axes when the button is restored.
	/// </summary>
	private float scaleInicial = 1.0f;

	void Awake() 
	{
		CambiarEstadoMusicSource();
		CambiarEstadoAudioSource();
	}
	
	void Start () 
	{
        presionado   = false;
        swPresValido = false;
        distTotal    = Vector2.zero;

		int MuteMusic 	= Variables.GetInteger ("BRAVONOR-GLOBAL-MUSIC");
		int MuteEffect 	= Variables.GetInteger ("BRAVONOR-GLOBAL-EFFECT");
		
		// Any non-zero stored value shows the Off sprite.
		if(ControlMuteMusic)
		{
			if(MuteMusic == 0)
			{
				Menu_MuteMusic.GetComponent<SpriteRenderer>().sprite = MusicOn;
			}
			else
			{
				Menu_MuteMusic.GetComponent<SpriteRenderer>().sprite = MusicOff;
			}
		}

		if(ControlMuteEffect)
		{
			if(MuteEffect == 0)
			{
				Menu_MuteEffect.GetComponent<SpriteRenderer>().sprite = EffectOn;
			}
			else
			{
				Menu_MuteEffect.GetComponent<SpriteRenderer>().sprite = EffectOff;
			}
		}

		scaleInicial = transform.localScale.x;
	}
	
	void Update () 
	{
        Control_Camara = AddCamaraForChild.camaraEstatica.GetComponent<Camara>();

		// Measured on every frame, pressed or not, so a press only accumulates the time of the
		// frames it spans.
		RealDeltaTime = Time.realtimeSinceStartup - LastRealTime;
		LastRealTime = Time.realtimeSinceStartup;

		if (Input.GetKeyDown (aplicaTecla) && !presionado) 
		{
			presionado = true;
			actual = 0;
			etapa = 0;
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
	            Vector2 PosInicialTouch = new Vector2(Camera.main.ScreenToWorldPoint(anyFinger.position).x, Camera.main.ScreenToWorldPoint(anyFinger.position).y);
	            Collider2D ColliderInicialTouch = Physics2D.OverlapPoint(PosInicialTouch);
	            
	            if (ColliderInicialTouch != null && collider2D == ColliderInicialTouch)
	            {
					presionado = true;
					actual = 0;
					etapa = 0;
	            }
	        }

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
		            Vector2 PosInicialTouch = new Vector2(Camera.main.ScreenToWorldPoint(secondFinger.position).x, Camera.main.ScreenToWorldPoint(secondFinger.position).y);
		            Collider2D ColliderInicialTouch = Physics2D.OverlapPoint(PosInicialTouch);
	            
		            if (ColliderInicialTouch != null && collider2D == ColliderInicialTouch)
		            {
						presionado = true;
						actual = 0;
						etapa = 0;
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
			actual += RealDeltaTime;

			// After tiempo seconds in stage 0, Acciona runs. A false result leaves etapa at 0, so
			// Acciona is called again on each later frame and the button keeps shrinking until it
			// returns true.
			if(actual > tiempo)
			{
				if(etapa == 0)
				{
					veri = Acciona();
				}

				// veri keeps the last result. After a true result, stage 1 waits another tiempo
				// seconds, then moves to 2, and the check below resets the press in that same
				// frame.
				if(veri)
				{
					etapa++;
					actual = 0;
				}
			}

			if(etapa == 0)
			{
				Debug.Log ("0");
				transform.localScale -= new Vector3(1,1,1) * factorTamano * RealDeltaTime;
			}

			if(etapa == 1)
			{
				Debug.Log ("1");
				transform.localScale = new Vector3(scaleInicial,scaleInicial,scaleInicial);
			}

			if(etapa > 1 && veri)
			{
				presionado = false;
				actual = 0;
				etapa = 0;
			}
		}
	}

	/// <summary>
	/// Runs the first matching action and returns true when the press is finished. Pause returns
	/// true after clearing presionado itself, so Update restores the scale in that same frame and
	/// then stops animating.
	/// </summary>
	public bool Acciona()
	{
		if(ControlPause)
		{
			Time.timeScale = 0;
			Control_Camara.StopCamara();
			// GetComponentInChildren<Transform> returns EscenaPausada's own Transform, and
			// iterating it visits its direct children, which are all shown here.
			Transform child = EscenaPausada.GetComponentInChildren<Transform>();
			foreach (Transform c in child)
			{
				c.gameObject.SetActive(true);
			}
			Escena_Pausada.Estado_Perdida = true;
			presionado = false;
			return true;
		}
		if(ControlInicio)
		{
			// Resuming is a handshake on Escena_Pausada.resetEstado. At 0 it moves the value to 1
			// and returns false. Only when the value reads 2 does it unpause, hide the children
			// and set 3. Any other value returns false, so Update keeps calling this each frame.
			if(Escena_Pausada.resetEstado == 0)
			{
				Escena_Pausada.Estado_Perdida = false;
				Escena_Pausada.resetEstado = 1;
			}
			if(Escena_Pausada.resetEstado == 2)
			{
				Time.timeScale = 1;
				Control_Camara.StartCamara();
				Transform child = EscenaPausada.GetComponentInChildren<Transform>();
				foreach (Transform c in child)
				{
					c.gameObject.SetActive(false);
				}
				Escena_Pausada.resetEstado = 3;
				presionado = false;
				return true;
			}
			return false;
		}
		
		// Restart reapplies the current game state and has no return, so the later flags are still
		// checked.
		if(ControlRestart)
		{			
			Time.timeScale = 1;
			MainController.SetGameState(MainController.GetGameState());
		}
		if(ControlFreeMP)
		{
			Time.timeScale = 1;
			return true;
		}
		
		if(ControlStore)
		{
			Time.timeScale = 1;
			return true;
		}
		
		if(ControlMuteMusic)
		{
			// 0 means sound on and 1 means muted. A stored value other than 0 or 1 matches neither
			// branch, leaving the value and sprite unchanged before the sources are re-synced.
			int MuteMusic = Variables.GetInteger ("BRAVONOR-GLOBAL-MUSIC");
			if (MuteMusic == 0)
			{
				Variables.SetInteger("BRAVONOR-GLOBAL-MUSIC", 1);
				Menu_MuteMusic.GetComponent<SpriteRenderer>().sprite = MusicOff;
			} 
			if (MuteMusic == 1)
			{
				Variables.SetInteger("BRAVONOR-GLOBAL-MUSIC", 0);
				Menu_MuteMusic.GetComponent<SpriteRenderer>().sprite = MusicOn;
			}
			CambiarEstadoMusicSource();
			return true;
		}
		
		if(ControlMuteEffect)
		{
			int MuteEffect = Variables.GetInteger ("BRAVONOR-GLOBAL-EFFECT");
			if (MuteEffect == 0)
			{
				Variables.SetInteger("BRAVONOR-GLOBAL-EFFECT", 1);
				Menu_MuteEffect.GetComponent<SpriteRenderer>().sprite = EffectOff;
			} 
			if (MuteEffect == 1)
			{
				Variables.SetInteger("BRAVONOR-GLOBAL-EFFECT", 0);
					Menu_MuteEffect.GetComponent<SpriteRenderer>().sprite = EffectOn;
			}
			CambiarEstadoAudioSource();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Mutes the AudioSource on every object tagged MusicSource when the stored music value is 1,
	/// and unmutes them for any other value.
	/// </summary>
	public void CambiarEstadoMusicSource()
	{
		GameObject[] Musicgo  	= GameObject.FindGameObjectsWithTag ("MusicSource");
		
		foreach(GameObject p in Musicgo)
		{
			if(Variables.GetInteger ("BRAVONOR-GLOBAL-MUSIC") == 1)
			{
				p.GetComponent<AudioSource>().mute = true;
			}
			else
			{
				p.GetComponent<AudioSource>().mute = false;
			}
		}
	}
	/// <summary>
	/// Same rule as CambiarEstadoMusicSource, applied to objects tagged EffectSource and the stored
	/// effect value.
	/// </summary>
	public void CambiarEstadoAudioSource()
	{
		GameObject[] EffectSource     = GameObject.FindGameObjectsWithTag ("EffectSource");

		foreach(GameObject p in EffectSource)
		{
			if(Variables.GetInteger ("BRAVONOR-GLOBAL-EFFECT") == 1)
			{
				p.GetComponent<AudioSource>().mute = true;
			}
			else
			{
				p.GetComponent<AudioSource>().mute = false;
			}
		}
	}

}
