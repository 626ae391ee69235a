/*
 * Sinks the boss 0.1 per frame after an attack, after spawning one ghoulie at the origin over the
 * network on entry.
 */
using UnityEngine;
	public class MovingBackFromAttack : State
	{
		public MovingBackFromAttack()
		{
			name = "moveBack";
		}
		public override void entryBehavior(BossBehavior boss)
		{
			Network.Instantiate(boss.ghoulie, new Vector3(0, .25f, 0), Quaternion.identity, 0);
		}
		public override void exitBehavior(BossBehavior boss)
		{
			
		}
		public override string update(BossBehavior boss)
		{
			boss.transform.position = new Vector3(boss.transform.position.x, boss.transform.position.y - .1f, boss.transform.position.z);
			return base.update(boss);
		}
	}
