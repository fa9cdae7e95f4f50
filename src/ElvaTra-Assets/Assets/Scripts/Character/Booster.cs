/*
 * A collectible booster. When a Player-tagged collider enters, it hides its flash effect, plays
 * its sound and passes itself and its Score to Control_BarraBoosts.ActivarBooster. It then hides
 * its renderer and disables its box collider, so it cannot trigger again while it stays in the
 * scene.
 */
using UnityEngine;



public class Booster : MonoBehaviour {



	public Control_BarraBoosts Control_BarraBoosts;

	public Transform objBooster;

	public int Score;

	public AudioSource Sonido;
	public ParticleSystem destello;
	private float AuxTiempo = 5f;


	// Use this for initialization

	void Start () {

	

	}



	

	// Update is called once per frame

	void Update () {

	

	}



	void OnTriggerEnter2D (Collider2D collider)

	{

		if (collider.tag == "Player")

		{
			if(destello)
			{
				destello.gameObject.SetActive(false);
			}
			if (Sonido)

			{

				Sonido.Play ();

			}

			EnviarTransform ();

			Renderer render = GetComponent<Renderer> ();

			render.enabled = false;



			BoxCollider2D boxCollider2D = GetComponent<BoxCollider2D> ();

			boxCollider2D.enabled = false;

		}

	}

	void EnviarTransform()

	{

		Control_BarraBoosts.ActivarBooster (transform,Score);
	}


}
