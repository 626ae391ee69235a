/*
 * Base class for maze cells: four door flags, an exit count, and a prefab rotation that
 * rotateClockwise keeps in step with the doors.
 */
using UnityEngine;

public abstract class GridRoom {

	public bool hasConnectionUp,
				hasConnectionDown,
				hasConnectionLeft,
				hasConnectionRight;

	public int numExits;

	Quaternion rotationOfPrefab = Quaternion.identity;

	/// <summary>
	/// Turns the doors a quarter clockwise, so the left door becomes up and up becomes right, and
	/// adds 90 degrees about y.
	/// </summary>
	public void rotateClockwise() {
		bool rot = hasConnectionUp;
		hasConnectionUp = hasConnectionLeft;
		hasConnectionLeft = hasConnectionDown;
		hasConnectionDown = hasConnectionRight;
		hasConnectionRight = rot;

		rotationOfPrefab *= Quaternion.Euler (0, 90, 0);
	}

	public Quaternion getRotation() {
		return rotationOfPrefab;
	}

	public virtual string getPrefabNameToUse() {
		return string.Empty;
	}

	// Update is called once per frame
	void Update () {
	
	}


}
