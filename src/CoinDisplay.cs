using UnityEngine;

/*
 * Code for displaying current number of coins on screen
 *  -displays x coins of y
 *  () - x: current coins collected
 *       y: total number of coins placed in level
 * 
 */

public class CoinDisplay : MonoBehaviour {
    public GUIText coinDisplay;
    public int coin;
    private int max;
	// Use this for initialization
	void Start () {
        coin = 0;
        max = PathManager.numCoins;
	}
	
	// Update is called once per frame
	void Update () {
        max = PathManager.numCoins;
		// The coin counts are read from the CoinManager's position: x is the total, y is the
		// collected count.
		if(GameObject.Find ("CoinManager(Clone)")!=null)
		{
			// Adding 0.1 before casting keeps a value like 4.9999 from truncating down to 4.
			max = (int) (GameObject.Find ("CoinManager(Clone)").transform.position.x+.1f);
			coin = (int) (GameObject.Find ("CoinManager(Clone)").transform.position.y+.1f);
		}
	}
	
	// Display the text
	void OnGUI () {
		// The counts are read again here, so the text uses the latest position even if OnGUI runs
		// before Update.
		if(GameObject.Find ("CoinManager(Clone)")!=null)
		{
			max = (int) (GameObject.Find ("CoinManager(Clone)").transform.position.x+.1f);
			coin = (int) (GameObject.Find ("CoinManager(Clone)").transform.position.y+.1f);
		}
        coinDisplay.text = "Coins: " + coin + " of " + max;
	}
}
