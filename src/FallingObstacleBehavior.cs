/*
 * Moves an obstacle 0.1 along -x each frame and removes it over the network once x leaves the
 * range between -34 and -24. When it touches a player, it takes up to five coins from the
 * CoinManager and has the GridCreator drop that many.
 */
using UnityEngine;

public class FallingObstacleBehavior : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3( transform.position.x - .10f, transform.position.y ,  transform.position.z);
		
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
               // The current count is dropped before it is zeroed; with 3 coins, 3 are dropped and
               // 0 remain.
               GameObject.Find("MainSceneObjectToSpawn").GetComponent<GridCreator>().dropCoins(GameObject.Find("CoinManager(Clone)").GetComponent<CoinManager>().numCoins);
               GameObject.Find("CoinManager(Clone)").GetComponent<CoinManager>().numCoins = 0;
          }
          }
    } 
}
