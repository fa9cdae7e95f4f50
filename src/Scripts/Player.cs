using UnityEngine;

public class Player : MonoBehaviour {
	// se crean las variables para el movimiento 
	// ItemPlayer es para uso posterior de multiples charactes
	public int ItemPlayer;
	public float factorVelocidad;
	public float velTrotar=5; //velocidad horizontal a la q debe llegar
	private float velActual;
	
	// se crean variables para la animacion
	private Animator Anima;
	// Se crean las variables para el chequeo de si esta en la tierra o en otra fase el personaje
	
	public Transform CheckEnTierra;
	private float EnTierraRadio = 0.2f;
	public LayerMask LayerEnTierra;

	// Se crean las variables para el chequeo de si crasheo contra algo
	public Transform CheckCrash;
	private float CrashRadio = 0.2f;
	public LayerMask layerCrash;
	
	// Se crean las variables para los efectos de particulas
	public ParticleSystem humoCrash;
	private bool ultimoCrashed;
	private bool swCrashed;
	public Vector2 fuerzaCrash; // direccion de impacto del choque
    public bool crashed;
	public float TiempoCrash = 0.2f; // el tiempo en que el personaje debe detenerse
	/// <summary>
	/// Counts down after a crash. While it is not below 0, running and jump steps are held back.
	/// </summary>
	private float TiempoCrashAct; //que guarde el tiempo preestablecido
	private bool SWCrash;

	
	
	// controla lo que reduce la velocidad del player
	public float TopeVelAtras = -7f;
	// controla el chequeo para saber si ya esta tocando la muerte
	public Transform CheckEnCaerMuerte;
	private float EnCaerMuerteRadio = 0.3f;
	public LayerMask LayerCaerMuerte;

	// se crean variables para saber cuanto estoy en la tierra, si estoy en el aire o cual es la posicion actual del player
	public bool EnTierra;
	public bool EnAgua;
	public bool EnSalto;
	public bool EnCaerMuerte;
	/// <summary>
	/// 0 running, 5 airborne, 6 just landed, 8 jump requested, 9 dying, 10 falling out.
	/// </summary>
	public int EstadoPlayer;
	
	//parte de los efectos
	public ParticleSystem humoSalto;
	public ParticleSystem humoCaida;

	//Parte para checkear si se esta ejecutando la animacion
	private int TrotarEstado = Animator.StringToHash("CapaBase.Trotar");	
	private int SaltarEstado = Animator.StringToHash("CapaBase.Salto");
	private int ChoqueEstado = Animator.StringToHash("CapaBase.Choque");
	private AnimatorStateInfo estadoAnimacion;
	// parte de los audios en diferentes partes
	
	public Transform AudioSaltar;
	public Transform AudioChocar;
	public Transform AudioMorir;
	public Transform AudioSaltar2;
	public Transform AudioAttract;
	public Transform AudioCelebra;
	public Transform AudioCorrer;

	// parte del salto
	
	public float FuerzaSalto = 14f;
	float v;
	public float TiempoMinSalto = 0.16f;
	public float TiempoMaxSalto = 0.3f;
	float TiempoSalto;
	float TiempoMax;
	
	
	/// <summary>
	/// These statics are shared by all instances and outlive scene reloads, so Start resets them.
	/// </summary>
	private static bool EjecutaSalto = false; //Controla si el player esta saltando
	public static Vector3 PosPlayerAct = new Vector3(0,0,0); // Nos trae la posicion en X,Y,Z del player
	public static int ContadorSalto = 0;

	//parte de la destruccion
	public float TiempoCaer = 2f; // tiempo  que dura en caer y desaparecer
	
	
	// parte de la peticion de destruccion de personaje
	private static bool QuitarPlayerScript = false; //Chequea si quiero que muera el player
	
	// Parte del estado de Atract
	private static bool InicioSalto = false; //comprueba si empieza a saltar
	public static bool ActivaAttract = false; // Activa el atractor
	public static float TiempoActAtrract = 0f; // Tiempo de  la animacion
	public GameObject Attract;
	public ParticleSystem InicioParAttract; //los efectos iniciales
	public ParticleSystem ParAttract; //los efectos que permanecen durante
	public Transform EscenaPerdida; // escena de partida perdida
	
	
	
	//parte de crasheo
	private float FuerzaActualSalto ; // Controla la velocidad del salto
	private float FuerzaActualCrash; // Controla la velocidad del choque
	private float LugarCrash;
	private bool GuardaSalto;
	
	//Parte de los boosters
	public Transform[] BoosterEscenasAct; // Nos muestra el array de todas las estrellas o cosas necesarias 
	private static Transform [] BoosterEscenas; // Activacion del array anterior	
	
	//----------------------------------------
	
	void OnGUI() 
	{
	}
	
	void Start () {
		// The static list is filled from this instance so that ActivaBoosterPlayer can search it.
		BoosterEscenas = BoosterEscenasAct;
		ContadorSalto = 0;
		EstadoPlayer = 0;
		EjecutaSalto = false;
		QuitarPlayerScript = false;
		Anima = GetComponent<Animator>();
		velActual = 0; // en 0 porque es el arranque
		swCrashed = false;
		ultimoCrashed = false;
		InicioSalto = false;
		TiempoSalto = 0;
		TiempoMax = 0;
		TiempoActAtrract = 0;
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(CheckEnTierra.position, EnTierraRadio);	
		
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(CheckCrash.position, CrashRadio);
		
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere(CheckEnCaerMuerte.position, EnCaerMuerteRadio);
	}
	
	
	void FixedUpdate () {
		
		//Animacion del attract
		if(ActivaAttract)
		{
			
			// ActivaAttract is cleared right away, so the sound and start particles play once per
			// activation.
			AudioSource AudAttract = AudioAttract.GetComponent<AudioSource>();
			AudAttract.Play();
			ActivaAttract = false;
			InicioParAttract.Play();
			ParAttract.Play();
		}
		
		//Que se mantega activada la animacion
		if(TiempoActAtrract>0)
		{
			// Inside FixedUpdate, deltaTime is the fixed step, so this counts down in seconds.
			TiempoActAtrract -= Time.deltaTime;
			Attract.gameObject.SetActive(true);
		}
		else
		{
			Attract.gameObject.SetActive(false);
			ParAttract.Stop();
		}
		//Se elimina al player
		if(QuitarPlayerScript)
			gameObject.SetActive(false);
			
		
		estadoAnimacion = Anima.GetCurrentAnimatorStateInfo(0);
		// comprueba si el personaje esta en la tierra
		EnTierra = Physics2D.OverlapCircle(CheckEnTierra.position, EnTierraRadio,LayerEnTierra);
		
		
		// comprueba si el personaje toca una zona de caida mortal
		EnCaerMuerte = Physics2D.OverlapCircle(CheckEnCaerMuerte.position, EnCaerMuerteRadio,LayerCaerMuerte);
		// Logica para la animacion
		Anima.SetFloat("vVelocidad", rigidbody2D.velocity.y);
		
		v = Input.GetAxisRaw("Vertical");
		// Logica para saber si estoy en el aire
		if(v<=0 && !EjecutaSalto)
			InicioSalto = false;
		
		// Any touch counts as jump input, except while falling out (10).
		if((Input.touchCount > 0) && EstadoPlayer != 10 )
			EjecutaSalto = true;
		else
			EjecutaSalto = false;
		
		if (estadoAnimacion.nameHash != ChoqueEstado)
		{
			Anima.SetBool ("Choque", false);
		}

		
		// Later assignments win here. Landing leaves 6, being off the ground gives 5, and a death
		// zone or y at or below -8 gives 9.
		if(EstadoPlayer != 10)
		{
			if(EnTierra && EnSalto)
			{
				EstadoPlayer = 0;
			}
			if(estadoAnimacion.nameHash == TrotarEstado) 
			{
				EstadoPlayer = 0;
			}
			if(EnTierra && EnSalto)
			{
				EstadoPlayer = 6;
			}
			if (!EnTierra)
			{
				EnSalto = true;
				EstadoPlayer = 5;
			}
			else
				EnSalto = false;
			// pregunto si quiere caer en muerte
			if (EnCaerMuerte)
				EstadoPlayer = 9;		
			
			// si la posicion en y es menor o igual a -8 entro en caida muerte
			if(transform.position.y <= -8 && EstadoPlayer != 9)
			{
				EstadoPlayer = 9;
			}
			// The ground flag reaches the animator only when grounded or when not rising faster
			// than 0.1.
			if(!EnSalto || rigidbody2D.velocity.y <= 0.1f)
				Anima.SetBool("EnTierra", EnTierra);
		}
		
		
		
		
		crashed = Physics2D.OverlapCircle(CheckCrash.position, CrashRadio, layerCrash);
		// Fires on the step the crash overlap starts or ends. Camara.ActivaRetroceder(true) is
		// called either way, but the impact applies only on entry.
		if(crashed != ultimoCrashed)
		{
			swCrashed=true;
			Camara.ActivaRetroceder(true);
		}
		
		ultimoCrashed = crashed;

		
		// Aplica la fuerza del impacto
		if(swCrashed && crashed)
		{
			// Upward speed is capped at FuerzaSalto here and while running.
			rigidbody2D.velocity = new Vector2(velActual, rigidbody2D.velocity.y>FuerzaSalto?FuerzaSalto:rigidbody2D.velocity.y);
			Anima.SetBool ("Choque", true);
			humoCrash.Play();
			swCrashed=false;
			
			LugarCrash = transform.position.x;
			FuerzaActualCrash = fuerzaCrash.x;
			AplicarCrash();
		}
		
		if(EstadoPlayer == 0)
		{
			// aplica la velocidad de corrida
			
			AplicaVelocidadTrotar();
			//logica de si dan un toque a la pantalla o presiono la tecla vertical
			if(EjecutaSalto || v > 0)//Si estoy tocando la pantalla, se activa la animacion de salto
			{
				// A jump starts only from the ground and only once per press; InicioSalto stays
				// set until the input is released.
				if(!EnSalto && !InicioSalto)
				{
					if(!InicioSalto)
					{	
						humoSalto.Play();
					}
					EstadoPlayer = 8;
				}
			}
		}

		if(EstadoPlayer == 8 && !InicioSalto)
		{
			// During crash recovery the jump is stored in GuardaSalto and replayed once the timer
			// runs out.
			if(TiempoCrashAct<0)
			{
				//Parte del audio de saltar
				AudioSource AudSaltar = AudioSaltar.GetComponent<AudioSource>();
				AudSaltar.Play();
			
				ContadorSalto++;
				FuerzaActualSalto =FuerzaSalto;
				EstadoPlayer = 5;
				// The jump rises for at least TiempoMinSalto and at most TiempoMaxSalto while
				// held. With 0.16 and 0.3, releasing at 0.1 s still rises until 0.16 s.
				TiempoSalto = TiempoMinSalto;
				TiempoMax = TiempoMaxSalto;
				
				InicioSalto = true;
				
			}
			else
			{
				EstadoPlayer = 0;
				GuardaSalto = true;
			}
		}
		
		if(EstadoPlayer == 5 && TiempoCrashAct<0)
		{
			// la logica de la velocidad ascendente y descendente 
			if(rigidbody2D.velocity == new Vector2(0,0)  && EnSalto)
				rigidbody2D.AddForce(new Vector2(0,FuerzaSalto), ForceMode2D.Impulse);
			
			TiempoSalto -= Time.deltaTime;
			TiempoMax -= Time.deltaTime;
			
			// Logica del TiempoSalto que es el timpo minimo de salto. y el TiempoMax que es el tiempo max de salto
			if(!InicioSalto && TiempoSalto <= 0)
				TiempoMax = 0;
			
			// Moving backwards ends the extended part of the jump.
			if(rigidbody2D.velocity.x<0)
				TiempoMax = 0;
			
			if(TiempoSalto > 0 || TiempoMax >0)
			{
				if(InicioSalto)
				{
					Anima.SetBool("EnTierra", false);
					// Upward speed falls by 10 units per second; from 14 it is about 11 at the 0.3
					// s maximum.
					FuerzaActualSalto -= Time.deltaTime*10;
					rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x,FuerzaActualSalto);
				}
			}
		}
		
		// aterrizaje despues del salto
		if(EstadoPlayer == 6)
		{
			AudioSource AudSaltar2 = AudioSaltar2.GetComponent<AudioSource>();
			AudSaltar2.Play();
			humoCaida.Play();
			EstadoPlayer = 0;
			AudioSource AudCorrer= AudioCorrer.GetComponent<AudioSource>();
			AudCorrer.Play();
		}
		
		// si me muero, activa la animacion de caer y avisa a la escena perdida
		if(EstadoPlayer == 9)
		{
			Anima.SetBool ("Caer", true);
			AudioSource AudMorir = AudioMorir.GetComponent<AudioSource>();
			AudMorir.Play();
			Escena_Perdida EscP = EscenaPerdida.GetComponent<Escena_Perdida>();
			EscP.LLamarMuerte();
			// State 9 runs once: it plays the sound, notifies the lost-game scene, then moves to
			// 10.
			EstadoPlayer = 10;
		}
	
		// estado 10, me caigo y al acabar el tiempo desaparece el player
		if(EstadoPlayer == 10)
		{
			// The player is deactivated after TiempoCaer seconds, 2 by default.
			TiempoCaer -= Time.deltaTime;
			
			if(TiempoCaer <=0)
			{
			
				gameObject.SetActive(false);	
				Debug.Log(ContadorSalto);
			}
		}
		// limita la velocidad hacia atras
		if(rigidbody2D.velocity.x < TopeVelAtras)
			rigidbody2D.velocity = new Vector2(TopeVelAtras, rigidbody2D.velocity.y);

		// habilita la colision entre player y suelo antes de saltar y lo deshabilita en medio del salto
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Player"),LayerMask.NameToLayer("OneSideGround"),rigidbody2D.velocity.y>0);
	}
	
	
		
	void Update()
	{
		//Aqui tenemos la posicion en X, Y, Z actuales de nuestro player;
		
		PosPlayerAct = gameObject.transform.position;
	}
	
	private void AplicaVelocidadTrotar()
	{
			// This is only called from state 0, so the crash timer runs only while the player is
			// in that state.
			TiempoCrashAct -= Time.deltaTime;
			if(TiempoCrashAct< 0)
			{
				if(GuardaSalto)
				{
					EstadoPlayer = 8;
					GuardaSalto = false;
				}
				// Camara.lockCamara is set once the player is back past the crash point.
				if(transform.position.x> LugarCrash)
				{	
					Camara.lockCamara = true;
				}
				Camara.ActivaRetroceder(false);
				SWCrash = false;
				
				// While falling, horizontal speed goes straight to velTrotar. Otherwise it grows
				// by factorVelocidad per second: a factor of 2 from 0 reaches the default 5 in 2.5
				// s.
				if(rigidbody2D.velocity.y <-0f)
					rigidbody2D.velocity = new Vector2(velTrotar, rigidbody2D.velocity.y);
				
				//guarda la velocidad actual
				velActual = rigidbody2D.velocity.x;
				//if que escriba en la velocidad actual si no supera a velocidad max de trotar
				if(velActual<velTrotar)
				{
					//Aplicar el factor de la velocidad
					velActual += factorVelocidad * Time.deltaTime;
				}
				else
				{
					//si supera a la velocidad max de trotar
					velActual = velTrotar;
				}
				//modificiar la velocidad, el mantener la velocidad actual, para luego escribirla en el horizontal
				rigidbody2D.velocity = new Vector2(velActual, rigidbody2D.velocity.y>FuerzaSalto?FuerzaSalto:rigidbody2D.velocity.y);
				
				
			}
	}
	private void AplicarCrash()
	{
		//aplico que el tiempo actual de crash, sea el tiempo q yo disponga

		TiempoCrashAct = TiempoCrash;
		
		//Parte del audio
		
		AudioSource AudChocar = AudioChocar.GetComponent<AudioSource>();
		AudChocar.Play();
		
		
		
		// Velocity is zeroed, then the knockback is applied, reduced by 30 per second of the step.
		// With the default 0.02 s fixed step, an x of -5 becomes -5.6.
		rigidbody2D.velocity = new Vector2(0,0);
		//Desde aqui hasta proximo comentario es logica de mejoramiento de animaciones
	
		FuerzaActualCrash -= Time.deltaTime*30;
		
		rigidbody2D.velocity = new Vector2(FuerzaActualCrash,fuerzaCrash.y);
		//Hasta aqui es el mejoramiento de las animaciones
	}

	//cuando no quiero que salte lo quito de referetncia y la actualizacion de imagen
	//cuando quiero que salte, cambio los valores para q vuelva a entrar en la logica
	public static void SaltoPlayer(bool estado)
	{
		if(!estado)
		{
			// Clearing InicioSalto on release lets the next press start a new jump.
			InicioSalto = false;
		}
		if(estado)
		{
			EjecutaSalto = true;
		}
		else
		{
			EjecutaSalto = false;
		}
		
	}
	// Metodo estatico para quitar al player
	public static void QuitarPlayer()
	{
		QuitarPlayerScript = true;
	}	
	
	public static void ActivaBoosterPlayer(string Boost, float tiempo)
	{
		
		for(int i = 0; i< BoosterEscenas.Length; i++)
		{
			// Boosters are matched by GameObject name, and each match restarts the attract timer
			// with tiempo.
			if(Boost == BoosterEscenas[i].gameObject.name)
			{
				TiempoActAtrract = tiempo;
				ActivaAttract = true;
			}
		}
		
		
	}
}
