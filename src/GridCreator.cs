/*
 * Builds a 10 by 10 maze on the owning host, opens a server and spawns everything through the
 * network. Start repeatedly fills the grid with room variants whose doors match their neighbours,
 * flood-fills from (0,0), and keeps a layout once enough cells are reachable, nulling the rest. It
 * then spawns a prefab, a coin and sometimes a mushroom or ghoulie for each kept room, plus the
 * player, texts and managers, and hands the grid to PathManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GridCreator : MonoBehaviour {
	// size of the board

	private const int xLengthOfMaze = 10;
	private const int zLengthOfMaze = 10;
	/// <summary>
	/// Minimum number of cells out of 100 that must be reachable for a layout to be kept.
	/// </summary>
	private const int numRoomsRequired = 50;
	private const int seed = 0;
	private const float xScale = 3;
	private const float zScale = 3;

	GridRoom[,] rooms = new GridRoom[xLengthOfMaze, zLengthOfMaze];
	/// <summary>
	/// Flood-fill marks set by testConnections; they are cleared only when a layout is rejected.
	/// </summary>
	bool[,] reachableRooms = new bool[xLengthOfMaze,zLengthOfMaze];
	List< GridRoom > allRoomsAvailable = new List<GridRoom>();
	private const int startingXPos = 5;
	private const int startingZPos = 5;
	
	bool networked = false;
	
	bool isSetup = false;


	System.Random rng = new System.Random(DateTime.Now.Second);

	public GameObject openRoom;
	public GameObject oneWall;
	public GameObject twoWall;
	public GameObject threeWall;
	public GameObject hall;

	public GameObject player;

	public GameObject ghoulie;
	public GameObject mushroom;


	public GameObject coin;
	public GameObject ghoulieText;
	public GameObject coinText;
	public GameObject statusText;


	/// <summary>
	/// Running exit balance used while filling the grid; it carries over between attempts.
	/// </summary>
	int numExits = 0;

	public GameObject coinManager;
	public GameObject mushManager;

	// Use this for initialization
	void Start () {
		// Non-owner copies disable themselves and build nothing.
		if (!this.networkView.isMine) {
			this.enabled = false;
			return;
		}



		// Opens a server for up to 10 connections; networked then routes every create call through
		// Network.Instantiate.
		Network.InitializeServer (10, 25000);
		networked = true;
		
		// Index 0 must stay the CrossRoom, because it is the fallback when no variant fits.
		allRoomsAvailable.Add (new CrossRoom ());
		allRoomsAvailable.Add (new HallRoom ());
		allRoomsAvailable.Add (new OneWallRoom ());
		allRoomsAvailable.Add (new TwoWallRoom ());
		allRoomsAvailable.Add (new ThreeWallRoom ());
		
		// Each rotated copy is a new instance, since rotateClockwise changes the room it is called
		// on; the list ends with 15 variants.
		GridRoom rotatedHallRoom = new HallRoom ();
		rotatedHallRoom.rotateClockwise ();
		allRoomsAvailable.Add (rotatedHallRoom);
		GridRoom rotatedOneWallRoom = new OneWallRoom ();
		rotatedOneWallRoom.rotateClockwise ();
		allRoomsAvailable.Add (rotatedOneWallRoom);
		GridRoom rotatedTwoWallRoom = new TwoWallRoom ();
		rotatedTwoWallRoom.rotateClockwise ();
		allRoomsAvailable.Add (rotatedTwoWallRoom);
		GridRoom rotatedThreeWallRoom = new ThreeWallRoom ();
		rotatedThreeWallRoom.rotateClockwise ();
		allRoomsAvailable.Add (rotatedThreeWallRoom);
		GridRoom rotatedOneWallRoom2 = new OneWallRoom ();
		rotatedOneWallRoom2.rotateClockwise ();
		rotatedOneWallRoom2.rotateClockwise ();
		allRoomsAvailable.Add (rotatedOneWallRoom2);
		GridRoom rotatedTwoWallRoom2 = new TwoWallRoom ();
		rotatedTwoWallRoom2.rotateClockwise ();
		rotatedTwoWallRoom2.rotateClockwise ();
		allRoomsAvailable.Add (rotatedTwoWallRoom2);
		GridRoom rotatedThreeWallRoom2 = new ThreeWallRoom ();
		rotatedThreeWallRoom2.rotateClockwise ();
		rotatedThreeWallRoom2.rotateClockwise ();
		allRoomsAvailable.Add (rotatedThreeWallRoom2);
		GridRoom rotatedOneWallRoom3 = new OneWallRoom ();
		rotatedOneWallRoom3.rotateClockwise ();
		rotatedOneWallRoom3.rotateClockwise ();
		rotatedOneWallRoom3.rotateClockwise ();
		allRoomsAvailable.Add (rotatedOneWallRoom3);
		GridRoom rotatedTwoWallRoom3 = new TwoWallRoom ();
		rotatedTwoWallRoom3.rotateClockwise ();
		rotatedTwoWallRoom3.rotateClockwise ();
		rotatedTwoWallRoom3.rotateClockwise ();
		allRoomsAvailable.Add (rotatedTwoWallRoom3);
		GridRoom rotatedThreeWallRoom3 = new ThreeWallRoom ();
		rotatedThreeWallRoom3.rotateClockwise ();
		rotatedThreeWallRoom3.rotateClockwise ();
		rotatedThreeWallRoom3.rotateClockwise ();
		allRoomsAvailable.Add (rotatedThreeWallRoom3);
		
		
		while (!isSetup) {
		
			// The origin is set to the once-rotated two-wall variant on every attempt.
			rooms [0, 0] = rotatedTwoWallRoom;
			// i is the x column and j the z row; cells fill column by column, so the left (i-1)
			// and lower (j-1) neighbours are already set.
			for (int i = 0; i < xLengthOfMaze; i++) {
			
				for (int j = 0; j < zLengthOfMaze; j++) {
				
					if (i == 0 && j == 0) {
						continue;
					}


					List<GridRoom> acceptableRooms = new List<GridRoom>();
				
					// Interior case: the candidate's left door must match the left neighbour's
					// right door, and its down door the lower neighbour's up door.
					if (j > 0) {
						if (i > 0) {
							for(int k = 0; k < allRoomsAvailable.Count; k ++) {
								if(allRoomsAvailable[k].hasConnectionLeft == rooms[i - 1, j].hasConnectionRight
								   && allRoomsAvailable[k].hasConnectionDown == rooms[i, j - 1].hasConnectionUp) {
									// On the last column or row, variants that open outward past
									// the grid are skipped.
									if(i >= 9 && allRoomsAvailable[k].hasConnectionRight) {
											continue;	
									}else if(j >= 9 && allRoomsAvailable[k].hasConnectionUp) {
											continue;
										}
									// At a balance of 1 or less only variants with two or more
									// exits qualify; each accepted candidate, not only the one
									// picked, adds its exits minus 2, so a balance of 0 and a
									// three-exit candidate give 1.
									if(this.numExits > 1) {
										acceptableRooms.Add(allRoomsAvailable[k]);
										this.numExits = this.numExits + allRoomsAvailable[k].numExits - 2;
									} else {
										if(allRoomsAvailable[k].numExits >= 2) {
											acceptableRooms.Add(allRoomsAvailable[k]);
											this.numExits = this.numExits + allRoomsAvailable[k].numExits - 2;
										}
									}
									
								}
							}
						} else {
							// First column: the candidate also needs no left door.
							for(int k = 0; k < allRoomsAvailable.Count; k ++) {
								if(allRoomsAvailable[k].hasConnectionDown == rooms[i, j - 1].hasConnectionUp
								   && !allRoomsAvailable[k].hasConnectionLeft) {
									if(i >= 9 && allRoomsAvailable[k].hasConnectionRight) {
										continue;	
									}else if(j >= 9 && allRoomsAvailable[k].hasConnectionUp) {
										continue;
									}
									if(this.numExits > 1) {
										acceptableRooms.Add(allRoomsAvailable[k]);
										this.numExits = this.numExits + allRoomsAvailable[k].numExits - 2;
									} else {
										if(allRoomsAvailable[k].numExits >= 2) {
											acceptableRooms.Add(allRoomsAvailable[k]);
											this.numExits = this.numExits + allRoomsAvailable[k].numExits - 2;
										}
									}
								}
							}
						}
					} else {
						// Bottom row: the candidate also needs no down door.
						for(int k = 0; k < allRoomsAvailable.Count; k ++) {
							if(allRoomsAvailable[k].hasConnectionLeft == rooms[i - 1, j].hasConnectionRight
							   && !allRoomsAvailable[k].hasConnectionDown) {
								if(i >= 9 && allRoomsAvailable[k].hasConnectionRight) {
									continue;	
								}else if(j >= 9 && allRoomsAvailable[k].hasConnectionUp) {
									continue;
								}
								if(numExits > 1) {
									acceptableRooms.Add(allRoomsAvailable[k]);
									this.numExits = this.numExits + allRoomsAvailable[k].numExits - 2;
								} else {
									if(allRoomsAvailable[k].numExits >= 2) {
										acceptableRooms.Add(allRoomsAvailable[k]);
										this.numExits = this.numExits + allRoomsAvailable[k].numExits - 2;
									}
								}
							}
						}
					}
				
					// Without a fitting candidate the four-way CrossRoom is used, even on an edge
					// cell.
					if(acceptableRooms.Count > 0) {
						rooms[i, j] = acceptableRooms[rng.Next() % acceptableRooms.Count];
					} else {
						rooms[i, j] = allRoomsAvailable[0];
					}
				}
				
			}
		
			int numOfReachableTiles;
			// An exit that leads off the grid makes the array access throw; the catch scores that
			// layout 0 so it is regenerated.
			try {
				numOfReachableTiles = testConnections(0,0);
			} catch {
				numOfReachableTiles = 0;
			}
		
		
			// Runs on every attempt; a rejected layout is fully rewritten by the next pass.
			clearUnneededRooms();
		
			if (numOfReachableTiles >= numRoomsRequired) {
				isSetup = true;
			} else {
				resetConnections();
			}
			}

		// Only non-null rooms, those reachable from (0,0), get prefabs and pickups.
		for (int i = 0; i < xLengthOfMaze; i++) {
			for (int j = 0; j < zLengthOfMaze; j++) {
				if(rooms[i, j] != null) {
					String prefab = rooms[i, j].getPrefabNameToUse();
					if(prefab != null) {
						// An empty or unknown prefab name, as the GridRoom base returns, falls
						// back to threeWall.
						switch (prefab) {
						case "openRoom":
							create (openRoom, new Vector3 (i * xScale, 0, j * zScale), rooms [i, j].getRotation ());
							break;
						case "hall":
							create (hall, new Vector3 (i * xScale, 0, j * zScale), rooms [i, j].getRotation ());
							break;
						case "oneWall":
							create (oneWall, new Vector3 (i * xScale, 0, j * zScale), rooms [i, j].getRotation ());
							break;
						case "twoWall":
							create (twoWall, new Vector3 (i * xScale, 0, j * zScale), rooms [i, j].getRotation ());
							break;
						case "threeWall":
							create (threeWall, new Vector3 (i * xScale, 0, j * zScale), rooms [i, j].getRotation ());
							break;
						default:
							create (threeWall, new Vector3 (i * xScale, 0, j * zScale), rooms [i, j].getRotation ());
							break;
						} 
					} else {
						create (threeWall, new Vector3 (i * xScale, 0, j * zScale), rooms [i, j].getRotation ());
					}
					// Every kept room gets one coin at height 1; the mushroom and the ghoulie each
					// use a separate draw of about one in ten.
					create (coin, new Vector3 (i * xScale, 1, j * zScale), Quaternion.identity);
					if (rng.Next() % 10 == 1) {
						create (mushroom, new Vector3 (i * xScale, 0.25f, j * zScale), Quaternion.identity);
					}
					if (rng.Next() % 10 == 2) {
						create (ghoulie, new Vector3 (i * xScale, .25f, j * zScale), Quaternion.identity);
					}
				}
			}
		}
		

		// The player is spawned above the origin room and passed to PathManager with the finished
		// grid.
		PathManager.setUp (xLengthOfMaze, zLengthOfMaze, rooms, this.create (player, new Vector3 (0, 2, 0), Quaternion.identity));

		// name, position, rotation
		this.create (ghoulieText, new Vector3 (0.5f, .5f, 0), Quaternion.identity);
		this.create (statusText, new Vector3 (0.5f, .5f, 0), Quaternion.identity);
		this.create (coinText, new Vector3 (0.5f, .5f, 0), Quaternion.identity);
	
		create (coinManager, new Vector3(0f,0f, 0f), Quaternion.identity);
		create (mushManager, new Vector3 (0f,0f,0f), Quaternion.identity);
		
		
	}


	/// <summary>
	/// Depth-first flood fill that marks a cell before recursing, so each cell counts once; a
	/// straight hall of three cells from (0,0) returns 3.
	/// </summary>
	private int testConnections(int x, int z) {
		
		int numOfRooms = 1;
		reachableRooms[x,z] = true;
		
		if (rooms[x, z].hasConnectionDown && !reachableRooms[x, z - 1]) {			
			numOfRooms += testConnections (x, z - 1);
		}
		if (rooms [x, z].hasConnectionUp && !reachableRooms [x, z + 1]) {
			numOfRooms += testConnections (x, z + 1);
		}
		if (rooms [x, z].hasConnectionLeft && !reachableRooms [x - 1, z]) {
			numOfRooms += testConnections (x - 1, z);
		}
		if (rooms [x, z].hasConnectionRight && !reachableRooms [x + 1, z]) {
			numOfRooms += testConnections (x + 1, z);
		}
		return numOfRooms;
	}
	
	/// <summary>
	/// Nulls every cell that the last flood fill did not reach.
	/// </summary>
	private void clearUnneededRooms() {
		for(int i = 0; i < xLengthOfMaze; i ++) {
			for(int j = 0; j < zLengthOfMaze; j ++) {
				if(!reachableRooms[i,j]) {
					rooms[i,j] = null;
				}
				
			}
		}
	}

	private void resetConnections() {
		for(int i = 0; i < xLengthOfMaze; i ++) {
			for(int j = 0; j < zLengthOfMaze; j ++) {
				reachableRooms[i,j] = false;
				
			}
		}
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Respawns coins only in rooms that exist; callers take the coins off the manager's count.
	/// </summary>
	public void dropCoins (int numCoins) {
		// Picks random cells until it hits existing rooms and places each coin within half a unit
		// of the room centre; one room can get several coins, and zero or fewer coins drops
		// nothing.
		while (numCoins > 0) {
			intVec2 location = new intVec2(rng.Next() % xLengthOfMaze, rng.Next() % zLengthOfMaze);
			if(rooms[location.x, location.y] != null) {
				numCoins--;
				this.create (coin, new Vector3 (location.x * xScale + UnityEngine.Random.Range(-.5f, .5f), 1, location.y * zScale + UnityEngine.Random.Range(-.5f, .5f)), Quaternion.identity);
			}
		}
		
	}

	/// <summary>
	/// Non-owner copies are disabled but still instantiate. Once Start has opened the server, the
	/// object spawns for all peers in group 0; before that it spawns only locally.
	/// </summary>
	public GameObject create(GameObject go, Vector3 position, Quaternion rotation) {
		if (!this.networkView.isMine) {
			this.enabled = false;
		}
		if (this.networked) {
			return (GameObject) Network.Instantiate (go, position, rotation, 0);
		}
		else {
			return (GameObject) Instantiate (go, position, rotation);
		}
	}

}
