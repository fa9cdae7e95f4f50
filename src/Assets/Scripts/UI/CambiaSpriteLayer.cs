using UnityEngine;




public class CambiaSpriteLayer : MonoBehaviour

{

	public int 		sortingOrder;

	public string 	sortingLayer = "Default";

	// Use this for initialization

	void Start () {

	

	}

	

	// Update is called once per frame

	void Update () {

		// Set every frame, so changing either field at runtime takes effect at once.
		gameObject.transform.renderer.sortingLayerName = sortingLayer;

		gameObject.transform.renderer.sortingOrder = sortingOrder;

	}

}
