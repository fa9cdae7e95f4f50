/*
 * Scrolls the background texture horizontally. Speed ramps from zero to factor over three seconds,
 * and the offset wraps once it passes 1.
 */
using UnityEngine;




public class CirculaFondo : MonoBehaviour

{

	

	public Renderer fondo;

	public float factor;



	float delta;

	float acel;



	void Start()

	{

		delta = 0;

		acel = 0;

	}

	

	void Update()

	{

		delta += factor*Time.deltaTime*acel;

		acel += Time.deltaTime/3;

		if(acel > 1)

		{

			acel = 1;

		}



		if(delta > 1)

		{

			delta -= 1;

		}

		fondo.material.mainTextureOffset = new Vector2(delta,0);

	}

}
