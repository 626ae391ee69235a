using UnityEngine;

public class BossTeleport : MonoBehaviour {
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {
		// Key "m" moves both players to the arena and turns them to face -z.
		if(Input.GetKeyDown("m"))
        {
			PathManager.player1.transform.position = new Vector3(-30,2,0);
			PathManager.player1.transform.forward = new Vector3(0,0,-1);
			PathManager.player2.transform.position = new Vector3(-32, 2, 0);
			PathManager.player2.transform.forward = new Vector3(0,0,-1);
		}
	}
}
