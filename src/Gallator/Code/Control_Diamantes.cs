/*
 * A collectible diamond that adds score and currency through Control_Interfaz in one of two ways.
 * On plain contact it pays at once. While Player.TiempoActAtrract is at least 0.1, it widens its
 * trigger, flies to the player once touched, and pays on arrival. Update runs that attract path as
 * a state machine in EstadoDiamante, which ends with a sound and the object deactivating itself.
 */
using UnityEngine;

public class Control_Diamantes : MonoBehaviour 
{	
	public int score;
	public int mondeda;
	public bool monedaNormal;
	public bool monedaEspecial;
	public AudioSource audio;	
	public ParticleSystem destello;
	public ParticleSystem EfectoEstrellas;
	private Transform posPlayer;	
	private float auxTiempo = 0;				
	private float Distancia;
	private bool OkAttract;
	private bool DiamanteOK;		
	/// <summary>
	/// States are 0 idle, 1 attract reach, 2 start flight, 3 flying, 4 reset reach, 5 start sound,
	/// and 6 wait then deactivate.
	/// </summary>
	public int EstadoDiamante;
	private float tiempoaudioAttract = 0.5f;
	private int ContadorAudio;
	
	void Start ()
	{	
		OkAttract = false;
		EstadoDiamante = 0;
		destello.Stop ();
		EfectoEstrellas.Stop ();
		tiempoaudioAttract = 0.5f;
	}
	
	void Update ()
	{	
		if (Player.TiempoActAtrract > 0.1 && !OkAttract)
		{
			EstadoDiamante = 1;
		}	
		
		// The <= 1 guard lets a touch start the flight only once; states 2 and later are left
		// alone.
		if (OkAttract && EstadoDiamante <= 1)
		{	
			EstadoDiamante = 2;
		}	
		
		if (EstadoDiamante == 1)
		{
			CircleCollider2D circulo = GetComponent <CircleCollider2D>();
			// A radius of 5 lets the trigger catch the player from far away while attract is on;
			// states 2 and 4 set it back to 0.4.
			circulo.radius = 5;
			if (Player.TiempoActAtrract < 0.1 )
			{
				EstadoDiamante = 4;		
			}				
		}		

		if (EstadoDiamante == 2)
		{
			CircleCollider2D circulo = GetComponent <CircleCollider2D>();
			circulo.radius = 0.4f;			
			EfectoEstrellas.Play ();
			EstadoDiamante = 3;	
		}
		
		if (EstadoDiamante == 3)
		{					
			// auxTiempo grows each frame up to a cap of 1, so the Lerp fraction keeps rising;
			// after one second of flight the diamond lands exactly on the player.
			auxTiempo = auxTiempo + Time.deltaTime;
			if (auxTiempo > 1)
			{
				auxTiempo = 1;				
			}			 
			
			transform.position = Vector3.Lerp(transform.position, Player.PosPlayerAct, auxTiempo);	

			Distancia = Vector3.Distance(transform.position, Player.PosPlayerAct);
			destello.Play ();
			// Arrival within 1 unit pays only once, because the state moves on to 5 and the
			// collider and renderer are turned off.
			if (Distancia < 1)
			{
				destello.Stop ();										
				Control_Interfaz.sumarScore(score);				
				if (monedaNormal)
				{
					Control_Interfaz.sumarDiamanteNormal(mondeda);
				}				
				
				if (monedaEspecial)
				{
					Control_Interfaz.sumarDiamanteEspecial(mondeda);
				}
				CircleCollider2D circulo = GetComponent<CircleCollider2D>();
				circulo.enabled = false;
				Renderer rend = GetComponent<Renderer>();
				rend.enabled = false;
				EstadoDiamante = 5;
			}
		}
		
		if (EstadoDiamante == 4)
		{
			CircleCollider2D circulo = GetComponent <CircleCollider2D>();
			circulo.radius = 0.4f;
			EstadoDiamante = 0;
		}
		
		if (EstadoDiamante == 5)
		{
			audio.Play ();
			EfectoEstrellas.Stop ();
			EstadoDiamante = 6;
		}
		
		if (EstadoDiamante == 6)
		{
			// tiempoaudioAttract starts at 0.5, so the object deactivates half a second after the
			// sound starts.
			tiempoaudioAttract = tiempoaudioAttract - Time.deltaTime;
			if (tiempoaudioAttract < 0 )
			{
				gameObject.SetActive (false);
			}				
		}	
	}		
	
	void OnTriggerEnter2D(Collider2D player)
	{
		if (player.tag == "Player")
		{					
			// While attract is on, contact only sets the flag that Update turns into the flight;
			// payment waits for arrival.
			if (Player.TiempoActAtrract >= 0.1f)					
			{				
				OkAttract = true;
			}				
			
			else if (EstadoDiamante == 0)
			{
				// Plain contact pays at once, but only from the idle state; turning off the
				// collider and renderer stops a second payout.
				destello.Stop ();										
				Control_Interfaz.sumarScore(score);
				
				if (monedaNormal)
				{
					Control_Interfaz.sumarDiamanteNormal(mondeda);
				}
				
				if (monedaEspecial)
				{
					Control_Interfaz.sumarDiamanteEspecial(mondeda);
				}
				audio.Play ();
				EfectoEstrellas.Play ();
				CircleCollider2D circulo = GetComponent<CircleCollider2D>();
				circulo.enabled = false;
				Renderer rend = GetComponent<Renderer>();
				rend.enabled = false;
			}			
		}
	}
}
