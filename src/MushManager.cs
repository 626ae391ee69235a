/*
 * Each frame the owner writes the MainCamera's PickUp mushroom state into this object's position:
 * x is leftInMushroom, y is -1 for bad or 1 for good, and the origin means neither; bad wins when
 * both are set.
 */
using UnityEngine;

public class MushManager : MonoBehaviour {
	public bool goodMushroom;
	public bool badMushroom;
	GameObject player;
	// Use this for initialization
	void Start () {

		if(this.networkView.isMine) {
		}
	}
	
	// Update is called once per frame
	void Update () {
		player = GameObject.FindWithTag("MainCamera");
		if (this.networkView.isMine) {
		if(player.GetComponent<PickUp>().badMushroom == true)	{
			this.transform.position = new Vector3(player.GetComponent<PickUp>().leftInMushroom, -1, 0);
		} else if(player.GetComponent<PickUp>().goodMushroom == true)	{
			this.transform.position = new Vector3(player.GetComponent<PickUp>().leftInMushroom, 1, 0);
		}else	{
			this.transform.position = Vector3.zero;
		}
		}
	}
}
