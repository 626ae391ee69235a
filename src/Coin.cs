/*
 * Coin pickup handled only by the owning peer: other peers disable the script, and when a
 * Player-tagged collider touches it the owner increments CoinManager's count and destroys the coin
 * across the network.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(!networkView.isMine){
			
			enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!networkView.isMine){
			
			
			enabled = false;
		}
	}

	void OnTriggerEnter(Collider collision){

        if (!networkView.isMine)
        {

            enabled = false;
        }

        if (networkView.isMine)
        {
            if (collision.gameObject.tag == "Player")
            {
                GameObject.Find("CoinManager(Clone)").GetComponent<CoinManager>().numCoins++;
                // Clears the coin's buffered RPCs before destroying it, so they are not replayed
                // to peers that join later.
                Network.RemoveRPCs(networkView.viewID);
                Network.Destroy(gameObject);
            }
        }
	}
}
