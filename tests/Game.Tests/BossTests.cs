/*
 * Drives the boss with the engine stub's frames and checks its hierarchical state machine, colour
 * code, hit counting and arena hazards. Each test builds the game through Play.Game, takes the
 * first BossBehavior and advances frames, either a fixed number or through Until. Assertions read
 * state names through bossMachine.currentState, material colours, and scene counts found by tag or
 * component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BossTests {
	/// <summary>
	/// The condition is checked before each frame, and the test fails once 30 seconds of wall-clock
	/// time pass, so a state that never comes ends the test instead of hanging it.
	/// </summary>
	static void Until(Func<bool> done) {
		for (DateTime end = DateTime.Now.AddSeconds(30); !done(); PlayerLoop.Frame()) Assert.True(DateTime.Now < end);
	}

	static char Letter(Renderer renderer) {
		Color c = renderer.material.color;
		// Red is r 1 with g 0; any colour with g 1 is green; everything else, gray and yellow
		// included, reads as 'b'.
		return c.r == 1 && c.g == 0 ? 'r' : c.g == 1 ? 'g' : 'b';
	}

	static string State(BossBehavior boss) { return boss.bossMachine.currentState.getName(); }

	[Fact]
	public void BossRisesFiresItsCodeSinksRestsAndFallsToGummiesUntilDestroyed() {
		Play.Game();
		BossBehavior boss = Play.All<BossBehavior>()[0];
		PlayerLoop.Frames(5);
		Assert.Equal(("idle", Color.gray), (State(boss), boss.renderer.material.color));
		Play.Press("m");
		Assert.Equal(Color.red, boss.renderer.material.color);
		string code = boss.colorCode, fired = "";
		float highest = 0;
		var seen = new HashSet<GameObject>();
		int ghoulies = GameObject.FindGameObjectsWithTag("Ghoulie").Length;
		// The seen set counts each slider once, when it first appears, so fired lists the colours
		// in launch order.
		Until(() => {
			foreach (VerticalSliderBehavior slider in Play.All<VerticalSliderBehavior>())
				if (seen.Add(slider.gameObject)) fired += Letter(slider.renderer);
			foreach (HorizontalSliderBehavior slider in Play.All<HorizontalSliderBehavior>())
				if (seen.Add(slider.gameObject)) fired += Letter(slider.renderer);
			highest = Math.Max(highest, boss.transform.position.y);
			return State(boss) == "rest";
		});
		// Each code colour is fired twice in order: a code of "rgb" must give "rrggbb".
		Assert.Equal(code[0] + "" + code[0] + code[1] + code[1] + code[2] + code[2], fired);
		Assert.True(highest >= 6);
		Assert.Equal(ghoulies + 1, GameObject.FindGameObjectsWithTag("Ghoulie").Length);
		Assert.Equal(Color.gray, boss.renderer.material.color);
		Until(() => State(boss) == "attack");
		code = boss.colorCode;

		// Thrown from the arena's spot, a gummy reaches the boss; a wrong colour starts over.
		Until(() => State(boss) == "rest");
		Play.Press(code.Substring(0, 1));
		PlayerLoop.Frames(20);
		Assert.Equal(1, boss.timesHitInARow);
		// Dropping the code's second letter from "rgb" and taking the first remaining letter picks
		// a wrong colour: for a second letter of g, "rb" gives r.
		Play.Press("rgb".Replace(code.Substring(1, 1), "").Substring(0, 1));
		PlayerLoop.Frames(20);
		Assert.Equal(0, boss.timesHitInARow);
		foreach (char colour in code) CreatureTests.Gummy(colour, boss.transform.position);
		PlayerLoop.Frame();
		// A full code of gummies sends the boss to fall, yellow, with attackLength 4.
		Assert.Equal(("fall", Color.yellow, 4), (State(boss), boss.renderer.material.color, boss.attackLength));
		Until(() => State(boss) == "attack");
		Assert.True(boss.transform.position.y <= -4);
		// One hit past the end of the code each round counts on from its start.
		while (boss) {
			// Each round sends the code plus its first letter again, one hit past the end, until
			// the boss is destroyed.
			foreach (char colour in boss.colorCode + boss.colorCode[0]) CreatureTests.Gummy(colour, boss.transform.position);
			Until(() => !boss || State(boss) == "fall");
			Until(() => !boss || State(boss) == "attack");
		}
		// Fields can still be read after destruction; only == and the bool conversion treat the
		// boss as null.
		Assert.Equal(9, boss.attackLength);
		Assert.DoesNotContain("BossBehavior.OnTriggerEnter", Play.errors.ToString());
	}

	[Fact]
	public void TransitionsAreCheckedInOrderAndUnknownNamesPassUp() {
		Play.Game();
		BossBehavior boss = Play.All<BossBehavior>()[0];
		State idle = new IdleState();
		idle.addTransition(new Transition(b => false, "rest"));
		idle.addTransition(new Transition(b => true, "attack"));
		idle.addTransition(new Transition(b => true, "fall"));
		var machine = new HSMachine(idle);
		// The false transition is skipped and the first true one wins; with no state named attack,
		// the name is returned and the state stays.
		Assert.Equal("attack", machine.update(boss));
		Assert.Same(idle, machine.currentState);
		machine.addState(new AttackMachine());
		// Once a state named attack exists, the machine switches to it and update returns null.
		Assert.Null(machine.update(boss));
		Assert.Equal("attack", machine.currentState.getName());
	}

	[Fact]
	public void EnteringTheAttackAgainStartsAtRising() {
		Play.Game();
		BossBehavior boss = Play.All<BossBehavior>()[0];
		var attack = new AttackMachine();
		boss.transform.position = new Vector3(-30, 6, -6);
		attack.entryBehavior(boss);
		Assert.Null(attack.update(boss));
		Assert.Equal("attack", attack.currentState.getName());
		attack.entryBehavior(boss);
		Assert.Equal("movingToAttack", attack.currentState.getName());
	}

	[Fact]
	public void ObstacleAndSlidersCrossTheArenaCostCoinsAndLeave() {
		Play.Game();
		BossBehavior boss = Play.All<BossBehavior>()[0];
		Play.Player1.transform.position = new Vector3(-30, 1, 0);
		Network.Destroy(boss.gameObject);
		int coins = Play.All<Coin>().Count;
		// Sets the coins held, then gives the hazard 45 frames to reach the player. The coins lost
		// must reappear as Coin objects: 7 held and 2 left adds 5. After 50 more frames, the
		// hazard must be gone.
		void cross(GameObject crossing, int held, int left) {
			Play.Coins.numCoins = held;
			PlayerLoop.Frames(45);
			Assert.Equal(left, Play.Coins.numCoins);
			Assert.Equal(coins += held - left, Play.All<Coin>().Count);
			PlayerLoop.Frames(50);
			Assert.False(crossing);
		}
		cross(GameObject.Find("FallingObstacle"), 7, 2);
		cross(Play.Spawn<Transform>(boss.sliderVertical, new Vector3(-30, .25f, -4)).gameObject, 3, 0);
		cross(Play.Spawn<Transform>(boss.sliderHorizontal, new Vector3(-26, .25f, 0)).gameObject, 4, 0);
	}
}
