/*
 * Moves a laser column 0.1 along +z each frame and removes it over the network once z reaches -4
 * or 5. When it touches a player, it takes up to five coins from the CoinManager, which the
 * GridCreator drops.
 */
using UnityEngine;

public class VerticalSliderBehavior : MonoBehaviour {
    // Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3( transform.position.x , transform.position.y , transform.position.z + .10f);
		
		// Spawned at z = -4, the column's first step lands at -3.9, so it lives about 90 frames.
		if(transform.position.z <= -4 || transform.position.z >= 5)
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
               GameObject.Find("MainSceneObjectToSpawn").GetComponent<GridCreator>().dropCoins(GameObject.Find("CoinManager(Clone)").GetComponent<CoinManager>().numCoins);
               GameObject.Find("CoinManager(Clone)").GetComponent<CoinManager>().numCoins = 0;
          }
          }
    } 
}
