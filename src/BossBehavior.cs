/*
 * Holds the boss's shared state and builds its top-level machine. The boss idles until the player
 * is within 10 units on each axis, then runs the attack machine, then rests. Rest returns to
 * attack after restLength milliseconds, or falls once gummy hits in the right colour order reach
 * attackLength. Each frame refreshes the player reference and then runs the machine. The
 * transition predicates read the boss passed to them, and currentAttackLength is the timer for
 * both attacking and resting.
 */
using UnityEngine;
using System;

public class BossBehavior : MonoBehaviour {
    public int timesHitInARow=0;
	public GameObject sliderHorizontal;
	public GameObject sliderVertical;
	public GameObject ghoulie;
		public string colorCode;
		public GameObject player;
		public HSMachine bossMachine;
		public intVec2 targetLocation;
		public int numAttacksMade;
		public int attackLength;
		public int restLength;
		
		
		/// <summary>
		/// Holds accumulated milliseconds. It is reset when leaving the attack machine, the
		/// attacking state and rest, so each phase counts from zero.
		/// </summary>
		public float currentAttackLength;
		
		 public System.Random rng = new System.Random(DateTime.Now.Millisecond);
		bool checkHit;
	// Use this for initialization
	void Start () {
		 attackLength = 3;
		 restLength = 10000;
		 colorCode = "rgbrg";
		
		State idleState = new IdleState();
		Transition playerRange = new Transition(playerIsInRange, "attack");
		idleState.addTransition(playerRange);
		
		bossMachine = new HSMachine(idleState);
		
		AttackMachine attackMachine = new AttackMachine();
		bossMachine.addState(attackMachine);
		
		RestState resting = new RestState();
		Transition restComplete = new Transition(restGoneLongEnough, "attack");
		Transition fellDown = new Transition(shouldFall, "fall");
		resting.addTransition(restComplete);
		resting.addTransition(fellDown);
		bossMachine.addState(resting);
		
		FallingDown falling = new FallingDown();
		Transition fellTransition = new Transition(fellFarEnough, "attack");
		falling.addTransition(fellTransition);
		bossMachine.addState(falling);
		
		// Entering the machine enters idle, which turns the boss gray.
		bossMachine.entryBehavior(this);
	}
	
	// Update is called once per frame
	void Update () {
			print(animation.Play());
			// This is assigned before the machine runs, so playerIsInRange measures against the
			// current player object.
			player = PathManager.player1;
			print ("updating boss");
			bossMachine.update(this);
			print("current state:  " + bossMachine.currentState.getName());
	}
	
	
	
	public bool playerIsInRange(BossBehavior boss) 
	{ 
		Vector3 distance = (boss.player.transform.position-boss.transform.position);
		return Math.Abs(distance.x)<=10 && Math.Abs(distance.y)<=10 && Math.Abs(distance.z)<=10;
	}
	
    void OnTriggerEnter(Collider collision)
    {  
        if(collision.gameObject.tag == "Gummy"){ 
             // checkHit alternates. A trigger is scored only when checkHit is false, and scoring
             // sets it; the next trigger just clears it, so every other gummy trigger counts.
             if(checkHit == false){ 
               if(collision.gameObject.name == "gummy_r(Clone)"){
                  // The expected colour cycles through colorCode. For example, with "rbg" and two
                  // hits so far, index 2 expects 'g': a green gummy raises the streak to 3, and
                  // any other colour resets it to 0.
                  if(colorCode[timesHitInARow % colorCode.Length] == 'r'){ 
                     timesHitInARow ++;
          }
            else{ 
                 timesHitInARow = 0;
               }
            Network.Destroy(collision.gameObject);
               }
               else if(collision.gameObject.name == "gummy_g(Clone)"){
                  if(colorCode[timesHitInARow % colorCode.Length] == 'g'){ 
                     timesHitInARow ++; 
             }
             else{ 
                 timesHitInARow = 0;
             } 
             Network.Destroy(collision.gameObject);
               }
               else if(collision.gameObject.name == "gummy_b(Clone)"){
                  if(colorCode[timesHitInARow % colorCode.Length] == 'b'){ 
                     timesHitInARow ++;
                 }
                 else{ 
                     timesHitInARow = 0;
                 }
                 Network.Destroy(collision.gameObject);
               }
            checkHit = true;
            } 
             else{ 
                 checkHit = false;
             }  
        }     
   }
   
   
   
   public bool restGoneLongEnough(BossBehavior boss) 
	{ 
		return boss.currentAttackLength>=boss.restLength;
	}
	
	//tranitions for the falling state
	public bool shouldFall(BossBehavior boss) 
	{ 
		return boss.timesHitInARow>=boss.attackLength;
	}
	
	public bool fellFarEnough(BossBehavior boss) 
	{ 
		return boss.transform.position.y<=-4;
	}
	
}
