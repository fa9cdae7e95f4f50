using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the spelling screen and the final star screen at the end of a level. It stores the results
/// through Variables and posts statistics once the stars finish filling.
/// </summary>
public class Control_Menu_Final : MonoBehaviour 
{
	/// <summary>
	/// Static so other scripts can reach this menu through returnTransform. It is set in Start, so
	/// it is null before then, and a later instance overwrites it.
	/// </summary>
	private static Transform thisTransform;
	public int PuntajeFinalPosible;
	
	public int multiplicadorDeletreo;
	public string nombreEscena = "";
	public string nombreNivel = "";

	public Camera camara;

	private Transform objInterfaz;
	private Control_Interfaz Control_Interfaz;//objecto Interfaz del juego

	public Transform objDeletreo;
	public Transform BackgroundDeletreo;
	public Transform objFinal;
	public Transform BackgroundFinal;

	public Transform objBotoneraFinal;

	public GUIText objScore;//objecto que guarda los cambios de la variable texto en pantalla
	
	public Transform[] letrasActivas;//transforma el vector de las letras activas y obtengo la posicion y tambien las muevo
	public posFinal[] letrasInactivas;//vector utilizado para guardar el estado de las letras si se tomaron o no

	private int LetrasTomadas;//variable entera utilizada para guardar la cantidad de letras tomadas 

	private Control_MoverLetra Control_MoverLetra;	
	public posFinal[] posFinalLetra;//estructura utilizada para crear el vector de las posiciones finales
	
	public posFinal[] posInicialLetra;//estructura utilizada para crear el vector de las posiciones iniciales de las letras
	private Transform[] Bonus;
	public bool ordenar;
	
	public GUIText guitext;
	public string PalabraBonus;
	public Transform PlayerExito;
	public Transform PlayerMal;

	public float limiteEfectos = 10f;
	public float factorEfectos = 2f;
	
	private int cantLetras;	
	
	
	public Transform EstrellaN1;
	public Transform EstrellaN2;
	public Transform EstrellaN3;
	
	public Transform EstrellaL1;
	public Transform EstrellaL2;
	public Transform EstrellaL3;
	
	public Transform EstrellaS1;
	public Transform EstrellaS2;
	public Transform EstrellaS3;
	
	private bool inMenu;
	private string[] Desorden;
	private Transform[] Vector_Desorden;
	private bool swDesordenar;
	public bool swTerminar;
	private float porcentajeEstrella;
	private bool enviado;
	public Transform EfectosDeletreo;

	private bool swShowEfectos;


	public float factorAparicion = 5f;
	
	public Texture2D TexturaEstrellas;
	public Vector2 Pivote;
	public Rect rectEstrella1;
	public Rect rectEstrella2;
	public Rect rectEstrella3;
	
	private bool swEstrellas;
	private float posXEstrella1;
	private float posXEstrella2;
	private float posXEstrella3;
	public Transform particula1;
	public Transform particula2;
	public Transform particula3;
	public bool Verificado;
	
	public GUIText PuntajeFinal;
	
	
	private int estrellasLogradas;
	public GUIText Diamantes;
	private int indicador_Salto;
	private int Indicador_Diamantes;

	private float LastRealTime;

	void Start () 
	{
		PuntajeFinal.gameObject.SetActive(false);
		
		thisTransform = transform;
		// Bonus is indexed by final slot, so posFinalLetra must have no more entries than
		// letrasActivas.
		Bonus = new Transform[letrasActivas.Length];//hago que el vector donde se guardaran las letras no sea tan grande 
		// Each index is held as a string token, and the shuffle marks a used token with "x".
		Desorden = new string[letrasActivas.Length];
		for(int i=0; i<letrasActivas.Length; i++)
		{
			Desorden[i] = ""+i;
		}
		
		// Starts empty so the first call to DesordenarLetrasIniciales builds the full permutation.
		// Once it is full, the shuffle loop no longer runs.
		Vector_Desorden = new Transform[0];
		
		
		BackgroundDeletreo.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0);
		BackgroundFinal.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0);

		LastRealTime = Time.realtimeSinceStartup;
	}

	void Update ()
	{
		// Fetched every frame. ActivarDeletreo, ActivarFinal and PosicionarLetrasIniciales use
		// these fields, so Update must have run at least once before any of them.
		objInterfaz = Control_Interfaz.returnTransform();
		Control_Interfaz = objInterfaz.transform.GetComponent<Control_Interfaz>();

		indicador_Salto = Player.ContadorSalto;
		// Diamantes must show a plain integer. Any other text makes int.Parse throw on every
		// frame.
		Indicador_Diamantes = int.Parse(Diamantes.text);

		// Keeps the menu at the centre of the view, 10 units in front of the camera.
		transform.position = camara.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 10));

		//si esta en modo deletreo
		if(inMenu)
		{
			Debug.Log(camara.orthographicSize);
			camara.orthographicSize = 7f;

			if(BackgroundDeletreo.GetComponent<SpriteRenderer>().color.a < 1f)
			{
				// Lerp with deltaTime*0.01 closes only a tiny share of the remaining gap each
				// frame, about 0.017% at 60 fps. The fade is very slow and alpha only approaches
				// 1.
				BackgroundDeletreo.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,Mathf.Lerp( BackgroundDeletreo.GetComponent<SpriteRenderer>().color.a, 1f, Time.deltaTime *0.01f));
			}
		}
		
		//si esta en modo de estrellas
		if(swEstrellas)
		{
			RellenarEstrellas();

			if(BackgroundFinal.GetComponent<SpriteRenderer>().color.a < 1f)
			{
				BackgroundFinal.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,Mathf.Lerp( BackgroundFinal.GetComponent<SpriteRenderer>().color.a, 1f, Time.deltaTime *0.01f));
			}
		}

		//llamo a la funcion para desordenar las letras 
		DesordenarLetrasIniciales();

		if(swShowEfectos == true)
		{
			// factorEfectos starts at 2 and limiteEfectos at 10, so with the defaults the final
			// screen opens about 8 seconds after VerificarExito. The counter is not reset, so a
			// second VerificarExito opens it on the next frame.
			if(factorEfectos >= limiteEfectos)
			{
				ActivarFinal();

				swShowEfectos = false;
			}
			else
			{
				factorEfectos += Time.deltaTime;
			}
		}
	}
	
	public void VerificarExito()//verifica si frase esta completa y si es exitosa
	{
		swTerminar = false;
		Verificado = true;

		string deletreoResult = "";
		for(int i = 0; i < posFinalLetra.Length; i++)
		{
			if(posFinalLetra[i].letraPosicionada != null)
			{
				// Strips the object naming and the digits 2, 3 and 4 so copies of the same letter
				// compare equal, e.g. "Letra_A2_tomada" gives "A". Any 2, 3 or 4 elsewhere in the
				// name is removed too. Empty slots are skipped, and a slot holding "*" adds "*".
				deletreoResult += posFinalLetra[i].letraPosicionada.Replace("Letra_","").Replace("_tomada","").Replace("_normal","").Replace("2","").Replace("3","").Replace("4","");				
			}
		}
		
		Variables.SetString("TARITA-GAME-00-01-WORD-SPELL", deletreoResult);

		string wordComplete = "";
		// Always 8 characters: one per taken letter, padded with "_". Letters past the eighth are
		// dropped.
		for(int i = 0; i < 8; i++)
		{
			if(i < Control_Interfaz.LetrasTomadas.Length)
			{
				wordComplete += Control_Interfaz.LetrasTomadas[i].gameObject.name.Replace("2","").Replace("3","").Replace("4","");
			}
			else
			{
				wordComplete += "_";
			}
		}
		
		if(PalabraBonus == deletreoResult) 
		{
			EfectosDeletreo.gameObject.SetActive(true);
			
			// The score text uses "." as a thousands separator, so "1.250" parses as 1250 before
			// multiplying.
			PuntajeFinal.text = "" + ((int.Parse(objScore.text.Replace(".",""))) * multiplicadorDeletreo);

			Variables.SetInteger("TARITA-GLOBAL-WORDS", Variables.GetInteger("TARITA-GLOBAL-WORDS") + 1);
			Variables.SetInteger("TARITA-STAGE-00-WORDS", Variables.GetInteger("TARITA-STAGE-00-WORDS") + 1);
			Variables.SetInteger("TARITA-GAME-00-01-WORDS", Variables.GetInteger("TARITA-GAME-00-01-WORDS") + 1);
		}
		else 
		{
			EfectosDeletreo.gameObject.SetActive(false);
			
			PuntajeFinal.text = "" + int.Parse(objScore.text.Replace(".",""));
		}
		
		Variables.SetString("TARITA-GAME-00-01-WORD", wordComplete);
		Variables.SetInteger("TARITA-GAME-00-01-LETTERS", deletreoResult.Length);
		Variables.SetInteger("TARITA-GLOBAL-DIAMOND", Indicador_Diamantes); //GLOBAL DIAMONDS

		//ya tengo el puntaje final 1.000
		string puntajeStr = PuntajeFinal.text.Replace(".", "");//puntaje consolidado en deletreo modificado quitando los puntos
		// The level score is added to the stored total, and calling this again adds it again.
		int puntajeInt = int.Parse(puntajeStr) + Variables.GetInteger("TARITA-GLOBAL-SCORE"); //puntaje almacenado + el nuevo puntaje
		
		Variables.SetInteger("TARITA-GLOBAL-SCORE", puntajeInt); //GLOBAL SCORE
		Variables.SetInteger("TARITA-GAME-00-01-SCORE", int.Parse(puntajeStr)); //SCENE1 SCORE

		if(!enviado)
		{
			enviado = true;
		}

		// Starts the countdown in Update that opens the final screen.
		swShowEfectos = true;
	}

	/// <summary>
	/// Shuffles the initial slot transforms by drawing random indices and rejecting used ones until
	/// each index has been taken once. It runs every frame but does the work only once, and needs
	/// posInicialLetra to have at least letrasActivas.Length entries.
	/// </summary>
	public void DesordenarLetrasIniciales()//desordena las letras para que el jugador pueda deletrear la frase
	{
		int sw = 0;
		int cont = 0;
		swDesordenar = false;
		while(Vector_Desorden.Length < Desorden.Length)
		{
			sw = Random.Range(0,Desorden.Length);
			if(Desorden[sw] != "x")
			{
				Desorden[sw] = "x";
				System.Array.Resize(ref Vector_Desorden, cont +1);
				Vector_Desorden[cont] = posInicialLetra[sw].posicion;
				cont++;
			}
		}
		// After the first shuffle this writes back the same values, so repeated calls change
		// nothing.
		for(int i=0; i<Vector_Desorden.Length; i++)
		{
			posInicialLetra[i].posicion = Vector_Desorden[i];
		}
	}
	
	/// <summary>
	/// Taken letters get the initial slots first, in the order they were taken, then every letter
	/// not taken fills the following slots. cont is shared so no slot is used twice.
	/// letrasInactivas must line up by index with letrasActivas.
	/// </summary>
	public void PosicionarLetrasIniciales()//posiciona las letras que ya estan tomadas en el modo deletreo
	{
		LetrasTomadas = Control_Interfaz.LetrasTomadas.Length;
		int cont=0;
		for(int i=0; i<LetrasTomadas; i++)//for que recorrera las letras activas y que me asignara una posicion inicial para el modo deletreo
		{
			string nombre = "Letra_"+Control_Interfaz.LetrasTomadas[i].gameObject.name+"_tomada";
			for(int j=0; j<letrasActivas.Length; j++)
			{
				if(letrasActivas[j].gameObject.name == nombre)
				{
					letrasActivas[j].gameObject.SetActive(true);
					letrasActivas[j].position =  posInicialLetra[cont].posicion.position;
					Control_MoverLetra = letrasActivas[j].GetComponent<Control_MoverLetra>();
					Control_MoverLetra.casillero = posInicialLetra[cont].posicion;
					cont++;
					letrasInactivas[j].estado = true;
					cantLetras++;
				}
			}
		}
		for(int i=0; i<letrasInactivas.Length; i++)
		{
			if(letrasInactivas[i].estado == false)
			{
				letrasInactivas[i].posicion.gameObject.SetActive(true);
				letrasInactivas[i].posicion.position = posInicialLetra[cont].posicion.position;
				Control_MoverLetra = letrasInactivas[i].posicion.GetComponent<Control_MoverLetra>();
				Control_MoverLetra.casillero = posInicialLetra[cont].posicion;
				cont++;
			}
		}
	}//fin del la funcion
	
	/// <summary>
	/// Snaps a dropped letter to a free final or initial slot within 0.8 units, other than the slot
	/// it came from. The same index walks both arrays, so posInicialLetra needs at least as many
	/// entries as posFinalLetra. If several slots match, the last one checked is returned. With
	/// none in reach, time below 0.3 moves the letter automatically, otherwise null is returned.
	/// </summary>
	public Transform Colocar_Letra(Transform letra, Vector3 posInicial, Transform casillero, float time)
	{
		Transform nuevoCasillero = null;

		for(int j=0; j<posFinalLetra.Length; j++)//recorrera el vector de las posiciones finales de las letras
		{
			if(posFinalLetra[j].estado == false && Vector3.Distance( posFinalLetra[j].posicion.position, letra.position) <= 0.8f && posFinalLetra[j].posicion != casillero)//verifica si la posicion final posFinalLetra[x].estado esta libre o no
			{
				letra.position = posFinalLetra[j].posicion.position;//la nueva posicion de la letra sera la posicion final de la letra, si es que se dejo libre el primer casillero

				Bonus[j] = letra;
				posFinalLetra[j].letraPosicionada = letra.gameObject.name;
				posFinalLetra[j].estado = true;//deja ocupada la posicion final de la letra

				nuevoCasillero = posFinalLetra[j].posicion;
			}

			if(posInicialLetra[j].estado == false && Vector3.Distance (posInicialLetra[j].posicion.position, letra.position) <= 0.8f && posInicialLetra[j].posicion != casillero)
			{
				letra.position = posInicialLetra[j].posicion.position;
				posInicialLetra[j].estado = true;

				nuevoCasillero = posInicialLetra[j].posicion;
			}
		}
		if(nuevoCasillero == null && time < 0.3f)
		{
			nuevoCasillero = Colocar_LetraAutomatica(letra, posInicial, casillero);
		}

		return nuevoCasillero;
	}

	/// <summary>
	/// Sends a letter from a final slot to the first free initial slot, or from an initial slot to
	/// the first free final slot. Returns null when the source slot is in neither array or no
	/// target is free.
	/// </summary>
	public Transform Colocar_LetraAutomatica(Transform letra, Vector3 posInicial, Transform casillero)
	{
		Transform nuevoCasillero = null;

		for(int j=0; j<posFinalLetra.Length; j++)//recorrera el vector de las posiciones finales de las letras
		{
			if(casillero == posFinalLetra[j].posicion )
			{
				for(int k=0; k<posInicialLetra.Length; k++)//recorrera el vector de las posiciones iniciales de las letras
				{
					if(posInicialLetra[k].estado == false)
					{
						letra.position = posInicialLetra[k].posicion.position;
						posFinalLetra[j].letraPosicionada = "*";
						posInicialLetra[k].estado = true;
						
						nuevoCasillero = posInicialLetra[k].posicion;
						
						// Setting both counters to 100 ends both loops, which holds while the
						// arrays have fewer than 100 entries.
						k = 100;
						j = 100;
					}
				}
			}
		}
		
		for(int j=0; j<posInicialLetra.Length; j++)
		{
			if(casillero == posInicialLetra[j].posicion )
			{
				for(int k=0; k<posFinalLetra.Length; k++)
				{
					if(posFinalLetra[k].estado == false)
					{
						letra.position =  posFinalLetra[k].posicion.position;
						
						Bonus[k] = letra;
						posFinalLetra[k].letraPosicionada = letra.gameObject.name;
						posFinalLetra[k].estado = true;//deja ocupada la posicion final de la letra
						
						nuevoCasillero = posFinalLetra[k].posicion;
						
						k = 100;
						j = 100;
					}
				}
				
			}
		}
		
		return nuevoCasillero;
	}

	
	/// <summary>
	/// Matches by instance ID, so a slot is freed whether it belongs to the final or the initial
	/// array.
	/// </summary>
	public void Liberrar_Casillero(Transform casillero)
	{
		for(int i=0; i<posFinalLetra.Length; i++)//recorrera el vector de las posiciones finales de las letras
		{
			if(posFinalLetra[i].posicion.gameObject.GetInstanceID() == casillero.gameObject.GetInstanceID())
			{
				posFinalLetra[i].estado = false;
				posFinalLetra[i].letraPosicionada = null;
				Bonus[i] = null;
			}
		}
		
		for(int i=0; i<posInicialLetra.Length; i++)//recorrera el vector de las posiciones iniciales de las letras
		{
			if(posInicialLetra[i].posicion.gameObject.GetInstanceID() == casillero.gameObject.GetInstanceID())
			{
				posInicialLetra[i].estado = false;
			}
		}
	}
	
	/// <summary>
	/// Only final slots record the letter name.
	/// </summary>
	public void Ocupar_Casillero(Transform casillero, Transform letra)
	{
		for(int i=0; i<posFinalLetra.Length; i++)//recorrera el vector de las posiciones finales de las letras
		{
			if(posFinalLetra[i].posicion.gameObject.GetInstanceID() == casillero.gameObject.GetInstanceID())
			{
				posFinalLetra[i].estado = true;
				posFinalLetra[i].letraPosicionada = letra.gameObject.name;
			}
		}
		
		for(int i=0; i<posInicialLetra.Length; i++)//recorrera el vector de las posiciones iniciales de las letras
		{
			if(posInicialLetra[i].posicion.gameObject.GetInstanceID() == casillero.gameObject.GetInstanceID())
			{
				posInicialLetra[i].estado = true;
			}
		}
	}
	
	public void ActivarDeletreo()
	{
		camara.GetComponent<Camara>().StopCamara();

		camara.orthographicSize = 7f;
		inMenu = true;
		objInterfaz.gameObject.SetActive(false);
		Player.QuitarPlayer();
		objDeletreo.gameObject.SetActive(true);
		
		PosicionarLetrasIniciales();//posiciona las letras que ya estan tomadas en el modo deletreo
	}
	
	public void ActivarFinal()//activa el modo final, donde muestra las estrellas y el porcentaje de puntaje logrado
	{
		camara.orthographicSize = 7f;

		inMenu = true;
		objInterfaz.gameObject.SetActive(false);
		Player.QuitarPlayer();

		PuntajeFinal.gameObject.SetActive(true);

		objDeletreo.gameObject.SetActive(false);
		objFinal.gameObject.SetActive(true);
		
		// Places the button row at the horizontal centre, 120 pixels above the bottom edge of the
		// screen.
		objBotoneraFinal.transform.position = camara.ScreenToWorldPoint(new Vector3(Screen.width / 2, 120, 10));

		swEstrellas = true;
	}
	
	/// <summary>
	/// Called each frame while swEstrellas is set. It grows one star per frame and returns early,
	/// so the stars fill one after another.
	/// </summary>
	public void RellenarEstrellas()
	{
		int Puntaje = int.Parse(PuntajeFinal.text);
		// Integer percentage of the best possible score, e.g. 900*100/(1000*2) = 45. Throws on a
		// zero PuntajeFinalPosible or multiplicadorDeletreo, and Puntaje*100 overflows above about
		// 21 million.
		int puntajeFinalEnPorcentaje = Puntaje*100/(PuntajeFinalPosible*multiplicadorDeletreo);
		float porcentajeEstrella1 = (float)puntajeFinalEnPorcentaje*100/30;
		float porcentajeEstrella2 = 0;
		float porcentajeEstrella3 = 0;
		bool swS1 = false;
		bool swS2 = false;
		bool swS3 = false;
		bool sw321 = false;
		bool sw322 = false;
		bool sw323 = false;

		porcentajeEstrella1 = (float)puntajeFinalEnPorcentaje*100/30;
		porcentajeEstrella2 = 0;
		porcentajeEstrella3 = 0;

		// Star 1 fills against 30%, star 2 against 60% and star 3 against 100%, each measured from
		// zero. For example, 45 gives star 1 full, star 2 at 75% and star 3 empty.
		if(puntajeFinalEnPorcentaje <= 29)
		{
			porcentajeEstrella1 = (float)puntajeFinalEnPorcentaje*100/30;
			porcentajeEstrella2 = 0;
			porcentajeEstrella3 = 0;
		}

		if(puntajeFinalEnPorcentaje > 29)
		{
			swS1 = true;
			porcentajeEstrella1 = 100;
			porcentajeEstrella2 = (float)puntajeFinalEnPorcentaje * 100/60;
			porcentajeEstrella3 = 0;
		}

		if(puntajeFinalEnPorcentaje > 60)
		{
			swS2 = true;
			porcentajeEstrella2 = 100;
			porcentajeEstrella3 = (float)puntajeFinalEnPorcentaje * 100/100;
		}

		if(puntajeFinalEnPorcentaje > 99)
		{
			swS3 = true;
			porcentajeEstrella3 = 100;
		}
		//iniciacion de las rect
		Rect nuevoRect1 = new Rect(rectEstrella1.x, rectEstrella1.y, rectEstrella1.width, posXEstrella1);
		Rect nuevoRect2 = new Rect(rectEstrella2.x, rectEstrella2.y, rectEstrella2.width, posXEstrella2);
		Rect nuevoRect3 = new Rect(rectEstrella3.x, rectEstrella3.y, rectEstrella3.width, posXEstrella3);
		Debug.Log("resultado :"+puntajeFinalEnPorcentaje+"%1:"+(porcentajeEstrella1/100)+"-%2:"+(porcentajeEstrella2/100)+"-%3:"+(porcentajeEstrella3/100));
		// The drawn height grows by factorAparicion per second until it reaches the star's share
		// of the full rect height. A new sprite is cut from TexturaEstrellas each frame.
		if(nuevoRect1.height < rectEstrella1.height * porcentajeEstrella1/100) 
		{
			posXEstrella1 += factorAparicion * Time.deltaTime;
			nuevoRect1 = new Rect(rectEstrella1.x, rectEstrella1.y, rectEstrella1.width, posXEstrella1);
			EstrellaL1.gameObject.SetActive(true);
			EstrellaL1.GetComponent<SpriteRenderer>().sprite = Sprite.Create(TexturaEstrellas, nuevoRect1, Pivote);
			EstrellaL1.position = EstrellaN1.position;
			return;
		}
		else if(nuevoRect1.height >= rectEstrella1.height * porcentajeEstrella1/100) 
		{
			sw321 = true;
			if(swS1 == true)
			{
				EstrellaN1.gameObject.SetActive(false);
				EstrellaL1.gameObject.SetActive(false);
				EstrellaS1.gameObject.SetActive(true);
				particula1.gameObject.SetActive(true);
				EstrellaS1.position = EstrellaN1.position;
				estrellasLogradas = 1;
			}
		}
		
		
		if(nuevoRect2.height < rectEstrella2.height * porcentajeEstrella2/100) 
		{
			posXEstrella2 += factorAparicion * Time.deltaTime;
			nuevoRect2 = new Rect(rectEstrella2.x, rectEstrella2.y, rectEstrella2.width, posXEstrella2);
			EstrellaL2.gameObject.SetActive(true);
			EstrellaL2.GetComponent<SpriteRenderer>().sprite = Sprite.Create(TexturaEstrellas, nuevoRect2, Pivote);
			EstrellaL2.position = EstrellaN2.position;
			return;
		}	
			else if(nuevoRect2.height >= rectEstrella2.height * porcentajeEstrella2/100) 
		{
			sw322 = true;
			if(swS2 == true)
			{
				EstrellaN2.gameObject.SetActive(false);
				EstrellaL2.gameObject.SetActive(false);
				EstrellaS2.gameObject.SetActive(true);
				particula2.gameObject.SetActive(true);
				EstrellaS2.position = EstrellaN2.position;
				estrellasLogradas = 2;
			}
		}
		
		if(nuevoRect3.height < rectEstrella3.height * porcentajeEstrella3/100) 
		{
			posXEstrella3 += factorAparicion * Time.deltaTime;
			nuevoRect3 = new Rect(rectEstrella3.x, rectEstrella3.y, rectEstrella3.width, posXEstrella3);
			EstrellaL3.gameObject.SetActive(true);
			EstrellaL3.GetComponent<SpriteRenderer>().sprite = Sprite.Create(TexturaEstrellas, nuevoRect3, Pivote);
			EstrellaL3.position = EstrellaN3.position;
			return;
		}	
		else if(nuevoRect3.height >= rectEstrella3.height * porcentajeEstrella3/100) 
		{
			sw323 = true;
			if(swS3 == true)
			{
				EstrellaN3.gameObject.SetActive(false);
				EstrellaL3.gameObject.SetActive(false);
				EstrellaS3.gameObject.SetActive(true);
				particula3.gameObject.SetActive(true);
				EstrellaS3.position = EstrellaN3.position;
				estrellasLogradas = 3;
			}
		}		
		
		// Reached once all three stars are done. Clearing swEstrellas stops further calls, so
		// stars are added to the totals and statistics are sent only once. estrellasLogradas holds
		// the highest star earned, or 0.
		if(sw321 == true && sw322 == true && sw323 == true)
		{
			swEstrellas = false;
			Variables.SetInteger("TARITA-GLOBAL-STARS", Variables.GetInteger("TARITA-GLOBAL-STARS") + estrellasLogradas); //GLOBAL STARS
			Variables.SetInteger("TARITA-STAGE-00-STARS", Variables.GetInteger("TARITA-STAGE-00-STARS") + estrellasLogradas); //ACTUAL STAGE STARS
			Variables.SetInteger("TARITA-GAME-00-01-STARS", estrellasLogradas); //SCENE1 STARS
			Debug.Log("Terminado");
			
			StartCoroutine(EnviarEstadistica());
			
			Debug.Log("Enviado");
		}
	}

	public IEnumerator EnviarEstadistica()
	{
		// Real seconds since Start, unaffected by Time.timeScale.
		string indicador_duracion = ""+(Time.realtimeSinceStartup - LastRealTime);
		string indicador_puntaje =  ""+Variables.GetInteger("TARITA-GAME-00-01-SCORE");
		string indicador_letras = Variables.GetString("TARITA-GAME-00-01-WORD");
		string indicador_deletreo = Variables.GetString("TARITA-GAME-00-01-WORD-SPELL");
		string indicador_estrellas = ""+Variables.GetInteger("TARITA-GAME-00-01-STARS");
		Debug.Log(indicador_duracion + "_" + indicador_puntaje + "_" + indicador_letras + "_" + indicador_deletreo + "_" + indicador_estrellas);

		{
			string post_url = "";
			post_url = "https://stats.example/game/send.php";

			WWWForm form = new WWWForm();

			form.AddField("llave", "YOUR_API_KEY");
			form.AddField("escena", nombreEscena);
			form.AddField("nivel", nombreNivel);
			form.AddField("duracion_escena", ""+indicador_duracion);
			form.AddField("diamantes", ""+Indicador_Diamantes);
			form.AddField("puntaje", indicador_puntaje);
			form.AddField("letras_tomadas", indicador_letras);
			form.AddField("letras_deletreo", indicador_deletreo);
			form.AddField("estrellas", indicador_estrellas);
			form.AddField("saltos", indicador_Salto);

			// A stored 0 adds the saved address, 1 adds an empty field, and any other value leaves
			// the field out.
			if(Variables.GetInteger("TARITA-EMAIL-SEND") == 0)
			{
				form.AddField("mail_destino", Variables.GetString("TARITA-EMAIL"));
			}
			if(Variables.GetInteger("TARITA-EMAIL-SEND") == 1)
			{
				form.AddField("mail_destino", "");
			}
			WWW EnviarPost = new WWW(post_url, form);
			// Waits until the request finishes; the outcome is only logged.
			yield return EnviarPost;
			float progreso = 0;
			
			while (progreso == 0 && !EnviarPost.isDone)
			{
				progreso = EnviarPost.progress;
			}
			
			
			if(string.IsNullOrEmpty(EnviarPost.error))
			{
				Debug.Log("Listo:"+ EnviarPost.text);
			}
			else
			{
				Debug.Log(EnviarPost.error);
			}
		}
	}
	
	/// <summary>
	/// Null until Start has run.
	/// </summary>
	public static Transform returnTransform()
	{		
		return thisTransform;
	}
	
	/// <summary>
	/// Serializable so the slot arrays can be filled in the Inspector. It is used for both final
	/// and initial slots.
	/// </summary>
	[System.Serializable]
	public class posFinal//clase que me retornara un vector con las posiciones finales de las letras
	{
		public string name;//id interno de la posicion
		public Transform posicion;//objeto fisico de cada posicion
		public string letraPosicionada;//letra que ocupa este espacio
		public bool estado;//indica si esta ocupada o no la posicion
	}
}
