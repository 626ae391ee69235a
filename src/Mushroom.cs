using UnityEngine;

public class Mushroom : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Removed for all peers when anything with "Character" in its name collides with it.
	/// </summary>
	void OnCollisionEnter( Collision collision){
		if(collision.gameObject.name.Contains("Character")){
			
			Network.Destroy(this.gameObject);		
		
		}
	}
}
