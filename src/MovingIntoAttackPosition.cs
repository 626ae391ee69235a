/// <summary>
/// Raises the boss 0.1 per frame toward attack height. On entry it turns the boss red and builds a
/// fresh colorCode of attackLength random letters.
/// </summary>
public class MovingIntoAttackPosition : State
{
	
	public MovingIntoAttackPosition(): base()
	{
		name = "movingToAttack";
	}
	
	public override void entryBehavior(BossBehavior boss)
	{
		boss.renderer.material.color = UnityEngine.Color.red;
		boss.colorCode = string.Empty;
		for(int i = 0; i<boss.attackLength; i++){
			// rng.Next() is non-negative, so the remainder is 0, 1 or 2, which maps to r, b and g.
			int rgb = boss.rng.Next()%3;
			if(rgb ==0)
				boss.colorCode += "r";
			else if(rgb ==1)
				boss.colorCode += "b";
			else
				boss.colorCode += "g";
		}
	}
	public override void exitBehavior(BossBehavior boss)
	{
	}
	
	public override string update(BossBehavior boss)
	{
		boss.transform.position = new UnityEngine.Vector3(boss.transform.position.x, boss.transform.position.y+.1f, boss.transform.position.z);
		return base.update(boss);
	}
}
