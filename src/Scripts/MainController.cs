using UnityEngine;

public class MainController : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
		// gameState must be -1 first, because SetGameState accepts state 0 only when coming from
		// -1.
		gameState = -1;
		readyState = 0;
		SetGameState(0);
		camara.transform.position = posCamara;
		recargaEscena = false;
	}
	
	// Update is called once per frame
	void Update () 
	{

	
		// readyState 2 means the current state is set up; nothing runs until SetGameState resets
		// readyState to 0.
		if(readyState == 2) // Main Controller ya está listo
			return;

		// On entering a state, everything from the previous state is hidden or destroyed before
		// the new state shows its own screen.
		if(readyState == 0)
		{	
			swContinueGame = false;
	
			presenter.SetActive(false);
			menuMain.SetActive(false);
			menuExtras.SetActive(false);
			loadingStart.SetActive(false);
			loadingGame.SetActive(false);
			Destruir(objStageMenu);
			Destruir(objLevelMenu);
			Destruir(objComic);
			// On a stage reload the live game scene is kept, so it can be swapped for its prepared
			// copy.
			if(!recargaEscena)
				Destruir(objGameScene);
			camara.gameObject.SetActive(true);
			camara.transform.position = posCamara;
			
			if(gameState == 0)
			{
				presenter.SetActive(true);
			}
			else if(gameState == 1)
			{
			}
			else if(gameState < 100)
			{
				loadingStart.SetActive(true);
			}
			else if(gameState < 1000)
			{
				Debug.Log("Carga Comic 1");
			}
			else if(!recargaEscena)
			{
				loadingGame.SetActive(true);
				continueLoading.SetActive(false);
				iconLoadingGame.SetActive(true);
			}
			
			// Restarts the timer that enforces the minimum display time of the presenter and the
			// loading screens.
			actualLoading = 0;
		}
		
		// Holds the state in its wait phase until its minimum time passes. With timeLoadingStart
		// at 1.5, the loading screen stays at least 1.5 s even if the scene arrives sooner.
		if(readyState == 1  && !recargaEscena)
		{
			actualLoading += Time.deltaTime;
			if(gameState == 0)
			{
				if(actualLoading < timePresenter)
					return;
			}
			else if(gameState < 100)
			{
				if(actualLoading < timeLoadingStart)
					return;
			}
			else if(gameState < 1000)
			{
				Debug.Log("Carga Comic 2");
			}
			else if(actualLoading < timeLoadingGame)
				return;
		}
		
		// The presenter takes two passes. The first starts the timer; the second ends it and moves
		// to the main menu in the same frame.
		if(gameState == 0) // Presenter
		{
			if(readyState == 0)
			{
				readyState = 1; // Presenter activated
				return;
			}
			if(readyState == 1)
			{
				readyState =2; // Loading end = Main Controller ready
			}
			
			if(readyState == 2)
			{
				SetGameState(1); // Transition to Main Menu
				return;
			}
		}
		
		if(gameState == 1) // Main Menu
		{
			if(readyState == 0)
			{
				readyState = 2; // Las cargas se hacen iniicialmente con scripts
			}
			
			if(readyState == 2)
			{
				menuMain.SetActive(true);
				if(!musica.isPlaying)
					musica.Play();
				// While the stored email check is 0, the main menu goes on to Extras, and Extras
				// goes on to the email state.
				if(Variables.GetInteger("TARITA-EMAIL-FIRST-CHECK") == 0)
					SetGameState(4);
			}
		}
		if(gameState == 2) // Stages Menu
		{
			if(readyState == 0)
			{
				// The loaded scene's root registers itself through SetObjetoAditivo while
				// readyState is 1, and the check below polls until it arrives.
				Application.LoadLevelAdditive(sceneStageMenu);
				readyState = 1;
			}
				
			if(readyState == 1)
			{

				if(objStageMenu)
				{
					objStageMenu.SetActive(true);
					if(!musica.isPlaying)
						musica.Play();
					loadingStart.SetActive(false);
					readyState = 2;
				}
			}
		}	
		if(gameState == 3) // Level Menu 00
		{
			if(readyState == 0)
			{
				Application.LoadLevelAdditive(sceneLevelMenu00);
				readyState = 1;
			}
				
			if(readyState == 1)
			{

				if(objLevelMenu)
				{
					objLevelMenu.SetActive(true);
					if(!musica.isPlaying)
						musica.Play();
					loadingStart.SetActive(false);
					readyState = 2;
				}
			}
		}
		if(gameState == 4 || gameState == 5) // 4=Extras; 5=Email
		{
			if(readyState == 0)
			{
				readyState = 2;
			}
				
			if(readyState == 2)
			{
				menuExtras.SetActive(true);
				loadingStart.SetActive(false);
				if(!musica.isPlaying)
					musica.Play();
				if(Variables.GetInteger("TARITA-EMAIL-FIRST-CHECK") == 0)
					SetGameState(5);
			}
		}		
		if(gameState == 100) // Intro al juego
		{
			if(readyState == 0)
			{
				Application.LoadLevelAdditive(sceneComic00);
				readyState = 1; Debug.Log("Carga Comic 3");
			}
			
			if(readyState == 1)
			{
				if(objComic)
				{
					Debug.Log("Carga Comic 4");
					objComic.SetActive(true);
					musica.Stop();
					camara.gameObject.SetActive(false);
					readyState = 2;
				}
			}
		}		
		
		// A first load runs readyState 0, then 1, then -1, then 2. A reload runs 0, then -4, then
		// -3, then -1, then 2.
		if(gameState > 1000) // Actualmente en juego
		{
			if(readyState == -2) //Pausa de correcciones
			{
			}
			else if(readyState == 0)
			{
				if(!musica.isPlaying)
					musica.Play();
				if(!recargaEscena)
				{
					Application.LoadLevelAdditive(GetNumeroEscenaPorEstado(gameState));
					readyState = 1;
				}
				else
				{
					objGameScene.SetActive(false);
					destroyScene = objGameScene;
					readyState = -4;
				}
			}
			else if(readyState == -4)
			{
				// A new spare is cloned before the current spare goes live, so one copy stays
				// available for the next reload.
				continueScene2 = Instantiate(continueScene1) as GameObject;
				readyState = -3;
			}
			
			else if(readyState == -3)
			{
					// The old spare becomes the live scene, and the fresh clone takes its place as
					// the spare.
					continueScene1.SetActive(true);
					objGameScene = continueScene1;
					continueScene1 = continueScene2;
					continueScene2 = null;
					readyState = -1;
			}
			
			else if(readyState == 1)
			{
				if(objGameScene)
				{
					nameGameScene = objGameScene.name;
					// The scene root is still inactive here, so the clone stays inactive as an
					// untouched spare.
					continueScene1 = Instantiate(objGameScene) as GameObject;
					continueScene2 = null;
					readyState = -1;
				}
			}
			else if(readyState == -1)
			{
				if(!recargaEscena)
				{
					continueLoading.SetActive(true);
					iconLoadingGame.SetActive(false);
				}
				
				// A first load waits for SwitchContinueGame; a reload goes ahead at once.
				if(swContinueGame || recargaEscena)
				{
					MainIncluded main = objGameScene.GetComponent<MainIncluded>();
					main.CrearPlataformas();
					camara.gameObject.SetActive(false);
					
					objGameScene.SetActive(true);
					// The previous live scene is destroyed only after its replacement is active.
					Destruir(destroyScene);
					
					objGameScene.name = nameGameScene + "-Actual";
					continueScene1.name = nameGameScene + "-Siguiente";
					
					musica.Stop();
					loadingGame.SetActive(false);
					readyState = 2;
				}
			}
		}

		
		// The reload flag lasts until a state has finished setting up.
		if(readyState == 2)
		{
			recargaEscena = false;
		}
		
	}

	int GetNumeroEscenaPorEstado(int estado)
	{
		if(estado == 1001)
			return sceneStage00Level01;

		return sceneStage00Level01;
	}
	
	// Método paralelo a los estáticos para eliminar un objeto del juego
	public static void Destruir(GameObject obj)
	{
		if(obj)
			Destroy(obj);
		// This clears only the parameter; the caller's field still holds the destroyed object.
		obj = null;
	}
	
	// Captura del estado de juego. -1 = Main Controller no ha sido activado
	public static int GetGameState()
	{
		// Callers see -1 while any transition is running, so input handlers stay idle mid-load.
		if(readyState != 2)
			return -1;
		
		return gameState;
	}
	
	public static void SwitchContinueGame()
	{
		swContinueGame = true;
	}
	
	// Aplicación del estado de juego
	public static void SetGameState(int newState)
	{
		// Only the listed transitions are accepted; any other request is ignored. Each accepted
		// one sets readyState to 0 so that Update restarts the setup sequence.
		if(gameState == -1 && newState == 0) // Init to Presenter
		{
			gameState = 0;
			readyState = 0;
		}
		else if(gameState == 0 && newState == 1) // Presenter to Main Menu
		{
			gameState = 1;
			readyState = 0;
		}
		else if(gameState == 1 && newState == 2) // Main Menu to Stages Menu
		{
			gameState = 2;
			readyState = 0;
		}
		else if(gameState == 2 && newState == 1) // Back from Stages Menu to Main Menu
		{
			gameState = 1;
			readyState = 0;
		}
		else if(gameState == 2 && newState == 3) // Back from Stages Menu to Level Menu
		{
			gameState = 3;
			readyState = 0;
		}		
		else if(gameState == 3 && newState == 2) // Back from Level Menu to Stages Menu
		{
			gameState = 2;
			readyState = 0;
		}
		else if(gameState == 1 && newState == 4) // Back from Main Menu to Extras
		{
			gameState = 4;
			readyState = 0;
		}
		else if(gameState == 4 && newState == 5) // Back from Extras to Email
		{
			gameState = 5;
			readyState = 0;
		}	
		else if(gameState == 5 && newState == 4) // Back from Email to Extras
		{
			gameState = 4;
			readyState = 0;
		}
		else if(gameState == 4 && newState == 1) // Back from Extras to Main Menu
		{
			gameState = 1;
			readyState = 0;
		}
		else if(gameState == 5 && newState == 1) // Back from Email to Main Menu
		{
			gameState = 1;
			readyState = 0;
		}
		else if(gameState == 3 && newState == 100) // Pasar de de Menu de Niveles al Comic
		{
			gameState = 100;
			readyState = 0;
		}		
		else if(gameState == 100 && newState == 1001) // Pasar de Comic a Stage 0 Level 1
		{
			gameState = 1001;
			readyState = 0;
		}		
		else if(gameState > 1000 && newState != gameState) // Pasar de un stage a otro. 
		{
			Destruir(continueScene1);
			Destruir(continueScene2);
			Destruir(destroyScene);
			
			if(gameState == 1001 && newState == 3) // Salir de stage
			{
				gameState = 3;
				readyState = 0;
			}
		}
		else if(gameState > 1000 && newState == gameState) // Recarga de un stage
		{
			// Requesting the current stage again reloads it from the spare copy instead of loading
			// the scene again.
			gameState = newState;
			readyState = 0;
			recargaEscena = true;
		}
	}
	
	public static void SetObjetoAditivo(GameObject obj)
	{
		// Scenes arriving during a normal load start inactive so the controller decides when to
		// show them. The object is stored only in the slot matching the current state, and only
		// while readyState is 1.
		if(!recargaEscena)
			obj.SetActive(false);
		
		if(gameState == 2 && readyState == 1)
		{
			objStageMenu = obj;
		}	
		
		if(gameState == 3 && readyState == 1)
		{
			objLevelMenu = obj;
		}
		
		if(gameState >= 100 && gameState < 1000 && readyState == 1)
		{
			objComic = obj;
		}		
		
		if(gameState > 1000 && readyState == 1 &&  !recargaEscena)
		{
			objGameScene = obj;
		}
			
	}
	
	void OnGUI()
	{
	}
	
	 // Pares de variables tipo static para guardar el estado y el estado de transición de este script
	private static int gameState;		// Estado de juego
	/// <summary>
	/// Game states above 1000 also use readyState values from -4 to -1 during load and reload.
	/// </summary>
	private static int readyState;		// Estado de espera (0 = Inicializado en espera,
										// 1 = listo para cambio, 2 = fin de estado)
										
	public GameObject presenter;
	public float timePresenter;
	
	public GameObject loadingStart;
	public float timeLoadingStart;
	
	public GameObject loadingGame;
	public GameObject continueLoading;
	public GameObject iconLoadingGame;
	public float timeLoadingGame;
	
	public GameObject menuMain;
	public GameObject menuExtras;
	
	public Camera camara;
	public Vector3 posCamara;
	public AudioSource musica;
	
	public float minLoading;
	
	private static bool swContinueGame;
	
	private static GameObject objStageMenu;
	private static GameObject objLevelMenu;
	private static GameObject objComic;
	
 
	public int sceneStageMenu;
	public int sceneLevelMenu00;
	public int sceneComic00;
	public int sceneStage00Level01;
	
	private static GameObject objGameScene;
	private static GameObject continueScene1;
	private static GameObject continueScene2;
	private static GameObject destroyScene;
	
	private float actualLoading;
	
	private static bool recargaEscena;
	private string nameGameScene;
	
}
