/*
 * Runs the end-of-level spelling screen: it builds letter tiles for the target word, lets the
 * player drag them between shuffled start slots and answer slots, then scores the result and fills
 * three stars. Start reads the word, sound and character sprites from the Escena statics, creates
 * the tiles and slot arrays, and sets swEsperar so Update begins its per-frame work.
 * ActivarDeletreo opens the screen and lays out the tiles, the drag helpers keep each slot's
 * occupied flag in step, and VerificarExito compares the answer and stores the statistics. After a
 * delay ActivarFinal shows the results panel, and RellenarEstrellas then animates the stars and
 * starts the upload coroutines.
 */
using UnityEngine;
using System.Collections;

public class Control_Menu_Deletreo : MonoBehaviour {

	//Variables de Camara
	[HideInInspector]
	public Camera camara;

	//▼Variables de Control
			//Variables de Interfaz
			private Transform objInterfaz;
			/// <summary>
			/// Refreshed on every Update frame from the interface object; PosicionarLetrasIniciales
			/// and VerificarExito read its LetrasTomadas, so Update must run at least once before
			/// either is called.
			/// </summary>
			private Control_Interfaz Control_Interfaz;

			//Variables de Menu de Deletreo
			public Transform objDeletreo;
			public Transform BackgroundDeletreo;
			
			//Variables de Menu de Final
			public Transform objFinal;
			public Transform BackgroundFinal;
			public Transform objBotoneraFinal;
			/// <summary>
			/// Score text with '.' separators; VerificarExito strips the dots before parsing, so
			/// "1.250" becomes 1250.
			/// </summary>
			public GUIText objScore;

	//▲

	//▼Variables de Personaje
	public Transform Personaje;
	private Sprite personajeSilueta, personajeColoreado;
	//▲



	//▼Variables de Audio
	private AudioSource SonidoObjetivo;
	//▲

	//▼Variables de Arreglo Alfabeto Editado
	[System.Serializable]
	public struct FormatoAlfabeto
	{
		public Transform trLetra;
		/// <summary>
		/// Set when a collected letter has already been matched to this tile, so a second copy of
		/// the same letter picks the next unused tile.
		/// </summary>
		public bool utilizado;
	}		 



	/// <summary>
	/// Used for the answer and start slots (posicion is the slot and estado means it is occupied)
	/// and also for letrasInactivas (posicion is the greyed tile and estado means a collected tile
	/// stands in for it).
	/// </summary>
	[System.Serializable]
	public struct posFinal
	{
		public string name;
		public Transform posicion;
		public string letraPosicionada;
		/// <summary>
		/// For answer slots, true while a tile sits there; letraPosicionada holds that tile's name.
		/// </summary>
		public bool estado;
	}	

	public Transform padreAlfabetoUsable;
	/// <summary>
	/// Prefab tiles matched to the word's letters by GameObject name, one-character names compared
	/// with Substring(i,1).
	/// </summary>
	public Transform[] AlfabetoActivas;
	public Transform[] AlfabetoInactivos;

	/// <summary>
	/// Parallel to letrasInactivas: CrearAlfabeto fills both in word order, so index i is the same
	/// letter of the word in each array.
	/// </summary>
	public FormatoAlfabeto[] letrasActivas;
	public posFinal[] letrasInactivas;

	private int LetrasTomadas;

	private Control_MoverLetra Control_MoverLetra;

		//POSICION FINAL DE TODOS LOS BLOQUES ANIDADOS
		public Transform[] posFinalLetra_Previo;
		//▼POSICION INICIAL DE TODOS LOS BLOQUES ANIDADOS
		public Transform[] posInicialLetra_Previo;

		//POSICION FINAL PARA ALMACENAR EL BLOQUE Y SUS ESTADOS
		public posFinal[] posFinalLetra;
		//▼POSICION INICIAL PARA ALMACENAR EL BLOQUE Y SUS ESTADOS
		public posFinal[] posInicialLetra;
		/// <summary>
		/// Tile currently in each answer slot, indexed like posFinalLetra; it is cleared when the
		/// slot is freed.
		/// </summary>
		private Transform[] Bonus;
	public bool ordenar;
		public GUIText guitext;
		/// <summary>
		/// Counts the tiles placed by PosicionarLetrasIniciales; AsignarNuevasPosicion has a local
		/// variable with the same name that hides this field.
		/// </summary>
		private int cantLetras;

	//▲

	//▼Variables de Control de Motrar Estrellas

	public Transform EstrellaN1, EstrellaN2, EstrellaN3, EstrellaL1, EstrellaL2, EstrellaL3, EstrellaS1, EstrellaS2, EstrellaS3;
	
	//▲
	
	//▼Variables de Interruptores de Estado
	private bool inMenu;
	//▲

	//▼Variables para Desordenar el Alfabeto
	private string[] Desorden;
	/// <summary>
	/// Grows one element per accepted random draw until it holds every start slot in shuffled
	/// order.
	/// </summary>
	private Transform[] Vector_Desorden;
	//▲

	//▼Variables de Estado
		//Variables de Estados del Menu
		public bool swTerminar;
		private float porcentajeEstrella;
		/// <summary>
		/// Static, so it keeps its value across instances; it is set once the upload attempt ends,
		/// whether it succeeded or not.
		/// </summary>
		private static bool swEnviado;
	//▲

	//▼Variables de Efectos
	public Transform EfectosDeletreo;
	private bool swShowEfectos;
	//▲

	//▼Variables de Rellenado de Estrellas
	public Texture2D TexturaEstrellas;
	public Vector2 Pivote;
	public Rect rectEstrella1;
	public Rect rectEstrella2;
	public Rect rectEstrella3;
	private bool swEstrellas;
	/// <summary>
	/// Current drawn heights of the three star sprites; each grows by factorAparicion per second in
	/// RellenarEstrellas.
	/// </summary>
	private float posXEstrella1;
	private float posXEstrella2;
	private float posXEstrella3;
	public float limiteEfectos = 10f;
	/// <summary>
	/// Starts at 2 and counts up in seconds to limiteEfectos, so with the defaults the results
	/// panel opens about 8 seconds after VerificarExito.
	/// </summary>
	public float factorEfectos = 2f;
	
	public float factorAparicion = 5f;
	public Transform particula1, particula2, particula3;                                                                                                
	//▲

	//▼Variables de Puntaje
	public bool Verificado = false;
	public GUIText PuntajeFinal;
	private int estrellasLogradas;
	public GUIText Diamantes;
	//▲
	

	//▼Variables de Envío de Estadistica
	private static Transform thisTransform;
	private int indicador_Salto;
	private int Indicador_Diamantes;
	/// <summary>
	/// Real time at Start, used by EnviarEstadistica to report how long the screen ran, unaffected
	/// by time scale.
	/// </summary>
	private float LastRealTime;
	public string direccionPing = "203.0.113.10";
	public string urlEstadistica = "https://stats.example/FC-Correo/Tarita_send.php";
	//▲

	//▼Variables de Palabra Objetivo
	private string PalabraObjetivo;
	//▲

	//▼Variables de Espera
	public static bool swEsperar = false;
	//▲

	void Awake() 
	{
		// Runs in Awake so returnTransform works for other scripts' Start methods.
		thisTransform = transform;
	}

	/// <summary>
	/// The order matters: the two letter arrays are resized to the word length before CrearAlfabeto
	/// writes into them, and the slot arrays must exist before Update shuffles them.
	/// </summary>
	void Start () 
	{
		//Asignamos Variables Generales
		camara = AddCamaraForChild.camaraEstatica.GetComponent<Camera>();
		PalabraObjetivo = Escena.PalabraObjetivoStatic;
		SonidoObjetivo = Escena.AudioObjetivoStatic;
		personajeSilueta = Escena.personajeSiluetaStatic;
		personajeColoreado = Escena.personajeColoreadoStatic;
		//Modificamos tamaño de Arreglos
		System.Array.Resize (ref letrasActivas, PalabraObjetivo.Length);
		System.Array.Resize (ref letrasInactivas, PalabraObjetivo.Length);
		//Creamos Alfabeto
		CrearAlfabeto ();
		// After this, the word has one start slot and one answer slot per letter.
		AsignarNuevasPosicion ();

		//Desactivamos PuntajeFinal
		PuntajeFinal.gameObject.SetActive (false);

		//Asignar Las Bonificaciones
		Bonus = new Transform[PalabraObjetivo.Length];

		//Arreglos Temporales Posiciones Finales
		Desorden = new string[PalabraObjetivo.Length] ;
		// Each index is written as a string; DesordenarLetrasIniciales overwrites the chosen ones
		// with "x" to mark them as used.
		for (int j = 0; j < letrasActivas.Length; j++)
			{
				//Rellenamos de Numeros para Dismimuir la Lista
				Desorden[j] = ""+j;
			}
		
		//Crear Arreglo Temporal Almacenador
		Vector_Desorden = new Transform[0];
		//Esconder Background de Deletreo
		BackgroundDeletreo.GetComponent<SpriteRenderer>().color = new Color (1,1,1,0);
		//Mostrar Background de Final
		BackgroundFinal.GetComponent<SpriteRenderer>().color = new Color (1,1,1,1);
		//Asignar Variables REal time
		LastRealTime = Time.realtimeSinceStartup;

		//Activar Silueta en el Personaje
		Personaje.GetComponent<SpriteRenderer>().sprite = personajeSilueta;

		// Static gate that Update checks; it is false until Start has finished building the
		// arrays.
		swEsperar = true;

	}
	
	// Update is called once per frame
	void Update () 
	{
		// Without this, Update would index slot arrays that Start has not yet filled.
		if (!swEsperar)
			return;

		// Asignamos Objeto de Interfaz
		objInterfaz = Control_Interfaz.returnTransform();
		// The int.Parse on the diamonds text two lines below throws FormatException if that text
		// is not a plain integer.
		Control_Interfaz = objInterfaz.transform.GetComponent<Control_Interfaz> ();
		indicador_Salto = Player.ContadorSalto;
		// Saved every frame so VerificarExito and EnviarEstadistica report the latest diamond
		// count.
		Indicador_Diamantes = int.Parse(Diamantes.text);

		//▼Asignamos la pocision y actualizamos la posicion de acurdo a la Camara
		transform.position = new Vector3(camara.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, 0)).x, 
		                                 camara.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, 0)).y, 
		                                 transform.position.z);
		//▲

		if (inMenu)
		{
			//Amplior tamaño de Camara
			camara.orthographicSize = 7f;

			//Mostrar Background Imagen
			if (BackgroundDeletreo.GetComponent<SpriteRenderer>().color.a < 1f)
				{
					// Fades alpha toward 1 by a fraction of the gap each frame, so it slows near
					// the end; the check above stops the work once it is fully opaque.
					BackgroundDeletreo.GetComponent<SpriteRenderer>().color = new Color (1,1,1,Mathf.Lerp(BackgroundDeletreo.GetComponent<SpriteRenderer>().color.a, 1f, Time.deltaTime*2.0f));
				}
		}

		// Runs before the shuffle call on the next line, which has real work only on its first
		// call; later frames just reassign the same shuffled slots.
		if (swEstrellas)
			RellenarEstrellas();

		//Desordenar Al Azar las letras en las PosInicialLetra
		DesordenarLetrasIniciales ();
		
		if(swShowEfectos)
		{
			// Waits in real seconds and then opens the results panel once; clearing swShowEfectos
			// stops the counting.
			if (factorEfectos >= limiteEfectos)
				{
					ActivarFinal ();
					swShowEfectos = false;
				}
			else
				{
					factorEfectos += Time.deltaTime;
				}
		}



}

	#region💾SISTEMA DE ORDENAMIENTO EN DELETREO GATILLO COLOCAR LETRA INICIAL
	/// <summary>
	/// For each character of the word, clones every active and every inactive prefab whose name
	/// matches, parents the clones under padreAlfabetoUsable, and writes them at the next index of
	/// letrasActivas and letrasInactivas. The arrays stay aligned only when each letter has exactly
	/// one prefab of each kind.
	/// </summary>
	public void CrearAlfabeto()
	{
		string[] Palabra = new string[PalabraObjetivo.Length];
		int letActiva = 0;
		int letInactiva = 0;
		
		for (int i = 0; i < PalabraObjetivo.Length; i++)
		{
			Palabra[i] = PalabraObjetivo.Substring (i,1);
			//Creamos los Textos Activos de la Palabra 
			for (int j = 0; j < AlfabetoActivas.Length; j++)
			{
				// Repeated letters each get their own clone, e.g. "OSO" yields tiles O, S, O at
				// indices 0, 1, 2.
				if (Palabra[i] == AlfabetoActivas[j].gameObject.name) 
				{
					GameObject ac = (GameObject)Instantiate(AlfabetoActivas[j].gameObject);
					ac.transform.parent = padreAlfabetoUsable;
					ac.gameObject.name = Palabra[i];
					letrasActivas[letActiva].trLetra = ac.transform;
					letActiva++;
				}
			}
			//Creamos los Textos Inactivos de la Palabra 
			for (int j = 0; j < AlfabetoInactivos.Length; j++)
			{
				if (Palabra[i] == AlfabetoInactivos[j].gameObject.name) 
				{
					GameObject ac = (GameObject)Instantiate(AlfabetoInactivos[j].gameObject);
					ac.transform.parent = padreAlfabetoUsable;
					ac.gameObject.name = Palabra[i];
					// estado false here means no collected tile has claimed this letter yet.
					letrasInactivas[letInactiva].posicion = ac.transform;
					letrasInactivas[letInactiva].estado = false;
					letInactiva++;
				}
			}


		}
	}
	
	/// <summary>
	/// Takes a block of cantLetras consecutive entries from the prepared slot arrays, starting at
	/// an offset that depends on word length, and marks start slots occupied and answer slots
	/// empty. The _Previo arrays need at least cantLetras+constAjuste entries.
	/// </summary>
	public void AsignarNuevasPosicion()
	{
		int cantLetras = PalabraObjetivo.Length;

		//Asigno tamaño a los vectores principales
		System.Array.Resize (ref posInicialLetra, cantLetras);
		System.Array.Resize (ref posFinalLetra, cantLetras);

		//▼Corrector de Posición
		int constAjuste = 0;
		// Offset by length: 10–11 letters start at 0, 8–9 at 1, 6–7 at 2, 4–5 at 3, 2–3 at 4 and 1
		// at 5; 12 or more keep 0. For example, 6 letters use entries 2 through 7.
		if (cantLetras == 11 || cantLetras == 10)
			constAjuste = 0;
		if (cantLetras == 9 || cantLetras == 8)
			constAjuste = 1;
		if (cantLetras == 7 || cantLetras == 6)
			constAjuste = 2;
		if (cantLetras == 5 || cantLetras == 4)
			constAjuste = 3;
		if (cantLetras < 4)
			constAjuste = 4;
		if (cantLetras == 1)
			constAjuste = 5;

		//▼Asignamos Valores para llenar los Arreglos Posicion Inicial
		int j = 0;
		// Start slots are marked occupied because PosicionarLetrasIniciales puts one tile in each.
		for (int i = constAjuste; i < cantLetras+constAjuste; i++)
			{
				posInicialLetra[j].name = posInicialLetra_Previo[i].gameObject.name;
				posInicialLetra[j].posicion = posInicialLetra_Previo[i];
				posInicialLetra[j].estado = true;
				posInicialLetra[j].posicion.gameObject.SetActive(true);
				j++;
			}

		//▼Asignamos Valores para llenar los Arreglos Posicion Final
		int k = 0;
		for (int i = constAjuste; i < cantLetras+constAjuste; i++)
			{
				posFinalLetra[k].name = posFinalLetra_Previo[i].gameObject.name;
				posFinalLetra[k].posicion = posFinalLetra_Previo[i];
				posFinalLetra[k].estado = false;
				posFinalLetra[k].posicion.gameObject.SetActive(true);
				k++;
			}
	}

	/// <summary>
	/// Reads the answer slots left to right, stores the spelled word and a 12-character list of
	/// collected letters, compares the spelling with the target, sets the final score text and
	/// triggers the effects timer.
	/// </summary>
	public void VerificarExito()
	{
		//Terminado es Falso
		swTerminar = false;
		Verificado = true;

		string Palabra = string.Empty;
		for (int i = 0; i < posFinalLetra.Length; i++)
		{
			// Empty answer slots (null) are skipped, so the spelled word can be shorter than the
			// target and still be compared as-is; a "*" left by automatic placement is included.
			if (posFinalLetra[i].letraPosicionada != null)
				{
					Palabra += posFinalLetra[i].letraPosicionada;
				}
		}

		Variables.SetString ("TARITA-GAME-" + Escena.indicadorEtapaStatic + "-" + Escena.indicadorNivelStatic + "-WORD-SPELL", Palabra);
		
		//▼Asignamos Variable de La palabra a Estadística
		string palabraFinal = string.Empty;
		// Pads to 12 characters with "_", e.g. collected S, O, L gives "SOL_________"; only the
		// first 12 collected letters are written.
		for (int i = 0; i < 12; i++)
		{
			if (i < Control_Interfaz.LetrasTomadas.Length)
                    palabraFinal += Control_Interfaz.LetrasTomadas[i].gameObject.name;
			else
					palabraFinal += "_";
		}
		

		
		// A match needs every letter in order with no gaps, since Palabra is built only from
		// filled slots.
		if (PalabraObjetivo == Palabra)
		{
			//En caso de que La Palabra Sea Lograda
			EfectosDeletreo.gameObject.SetActive(true);
			// On success the score is multiplied, e.g. "1.250" with multiplier 2 gives "2500";
			// without dots in the output, the later Replace has nothing to remove.
			PuntajeFinal.text = (""+(int.Parse(objScore.text.Replace(".", string.Empty))*Escena.multiplicadorDeletreoStatic));
			Variables.SetStatistical (Escena.indicadorEtapaStatic, Escena.indicadorNivelStatic, 1, 3);
			//Muestro Silueta Coloreada del Personaje
			Personaje.GetComponent<SpriteRenderer>().sprite = personajeColoreado;

			if (SonidoObjetivo.clip)
				SonidoObjetivo.Play();
		}
		else
		{
			//En caso de que La Palabra No Sea Lograda
			EfectosDeletreo.gameObject.SetActive(false);
			PuntajeFinal.text = (""+int.Parse(objScore.text.Replace(".", string.Empty)));
		}

		//Agregar Letras
		Variables.SetString ("TARITA-GAME-" + Escena.indicadorEtapaStatic + "-" + Escena.indicadorNivelStatic + "-WORD", palabraFinal);
		//Modificar Cantidad de Letras
		Variables.SetInteger ("TARITA-GAME-" + Escena.indicadorEtapaStatic + "-" + Escena.indicadorNivelStatic + "-LETTERS", Control_Interfaz.LetrasTomadas.Length);
		//Agregar Diamantes
		Variables.SetInteger ("TARITA-GLOBAL-DIAMOND", Indicador_Diamantes);
		//Asigno Variable Puntaje A Estadistica
		string indicador = PuntajeFinal.text.Replace(".", string.Empty);
		//Agregar Puntaje
		Variables.SetStatistical (Escena.indicadorEtapaStatic, Escena.indicadorNivelStatic, int.Parse(indicador), 2);

		// Update now counts factorEfectos up to limiteEfectos and then calls ActivarFinal.
		swShowEfectos = true;
	}

	/// <summary>
	/// Shuffles which transform each start slot uses by drawing random indices until every index
	/// has been taken once. Every draw reads the old posInicialLetra before any write, so the
	/// result is a permutation of the original slots.
	/// </summary>
	public void DesordenarLetrasIniciales()
	{
		int numAleatorio = 0;
		int j=0;
		// Rejection sampling: a draw that lands on an index already marked "x" is discarded, so
		// this loop can repeat many times for long words but ends once all indices are taken.
		while (Vector_Desorden.Length < Desorden.Length)
		{
				//Generamos un Rango de Cantidad de Numeros
				numAleatorio = Random.Range(0, Desorden.Length);
			
				// For 3 slots, draws 2, 2, 0, 1 would accept 2, skip the repeat, then accept 0 and
				// 1, giving the order slot2, slot0, slot1.
				if (Desorden[numAleatorio] != "x")
				{
						//Almacenamos en la posición Pseudonumerica para saber que ya fue escojido el NumRandom
						Desorden[numAleatorio] = "x";
						//Redimensionamos Arreglo
						System.Array.Resize (ref Vector_Desorden, j+1);
									
									//Asignamos Posicion
									Vector_Desorden[j] = posInicialLetra [numAleatorio].posicion;
					
						j++;
				}
			
		}

		//Reasignamos las Nuevas posiciones de Manera Aleatoria;
		for (int i=0; i < Vector_Desorden.Length; i++)
		{
			// Only the posicion transform moves; name and estado stay with the index.
			posInicialLetra [i].posicion = Vector_Desorden[i];
		}
	}
	
	/// <summary>
	/// Places each collected letter that belongs to the word on the next shuffled start slot, then
	/// fills the remaining start slots with the greyed tiles of the letters that were not
	/// collected, so every start slot holds one tile. The counter s walks the slots in order across
	/// both loops.
	/// </summary>
	public void PosicionarLetrasIniciales()
	{

		LetrasTomadas = Control_Interfaz.LetrasTomadas.Length;
		int s = 0;
		for (int j = 0; j < LetrasTomadas; j++)
		{
			string NombreLetra = Control_Interfaz.LetrasTomadas[j].gameObject.name;

			for (int i = 0; i < letrasActivas.Length; i++)
			{
				// Collected letters that are not in the word, or extra copies beyond the word's
				// count, find no unused tile and are skipped.
				if (letrasActivas[i].trLetra.gameObject.name == NombreLetra && !letrasActivas[i].utilizado)
				{
					letrasActivas[i].trLetra.gameObject.SetActive(true);
					letrasActivas[i].trLetra.position = posInicialLetra[s].posicion.position;
					letrasActivas[i].utilizado = true;
					Control_MoverLetra = letrasActivas[i].trLetra.GetComponent<Control_MoverLetra> ();
					Control_MoverLetra.casillero = posInicialLetra[s].posicion;
					s ++;
					// Same index as the active tile, because CrearAlfabeto built both arrays in
					// word order; this hides the greyed copy of that letter.
					letrasInactivas[i].estado = true;
					cantLetras++;
					// Ends the inner search after the first match, since the word is shorter than
					// 100 letters.
					i=100;
				}
			}
		}

		// Greyed tiles for missing letters still take start slots, so the number placed in total
		// is the word length.
		for (int j=0; j < letrasInactivas.Length; j++)
		{
			if (!letrasInactivas[j].estado)
			{
				letrasInactivas[j].posicion.gameObject.SetActive(true);
				letrasInactivas[j].posicion.position = posInicialLetra[s].posicion.position;
				Control_MoverLetra = letrasInactivas[j].posicion.GetComponent<Control_MoverLetra> ();
				Control_MoverLetra.casillero = posInicialLetra[s].posicion;
				s ++;
			}
		}
	}
	
	//ACTIVA
	public Transform Colocar_Letra(Transform letra, Vector3 posInicial, Transform casillero, float time)
	{
		// Snaps a dropped tile to any free answer or start slot within 0.8 units that is not the
		// slot it came from, recording the tile name and Bonus for answer slots. It returns the
		// slot it used, or null if it found none and time is 0.3 or more.
		Transform tr = null;
		for (int i = 0; i < posFinalLetra.Length; i++)
		{
			// Both slot arrays have the word's length, so one index i checks the answer slot and
			// the start slot together.
			if (!posFinalLetra[i].estado && Vector3.Distance (posFinalLetra [i].posicion.position, letra.position) <= .8f && posFinalLetra[i].posicion != casillero)
				{
					letra.position = posFinalLetra [i].posicion.position;
					Bonus[i] = letra;
					posFinalLetra[i].letraPosicionada = letra.gameObject.name;
					posFinalLetra[i].estado = true;
					tr = posFinalLetra [i].posicion;
				}

			// Start slots record only occupancy, not which tile is in them.
			if (!posInicialLetra[i].estado && Vector3.Distance (posInicialLetra [i].posicion.position, letra.position) <= .8f && posInicialLetra[i].posicion != casillero)
				{
					letra.position = posInicialLetra [i].posicion.position;
					posInicialLetra[i].estado = true;
					tr = posInicialLetra [i].posicion;
				}
		}

		//SI LA LETRA NO SE COLOCO EN NINGUN CASILLERO, ENTONCES INTECAMBIA SI ESCASO AUTOMATICO

		if (tr == null && time < .3f)
			{
				// When nothing was close enough and time is under 0.3, the tile is sent to the
				// opposite kind of slot instead.
				tr = Colocar_LetraAutomatica(letra, posInicial, casillero);
			}
		
		return tr;
	}
	//ACTIVA SI ESCASO AUTOMATICO
	public Transform Colocar_LetraAutomatica(Transform letra, Vector3 posInicial, Transform casillero)
	{
		// Moves the tile from an answer slot to the first free start slot, or from a start slot to
		// the first free answer slot. Returns null when the origin matches neither array or no
		// free slot exists.
		Transform tr = null;
		for (int i = 0; i < posFinalLetra.Length; i++)
		{
			if (casillero == posFinalLetra[i].posicion)
			{
				for (int j = 0; j < posInicialLetra.Length; j++)
				{
					if (!posInicialLetra[j].estado)
					{
						letra.position = posInicialLetra [j].posicion.position;
						// The origin answer slot is marked "*" and its estado is left as it was;
						// VerificarExito would count the "*" if the slot is not freed afterwards.
						posFinalLetra[i].letraPosicionada = "*";
						posInicialLetra[j].estado = true;
						tr = posInicialLetra [j].posicion;
						// Setting both counters to 100 ends both loops after the first free slot
						// is used.
						j=100;
						i=100;
					}
				}
			}
		}

		// This loop runs after the first one but can only match when the origin is a start slot.
		for (int i = 0; i < posInicialLetra.Length; i++)
		{
			if (casillero == posInicialLetra[i].posicion)
			{
				for (int j = 0; j < posFinalLetra.Length; j++)
				{
					if (!posFinalLetra[j].estado)
					{
						letra.position = posFinalLetra [j].posicion.position;
						Bonus[j] = letra;
						posFinalLetra[j].letraPosicionada = letra.gameObject.name;
						posFinalLetra[j].estado = true;
						tr = posFinalLetra [j].posicion;
						j=100;
						i=100;
					}
				}
			}
		}

		return tr;
	}
	//ACTIVA
	public void Liberrar_Casillero (Transform casillero)
	{
		// Frees whichever slot has the same GameObject instance ID as casillero, clearing its
		// occupancy, and for answer slots its letter and Bonus too.
		for (int i = 0; i < posFinalLetra.Length; i++)
		{
			if (posFinalLetra[i].posicion.gameObject.GetInstanceID() == casillero.gameObject.GetInstanceID())
				{
					posFinalLetra[i].estado = false;
					posFinalLetra[i].letraPosicionada = null;
					Bonus[i]= null;
				}
		}

		for (int i = 0; i < posInicialLetra.Length; i++)
		{
			if (posInicialLetra[i].posicion.gameObject.GetInstanceID() == casillero.gameObject.GetInstanceID())
				{
					posInicialLetra[i].estado = false;
				}
		}
	}

	public void Ocupar_Casillero (Transform casillero, Transform letra)
	{
		// The reverse of Liberrar_Casillero: marks the matching slot occupied and records the
		// letter name for answer slots, but leaves Bonus unchanged.
		for (int i = 0; i < posFinalLetra.Length; i++)
		{
			if (posFinalLetra[i].posicion.gameObject.GetInstanceID() == casillero.gameObject.GetInstanceID())
				{
					posFinalLetra[i].estado = true;
					posFinalLetra[i].letraPosicionada  = letra.gameObject.name;
				}
		}
		
		for (int i = 0; i < posInicialLetra.Length; i++)
		{
			if (posInicialLetra[i].posicion.gameObject.GetInstanceID() == casillero.gameObject.GetInstanceID())
				{
					posInicialLetra[i].estado = true;
				}
		}
	}
#endregion

#region💾SISTEMA DE ORDENAMIENTO EN DELETREO GATILLO MOSTRAR LETRAS ORDENADAS

	/// <summary>
	/// Opens the spelling screen: records a statistic, stops and zooms out the camera, sets inMenu
	/// so Update fades in the background, hides the game interface and player, then lays out the
	/// tiles. It relies on Update having already set Control_Interfaz and shuffled the start slots.
	/// </summary>
	public void ActivarDeletreo()
	{
        // Calls int.Parse on the level indicator, which throws if that value is not numeric.
        Variables.SetStatistical (Escena.indicadorEtapaStatic, Escena.indicadorNivelStatic, int.Parse(Escena.indicadorNivelStatic), 4);

		//Dettener Camara
		camara.GetComponent<Camara> ().StopCamara ();
		//Amplior tamaño de Camara
		camara.orthographicSize = 7f;
		
		inMenu = true;

		//Apagamos la Interfaz del juego
		objInterfaz.gameObject.SetActive (false);
		Player.QuitarPlayer ();

		//Encendemos el menú del Deletreo
		objDeletreo.gameObject.SetActive (true);
		// Run last, so tiles are placed after the spelling menu object is active.
		PosicionarLetrasIniciales ();
	}

    /// <summary>
    /// Hides the spelling menu, shows the results panel and score, places the button bar, and sets
    /// swStars so Update starts RellenarEstrellas.
    /// </summary>
    public void ActivarFinal()
	{
		//Amplior tamaño de Camara
		camara.orthographicSize = 7f;
		
		inMenu = true;
		
		//Apagamos la Interfaz del juego
		objInterfaz.gameObject.SetActive (false);
		Player.QuitarPlayer ();
		
		//Encendemos el menú del Final
		PuntajeFinal.gameObject.SetActive(true);
		objDeletreo.gameObject.SetActive(false);
		objFinal.gameObject.SetActive (true);
		// Converts a point at horizontal screen centre, 120 pixels above the bottom, at depth 10
		// into world space; the bar keeps its own z.
		Vector3 posBotonera = camara.ScreenToWorldPoint(new Vector3(Screen.width/2, 120, 10));
        objBotoneraFinal.transform.position = new Vector3(posBotonera.x, posBotonera.y, objBotoneraFinal.position.z);

    	swEstrellas = true;
	}

	


#endregion

#region💾SISTEMA DE PUNTAJE EN DELETREO

	/// <summary>
	/// Turns the final score into a percentage of the best possible score and fills the stars one
	/// at a time: each frame grows only the first unfinished star and returns. A star is switched
	/// to its solid version with particles only when the percentage passes the next threshold. Once
	/// all three reach their targets, it stores the star count, stops itself and starts the upload
	/// check.
	/// </summary>
	public void RellenarEstrellas()
	{
		//Porcentaje de Estado del Puntaje
		float PorcentajeBase = (int.Parse(PuntajeFinal.text)*100)/(Escena.PuntajeFinalPosibleStatic*Escena.multiplicadorDeletreoStatic);

		float TamPctEstrella1, TamPctEstrella2, TamPctEstrella3;
		bool swEsEstrella2 = false;
		bool swEsEstrella3 = false;
		bool ester1 = false;
		bool ester2 = false;
		bool ester3 = false;
		bool swEstrela3 = false;
		
		// Example: score 150 against a possible 100 with multiplier 3 gives 15000/300 = 50
		// percent.
		TamPctEstrella1 = ((PorcentajeBase*100)/30);
		TamPctEstrella2 = 0;
		TamPctEstrella3 = 0;
		
		// At 15 percent, star 1 is filled to 15*100/30 = 50 of its height.
		if (PorcentajeBase <= 29)
		{
			TamPctEstrella1 = ((PorcentajeBase*100)/30);
			TamPctEstrella2 = 0;
			TamPctEstrella3 = 0;
		}
		// At 45 percent, star 1 is full and star 2 is filled to 45*100/60 = 75.
		if (PorcentajeBase > 29)
		{
			swEsEstrella2 = true;
			TamPctEstrella1 = 100;
			TamPctEstrella2 = ((PorcentajeBase*100)/60);
			TamPctEstrella3 = 0;
		}
		// Above 60, star 3 is filled to the percentage itself, e.g. 80 gives 80.
		if (PorcentajeBase > 60)
		{
			swEsEstrella3 = true;
			TamPctEstrella2 = 100;
			TamPctEstrella3 = ((PorcentajeBase*100)/100);
		}
		// Only above 99 does star 3 become fully filled and solid.
		if (PorcentajeBase > 99)
		{
			swEstrela3 = true;
			TamPctEstrella3 = 100;
		}
		
		// Height comes from the running posXEstrella values rather than the target, so the sprite
		// grows across frames.
		Rect rectTemporal1 = new Rect(rectEstrella1.x, rectEstrella1.y, rectEstrella1.width, posXEstrella1);
		Rect rectTemporal2 = new Rect(rectEstrella2.x, rectEstrella2.y, rectEstrella2.width, posXEstrella2);
		Rect rectTemporal3 = new Rect(rectEstrella3.x, rectEstrella3.y, rectEstrella3.width, posXEstrella3);
		
		// A new sprite is created from the texture's sub-rectangle every frame while the star
		// grows.
		if (rectTemporal1.height < rectEstrella1.height * (TamPctEstrella1 / 100))
		{
			posXEstrella1 += (factorAparicion) * Time.deltaTime;
			rectTemporal1 = new Rect(rectEstrella1.x, rectEstrella1.y, rectEstrella1.width, posXEstrella1);
			EstrellaL1.gameObject.SetActive(true);
			EstrellaL1.GetComponent<SpriteRenderer>().sprite = Sprite.Create(TexturaEstrellas, rectTemporal1, Pivote);
			
			EstrellaL1.position = EstrellaN1.position;
			// Returning here keeps stars 2 and 3 from growing until star 1 reaches its target.
			return;
		}
		else
		{
			ester1 = true;
			// Star 1 turns solid and counts only when the score also reaches the star 2 band;
			// otherwise it stays partly filled.
			if (swEsEstrella2)
			{
				EstrellaN1.gameObject.SetActive(false);
				EstrellaL1.gameObject.SetActive(false);
				EstrellaS1.gameObject.SetActive(true);
				particula1.gameObject.SetActive(true);
				
				EstrellaS1.position = EstrellaN1.position;
				estrellasLogradas = 1;
			}
		}
		
		if (rectTemporal2.height < rectEstrella2.height * (TamPctEstrella2 / 100))
		{
			posXEstrella2 += (factorAparicion) * Time.deltaTime;
			rectTemporal2 = new Rect(rectEstrella2.x, rectEstrella2.y, rectEstrella2.width, posXEstrella2);
			EstrellaL2.gameObject.SetActive(true);
			EstrellaL2.GetComponent<SpriteRenderer>().sprite = Sprite.Create(TexturaEstrellas, rectTemporal2, Pivote);
			
			EstrellaL2.position = EstrellaN2.position;
			return;
		}
		else
		{
			ester2 = true;
			if (swEsEstrella3)
			{
				EstrellaN2.gameObject.SetActive(false);
				EstrellaL2.gameObject.SetActive(false);
				EstrellaS2.gameObject.SetActive(true);
				particula2.gameObject.SetActive(true);
				EstrellaS2.position = EstrellaN2.position;
				estrellasLogradas = 2;
			}
		}
		
		if (rectTemporal3.height < rectEstrella3.height * (TamPctEstrella3 / 100))
		{
			posXEstrella3 += (factorAparicion) * Time.deltaTime;
			rectTemporal3 = new Rect(rectEstrella3.x, rectEstrella3.y, rectEstrella3.width, posXEstrella3);
			EstrellaL3.gameObject.SetActive(true);
			EstrellaL3.GetComponent<SpriteRenderer>().sprite = Sprite.Create(TexturaEstrellas, rectTemporal3, Pivote);
			
			EstrellaL3.position = EstrellaN3.position;
			return;
		}
		else
		{
			ester3 = true;
			if(swEstrela3)
			{
				EstrellaN3.gameObject.SetActive(false);
				EstrellaL3.gameObject.SetActive(false);
				EstrellaS3.gameObject.SetActive(true);
				particula3.gameObject.SetActive(true);
				EstrellaS3.position = EstrellaN3.position;
                estrellasLogradas = 3;
			}
		}
		
		// Reaching this point means no star returned early, so all three are at their targets and
		// this block runs once before swEstrellas is cleared.
		if (ester1 && ester2 && ester3)
		{
			// Envio Etadistica Estrellas
			Variables.SetStatistical (Escena.indicadorEtapaStatic, Escena.indicadorNivelStatic, estrellasLogradas, 1);

			swEstrellas = false;

			//Enviamos Estadística
			Debug.Log ("Terminado");

			// The coroutine decides whether to upload; the button bar appears either after the
			// upload or right away if the ping fails.
			StartCoroutine(CheckConnectionToMasterServer ());

            Debug.Log ("Enviado");
		}
	}

	/// <summary>
	/// Pings the configured address, polling every 0.1 s for up to about one second of game time.
	/// If the ping completes, it starts the upload; otherwise it shows the button bar and sets
	/// swEnviado without uploading.
	/// </summary>
	IEnumerator CheckConnectionToMasterServer ()
	{
		//Creamos Objeto Ping
		Ping pingMasterServer = new Ping(direccionPing);  
		// Uses Time.time, so the timeout does not advance while the time scale is zero.
		float startTime = Time.time;
		// Mientras no termina el Ping y Pasa un Seg
		while (!pingMasterServer.isDone && (Time.time < (startTime + 1.0f)))
			yield return new WaitForSeconds (0.1f);
		
		//En Caso de Ping Terminado
		if (pingMasterServer.isDone)
			{
						// The button bar is shown by EnviarEstadistica after the request ends, not
						// here.
						StartCoroutine(EnviarEstadistica());
			}
		else
			{
				// Without the ping answer, the player still gets the results buttons.
				objBotoneraFinal.gameObject.SetActive(true);
				swEnviado = true;
			}
	}

	/// <summary>
	/// Reads the saved values for the current stage and level, adds screen duration, diamonds,
	/// jumps and the stored e-mail (or an empty string), posts them as a form to urlEstadistica and
	/// waits for the response. The outcome is only logged; swEnviado and the button bar are set in
	/// every case.
	/// </summary>
	public IEnumerator EnviarEstadistica()
	{
		//Duracion de Escena

		string indicador_duracion = ""+(Time.realtimeSinceStartup-LastRealTime);
		// GetInteger and GetString read values saved by this and other scripts under keys built
		// from the stage and level indicators.
		string indicador_puntaje = ""+Variables.GetInteger ("TARITA-GAME-" + Escena.indicadorEtapaStatic + "-" + Escena.indicadorNivelStatic + "-SCORE");
		string indicador_letras = Variables.GetString ("TARITA-GAME-" + Escena.indicadorEtapaStatic + "-" + Escena.indicadorNivelStatic + "-WORD");
		string indicador_deletreo = Variables.GetString ("TARITA-GAME-" + Escena.indicadorEtapaStatic + "-" + Escena.indicadorNivelStatic + "-WORD-SPELL");
		string indicador_estrellas = ""+Variables.GetInteger ("TARITA-GAME-" + Escena.indicadorEtapaStatic + "-" + Escena.indicadorNivelStatic + "-STARS");
		string indicador_send = ""+Variables.GetInteger ("TARITA-EMAIL-SEND");

		//Creación de la URL
		string post_url = "";

		// Creacion del Formulario
        WWWForm form = new WWWForm();

        // The target comes from the inspector field, so it can be changed per scene without
        // editing code.
        post_url = urlEstadistica;
		
		form.AddField("llave", "YOUR_API_KEY");
		form.AddField("escena", Escena.indicadorEtapaStatic + "-" + Escena.nombreEscenaStatic);
		form.AddField("nivel", Escena.indicadorNivelStatic + "-" + Escena.nombreNivelStatic);
		form.AddField("duracion_escena", ""+indicador_duracion);
		form.AddField("diamantes", ""+Indicador_Diamantes);
		form.AddField("puntaje", indicador_puntaje);
		form.AddField("letras_tomadas", indicador_letras);
		form.AddField("letras_deletreo", indicador_deletreo);
		form.AddField("estrellas", indicador_estrellas);
		form.AddField("saltos", indicador_Salto);

		//En Caso de que Exista Email
		if (Variables.GetString ("TARITA-EMAIL") != string.Empty) 
			{
				// The stored address is read a second time here rather than reused from the check
				// above.
				form.AddField("mail_destino", Variables.GetString ("TARITA-EMAIL"));
			} 
		else 
			{
				form.AddField("mail_destino", string.Empty);
			}

		form.AddField("check", indicador_send);

		//Creamos El WWW que Enviara la Peticion Post
		WWW EnviarPost = new WWW(post_url, form);
		
		// Suspends until the request finishes or fails.
		yield return EnviarPost;
		
		// Both branches need isDone, so a request that has not finished logs nothing.
		if (string.IsNullOrEmpty(EnviarPost.error) && EnviarPost.isDone) 
		{
			Debug.Log("Listo:" + EnviarPost.text);	
		} 
		else if (!string.IsNullOrEmpty(EnviarPost.error) && EnviarPost.isDone) 
		{
			Debug.Log(EnviarPost.error);	
		}
		
		// Reached after success or error alike, so the player is never left without the buttons.
		swEnviado = true;
		
		objBotoneraFinal.gameObject.SetActive(true);
	}


#endregion

#region💾SISTEMA DE IDENTIFICACION DE EVENTOS POR OTROS SCRIPTS
	
	/// <summary>
	/// Lets other scripts reach this object's transform without a scene search; it holds null until
	/// some instance has run Awake.
	/// </summary>
	public static Transform returnTransform ()
	{
		return thisTransform;
	}
#endregion
}
