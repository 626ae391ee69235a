/*
 * Shows the mushroom countdown on a GUIText by reading the MushManager clone's transform. Its x
 * position holds the frames left, and the sign of y tells a good mushroom from a bad one.
 */
using UnityEngine;

public class  ShroomDisplay: MonoBehaviour {

	private const int mushroomDuration = 360;


	public GUIText shroomText;

	//gameobject to help us find the mushroom manager

	private bool foundManager = false;
	private GameObject mushManager;
	private int leftInMushroom = mushroomDuration;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {


		if(!foundManager){
			// Searches by name every frame until the clone exists, then keeps the reference.
			mushManager = GameObject.Find("MushManager(Clone)");

			if(mushManager != null){
				foundManager = true;
			}
		}
		else{
			
			// For example, x = 125 gives (int)124.9 = 124, while any x up to 1.1 yields 1 or less
			// and leaves the text blank.
			leftInMushroom = (int)(mushManager.transform.position.x - 0.1f);

            if (leftInMushroom <= 0)
            {
                shroomText.text = "";
            }

            else
            {
                if (mushManager.transform.position.y > 0)
                {
                    // 124 frames shows 124/60 + 1 = 3, a whole-second count at 60 frames per
                    // second.
                    shroomText.text = "Good Mushroom " + (leftInMushroom / 60 + 1);
                }

                else if (mushManager.transform.position.y < 0)
                {
                    shroomText.text = "Bad Mushroom " + (leftInMushroom / 60 + 1);
                }

                else
                {
                    shroomText.text = "";
                }
            }
	}
	}

	

	void OnGUI(){
		
	}


}
