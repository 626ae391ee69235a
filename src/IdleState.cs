/// <summary>
/// Waiting state that turns the boss gray on entry and leaves only through its transitions.
/// </summary>
public class IdleState : State
{
	public IdleState()
	{
		name = "idle";
	}
	
	public override void entryBehavior(BossBehavior boss)
	{
		boss.renderer.material.color = UnityEngine.Color.gray;
	}
	public override void exitBehavior(BossBehavior boss)
	{
		
	}
	
	public override string update(BossBehavior boss)
	{
		return base.update(boss);
	}
}
