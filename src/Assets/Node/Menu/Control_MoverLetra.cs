/*
 * Lets the player drag this letter tile by touch into a slot managed by Control_menu. A touch that
 * begins on the tile lifts it: the start position, sorting order and scale are saved, the collider
 * grows fivefold and the sorting order goes to 100. Moving the finger over it makes the tile
 * follow at 1.3 times its scale. Lifting the finger hands the tile to Colocar_Letra, restores the
 * saved values, and returns the tile to its previous slot when no new slot is given. All input
 * stops once the menu reports Verificado.
 */
using UnityEngine;

public class Control_MoverLetra : MonoBehaviour 
{
    public Control_Menu_Deletreo Control_menu;
    public bool inTouch;
    public bool inMoved;
    private Vector3 posInicial;
    public Transform casillero;
    public AudioSource audioLetra;
    private int sorting;

    private BoxCollider2D Colider;
    private Vector2 tmColider;

    private float factorTiempo = 0;
    private float LastRealTime;
    private float RealDeltaTime;

    private Vector3 ScaleInicial;

    private Transform Menu_Final;
    private Control_Menu_Deletreo Control_Menu;

	/// <summary>
	/// Set when a touch begins on the tile and consumed at the top of the next Update, which plays
	/// audioLetra only if it has a clip.
	/// </summary>
	private bool swAudio;

    void Awake() 
    {
        audioLetra = GetComponentInChildren<AudioSource>();
    }

	void Start () 
	{
        posInicial = transform.position;

        Colider = transform.GetComponent<BoxCollider2D>();
        tmColider = Colider.size;
        factorTiempo = 0;
	}
	
	void Update () 
	{
		if(swAudio && audioLetra.clip)
		{
			audioLetra.Play();
			swAudio = false;
		}

        Control_Menu = Control_Menu_Deletreo.returnTransform().GetComponent<Control_Menu_Deletreo>();

        // The pending sound check above runs before this return, so a queued sound still plays
        // after verification.
        if (Control_Menu.Verificado == true)
            return;

        RealDeltaTime = Time.realtimeSinceStartup - LastRealTime;
        LastRealTime = Time.realtimeSinceStartup;

        for (int i = 0; i < Input.touchCount; i++)
        {
            Vector3 posiMouse = Control_Menu.camara.ScreenToWorldPoint(Input.GetTouch(i).position);
            Vector2 posiInput = new Vector2(posiMouse.x, posiMouse.y);


            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                if (collider2D == Physics2D.OverlapPoint(posiInput))
                {

					swAudio = true;

                    inMoved = true;

                    posInicial = transform.position;
                    sorting = transform.renderer.sortingOrder;

                    // The enlarged collider keeps the tile under a fast-moving finger, since the
                    // Moved step only follows touches that still overlap the collider.
                    Colider.size = tmColider * 5f;

                    ScaleInicial = transform.localScale;
                    transform.renderer.sortingOrder = 100;
                    
                }
            }


            if (inMoved == true)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Moved)
                {
                    if (collider2D == Physics2D.OverlapPoint(posiInput))
                    {
                        inMoved = true;

						// Grows by 0.01 for each frame of dragging and is passed to Colocar_Letra.
						// After a drop it restarts at 0.1, so 20 moved frames give 0.3.
						factorTiempo = factorTiempo + 0.01f;
                        posiMouse = Control_Menu.camara.ScreenToWorldPoint(Input.GetTouch(i).position);
                        transform.position = new Vector3(posiMouse.x, posiMouse.y, transform.position.z);

                        transform.localScale = new Vector3(ScaleInicial.x * 1.3f, ScaleInicial.y * 1.3f, ScaleInicial.z * 1.3f);
                    }
                }
            }

            if (inMoved == true)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {
                    // aux keeps the slot held before this drag so it can be reclaimed if placement
                    // fails.
                    Transform aux = casillero;

                    if (casillero != null)
                    {
                        // The current slot is freed before Colocar_Letra is asked for a new one.
                        Control_menu.Liberrar_Casillero(casillero);
                        aux = casillero;
                    }

                    casillero = Control_menu.Colocar_Letra(this.transform, posInicial, casillero, factorTiempo);
                    transform.renderer.sortingOrder = sorting;

                    Colider.size = tmColider;

                    transform.localScale = new Vector3(ScaleInicial.x, ScaleInicial.y, ScaleInicial.z);

					factorTiempo = 0.1f;

                    if (casillero == null)
                    {
						transform.position = posInicial;
                        casillero = aux;
                        Control_menu.Ocupar_Casillero(casillero, this.transform);
                    }

                    inMoved = false;
                }
            }
        }
    }    
    
}
