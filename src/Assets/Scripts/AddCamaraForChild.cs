/*
 * Copies the scene camera transform set in the inspector into a static field during Awake.
 */
using UnityEngine;



public class AddCamaraForChild : MonoBehaviour

{

	public Transform CamaraEscena;

	public static Transform camaraEstatica;



	// Use this for initialization

	private void Awake ()

	{
	
		camaraEstatica = CamaraEscena;

	}

}
