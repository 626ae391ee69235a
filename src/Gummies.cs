/*
 * Spawns red, green or blue gummies over the network from the owner's keypresses. Non-owning peers
 * disable the script. With Shift held, the prefab appears at the player's own position. Otherwise
 * it appears one unit ahead and half a unit up, and is thrown along the main camera's view.
 */
using UnityEngine;

public class Gummies : MonoBehaviour {

	public GameObject GummyRed;
	public GameObject GummyBlue;
	public GameObject GummyGreen;
	
	/// <summary>
	/// Size of the single force applied along the camera's forward direction to a thrown gummy.
	/// </summary>
	float throwGummy = 700;

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		if(!gameObject.networkView.isMine){
			
			enabled = false;
		}

		Vector3 offset;
		offset.x = 0;
		offset.y = 0.5f;
		offset.z = 0;
		
		//This code is for if you want to spawn on the ground(if you're facing down/ moving down a set of stairs)
		if(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)){

			if(Input.GetKeyDown("r")) { 
				Network.Instantiate(GummyRed, transform.position, transform.rotation,0);
			}
			if(Input.GetKeyDown("g")) { 
				Network.Instantiate(GummyGreen, transform.position, transform.rotation,0);
			}
			if(Input.GetKeyDown("b")) { 
				Network.Instantiate(GummyBlue, transform.position, transform.rotation,0);           
			}

		}
		
		else{
			GameObject thisGumdrop = null;
			if(Input.GetKeyDown("r"))
			{ 
				thisGumdrop = Network.Instantiate(GummyRed,transform.position + transform.forward+offset, transform.rotation,0) as GameObject;
			}
			if(Input.GetKeyDown("g"))
			{ 
				thisGumdrop = Network.Instantiate(GummyGreen,transform.position + transform.forward+offset, transform.rotation,0) as GameObject;
			}
			if(Input.GetKeyDown("b"))
			{ 

				thisGumdrop = Network.Instantiate(GummyBlue,transform.position + transform.forward+offset, transform.rotation,0) as GameObject;
				
			}
			// If several of r, g and b go down in one frame, each is spawned, but only the last
			// assigned one gets the force. Blue wins over green, and green over red.
			if(thisGumdrop != null){
				print("Boop");
				thisGumdrop.rigidbody.AddForce(Camera.main.transform.forward * throwGummy);
			}
		}
	}
}
