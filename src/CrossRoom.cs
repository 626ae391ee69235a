/*
 * Grid room open on all four sides, drawn with the openRoom prefab.
 */
using UnityEngine;

public class CrossRoom : GridRoom {

	public CrossRoom () : base() {
		this.hasConnectionUp = true;
		this.hasConnectionDown = true;
		this.hasConnectionLeft = true;
		this.hasConnectionRight = true;
		this.numExits = 4;
	}

	public override string getPrefabNameToUse() {

		return "openRoom";
	}

}
