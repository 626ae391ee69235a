/*
 * Room closed only on its down side, giving three exits, drawn with the oneWall prefab.
 */
using UnityEngine;

public class OneWallRoom : GridRoom {

	public OneWallRoom () : base() {
		this.hasConnectionUp = true;
		this.hasConnectionDown = false;
		this.hasConnectionLeft = true;
		this.hasConnectionRight = true;
		this.numExits = 3;
	}

	public override string getPrefabNameToUse() {
		return "oneWall";
	}
}
