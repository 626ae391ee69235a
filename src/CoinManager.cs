using UnityEngine;


/// <summary>
/// The owner writes maxCoins and numCoins into x and y of the transform, and these values are
/// synced to peers through the network view.
/// </summary>
public class CoinManager : MonoBehaviour {

	public int numCoins;
	public int maxCoins;

	// Use this for initialization
	void Start () {
		if (this.networkView.isMine) {
			this.maxCoins = PathManager.numCoins;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (this.networkView.isMine) {
			this.transform.position = new Vector3 (this.maxCoins, this.numCoins, 0);
		}
	}
}
