/*
 * Each frame, puts this object's particle renderer on the sorting layer and order set in the
 * inspector.
 */
using UnityEngine;




public class CambiaSpriteLayerParticleSystem : MonoBehaviour

{

	public int 		sortingOrder;

	public string 	sortingLayer = "Default";



	void Start ()

	{



	}

	

	// Update is called once per frame

	void Update ()

	{

		gameObject.particleSystem.renderer.sortingLayerName = sortingLayer;

		gameObject.particleSystem.renderer.sortingOrder = sortingOrder;

	}

}
