/*
 * A grid room with exits only upward and to the left, drawn with the twoWall prefab.
 */
using UnityEngine;

public class TwoWallRoom : GridRoom {
	public TwoWallRoom(){
        hasConnectionUp = true;
        hasConnectionDown = false;
        hasConnectionLeft = true;
        hasConnectionRight = false;
        numExits = 2;

	}
	public override string getPrefabNameToUse(){
		return "twoWall";
	}
}
