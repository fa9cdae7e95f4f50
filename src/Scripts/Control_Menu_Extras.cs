/*
 * Drives an email settings screen. While the game is in initialState, it shows either the input
 * control or the change control, depending on whether an email is stored. While the game is in
 * mailState, it draws a window for editing the email and a send-statistics toggle. UpdateConfig
 * loads these fields from Variables at start and after every OK or Cancel, and the window then
 * moves the game to initialState or returnState. On devices the address is typed through a touch
 * keyboard that Update opens and polls across frames.
 */
using UnityEngine;

public class Control_Menu_Extras : MonoBehaviour
{
	public GUISkin skinMenu;
	public Transform inputEmail;
	public Transform changeEmail;

	public int initialState;
	public int mailState;
	public int returnState;

	public bool emailChecked;
	public bool emailSend;
	public string email;
	
	private TouchScreenKeyboard keyEmail;
	/// <summary>
	/// Keyboard step: 0 is idle, 1 means the window's email button asked for the keyboard, and 2
	/// means it is open and polled each frame until it closes.
	/// </summary>
	private int visibleKeyEmail;
	private string tempEmail;

	void Start () 
	{
		UpdateConfig();
		visibleKeyEmail = 0;
	}
	
	void Update () 
	{
		if(MainController.GetGameState() == initialState)
		{
			// An empty email means no address has been confirmed yet, so only the input control is
			// visible.
			if(email == string.Empty)
			{
				if(!inputEmail.gameObject.activeInHierarchy)
				{
					inputEmail.gameObject.SetActive(true);
				}

				if(changeEmail.gameObject.activeInHierarchy)
				{
					changeEmail.gameObject.SetActive(false);
				}
			}
			else
			{
				if(inputEmail.gameObject.activeInHierarchy)
				{
					inputEmail.gameObject.SetActive(false);
				}
				
				if(!changeEmail.gameObject.activeInHierarchy)
				{
					changeEmail.gameObject.SetActive(true);
				}
			}
		}
		else
		{
			if(inputEmail.gameObject.activeInHierarchy)
			{
				inputEmail.gameObject.SetActive(false);
			}
			
			if(changeEmail.gameObject.activeInHierarchy)
			{
				changeEmail.gameObject.SetActive(false);
			}
		}

		if(!Application.isEditor)
		{
			if(visibleKeyEmail == 1)
			{
				keyEmail = TouchScreenKeyboard.Open( email, TouchScreenKeyboardType.EmailAddress, false, false, false, false, "email@service.com");
				visibleKeyEmail = 2;
			}
			else if(visibleKeyEmail == 2)
			{
				tempEmail = keyEmail.text;
				// The typed text is copied into email only once the user confirms. If the keyboard
				// closes without done, email keeps its previous value.
				if(keyEmail.done)
				{
					email = tempEmail;
				}
				
				if(!keyEmail.active)
				{
					visibleKeyEmail = 0;
				}
			}
		}
	}
	
	void OnGUI()
	{
		if(MainController.GetGameState() == mailState)
		{
			GUI.skin = skinMenu;
			// The window covers the middle three quarters of the screen on each axis. For example,
			// a 1600x1200 screen gives a window at 200,150 sized 1200x900.
			GUI.Window(0, new Rect(Screen.width * 1/8, Screen.height * 1/8, Screen.width * 6/8, Screen.height * 6/8), EditMailWindow, "EMAIL");
		}
	}
	
	private void EditMailWindow(int windowID) 
	{
		bool ButtonOK = false;
		bool ButtonExtraMail = false;
		
		GUILayout.BeginVertical();
		GUILayout.Label(" ");

		if(Application.isEditor)
		{
			email = GUILayout.TextField(email);
		}
		else
		{
			ButtonExtraMail = GUILayout.Button(email);
		}
		
		if(ButtonExtraMail)
		{
			visibleKeyEmail = 1;
		}

		GUILayout.Label(" ");
		emailSend = GUILayout.Toggle( emailSend, "Send me the statistics");
		GUILayout.Label(" ");
		
		GUILayout.BeginHorizontal();

		bool ButtonAccept = GUILayout.Button("OK"); 
		bool ButtonCancel = GUILayout.Button("Cancel");

		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		
		if(ButtonAccept)
		{
			// ButtonOK reads emailChecked from before UpdateConfig runs. So the first confirmation
			// still goes to returnState, even though the first-check flag is stored just below.
			if(emailChecked)
			{
				ButtonOK = true;
			}
			
			Variables.SetInteger("TARITA-EMAIL-FIRST-CHECK", 1);
			Variables.SetString("TARITA-EMAIL", email);
			
			// The stored send flag is 1 when the toggle is on and 0 when it is off.
			if(emailSend)
			{
				Variables.SetInteger("TARITA-EMAIL-SEND", 1);
			}
			else
			{
				Variables.SetInteger("TARITA-EMAIL-SEND", 0);
			}
		}
		
		
		if(ButtonCancel)
		{
			if(emailChecked)
			{
				ButtonOK = true;
			}
		}
		
		if(ButtonAccept || ButtonCancel)
		{
			UpdateConfig();

			if(!ButtonOK)
			{
				MainController.SetGameState(returnState);
			}
			else
			{
				MainController.SetGameState(initialState);
			}
		}
	}

	private void UpdateConfig()
	{
		int emailCheck = Variables.GetInteger("TARITA-EMAIL-FIRST-CHECK");
		
		// With no first check recorded, the window starts with an empty address and the toggle on.
		if(emailCheck == 0)
		{
			email = Variables.GetString("TARITA-EMAIL");
			emailCheck = Variables.GetInteger("TARITA-EMAIL-SEND");
			
			email = string.Empty;
			emailChecked = false;
			emailSend = true;
		}
		else
		{
			emailChecked = true;
			email = Variables.GetString("TARITA-EMAIL");
			
			if(Variables.GetInteger("TARITA-EMAIL-SEND") == 0)
			{
				emailSend = false;
			}
			else
			{
				emailSend = true;
			}
		}
	}
}
