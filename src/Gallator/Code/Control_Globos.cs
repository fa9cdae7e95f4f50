/*
 * A balloon that hides its string when the player touches it. Update then pays its score, hides
 * the balloon, plays a pop sound and runs its particle effects for one second. The trigger only
 * sets swGlobos, and Update turns the colour flags into Estado before stepping through the states.
 */
using UnityEngine;

public class Control_Globos : MonoBehaviour 
{	
	private bool swGlobos;
	private int Estado;
	private float auxTiempo;
	
	public bool Act_GloboAzul;
	public bool Act_GloboVerde;
	public bool Act_GloboNaranjo;
	public bool Act_GloboMorado;
	
	public AudioSource AudioGlobo;	
	public ParticleSystem EfectoGlobo;
	public ParticleSystem Estrellas;
	public ParticleSystem Serpentina1;
	public ParticleSystem Serpentina2;
	public ParticleSystem Serpentina3;
	public Transform Hilo;	
	public int score;
	// Use this for initialization
	void Start () 
	{		
		AudioGlobo.Stop ();
		EfectoGlobo.Stop ();
		Estrellas.Stop ();
		Serpentina1.Stop ();
		Serpentina2.Stop ();
		Serpentina3.Stop ();	
	}
	
	// Update is called once per frame
	void Update () 
	{	
	 	// If several colour flags are set, the later checks win, but states 1 to 4 all do the same
	 	// thing; with none set, Estado stays 0 and nothing is paid.
	 	if (swGlobos)
		{
			if (Act_GloboAzul)
			{
				Estado = 1;
			}			
			
			if (Act_GloboVerde)
			{
				Estado = 2;
			}
			if (Act_GloboNaranjo)
			{
				Estado = 3;
			}		
			
			if (Act_GloboMorado)
			{
				Estado = 4;
			}		
		}	
		
		
		// The state checks are plain ifs in rising order, so a touch runs states 1 to 6 in a
		// single frame and ends in 7.
		if (Estado == 1)
		{	 		
			Control_Interfaz.sumarScore(score);
			CircleCollider2D circulo = GetComponent<CircleCollider2D>();
			Renderer rend = GetComponent<Renderer>();
			circulo.enabled = false;
			rend.enabled = false;
			Estado = 5;		
		}	
		
		if (Estado == 2)
		{	 		
			Control_Interfaz.sumarScore(score);
			CircleCollider2D circulo = GetComponent<CircleCollider2D>();
			Renderer rend = GetComponent<Renderer>();
			circulo.enabled = false;
			rend.enabled = false;
			Estado = 5;		
		}
		
		if (Estado == 3)
		{	 		
			Control_Interfaz.sumarScore(score);
			CircleCollider2D circulo = GetComponent<CircleCollider2D>();
			Renderer rend = GetComponent<Renderer>();
			circulo.enabled = false;
			rend.enabled = false;
			Estado = 5;		
		}
	
		if (Estado == 4)
		{	 		
			Control_Interfaz.sumarScore(score);
			CircleCollider2D circulo = GetComponent<CircleCollider2D>();
			Renderer rend = GetComponent<Renderer>();
			circulo.enabled = false;
			rend.enabled = false;
			Estado = 5;		
		}	
		
		if (Estado == 5)
		{	 		
			AudioGlobo.Play ();			
			Estado = 6;		
		}			
		
		if (Estado == 6)
		{	 
			Serpentina1.Play ();
			Serpentina2.Play ();
			Serpentina3.Play ();
			EfectoGlobo.Play ();
			Estrellas.Play ();
			// auxTiempo is the one-second life of the effects, counted down in state 7.
			auxTiempo = 1;
			Estado = 7;		
		}			 	
	
		if (Estado == 7)
		{	 
			// Clearing swGlobos stops the colour flags from setting Estado back to 1 to 4 and
			// paying again on later frames.
			swGlobos = false;			
			auxTiempo = auxTiempo - Time.deltaTime;			
			// After the countdown passes zero, the stops repeat every frame, because Estado stays
			// at 7.
			if (auxTiempo <= 0)
			{
				EfectoGlobo.Stop ();
				Estrellas.Stop ();						
				Serpentina1.Stop ();
				Serpentina2.Stop ();
				Serpentina3.Stop ();						
			}
		}	
	}		
	
	void OnTriggerEnter2D(Collider2D player)
	{       						
		if (player.tag == "Player")
		{								
			swGlobos = true;
			// The string is hidden at the moment of contact, before Update pays.
			Hilo.gameObject.SetActive (false);
		}
		
	}			
}
