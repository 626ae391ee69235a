/*
 * A grid room whose only exit is to the left, drawn with the threeWall prefab.
 */
using UnityEngine;

public class ThreeWallRoom : GridRoom {
	public ThreeWallRoom(){
		hasConnectionUp = false;
		hasConnectionDown = false;
		hasConnectionLeft = true;
		hasConnectionRight = false;
        numExits = 1;
	}
	public override string getPrefabNameToUse(){
		return "threeWall";
	}

}
