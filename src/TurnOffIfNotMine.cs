using UnityEngine;

/// <summary>
/// Hides this object on every peer except the one that owns its network view.
/// </summary>
public class TurnOffIfNotMine : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(!gameObject.networkView.isMine){
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Once the object is inactive, Update no longer runs.
		if(!gameObject.networkView.isMine){
			
			gameObject.SetActive(false);
		}
	}
}
