/*
 * A hierarchical state machine in which a machine is itself a state. Each update runs the current
 * state, whose first true transition names a target. The machine exits the current state and
 * enters the state with that name if it holds one; otherwise it passes the name up so an enclosing
 * machine can switch.
 */
using System;
using System.Collections.Generic;

public class HSMachine : State
{

	public State currentState;
	protected List<State> allStates = new List<State>();
	
	public HSMachine(State startingState)
	{
		currentState = startingState;
		allStates.Add(startingState);
	}
	
	protected HSMachine()
	{
	}
	
	public override string update(BossBehavior boss)
	{
		if(currentState != null)
		{
			string end = currentState.update(boss);
			if(end!=null)//if transition didn't work, end==null
			{
				currentState.exitBehavior(boss);
				// For example, the attack machine's moveBack returns "rest". The attack machine
				// has no such state, so it returns "rest", and the top machine exits the attack
				// machine and enters rest.
				for(int i=0;i<allStates.Count;++i)
				{
					if(allStates[i].getName().Equals(end))
					{
						currentState = allStates[i];
						currentState.entryBehavior(boss);
						
						return null;
					}
				}
			}
			return end;
		}
		return null;
	}
	
	public override void entryBehavior(BossBehavior boss) 
	{
		currentState.entryBehavior(boss);

	}
	
	public override void exitBehavior(BossBehavior boss)
	{
		//nothing happens here
	}
	
	public void addState(State newState)
	{
		allStates.Add(newState);
	}
	
}


public abstract class State
{
	protected string name;
	private List<Transition> transitions = new List<Transition>();
	
	protected State(){}
	
	public virtual string update(BossBehavior boss)
	{		
		// Transitions are tested in the order they were added, so the earlier one wins when
		// several hold.
		for(int i=0;i<transitions.Count;++i)
		{
			if(transitions[i].checkTransition(boss))
			{
				UnityEngine.Debug.Log(transitions[i].endState + "\n");
				return transitions[i].endState;
			}
		}
		return null;
	}
	public abstract void entryBehavior(BossBehavior boss);
	public abstract void exitBehavior(BossBehavior boss);
	
	public void addTransition(Transition newTrans)
	{
		transitions.Add(newTrans);
	}
	
	public string getName()
	{
		return name;
	}
}


public class Transition
{
	public delegate bool transitionDelegate(BossBehavior boss);
	public transitionDelegate transitionFunction;
	
	public string endState;
	
	public Transition(transitionDelegate transitionFunction, string endState)
	{
		this.transitionFunction = transitionFunction;
		this.endState = endState;
	}
	
	public bool checkTransition(BossBehavior boss)
	{
		return transitionFunction(boss);
	}
}
