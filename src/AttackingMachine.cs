/*
 * Runs the boss's attack as a nested state machine. The boss rises until its y reaches 6, then
 * fires one pair of coloured laser sliders per step until numAttacksMade reaches attackLength,
 * then sinks until y is 1 or less. The final "rest" target is not one of this machine's states, so
 * the name is handed up to the enclosing machine. AttackingState times itself from per-frame clock
 * differences and a frame counter, and it shares numAttacksMade, currentAttackLength and colorCode
 * with the boss.
 */
using UnityEngine;
using System;

public class AttackMachine : HSMachine
{
	private State startState;
	public AttackMachine(): base() {
		name = "attack";
		
		State movingInto = new MovingIntoAttackPosition();
		Transition goAttack = new Transition(atAttackHeight, "attack");
		movingInto.addTransition(goAttack);
		addState(movingInto);
		currentState = movingInto;
		startState = movingInto;
		
		State attacking = new AttackingState();
		Transition goMoveBack = new Transition(attackGoneLongEnough, "moveBack");
		attacking.addTransition(goMoveBack);
		
		State movingBackFromAttack = new MovingBackFromAttack();
		Transition goRest = new Transition(atNormalHeight, "rest");
		movingBackFromAttack.addTransition(goRest);
		
		addState(attacking);
		addState(movingBackFromAttack);
	}
	public override void entryBehavior(BossBehavior boss)
	{
		// Resetting to the first state makes every re-entry, whether from rest or after a fall,
		// start by rising again instead of resuming where the last attack stopped.
		currentState = startState;
		base.entryBehavior(boss);
	}
	public override void exitBehavior(BossBehavior boss)
	{
		boss.currentAttackLength = 0;
		base.exitBehavior(boss);
	}
	public bool atAttackHeight(BossBehavior boss) 
	{ 
		return boss.transform.position.y>=6;
	}
	public bool attackGoneLongEnough(BossBehavior boss) 
	{ 
		return boss.numAttacksMade>=boss.attackLength;
	}
	
	public bool atNormalHeight(BossBehavior boss) { return boss.transform.position.y<=1;}
}

public class AttackingState : State{
	 
	int lastUpdateTime=0;
	int lastSpawnTime=0;
	 
	int frameCount=0;
	  
	public AttackingState() {
		name = "attack";
	}
	  
	  
	public override void entryBehavior(BossBehavior boss)
	{
		boss.numAttacksMade = 0;
		boss.currentAttackLength=0;
	}
	public override void exitBehavior(BossBehavior boss)
	{
		boss.renderer.material.color = Color.red;
		boss.numAttacksMade=0;
		boss.currentAttackLength = 0;
	}
	  
	public override string update (BossBehavior boss)
	{
		  
		int currentTime = DateTime.Now.Millisecond;
		boss.currentAttackLength+= Math.Abs(lastUpdateTime - currentTime);
		  
		// A pair spawns only after more than 100 frames and a millisecond difference above 100,
		// which spaces the pairs apart.
		if(frameCount>100 && Math.Abs(lastSpawnTime-currentTime)>100)
		{
			// Each coordinate is 0, 1 or 2. The column lands at x = (x-1)*3-30, giving -33, -30 or
			// -27, and the row lands at z = (y-1)*3, giving -3, 0 or 3.
			boss.targetLocation = new intVec2((boss.rng.Next()%3),(boss.rng.Next()%3));
			GameObject newLaserColumn = (GameObject)Network.Instantiate(boss.sliderVertical, new Vector3((boss.targetLocation.x-1)*3-30,0.25f,-4), Quaternion.identity,0);
			GameObject newLaserRow = (GameObject)Network.Instantiate (boss.sliderHorizontal, new Vector3(-26,0.25f, (boss.targetLocation.y-1)*3), Quaternion.identity,0);
			
			// The index stays below colorCode's length, which equals attackLength, because the
			// moveBack transition is checked in the same update right after each increment.
			if(boss.colorCode[boss.numAttacksMade]=='r'){
				newLaserColumn.renderer.material.color = Color.red;
				newLaserRow.renderer.material.color = Color.red;
			}else if(boss.colorCode[boss.numAttacksMade]=='g'){
				newLaserColumn.renderer.material.color = Color.green;
				newLaserRow.renderer.material.color = Color.green;
			}else{
				newLaserColumn.renderer.material.color = Color.blue;
				newLaserRow.renderer.material.color = Color.blue;
			}
			lastSpawnTime = currentTime;
			frameCount=0;
			boss.numAttacksMade++;
		}
		  
		lastUpdateTime = currentTime;
		  
		frameCount++;
		return base.update (boss);
	}
}
