/*
 * Holds one scene's settings and publishes them through static fields in Awake so other scripts
 * can read them without a reference. CrearPlataformas builds the level from platform prefabs,
 * places the end markers and moves the camera to its start point. Update keeps the music playing,
 * and FinEscena hands control to the spelling menu.
 */
using UnityEngine;

public class Escena : MonoBehaviour {
	
	
	/// <summary>
	/// Each platform array is paired by index with the Dimension array that follows it, and that
	/// width is how far the next platform is pushed along x.
	/// </summary>
	public GameObject[] plataformas;
	public float[] DimensionPlataformas;
	public GameObject[] plataformasInicialesFijas;
	public float[] DimensionplataformasInicialesFijas;
	public GameObject[] plataformasFinalesFijas;
	public float[] DimensionplataformasFinalesFijas;
	public int cantidad;
	public float dimension;
	public Transform Player_Camara;
	public Vector3 posInicialCamara;
	public Camara camaraEscena;
	public Transform final;
	public Transform endCheck;
	public float factorEndCheck;

	public AudioSource musica;

	public int PuntajeFinalPosible =1;
	public int multiplicadorDeletreo =1;

	public float DistanciaFinal;
	public float rotacion_Camara;
	public Transform Camara_Rotar;
	public float Max_Rotacion;
	public float tiempo_Rotacion;
	public bool Activar_Rotacion;

	public float TiempoEscena;

	public string nombreEscena;
	public string nombreNivel;
	public string indicadorEtapa;
	public string indicadorNivel;
	public string PalabraObjetivo;
	public Sprite personajeSilueta;
	public static Sprite personajeSiluetaStatic;
	public Sprite personajeColoreado;
	public static Sprite personajeColoreadoStatic;

	public AudioSource AudioObjetivo;
	public static AudioSource AudioObjetivoStatic;

	public static string nombreEscenaStatic = string.Empty;
	public static string nombreNivelStatic = string.Empty;
	public static string indicadorEtapaStatic = string.Empty;
	public static string indicadorNivelStatic = string.Empty;
	public static string PalabraObjetivoStatic = string.Empty;

	public static int PuntajeFinalPosibleStatic = 1;
	public static int multiplicadorDeletreoStatic = 1;

		
	public Quaternion rotacion = Quaternion.identity;
	
	private static float LastRealTime;

	public AudioSource palabraInicial;
	public float retardoAudioInicial;
	private float rndEscenaGUI;

	void Awake () {
		// The target word is stored upper-cased and cut to its first 11 characters, so
		// "encyclopedias" is published as "ENCYCLOPEDI".
		PalabraObjetivo = PalabraObjetivo.ToUpper ();
		if (PalabraObjetivo.Length > 11) {
			PalabraObjetivoStatic = PalabraObjetivo.Substring(0,11);
		} else {
			PalabraObjetivoStatic = PalabraObjetivo;
		}
		nombreNivelStatic = nombreNivel;
		nombreEscenaStatic = nombreEscena;
		indicadorEtapaStatic = indicadorEtapa;
		indicadorNivelStatic = indicadorNivel;
		PuntajeFinalPosibleStatic = PuntajeFinalPosible;
		multiplicadorDeletreoStatic = multiplicadorDeletreo;
		personajeSiluetaStatic = personajeSilueta;
		personajeColoreadoStatic = personajeColoreado;
		AudioObjetivoStatic = AudioObjetivo;
	
	}


	void Start () {
		


	}
	
	// Funcion de instanciacion de plataformas al inicio de la escena.
	public void CrearPlataformas()
	{
		int i;
		float posActual=0.0f;

		// Platforms are laid end to end along x at y=0, starting at x=0. The fixed opening ones
		// come first, in array order.
		for(i=0;i<plataformasInicialesFijas.Length;i++){
			GameObject newPlat = (GameObject)Instantiate(plataformasInicialesFijas[i]);
			newPlat.transform.parent = transform.root;
			newPlat.transform.position=new Vector3(posActual,0,0);
			posActual+=DimensionplataformasInicialesFijas[i];
		}


		// The random middle fills the rest of the total count. With cantidad=10, two opening and
		// one closing platform, 7 random platforms are placed; if cantidad is smaller than the
		// fixed ones, none are. Random.Range with integer bounds never returns plataformas.Length.
		for(i=0;i<(cantidad-plataformasInicialesFijas.Length-plataformasFinalesFijas.Length);i++){
			int plataforma_rnd;
			plataforma_rnd = Random.Range(0,plataformas.Length);
			GameObject newPlat = (GameObject)Instantiate(plataformas[plataforma_rnd]);
			newPlat.transform.parent = transform.root;
			newPlat.transform.position=new Vector3(posActual,0,0);
			posActual+=DimensionPlataformas[plataforma_rnd];
		}

		for(i=0;i<plataformasFinalesFijas.Length;i++){
			GameObject newPlat = (GameObject)Instantiate(plataformasFinalesFijas[i]);
			newPlat.transform.parent = transform.root;
			newPlat.transform.position=new Vector3(posActual,0,0);
			posActual+=DimensionplataformasFinalesFijas[i];
		}

		// endCheck sits at the far edge of the last platform, and final sits
		// dimension*factorEndCheck before it. With an edge at 100, dimension=10 and factor=0.5,
		// final lands at 95.
		endCheck.position = new Vector3 (posActual,0,0);
		final.position = new Vector3(posActual-dimension*factorEndCheck,0,0);
		endCheck.gameObject.SetActive (true);
		// Keeps the camera's own z so only its x,y jump to the start point.
		camaraEscena.transform.position = new Vector3 (posInicialCamara.x,
		                                               posInicialCamara.y, camaraEscena.transform.position.z);

		LastRealTime = Time.realtimeSinceStartup;
	}

	void Update () {
		// Whenever the music is not playing it is restarted, and the opening word audio is
		// scheduled again after retardoAudioInicial seconds.
		if (!musica.isPlaying) {
			musica.Play();
			palabraInicial.PlayDelayed(retardoAudioInicial);
		}
	}
		public void FinEscena () {
		// Reaches the spelling menu through the transform published by Control_Menu_Deletreo and
		// starts the spelling step.
		Control_Menu_Deletreo.returnTransform().GetComponent<Control_Menu_Deletreo>().ActivarDeletreo();
	}
}
