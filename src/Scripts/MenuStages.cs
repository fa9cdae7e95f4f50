/*
 * Scrolls a horizontal row of stage entries by moving baseMenu. A drag or a held arrow key sets
 * the direction and the two nearest snap points, and while no single touch is down the row eases
 * toward one of them. Start derives bounds and spacing from the entries' positions.
 */
using UnityEngine;

public class MenuStages : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		minX = 1000;
		maxX = -1000;
		actualX = 0;
		interX = 0;
		foreach(Transform t in escenas)
		{
			if(t.position.x < minX)
				minX = t.position.x;
			if(t.position.x > maxX)
				maxX = t.position.x;
			
			// Spacing is the distance between the first two entries, so the snap math treats every
			// entry as evenly spaced; it stays 0 with fewer than two entries.
			if(interX == 0 && escenas.Length > 1)
			{
				interX = escenas[0].position.x - escenas[1].position.x;
				interX = Mathf.Abs(interX);
			}
		}
		anteriorX = 0;
		siguienteX = 0;
		itemActual = 0;
		distTotal = Vector2.zero;
	}
	
	// Update is called once per frame
	void Update () 
	{
		int nuevoItemActual = -1;
		if (Input.touchCount == 1)
		{
			Touch touch = Input.GetTouch(0);

			// Drag distance adds up across frames and resets only when no single touch is down, so
			// small taps under the threshold don't scroll.
			distTotal += touch.deltaPosition;
			if(touch.phase == TouchPhase.Moved && distTotal.magnitude > Variables.MaxDeltaPress())
			{
				Vector2 lastPos = new Vector2(Camera.main.ScreenToWorldPoint(touch.position).x, Camera.main.ScreenToWorldPoint(touch.position).y);
				Vector2 newPos = new Vector2(Camera.main.ScreenToWorldPoint(touch.position+touch.deltaPosition).x, Camera.main.ScreenToWorldPoint(touch.position+touch.deltaPosition).y);
				Vector2 deltaPos = lastPos - newPos;
				
				baseMenu.position = new Vector2(baseMenu.position.x - deltaPos.x, baseMenu.position.y);
				
				ultimoDelta = -deltaPos.x;
				// Example: interX 5 and the row at x -12 give item 2, so the snap points are 10
				// and 15, and baseMenu settles at their negatives.
				float item = Mathf.Floor(Mathf.Abs(baseMenu.position.x)/interX);
				anteriorX = item * interX;
				siguienteX = (item+1) * interX;
				if(siguienteX > maxX)
					siguienteX = maxX;
			}
		}
		else
		{
			if(Input.GetKey(teclaLeft) || Input.GetKey(teclaRight))
			{
				if(Input.GetKey(teclaLeft))
					ultimoDelta = 1;
				if(Input.GetKey(teclaRight))
					ultimoDelta = -1;
				
				float item = Mathf.Floor(Mathf.Abs(baseMenu.position.x + ultimoDelta)/interX);
				anteriorX = item * interX;
				siguienteX = (item+1) * interX;
				if(siguienteX > maxX)
					siguienteX = maxX;				
				
				if(Input.GetKeyDown(teclaLeft)) // Moving Left
					ultimoDelta = 1;
				if(Input.GetKeyDown(teclaRight))
					ultimoDelta = -1;
			}
			
			distTotal = Vector2.zero;
			// A positive delta (dragging right or the left key) eases toward the lower snap point,
			// otherwise toward the upper one; each frame covers deltaTime*10 of the remaining gap.
			if(ultimoDelta > 0)
			{
				baseMenu.position = new Vector2(Mathf.Lerp(baseMenu.position.x, -anteriorX, Time.deltaTime*10), baseMenu.position.y);
				nuevoItemActual = Mathf.FloorToInt(anteriorX/interX);
			}
			else
			{
				baseMenu.position = new Vector2(Mathf.Lerp(baseMenu.position.x, -siguienteX, Time.deltaTime*10), baseMenu.position.y);
				nuevoItemActual = Mathf.FloorToInt(siguienteX/interX);
			}
		}
		
		if(baseMenu.position.x > minX)
			baseMenu.position = new Vector2(minX, baseMenu.position.y);
		if(baseMenu.position.x < -maxX)
			baseMenu.position = new Vector2(-maxX, baseMenu.position.y);
		
		actualX = baseMenu.position.x;
		
		// Set only while no single touch is down; clears the old entry's BotonGUI flag before
		// setting the new one's.
		if(nuevoItemActual > -1)
		{
			BotonGUI i = escenas[itemActual].GetComponent("BotonGUI") as BotonGUI;
			if(i)
				i.activo = false;
			itemActual = nuevoItemActual;
			i = escenas[itemActual].GetComponent("BotonGUI") as BotonGUI;
			if(i)
				i.activo = true;
		}

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			MainController.SetGameState(2);
		}
	}
	
	void OnGUI()
	{
	}
	
	float minX;
	float maxX;
	float actualX;
	float interX;
	float ultimoDelta;
	float anteriorX;
	float siguienteX;
	int itemActual;
	Vector2 distTotal;
	
	public Transform [] escenas;
	public Transform baseMenu;
	public KeyCode teclaLeft;
	public KeyCode teclaRight;

}
