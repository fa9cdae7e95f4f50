/*
 * Shows a quit confirmation toggled by Escape, only while MainController reports state 1, which it
 * does only once that state is ready. Update flips count between 0 and 1, and OnGUI draws the
 * dialog while count is 1.
 */
using UnityEngine;

public class Exit : MonoBehaviour {

	// Use this for initialization
	void Start () {
		count = 0;
	}

	// Update is called once per frame
	void Update () {
		int gameState = MainController.GetGameState();

		if(gameState != 1)
			return;

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Time.timeScale = 1;
			if(count == 0)
				count = 1;
			else
				count = 0;
		}
	}
	
	void OnGUI() 
	{
		if(count == 1)
		{
			GUI.skin = skin;
			// Oversized by 20 pixels on each side so the backdrop covers the whole screen.
			GUI.Box (new Rect(-20, -20, Screen.width + 40, Screen.height + 40), "");
			GUI.Box (new Rect(Screen.width*1/8, Screen.height*2/8, Screen.width*6/8, Screen.height*3/8), "");
			GUI.Label (new Rect(0, Screen.height*2/6, Screen.width, Screen.height*1/6), "Are you sure you want to quit?");
			if (GUI.Button (new Rect (Screen.width*2/8 , Screen.height*4/8, Screen.width/5, Screen.height/12), "Yes")) 
			{
				Application.Quit();
			}
			if (GUI.Button (new Rect (Screen.width*4/8 , Screen.height*4/8, Screen.width/5, Screen.height/12), "No")) 
			{
				count = 0;
				Time.timeScale = 1;
			}
		}
	}

	int count;
	public GUISkin skin;
}
