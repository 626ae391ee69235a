/*
 * Each frame the spotlight follows the player and a ray is cast from it against layer 8. E
 * destroys a targeted Gummy, and P eats a targeted Mushroom. Eating picks good or bad at random,
 * messages each cached Ghoulie, and restarts a countdown that drops by one per frame down to zero.
 */
using UnityEngine;

public class PickUp : MonoBehaviour {
	
	//A pick-up script. Checks for collision with object that are to be interactive and picks them up as needed
	const int mushroomDuration = 360;
	private MeshRenderer[] targeted;
	Color normal;
	public int coins;
	GameObject[] ghoulies;
	public bool goodMushroom = true;
	public bool badMushroom;
	public GameObject spotlight;
	
	/// <summary>
	/// Frames left in the current mushroom effect; 360 is about six seconds at 60 frames per
	/// second.
	/// </summary>
	public int leftInMushroom = mushroomDuration;
	
	// Use this for initialization
	void Start () {
		
		spotlight = new GameObject("Light");
		Screen.showCursor = false;
		spotlight.AddComponent<Light>();
		
		spotlight.GetComponent<Light>().type = LightType.Spot;
		spotlight.transform.Rotate(Vector3.up * 100);
		
		spotlight.GetComponent<Light>().range = 10;
		spotlight.GetComponent<Light>().spotAngle = 65;
		
		spotlight.transform.position = this.gameObject.transform.position + Vector3.up;
	}
	
	// Update is called once per frame
	void Update () {
		
		spotlight.transform.position = this.gameObject.transform.position;
		spotlight.transform.rotation = this.gameObject.transform.rotation;
		
		if(ghoulies == null){
			
			// Ghoulies are looked up once and cached. Later spawns are missed, and destroyed ones
			// compare equal to null, hence the null checks below.
			ghoulies = GameObject.FindGameObjectsWithTag("Ghoulie");
		} 
		if(ghoulies.Length == 0){
			print("problem!!");
		}
		
		leftInMushroom = leftInMushroom -1;
		
		if(leftInMushroom <= 0){
			leftInMushroom = 0;
		}
		
		
		Color mouseOver = Color.white;
		
		
		int value;
		RaycastHit hit;
		// Only bit 8 is set, so the ray, up to 100 units long, hits layer 8 colliders only.
		LayerMask mask = (1<<8);
		
		GameObject hitObject = null;
		
		
		Debug.DrawRay(spotlight.transform.position, spotlight.transform.forward); 
		
		if(Physics.Raycast(new Ray(spotlight.transform.position, spotlight.transform.forward), out hit, 100, mask)){
			
			
			
			targeted = hit.collider.gameObject.GetComponentsInChildren<MeshRenderer>();
			hitObject = hit.collider.gameObject;
			
			
			
			foreach(MeshRenderer mesh in targeted){
			}
			
		}
		else if(targeted != null){
			foreach(MeshRenderer mesh in targeted){
				
				hitObject = null;
				targeted = null;
			}
			
		}
		
		
		if(hitObject != null){
			if(hitObject.tag == "Gummy" && Input.GetKeyDown(KeyCode.E)){
				targeted = null;
				Network.Destroy(hitObject);
			}
			else if(hitObject.tag == "Mushroom" && Input.GetKeyDown(KeyCode.P)){
				// Integer Random.Range excludes its maximum, so value is 0 or 1, each half the
				// time.
				value = Random.Range(0, 2);
				if(value == 0){
					
					foreach(GameObject ghoulie in ghoulies){
						if(ghoulie != null){
							ghoulie.SendMessage("goodMushroomEaten");
							// The flag and countdown are set only while at least one ghoulie
							// remains, and this script never sets either flag back to false.
							goodMushroom = true;
							
							leftInMushroom = mushroomDuration;
						}
					}
				}
				else{
					foreach(GameObject ghoulie in ghoulies){
						if(ghoulie != null){
							ghoulie.SendMessage("badMushroomEaten");
							badMushroom = true;
							leftInMushroom = mushroomDuration;
						}
					}
				}
				
				targeted = null;
				Network.Destroy(hitObject);
			}
		}
	}
}
