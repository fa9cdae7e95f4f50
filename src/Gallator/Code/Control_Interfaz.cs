/*
 * Runs the in-game HUD: the score counter, diamond count, pause and booster bars, and a bar of
 * letter tiles built from the scene's target word. Other scripts call the static methods
 * sumarScore, sumarDiamanteNormal, Asignar_Letra_Static and tomarBooster, which only record
 * requests in static fields. Update and UpdateInterfaz then apply those requests on the live
 * instance. Start must run first: it clones the letter tiles, picks their slots, reads the screen
 * size and sets the diamond texts to zero. UpdateInterfaz also re-places and rescales each bar
 * against the camera on every call.
 */
using UnityEngine;

public class Control_Interfaz : MonoBehaviour 
{
	private Utilities_Moviles Control_Utilities_Moviles;	
	[HideInInspector]
	public Camera Camara;
	public Transform BarraLetrasSP;
	public Transform[] posicionLetras_Previa;
	public Transform[] posicionLetras;
	public Transform[] Corner_BarraLetrasSP;	
	public float barraSPY;
	public Transform BarraBooster;	
	public Transform BarraDiamante;
	public GUIText TextoDiamanteNormal;
	/// <summary>
	/// These hold the diamond counts as digit strings; the sumar methods parse them, so they must
	/// stay integer text, and Start sets them to "0".
	/// </summary>
	public static string TextoDiamanteNormal_Static;
	public static string TextoDiamanteEspecial_Static;
	public GUIText TextoPuntaje;	
	/// <summary>
	/// A copy of the score text as shown, dots included, refreshed at the end of UpdateInterfaz and
	/// read by sumarScore.
	/// </summary>
	private static string TextoPuntaje_Static;
	public Transform Pausa;
	//variables de la pregunta - respuesta
	private float ancho, alto, pulgadas;
	public Transform[] Alfabeto;		
	public Transform[] AlfabetoClonado;	
	/// <summary>
	/// utilizado marks a cloned tile that has already been placed, so a letter repeated in the word
	/// fills each of its copies in turn.
	/// </summary>
	[System.Serializable]
	public struct FormatoAlfabeto
	{
		public Transform trLetra;
		public bool utilizado;
	}
	private FormatoAlfabeto[] AlfabetoUtilizar;
	public Transform[] LetrasTomadas;	
	private float posLetrasX;
	private float posLetrasY;	
	private Transform idLetra;
	/// <summary>
	/// The number of letters placed so far; it is the next slot in posicionLetras and also the new
	/// length of LetrasTomadas.
	/// </summary>
	private int indexA = 0;	
	public bool aparecerBarra;
	public bool desapareceBarra;
	private float factorDesapareceBarra;
	public GUIText textoDEMO;
	public float factorEspacioBarraLetra = 50;
	public float OrthInicial;
	private float ScaleInicialBarraLetras;
	private float ScaleInicialLetras;
	private float ScaleInicialTextoPuntaje;
	private float ScaleInicialPause;		
	private float ScaleDiamante;
	private float ScaleInicialBooster;
	private float spacingBooster = 10;
	private float spacingDiamante = 5;
	private float spacingPause = 10;
	private float spacingY = 10;
	public float factorEspacioBarraPuntaje = 220;
	public float factorTopBarraPuntaje = 20; 	
	public float factorVelAparaceBarra = 10;
	public float TiemDesapareceBarra = 5;
	public float altoBarra;
	/// <summary>
	/// scoreFinal is the target the counter rolls toward, and 0 means no roll is pending;
	/// sumarScore uses that to choose its base.
	/// </summary>
	private static int scoreInicial;
	private static int scoreFinal;
	private static bool actualizarScore;	
	private string PalabraObjetivo;		
	private static bool swAsignarLetra;	
	private static string idA_AsignarLetra;
	public Transform[] BoosterEscenas;
	private static bool swTomarBooster;
	private static string boosterTomado;
	/// <summary>
	/// Seconds left on the active booster, counted down in Update; the booster blinks in its last
	/// two seconds.
	/// </summary>
	private static float timeBooster = 0;	
	/// <summary>
	/// Set in Awake so that returnTransform can hand out this transform without needing an
	/// instance.
	/// </summary>
	private static Transform thisTransform;	
	public AudioSource audioFinBooster;
	private float timeOnOffBooster = 0;
	private GameObject objectBooster;
		
	void Awake()
    {	
    	thisTransform = transform;    	    	
	}
	
		
	// Use this for initialization
	void Start ()
	{			
		swTomarBooster = false;
		boosterTomado = string.Empty;		
		timeBooster = 0;	
		Camara = AddCamaraForChild.camaraEstatica.GetComponent<Camera>();				
		PalabraObjetivo = Escena.PalabraObjetivoStatic;		
		// AlfabetoClonado and AlfabetoUtilizar get one slot per character of the word. The three
		// calls below must run in this order, because each one fills what the next reads.
		System.Array.Resize( ref AlfabetoClonado, PalabraObjetivo.Length );		
		AlfabetoUtilizar = new FormatoAlfabeto[PalabraObjetivo.Length];		
		CrearAlfabeto();//crear el alfabeto de la palabra objetivo
		AsignarAlfabeto();//Copiar el alfabeto clonado al alfabeto para ir seleccionando la palabra correcta
		AsignarNuevasPosiciones();//asignar las posiciones segun el alfabeto a utilizar		
		Control_Utilities_Moviles = GetComponent<Utilities_Moviles>();
		Control_Utilities_Moviles.GetDimension ();
		pulgadas = Control_Utilities_Moviles.tamanoPantalla;		
		ancho = Control_Utilities_Moviles.anchoPantalla;
		alto = Control_Utilities_Moviles.altoPantalla;					
		factorDesapareceBarra = TiemDesapareceBarra;
		indexA=0;
		ScaleInicialTextoPuntaje = TextoPuntaje.fontSize;
		ScaleInicialBarraLetras = BarraLetrasSP.localScale.x;		
		ScaleInicialLetras = Alfabeto[0].localScale.x;
		ScaleInicialPause = Pausa.localScale.x;		
		ScaleDiamante = BarraDiamante.localScale.x;
		ScaleInicialBooster = BarraBooster.localScale.x;
		// The screen-pixel height between the bar's two corner markers, plus 3.
		altoBarra = Camara.WorldToScreenPoint(Corner_BarraLetrasSP[0].position).y - Camara.WorldToScreenPoint(Corner_BarraLetrasSP[1].position).y + 3;
		proporcion ();		
		
		desapareceBarra = true;
		barraSPY = Screen.height/2 - Camara.WorldToScreenPoint(Corner_BarraLetrasSP[1].position).y;
		Vector3 mp = Camara.ScreenToWorldPoint
		(
			new Vector3(Screen.width/2 + factorEspacioBarraLetra, 0, 0 )
		);		
		BarraLetrasSP.position = new Vector3(mp.x, BarraLetrasSP.position.y - factorVelAparaceBarra, -1);		
		// string.Empty + 0 gives "0", the starting count that the sumar methods parse.
		TextoDiamanteNormal_Static = string.Empty + 0;
		TextoDiamanteEspecial_Static = string.Empty + 0;
	}	
	
	public void Update ()
	{
		//extraer el booster 	
		if (swTomarBooster)
		{
			// The previous booster object is hidden first; each BoosterEscenas entry named
			// boosterTomado is then shown, and the last match is kept in objectBooster.
			if (objectBooster)
			{
				objectBooster.SetActive (false);
			}
			for (int i = 0; i < BoosterEscenas.Length; i++)
			{
				if (boosterTomado == BoosterEscenas[i].gameObject.name)
				{
					objectBooster = BoosterEscenas[i].gameObject;
					objectBooster.SetActive ( true );										
				}
			}			
			swTomarBooster = false;						
			// The end sound is delayed so it finishes as the booster runs out; for a 10 s booster
			// and a 1.5 s clip, it starts after 8.5 s.
			audioFinBooster.PlayDelayed (timeBooster - audioFinBooster.clip.length);
			timeOnOffBooster = 0;
		}
		
		if (timeBooster <= 0)
		{
			if (objectBooster)
			{
				objectBooster.SetActive ( false );
			}			
		}		
		else
		{
			timeBooster = timeBooster - Time.deltaTime;
			// In the last two seconds the object toggles every quarter second, which makes it
			// blink.
			if (timeBooster < 2)
			{
				timeOnOffBooster = timeOnOffBooster + Time.deltaTime;				
				if (timeOnOffBooster > 0.25)
				{
					timeOnOffBooster = 0;
					if (objectBooster.activeInHierarchy)
					{
						objectBooster.SetActive ( false );						
					}					
					else
					{
						objectBooster.SetActive ( true );						
					}				
				}
			}			
		}			
	} 
	
	//se define un update exclusivo para la interfaz con el fin de tenerlo al final y que se logren visualizar todos los textos
	public void UpdateInterfaz ()
	{
		// Letter requests from Asignar_Letra_Static are applied here; only the newest id since the
		// previous call is kept.
		if (swAsignarLetra)		//Identificar la letra seleccionada por el usuario para verificar coincidencia
		{			
			Asignar_Letra(idA_AsignarLetra);
			swAsignarLetra = false;			
		}
		
		TextoDiamanteNormal.text = TextoDiamanteNormal_Static;
		
		//Se alinea la rotacion de la barra de letras con la camara
		float Xrot = Camara.transform.eulerAngles.x;
		float Yrot = Camara.transform.eulerAngles.y;
		float Zrot = Camara.transform.eulerAngles.z;
		BarraLetrasSP.localRotation = Quaternion.Euler (Xrot, Yrot, Zrot);
		
		//Se escala y se ubica segun la camara la barra de letras
		SpriteRenderer sprPause = Pausa.GetComponent<SpriteRenderer>();		
		Sprite MySprtPause = sprPause.sprite;
		// Scale follows the camera zoom: orthographicSize times the start scale, divided by
		// OrthInicial, times 1.25. For example, size 6, OrthInicial 5 and a start scale of 1 give
		// 1.5.
		float NuevaEscalaBarraLetras = Camara.orthographicSize*ScaleInicialBarraLetras / OrthInicial*1.25f;		
		// Screen pixels at depth 10 are turned into world positions, offset by the pause sprite's
		// texture size and by the spacing values that proporcion chose.
		BarraLetrasSP.position = Camara.ScreenToWorldPoint
		(
		 	new Vector3
		 	( 
		 		Screen.width/2 - MySprtPause.textureRect.width/2,
		 		Screen.height- MySprtPause.textureRect.height/2 + spacingY, 
		 		10 
		 	)
		);
		BarraLetrasSP.localScale = new Vector3(NuevaEscalaBarraLetras, NuevaEscalaBarraLetras, NuevaEscalaBarraLetras);	
		
		//Se escala y se ubica segun la camara la barra pausa	
		float NuevaEscalaPause = Camara.orthographicSize*ScaleInicialPause / OrthInicial*1.25f;		
		Pausa.position = Camara.ScreenToWorldPoint
		(
		 	new Vector3
		 	( 
		 		Screen.width- MySprtPause.textureRect.width/2 + spacingPause,
		 		Screen.height- MySprtPause.textureRect.height/2 + spacingY, 
		 		10 
		 	)
		);
		Pausa.localScale = new Vector3(NuevaEscalaPause, NuevaEscalaPause, NuevaEscalaPause);
		
		//Se escala y se ubica segun la camara la barra diamante
		SpriteRenderer sprRenderer = BarraDiamante.GetComponent<SpriteRenderer>();		
		Sprite MySprt = sprRenderer.sprite;
		float NuevaEscalaNormalDiamante = Camara.orthographicSize*ScaleDiamante / OrthInicial*1.25f;		
		// The diamond bar is anchored at the top-left, half its texture width in from the edge.
		BarraDiamante.position = Camara.ScreenToWorldPoint
		(
		 	new Vector3
		 	( 
		 		MySprt.textureRect.width/2 - spacingDiamante,
		 		Screen.height- MySprt.textureRect.height/2 + spacingY, 
		 		10 
		 	)
		);
		BarraDiamante.localScale = new Vector3(NuevaEscalaNormalDiamante, NuevaEscalaNormalDiamante, NuevaEscalaNormalDiamante);
		
		//Se escala y se ubica segun la camara la barra los boosters
		SpriteRenderer sprBooster = BarraBooster.GetComponent<SpriteRenderer>();		
		Sprite sprbooster = sprBooster.sprite;
		float NuevaEscalaNormalBooster = Camara.orthographicSize*ScaleInicialBooster / OrthInicial*1.25f;		
		BarraBooster.position = Camara.ScreenToWorldPoint
		(
		 	new Vector3
		 	( 
		 		Screen.width/2 + MySprtPause.textureRect.width + spacingBooster*1.25f,
		 		Screen.height- sprbooster.textureRect.height/2 + spacingY, 
		 		10 
		 	)
		);
		BarraBooster.localScale = new Vector3(NuevaEscalaNormalBooster, NuevaEscalaNormalBooster, NuevaEscalaNormalBooster);
	
		//Posicionar la barra de letras segun el numero de letras que contenga y actualizar su escala 
		float NuevaEscala = Camara.orthographicSize*ScaleInicialLetras / OrthInicial;	
		int h=0;
		// Each taken letter h goes to slot i in posicionLetras; while no entry is null, i and h
		// advance together.
		for (int i = 0; i < Alfabeto.Length; i++)
		{					
			if (LetrasTomadas.Length>0)
			 {				 	
			 	if (h < LetrasTomadas.Length && LetrasTomadas[h] != null)
			 	{
					LetrasTomadas[h].position = posicionLetras[i].position;					
					h++;									
				}				
			}				
		}		
		
		//Actualizar el marcador		 
			if (actualizarScore)
			{							
				// The counter rolls up from the shown text, dots removed, by Time.deltaTime*90000
				// per frame, about 1500 at 60 fps. Once the next step would pass scoreFinal, it
				// shows scoreFinal and resets it to 0.
				string ActualScore = TextoPuntaje.text.Replace(".", string.Empty);
				scoreInicial = int.Parse(ActualScore);				
				int ValorEntero = (int)(scoreInicial + Time.deltaTime*90000);
				if (ValorEntero <= scoreFinal)
				{
					TextoPuntaje.text = string.Empty + (scoreInicial + (int)(Time.deltaTime*90000));					
				}				
				else
				{
					actualizarScore = false;	
					TextoPuntaje.text = string.Empty + scoreFinal;
					scoreFinal = 0;							
				}				
			}			
		//asignar el formato millones
		if (TextoPuntaje.text.Length > 3)
		{	
			string textF = TextoPuntaje.text.Replace(".", string.Empty);			
			if (textF.Length == 4)	//miles
			{
				TextoPuntaje.text = textF.Substring(0, 1) + "." + textF.Substring(textF.Length - 3, 3);
			}
			
			if (textF.Length == 5)	//miles
			{
				TextoPuntaje.text = textF.Substring(0, 2) + "." + textF.Substring(textF.Length - 3, 3);
			}
			
			if (textF.Length == 6)	//miles
			{
				TextoPuntaje.text = textF.Substring(0, 3) + "." + textF.Substring(textF.Length - 3, 3);
			}
			
			if (textF.Length == 7)	//Millones
			{
				TextoPuntaje.text = textF.Substring(0, 1) + "." + textF.Substring(textF.Length - 6, 3)+ "." + textF.Substring(textF.Length - 3, 3);
			}
			
		}		
		//permitir que el scorefinal tome el valor del texto con los puntos separados
		TextoPuntaje_Static = TextoPuntaje.text;		
		
		// The booster scene objects follow the booster bar on every call.
		for (int i = 0; i < BoosterEscenas.Length; i++)
		{
			BoosterEscenas[i].position = BarraBooster.position;		
		}	
	}	
	
	private void proporcion ()
	{
		// Sets spacings and text offsets by screen-width band: under 500, 500 to 799, 800 to 1199,
		// and 1200 or more. Each band returns, so only one applies. Offsets and font sizes change
		// from their current values, and Start calls this once.
		if (ancho < 500)
		{
			spacingBooster = -20;
			spacingPause = 30;
			spacingDiamante = 12;
			spacingY = 10;
			TextoDiamanteNormal.pixelOffset = new Vector2(TextoDiamanteNormal.pixelOffset.x-22, TextoDiamanteNormal.pixelOffset.y-7);
			TextoPuntaje.pixelOffset = new Vector2(TextoPuntaje.pixelOffset.x+50, TextoPuntaje.pixelOffset.y-5);
			return;
		}						

		if (ancho < 800 && ancho > 499)
		{
			spacingBooster = 20;
			spacingPause = 10;
			spacingDiamante = 5;
			spacingY = 10;			
			TextoDiamanteNormal.pixelOffset = new Vector2(TextoDiamanteNormal.pixelOffset.x, TextoDiamanteNormal.pixelOffset.y-5);
			TextoPuntaje.pixelOffset = new Vector2(TextoPuntaje.pixelOffset.x+10, TextoPuntaje.pixelOffset.y-5);
			TextoPuntaje.fontSize = Mathf.FloorToInt(TextoPuntaje.fontSize*0.77f);
			TextoDiamanteNormal.fontSize = Mathf.FloorToInt(TextoDiamanteNormal.fontSize*0.8f);		
			return;
		}
		
		if (ancho > 799 && ancho < 1200)
		{
			spacingBooster = 30;
			spacingPause = 10;
			spacingDiamante = 5;
			spacingY = 5;
			TextoDiamanteNormal.pixelOffset = new Vector2(TextoDiamanteNormal.pixelOffset.x, TextoDiamanteNormal.pixelOffset.y-13);
			TextoPuntaje.pixelOffset = new Vector2(TextoPuntaje.pixelOffset.x+10, TextoPuntaje.pixelOffset.y-10);
			TextoPuntaje.fontSize = Mathf.FloorToInt(TextoPuntaje.fontSize*0.77f);
			return;
		}		
		
		if (ancho >= 1200)
		{
			spacingBooster = 100;
			spacingPause = 10;
			spacingDiamante = 5;
			spacingY = 0;
			TextoDiamanteNormal.pixelOffset = new Vector2(TextoDiamanteNormal.pixelOffset.x+5, TextoDiamanteNormal.pixelOffset.y-15);
			TextoPuntaje.pixelOffset = new Vector2(TextoPuntaje.pixelOffset.x+0, TextoPuntaje.pixelOffset.y-10);
			TextoPuntaje.fontSize = Mathf.FloorToInt(TextoPuntaje.fontSize*1.2f);			
			return;
		}		
	}			
	
	public void Asignar_Letra ( string id  )
	{		
		// Places the first unused clone whose name matches id into the next slot, grows
		// LetrasTomadas by one to hold it, and marks it used; an id with no free match changes
		// nothing.
		for (int i = 0; i < AlfabetoUtilizar.Length; i++)
		{			
			if (AlfabetoUtilizar[i].trLetra.gameObject.name == id && !AlfabetoUtilizar[i].utilizado )
			{
				idLetra = AlfabetoUtilizar[i].trLetra;
				aparecerBarra = true;
				idLetra.position = posicionLetras[indexA].position;
				idLetra.gameObject.SetActive ( true );				
				System.Array.Resize( ref LetrasTomadas, indexA+1);
				LetrasTomadas[indexA] = AlfabetoUtilizar[i].trLetra;
				AlfabetoUtilizar[i].utilizado = true;
				indexA = indexA + 1;
				return;
			}
		}	
	}
	
	//crear el alfabeto con referencia a la palabra objetivo
	public void CrearAlfabeto()
	{
		// For each character, every Alfabeto template named with that character is cloned under
		// the letter bar. Because j indexes AlfabetoClonado, which has one slot per character,
		// each character needs exactly one matching template.
		string[] PalabraclonadaSeparada = new string[PalabraObjetivo.Length];
		int j =  0 ;
		for (int i = 0; i < PalabraObjetivo.Length; i++)
		{			
			PalabraclonadaSeparada[i] = PalabraObjetivo.Substring(i,1);		
			for (int k = 0; k < Alfabeto.Length; k++)
			{										
				if (PalabraclonadaSeparada[i] == Alfabeto[k].gameObject.name) 
				{
					GameObject Letra = Instantiate(Alfabeto[k].gameObject) as GameObject;
					Letra.transform.parent = BarraLetrasSP;
					Letra.gameObject.name = PalabraclonadaSeparada[i];										
					AlfabetoClonado[j] = Letra.transform;
					j++;
				}												
			}	
		}			
	}
	
	//asignar el alfabeto clonado al alfabeto utilizable para selecciionar la palabra objetivo
	public void AsignarAlfabeto()
	{
		// Copies the clones in order into AlfabetoUtilizar, leaving every entry marked unused.
		int j = 0;
		for (int i = 0; i < AlfabetoClonado.Length; i++)
		{
			AlfabetoUtilizar[j].trLetra = AlfabetoClonado[i];
			j++;
		}
	}
	
	public void AsignarNuevasPosiciones()
	{		
		// Takes lenPalabra preset slots starting at index desfase, which is 3 under 7 letters, 2
		// for 7 letters, 1 for 8 or 9 and 0 for 10 or 11. For example, 5 letters take
		// posicionLetras_Previa[3] to [7].
		int lenPalabra = PalabraObjetivo.Length;
		
		System.Array.Resize( ref posicionLetras, lenPalabra );		
		int desfase = 0;		
		if (lenPalabra == 10 || lenPalabra == 11)
		{
			desfase = 0;
		}		
		if (lenPalabra == 8 || lenPalabra == 9)
		{
			desfase = 1;
		}
		if (lenPalabra == 7)
		{
			desfase = 2;
		}
		if (lenPalabra < 7)
		{
			desfase = 3;
		}
		int j = 0;
		for (int i = desfase; i < (lenPalabra + desfase); i++)
		{
			posicionLetras[j] = posicionLetras_Previa[i];
			j++;
		}
	}	
	
	////////////// METODOS ESTATICOS////////////////////////	
	public static void Asignar_Letra_Static( string id )
	{
		// Only records the request; UpdateInterfaz applies it on its next call.
		swAsignarLetra = true;
		idA_AsignarLetra = id;
	}
	
	public static void sumarScore(int score)
	{
		string UpdateScore = TextoPuntaje_Static;
		UpdateScore = UpdateScore.Replace(".", string.Empty);
		// With no roll pending, the base is the shown score; during a roll, the base is the
		// pending target, so quick pickups add up. A shown 1.000 plus 200 and then 300 gives a
		// target of 1500.
		if (scoreFinal == 0)
		{
			scoreInicial = int.Parse(UpdateScore);			 			
		}
				
		else	//ajustar la cuenta por si se abren dos o mas esferas al tiempo
		{
			scoreInicial = scoreFinal;
		}			
		
		scoreFinal = scoreInicial + score;				
		actualizarScore = true;			
	}
	
	public static void sumarDiamanteNormal(int numDiam)
	{			
		// The count is parsed, increased and written back as text; UpdateInterfaz copies the
		// normal count to its GUIText.
		TextoDiamanteNormal_Static = string.Empty + (int.Parse(TextoDiamanteNormal_Static) + numDiam);
	}
	
	public static void sumarDiamanteEspecial(int numDiam)
	{			
		TextoDiamanteEspecial_Static = string.Empty + (int.Parse(TextoDiamanteEspecial_Static) + numDiam);
	}	
	
	public static void tomarBooster(string Boost, float tiempo)
	{
		// Update later shows the booster object named Boost and counts tiempo seconds down.
		swTomarBooster = true;
		boosterTomado = Boost;
		timeBooster = tiempo;
	}	
	
	public static Transform returnTransform()
	{
		return thisTransform;
	}
}
