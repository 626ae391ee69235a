/// <summary>
/// Two top-level boss states. Falling sinks the boss 0.1 per frame until its transition fires, and
/// each entry raises attackLength by one and clears the hit streak. Rest adds elapsed TickCount
/// milliseconds to currentAttackLength.
/// </summary>
public class FallingDown:State
{
	public FallingDown()
	{
		name = "fall";
	}
	public override void entryBehavior(BossBehavior boss)
	{
		boss.renderer.material.color = UnityEngine.Color.yellow;
		boss.attackLength++;
		boss.timesHitInARow = 0;
		UnityEngine.Debug.Log("WHYYY");
	}
	public override void exitBehavior(BossBehavior boss)
	{
		// Starting from 3, the sixth fall raises attackLength to 9, so leaving that fall removes
		// the boss.
		if (boss.attackLength > 8)
			UnityEngine.Network.Destroy(boss.gameObject);
	}
	
	public override string update (BossBehavior boss)
	{
		boss.transform.position = new UnityEngine.Vector3(boss.transform.position.x, boss.transform.position.y - .1f, boss.transform.position.z);
		return base.update (boss);
	}
}

public class RestState : State{
	
	int lastUpdateTime=0;
	public RestState() {
		name = "rest";
	}
	
	public override void entryBehavior(BossBehavior boss)
	{
		boss.renderer.material.color = UnityEngine.Color.gray;
		// The time is taken on entry so that the first update counts only the time spent resting.
		lastUpdateTime = System.Environment.TickCount;
	}
	public override void exitBehavior(BossBehavior boss)
	{
		boss.currentAttackLength = 0;
	}
	
	/// <summary>
	/// Rest time adds up the milliseconds that pass, checked against restLength 10000.
	/// </summary>
	public override string update (BossBehavior boss)
	{
		int currentTime = System.Environment.TickCount;
		boss.currentAttackLength+= currentTime - lastUpdateTime;
		lastUpdateTime = currentTime;
		
		
		return base.update (boss);
	}
}
