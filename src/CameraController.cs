/*
 * Switches between the player's first-person camera and an overview camera with the Tab key; the
 * overview starts hidden and the first-person camera is taken from PathManager.player1.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public bool FPSMode;

	public GameObject FPSCamera;
	public GameObject godCam;

	// Use this for initialization
	void Start () {
		this.godCam.SetActive (false);
		this.FPSCamera = PathManager.player1;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown("tab")) {
			if(this.FPSMode) {
				this.FPSCamera.SetActive (false);
				this.godCam.SetActive (true);
				this.FPSMode = false;
			} else {
				this.FPSCamera.SetActive (true);
				this.godCam.SetActive (false);
				this.FPSMode = true;
			}
			print ("tab key was pressed");
		}
	}
}
