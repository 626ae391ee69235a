using UnityEngine;

public class SpawnScene: MonoBehaviour {

	public GameObject spawnThis;
	// Use this for initialization
	void Start () {
		

			// Starts a server for up to 10 connections on port 25000 without NAT punchthrough,
			// then spawns the object at the origin, owned by this server.
			Network.InitializeServer(10,25000,false);
			
			
	
			Network.Instantiate(spawnThis,new Vector3(0,0,0), Quaternion.identity,0);


		}
	
	// Update is called once per frame
	void Update () {
	
	}
}
