/*
 * Moves a networked enemy one 3-unit room at a time along queues from PathManager.getPath, picking
 * random destinations while idle. A timed mushroom state alters this: the good state steps away
 * from an adjacent player, the bad state repaths toward player1 each tick. Touching a player
 * scatters up to five of the CoinManager's coins through GridCreator, and touching gummies in
 * colorCombo order destroys the ghoulie. intVec2 is the grid cell type with value equality.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;



public class GhoulieBehavior : MonoBehaviour {
	/// <summary>
	/// World units moved per tick on one axis; crossing one 3-unit room takes 120 ticks.
	/// </summary>
	private const float moveSpeed = .025f;
	/// <summary>
	/// World point of the cell being walked to; after Start only x and z change.
	/// </summary>
	private Vector3 nextStepLocation = new Vector3(0,0,0);
	/// <summary>
	/// Current cell derived from position: for non-negative coordinates cell i covers world values
	/// from 3i-1.5 up to 3i+1.5.
	/// </summary>
	private intVec2 gridLocation = new intVec2(0,0);
	private intVec2 destinationLocation = new intVec2(0,0);
	

	Queue<intVec2> pathToFollow = new Queue<intVec2>();

	//	grid Min x  0 max x gridSize -1
	// 	grid Min y 	0 max y gridSize - 1


	System.Random rng = new System.Random(System.DateTime.Now.Second);

	/// <summary>
	/// Mushroom state length in ticks; ticks are more than 16 ms apart, so this lasts at least
	/// about six seconds.
	/// </summary>
	const int mushroomDuration = 360;
	/// <summary>
	/// Three letters drawn from r, g and b in Start; gummies must be touched in this order.
	/// </summary>
	public string colorCombo = "";
	public int step1;
	bool checkHit;

	/// <summary>
	/// Starts true, so a new ghoulie avoids adjacent players until its first countdown runs out.
	/// </summary>
	bool goodMushroom = true;
	bool badMushroom = false;

	int lastTimeInMilliseconds;
	int leftInMushroom = mushroomDuration;


	// Use this for initialization
	void Start () {
	
		// Example: x of 7.4 gives 8.9, truncated to 8, divided by 3 to cell 2.
		this.gridLocation.x = (int)(this.transform.position.x + 1.5) / 3;
		this.gridLocation.y = (int)(this.transform.position.z + 1.5) / 3;

		this.destinationLocation = this.gridLocation;
		// When spawned at a cell centre, as GridCreator does, the arrival test passes on the first
		// tick, so a path is picked at once.
		this.nextStepLocation = new Vector3(this.gridLocation.x * 3, this.transform.position.y, this.gridLocation.y * 3);


		// Reseeded from the cell, so cells whose coordinates XOR alike, such as (2,3) and (3,2),
		// get the same colorCombo.
		rng = new System.Random(this.gridLocation.x ^ this.gridLocation.y);	

		for (int i = 0; i < 3; i ++) {
			int k = rng.Next () % 3;
			
			if (k == 0) {
				colorCombo += "r";
			} else if (k == 1) {
				colorCombo += "g";
			} else {
				colorCombo += "b";
			}
		}
	
	}

	// Update is called once per frame
	void Update () {
		// Only the owning instance moves the ghoulie; other copies do nothing here.
		if (networkView.isMine) {
		
			// Refreshed each frame from the Player-tagged objects; index 1 throws while only one
			// exists, which the catch absorbs.
			PathManager.player1 = GameObject.FindGameObjectsWithTag ("Player") [0];
		
			try {
				print("PLAYAH TOO!");
				PathManager.player2 = GameObject.FindGameObjectsWithTag ("Player") [1];
			} catch {
				print("No player 2 yet");
			}

		
			// Ticks at most once every 16 ms of the clock, whatever the frame rate.
			if (Environment.TickCount - lastTimeInMilliseconds > 16) {
				lastTimeInMilliseconds = Environment.TickCount;
				// One countdown serves both mushroom states; at zero both end and plain wandering
				// resumes.
				leftInMushroom--;
				if (leftInMushroom <= 0) {
					leftInMushroom = 0;
					badMushroom = false;
					goodMushroom = false;
				}

				if (this.badMushroom) {
					this.badMushroomBehavior ();
				}

			

				this.gridLocation.x = (int)(this.transform.position.x + 1.5) / 3;
				this.gridLocation.y = (int)(this.transform.position.z + 1.5) / 3;



				// Within 0.01 on x and z counts as arrival; only then is the next step dequeued or
				// a new path planned.
				if (Math.Abs(this.transform.position.x - this.nextStepLocation.x) <= .01f && Math.Abs(this.transform.position.z - this.nextStepLocation.z) <= .01f) {

					if (this.pathToFollow.Count > 0) {
					
						intVec2 currentStep = pathToFollow.Dequeue ();

					
						// If a player stands in a neighbouring cell, the dequeued step is replaced
						// by an exit pointing away, or by staying put.
						if (this.goodMushroom) {
						
							intVec2 player1Location = new intVec2 (0, 0);
							player1Location.x = (int)(PathManager.player1.transform.position.x + 1.5) / 3;
							player1Location.y = (int)(PathManager.player1.transform.position.z + 1.5) / 3;
						

							intVec2 player2Location = new intVec2(0,0);

							// Without a second player its location copies player1, so the checks
							// below test player1 only.
							if (PathManager.player2 != null) {
								player2Location.x = (int)(PathManager.player2.transform.position.x + 1.5) / 3;
								player2Location.y = (int)(PathManager.player2.transform.position.z + 1.5) / 3;
							} else {
								player2Location = player1Location;
							}


							// Player on the left: prefer the right exit, then up, then down; grid
							// y is world z. The later branches mirror this for below, above and
							// right.
							if (player1Location.x == this.gridLocation.x - 1 && player1Location.y == this.gridLocation.y || player2Location.x == this.gridLocation.x - 1 && player2Location.y == this.gridLocation.y) { 
							
								if (PathManager.rooms[this.gridLocation.x, this.gridLocation.y].hasConnectionRight) {
									currentStep = new intVec2 (this.gridLocation.x + 1, this.gridLocation.y);
								} else if (PathManager.rooms[this.gridLocation.x, this.gridLocation.y].hasConnectionUp) {
									currentStep = new intVec2 (this.gridLocation.x, this.gridLocation.y + 1);
								} else if (PathManager.rooms[this.gridLocation.x, this.gridLocation.y].hasConnectionDown) {
									currentStep = new intVec2 (this.gridLocation.x, this.gridLocation.y - 1);
								} else {
									currentStep = new intVec2 (this.gridLocation.x, this.gridLocation.y);
								}

								// Clearing the queue makes the next arrival plan a fresh random
								// path.
								pathToFollow.Clear ();

							} else if (player1Location.x == this.gridLocation.x && player1Location.y == this.gridLocation.y - 1  || player2Location.x == this.gridLocation.x && player2Location.y == this.gridLocation.y - 1) {
							
								if (PathManager.rooms[this.gridLocation.x, this.gridLocation.y].hasConnectionUp) {
									currentStep = new intVec2 (this.gridLocation.x, this.gridLocation.y + 1);
								} else if (PathManager.rooms[this.gridLocation.x, this.gridLocation.y].hasConnectionRight) {
									currentStep = new intVec2 (this.gridLocation.x + 1, this.gridLocation.y);
								} else if (PathManager.rooms[this.gridLocation.x, this.gridLocation.y].hasConnectionLeft) {
									currentStep = new intVec2 (this.gridLocation.x - 1, this.gridLocation.y);
								} else {
									currentStep = new intVec2 (this.gridLocation.x, this.gridLocation.y);
								}

								pathToFollow.Clear ();

							} else if (player1Location.x == this.gridLocation.x && player1Location.y == this.gridLocation.y + 1 || player2Location.x == this.gridLocation.x && player2Location.y == this.gridLocation.y + 1) {
							
								if (PathManager.rooms[this.gridLocation.x, this.gridLocation.y].hasConnectionDown) {
									currentStep = new intVec2 (this.gridLocation.x, this.gridLocation.y - 1);
								} else if (PathManager.rooms[this.gridLocation.x, this.gridLocation.y].hasConnectionRight) {
									currentStep = new intVec2 (this.gridLocation.x + 1, this.gridLocation.y);
								} else if (PathManager.rooms[this.gridLocation.x, this.gridLocation.y].hasConnectionLeft) {
									currentStep = new intVec2 (this.gridLocation.x - 1, this.gridLocation.y);
								} else {
									currentStep = new intVec2 (this.gridLocation.x, this.gridLocation.y);
								}

								pathToFollow.Clear ();

							} else if (player1Location.x == this.gridLocation.x + 1 && player1Location.y == this.gridLocation.y || player2Location.x == this.gridLocation.x + 1 && player2Location.y == this.gridLocation.y) { 
							
								if (PathManager.rooms[this.gridLocation.x, this.gridLocation.y].hasConnectionLeft) {
									currentStep = new intVec2 (this.gridLocation.x - 1, this.gridLocation.y);
								} else if (PathManager.rooms[this.gridLocation.x, this.gridLocation.y].hasConnectionUp) {
									currentStep = new intVec2 (this.gridLocation.x, this.gridLocation.y + 1);
								} else if (PathManager.rooms[this.gridLocation.x, this.gridLocation.y].hasConnectionDown) {
									currentStep = new intVec2 (this.gridLocation.x, this.gridLocation.y - 1);
								} else {
									currentStep = new intVec2 (this.gridLocation.x, this.gridLocation.y);
								}
							
								pathToFollow.Clear ();
							}
						}




						this.nextStepLocation.x = currentStep.x * 3;
						this.nextStepLocation.z = currentStep.y * 3;


					} else {
					
						// Draws random cells from 0 to 9 on each axis until getPath returns a
						// non-empty queue.
						while (this.pathToFollow.Count == 0) {
							this.destinationLocation = new intVec2(rng.Next() % 10, rng.Next() % 10);
							this.pathToFollow = PathManager.getPath (this.gridLocation, this.destinationLocation, true);
						}

						intVec2 currentStep = this.pathToFollow.Dequeue ();

						this.nextStepLocation.x = currentStep.x * 3;
						this.nextStepLocation.z = currentStep.y * 3;
					
					}
			
				}



			
			
			
			
			
			
				// x is settled before z, one axis per tick, and the ghoulie turns to face its
				// direction of travel.
				if (this.nextStepLocation.x - this.transform.position.x >= .01f) {
					transform.forward = new Vector3 (1, 0, 0);
					this.transform.position = new Vector3 (this.transform.position.x + moveSpeed, this.transform.position.y, this.transform.position.z);
				} else if (this.nextStepLocation.x - this.transform.position.x <= -.01f) {
					transform.forward = new Vector3 (-1, 0, 0);
					this.transform.position = new Vector3 (this.transform.position.x - moveSpeed, this.transform.position.y, this.transform.position.z);
				} else if (this.nextStepLocation.z - this.transform.position.z <= -.01f) {
					transform.forward = new Vector3 (0, 0, -1);
					this.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z - moveSpeed);
				} else if (this.nextStepLocation.z - this.transform.position.z >= .01f) {
					transform.forward = new Vector3 (0, 0, 1);
					this.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z + moveSpeed);
				}
			}
		}
	}

	/// <summary>
	/// Only the owner enters the bad state; the countdown restarts at full length.
	/// </summary>
	public void badMushroomEaten() {
		if (this.networkView.isMine) {
			this.badMushroom = true;
			this.leftInMushroom = mushroomDuration;
		}
	}


	/// <summary>
	/// Repaths from the current cell to player1's cell and discards the first queued entry.
	/// </summary>
	private void badMushroomBehavior() {
		if (this.networkView.isMine) {
			this.gridLocation.x = (int)(this.transform.position.x + 1.5) / 3;
			this.gridLocation.y = (int)(this.transform.position.z + 1.5) / 3;


			intVec2 player1Location = new intVec2(0,0);

			player1Location.x = (int)(PathManager.player1.transform.position.x + 1.5) / 3;
			player1Location.y = (int)(PathManager.player1.transform.position.z + 1.5) / 3;


			this.destinationLocation = player1Location;

			this.pathToFollow = PathManager.getPath (this.gridLocation, this.destinationLocation, true);

			this.pathToFollow.Dequeue ();
		}
	}

	public void goodMushroomEaten() {
		this.goodMushroom = true;
		this.leftInMushroom = mushroomDuration;
		print ("good shrooms");
	}

	/// <summary>
	/// Example: 7 coins leaves 2 and drops 5 into the maze; 3 coins drops all 3 and leaves 0.
	/// </summary>
	void OnTriggerEnter(Collider collision) {
		if (networkView.isMine && collision.gameObject.tag == "Player") {

			if (GameObject.Find ("CoinManager(Clone)").GetComponent<CoinManager> ().numCoins > 4) {
				GameObject.Find ("CoinManager(Clone)").GetComponent<CoinManager> ().numCoins = GameObject.Find ("CoinManager(Clone)").GetComponent<CoinManager> ().numCoins - 5;
				GameObject.Find ("MainSceneObjectToSpawn").GetComponent<GridCreator> ().dropCoins (5);
			} else {
				GameObject.Find ("MainSceneObjectToSpawn").GetComponent<GridCreator> ().dropCoins (GameObject.Find ("CoinManager(Clone)").GetComponent<CoinManager> ().numCoins);
				GameObject.Find ("CoinManager(Clone)").GetComponent<CoinManager> ().numCoins = 0;
			}
		}


		// Unlike the coin branch, gummy handling does not check ownership.
		if (collision.gameObject.tag == "Gummy") {
			// Handled and skipped contacts alternate: a handled one sets checkHit and the next
			// only clears it.
			if(checkHit != true)	{
				if (collision.gameObject.name == "gummy_r(Clone)") {
					print("hit red");
					// A match advances step1 and destroys the gummy on the network; a wrong color
					// restarts the sequence.
					if(colorCombo.Substring(step1,1) == "r")	{
						step1 ++;
						Network.Destroy (collision.gameObject);
						print("and step");
					}else	{
						step1 = 0;
						print("wrong color");
					}
				} else if (collision.gameObject.name == "gummy_g(Clone)") {
					print("hit green");
					if(colorCombo.Substring(step1,1) == "g")	{
						step1 ++;
						Network.Destroy (collision.gameObject);
						print("and step");
					}else	{
						step1 = 0;
						print("wrong color");
					}
				} else if (collision.gameObject.name == "gummy_b(Clone)") {
					print("hit blue");
					if(colorCombo.Substring(step1,1) == "b")	{
						step1 ++;
						Network.Destroy (collision.gameObject);
						print("and step");
					}else	{
						step1 = 0;
						print("wrong color");
					}
				}
				// After three correct gummies in a row, the ghoulie's buffered RPCs are removed
				// and it is destroyed over the network.
				if(step1 >=3)	{
					Network.RemoveRPCs (this.networkView.viewID);
					Network.Destroy (this.gameObject);

					this.goodMushroomEaten ();
					step1 = 0;
					print("this ghoulie runs");
				}
				print (step1);
				checkHit = true;
			}else	{
				checkHit = false;
			}
		}
	}
}


public class intVec2 {

	public int x;
	public int y;

	public intVec2(int x, int y) {
		this.x = x;
		this.y = y;
	}

	/// <summary>
	/// Value equality on x and y, so separate instances of the same cell compare equal.
	/// </summary>
	public override bool Equals(System.Object obj) {
		// If parameter is null return false.
		if (obj == null)
		{
			return false;
		}
		
		// If parameter cannot be cast to intVec2 return false.
		intVec2 p = obj as intVec2;
		if (p == null)
		{
			return false;
		}
		
		// Return true if the fields match:
		return (x == p.x) && (y == p.y);
	}

	
	/// <summary>
	/// Equal vectors share a hash; unequal ones may collide, for example (1,2) and (2,1) both give
	/// 3.
	/// </summary>
	public override int GetHashCode() {
	
		return x ^ y;
	}
}
