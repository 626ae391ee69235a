/*
 * Straight room open left and right with two exits; after one rotation it runs up and down.
 */
using UnityEngine;

public class HallRoom : GridRoom {

	public HallRoom () : base() {
		this.hasConnectionUp = false;
		this.hasConnectionDown = false;
		this.hasConnectionLeft = true;
		this.hasConnectionRight = true;
		this.numExits = 2;
	}

	public override string getPrefabNameToUse() {
		return "hall";
	}
}
