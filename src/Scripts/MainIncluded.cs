using UnityEngine;

public class MainIncluded : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		Time.timeScale = 1;
		// Only when loaded additively, the root registers with MainController and the scene's own
		// camera is removed.
		if(aplicaMainController)
		{
			MainController.SetObjetoAditivo(transform.root.gameObject);
			if(camara)
				Destroy(camara.gameObject);
		}
		
		ready = true;
	}
	
	public void CrearPlataformas()
	{
		if(objScene)
			objScene.CrearPlataformas();
	}
	
	public bool aplicaMainController; // Escena creada en Modo Aditivo
	public bool ready;
	public Transform camara; // Camara para eliminar por Modo Aditivo
	
	public bool isScene;
	public Escena objScene;
	
}
