/*
 * Moves a laser row 0.1 along -x each frame and removes it over the network once x leaves the
 * range between -34 and -24. Touching a player takes up to five coins, which the GridCreator
 * drops.
 */
using UnityEngine;

public class HorizontalSliderBehavior : MonoBehaviour {
    // Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3( transform.position.x - .10f, transform.position.y ,  transform.position.z);
		
		// Spawned at x = -26, the row travels about 80 frames before reaching -34.
		if(transform.position.x <= -34 || transform.position.x >= -24)
		{
			print("destroying it");
			Network.Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider collision)
    {
       if(collision.gameObject.tag == "Player")
        {     
            if(GameObject.Find("CoinManager(Clone)").GetComponent<CoinManager>().numCoins > 4) { 
                 GameObject.Find("CoinManager(Clone)").GetComponent<CoinManager>().numCoins -= 5;
                 GameObject.Find("MainSceneObjectToSpawn").GetComponent<GridCreator>().dropCoins(5);
               }
          else { 
               // The drop reads the count before it is zeroed.
               GameObject.Find("MainSceneObjectToSpawn").GetComponent<GridCreator>().dropCoins(GameObject.Find("CoinManager(Clone)").GetComponent<CoinManager>().numCoins);
               GameObject.Find("CoinManager(Clone)").GetComponent<CoinManager>().numCoins = 0;
          }
          }
    } 
}
