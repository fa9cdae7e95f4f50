/*
 * Checks every touch each frame and sets inTouch when a touch begins on this object's own 2D
 * collider, but only while Salto is set and time is not paused.
 */
using UnityEngine;

public class Control_EjecutaBooster : MonoBehaviour 
{		
	public Camera camara;
	public bool Salto;
	public bool Nado;	
	public AudioSource sound;
	private bool inTouch;
	
	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () 
		{					   				
			for ( int i = 0; i < Input.touchCount; i++ ) 
	        {	      
	          if (Input.GetTouch(i).phase == TouchPhase.Began ) 
	          {																				           
				// The touch is moved from screen space into world space so it can be tested
				// against 2D colliders.
				Vector3 point = camara.ScreenToWorldPoint(Input.GetTouch(i).position);	
				Vector2 point2D = new Vector2(point.x, point.y);
				if (collider2D == Physics2D.OverlapPoint(point2D) && Salto == true && Time.timeScale != 0) 
				{					
					inTouch = true;
				}								
				}			  
			 
			 if (Input.GetTouch(i).phase == TouchPhase.Ended && Salto == true && Time.timeScale != 0)      	
			 {	      		 	
			 	
	          }	       		          		         	  
			}				
	}	
}
