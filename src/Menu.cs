/*
 * Draws the start menu until a game begins, then locks the cursor. One button loads the game scene
 * as the server, a text field and a button join a host by address, and a successful connection
 * spawns the joining player.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
		
		private bool started = false;
		public GameObject player;
		public GameObject cameraToShutDown;
		public GUIStyle credits;
	public GUIStyle background;
		
		
		
		//buttons and text fields
		private float buttonX = 0.1f;
		private float buttonY = 0.05f;
		private float buttonWidth = 0.2f;
		private float buttonHeight = 0.1f;
		string textFieldString = "127.0.0.1";
		
		// Use this for initialization
		void Start ()
		{
				
		}
		
		// Update is called once per frame
		void Update ()
		{
				// started decides the cursor lock each frame, so the cursor stays free while the
				// menu is shown.
				if (started)// hides mouse while in game
						Screen.lockCursor = true;
				else
						Screen.lockCursor = false;
				
		}
		
		void StartGame ()
		{
				
		}
	
		
		void StartNetwork ()
		{
				
		}
		
		
		
		
		// creates the buttons and labels for the menu
		void OnGUI ()
		{
			
				if (!started) {
			GUI.Box (new Rect (){x = 0, y = 0, height = 1000, width = 5000}, "  ", background);
				
						Rect rect = new Rect ();
						// All sizes scale with Screen.width, the vertical ones too, so the layout
						// keeps its proportions.
						rect.x = buttonX * Screen.width;
						rect.y = buttonY * Screen.width;
						rect.height = buttonHeight * Screen.width;
						rect.width = buttonWidth * Screen.width; 
				
						if (GUI.Button (rect, "Start Server")) {
								Application.LoadLevel ("NickScene");
								started = true;
						}
				
						rect.x += (buttonX + buttonWidth) * Screen.width;
						GUI.Box (rect, "Jager \n \n Programmed By \n Sam Rowan and Lee Carter \n \n Art By Pat Quinn and Jo Marsh", credits);
				
						// These steps move down and back up, leaving the text field in the credits
						// row, one column further right.
						rect.y += (buttonHeight + 0.01f) * Screen.width;
						rect.height = 26;
				
						rect.height = buttonHeight * Screen.width;
						rect.y -= (buttonHeight + 0.01f) * Screen.width;
						rect.x += (buttonX + buttonWidth) * Screen.width;
						textFieldString = GUI.TextField (rect, textFieldString);
				
						rect.y += (buttonHeight + 0.01f) * Screen.width;
						rect.height = 0.05f * Screen.width;
						// Connects on the same port that GridCreator opens for the server.
						if (GUI.Button (rect, "Join Game")) {
								Network.Connect (textFieldString, 25000);
						}
				}
		}
		
		// called after connecting to the server
		void OnConnectedToServer ()
		{
				// The joining client spawns its own player as player2 and turns off the menu
				// camera.
				PathManager.player2 = (GameObject)Network.Instantiate (player, new Vector3 (0, 2, 0), Quaternion.identity, 0);
				cameraToShutDown.SetActive (false);
				started = true;
		}
}
