/*
 * Exercises ghoulies, gummies, mushrooms and coins in a freshly started game, which PlayerLoop
 * drives one frame at a time through the Play helpers. The helpers here convert between world
 * positions and maze cells three units apart, spawn ghoulies and gummies through
 * Network.Instantiate, and measure maze distance with PathManager.getPath. Most tests call
 * Play.Game and then Play.NoGhoulies, so the only ghoulie acting is the one the test places. They
 * then run frames and check positions, HUD lines or destroyed objects. Eat makes PickUp's good or
 * bad roll come out as asked by choosing the random seed.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CreatureTests {
	/// <summary>
	/// Cell centres lie at multiples of 3, so adding 1.5 before the integer division rounds to the
	/// nearest centre. For example, x = 4.4 gives 5 / 3 = 1, while x = 4.6 gives 6 / 3 = 2.
	/// </summary>
	public static intVec2 Cell(GameObject go) {
		Vector3 p = go.transform.position;
		return new intVec2((int)(p.x + 1.5) / 3, (int)(p.z + 1.5) / 3);
	}
	/// <summary>
	/// This is the inverse of Cell for a cell centre. The caller picks the height: 0.25 for
	/// ghoulies and 2 for player 1.
	/// </summary>
	public static Vector3 Centre(intVec2 cell, float y) { return new Vector3(cell.x * 3, y, cell.y * 3); }
	/// <summary>
	/// getPath's list holds both end cells, so the step count is one less than its length; an empty
	/// path yields -1. Passing true walks through any open side, unlike the player-avoiding false
	/// case checked in PathTests.
	/// </summary>
	static int Distance(intVec2 from, intVec2 to) { return PathManager.getPath(from, to, true).Count - 1; }
	public static GameObject Ghoulie(intVec2 cell) { return Play.Spawn<Transform>(Play.Grid.ghoulie, Centre(cell, .25f)).gameObject; }

	/// <summary>
	/// Cells come out with x in the outer loop, so Find returns the matching room with the smallest
	/// x, then the smallest z.
	/// </summary>
	static List<intVec2> Kept() {
		var kept = new List<intVec2>();
		for (int x = 0; x < 10; x++) for (int z = 0; z < 10; z++) if (PathManager.rooms[x, z] != null) kept.Add(new intVec2(x, z));
		return kept;
	}

	/// <summary>
	/// Any letter other than 'r' or 'g' gives blue. The frame that follows lets a gummy dropped on
	/// a ghoulie take effect before the caller asserts.
	/// </summary>
	public static void Gummy(char colour, Vector3 at) {
		Gummies gummies = Play.Player1.GetComponent<Gummies>();
		Network.Instantiate(colour == 'r' ? gummies.GummyRed : colour == 'g' ? gummies.GummyGreen : gummies.GummyBlue, at, Quaternion.identity, 0);
		PlayerLoop.Frame();
	}

	/// <summary>
	/// A thing hovering in front of player 1's view.
	/// </summary>
	static GameObject InView(GameObject prefab) {
		// Two units along the main camera's forward puts the object on the view's centre line,
		// where the E and P keys act.
		Transform camera = Camera.main.transform;
		return Play.Spawn<Transform>(prefab, camera.position + camera.forward * 2).gameObject;
	}

	[Fact]
	public void GhoulieWandersCentreToCentreOneAxisAtATimeThroughOpenSides() {
		Play.Game();
		Play.NoGhoulies();
		// The start must be at least four steps from cell (0,0), and Kept order decides which
		// qualifying room is used.
		GameObject ghoulie = Ghoulie(Kept().Find(c => Distance(c, new intVec2(0, 0)) >= 4));
		var visited = new List<intVec2> { Cell(ghoulie) };
		Vector3 last = ghoulie.transform.position;
		var clock = System.Diagnostics.Stopwatch.StartNew();
		int moves = 0;
		// The loop ends once the ghoulie has reached the centres of five cells past its start, or
		// it fails after 30 seconds.
		while (visited.Count < 6) {
			Assert.True(clock.ElapsedMilliseconds < 30000);
			PlayerLoop.Frame();
			Vector3 p = ghoulie.transform.position;
			float dx = System.Math.Abs(p.x - last.x), dz = System.Math.Abs(p.z - last.z);
			if (dx + dz > 0) moves++;
			// Within one frame the ghoulie moves along x or along z, never both.
			Assert.True(dx < 1e-4 || dz < 1e-4);
			// Each frame the ghoulie moves under 0.026 units and never changes height.
			Assert.True(dx + dz < .026f && p.y == last.y);
			intVec2 cell = Cell(ghoulie);
			// A cell counts as reached only within 0.011 of its centre and only if it differs from
			// the last one recorded. The side crossed must then be open in the previous room.
			if (System.Math.Abs(p.x - cell.x * 3) < .011 && System.Math.Abs(p.z - cell.y * 3) < .011 && !cell.Equals(visited[visited.Count - 1])) {
				intVec2 from = visited[visited.Count - 1];
				Assert.True(PathTests.Open(PathManager.rooms[from.x, from.y], from, cell));
				visited.Add(cell);
			}
			last = p;
		}
		// However fast the frames run, a ghoulie steps at most once in 16 ms.
		Assert.True(moves <= clock.ElapsedMilliseconds / 16 + 1);
	}

	[Fact]
	public void GhoulieTouchCostsFiveCoinsOrAllAndDropsThemIntoKeptRooms() {
		Play.Game();
		Play.NoGhoulies();
		// Each case is (cell, coins held, coins left): holding 7 leaves 2, a loss of five, and
		// holding 3 leaves 0, a loss of all. The ghoulie is spawned in the player's own cell so
		// that they touch.
		foreach (var (cell, held, left) in new[] { (new intVec2(0, 1), 7, 2), (new intVec2(1, 0), 3, 0) }) {
			Play.Stand(cell.x, cell.y);
			Play.Coins.numCoins = held;
			// The snapshot lets the coins the touch drops be found as the new ones.
			var before = new HashSet<Coin>(Play.All<Coin>());
			Ghoulie(cell);
			PlayerLoop.Frame();
			Assert.Equal(left, Play.Coins.numCoins);
			var dropped = Play.All<Coin>().FindAll(c => !before.Contains(c));
			Assert.Equal(held - left, dropped.Count);
			foreach (Coin coin in dropped) Assert.NotNull(PathManager.rooms[Cell(coin.gameObject).x, Cell(coin.gameObject).y]);
			// Player 1 is lifted well above the origin before the frame that refreshes the HUD.
			Play.Player1.transform.position = new Vector3(0, 20, 0);
			PlayerLoop.Frame();
			// The total stays at PathManager.numCoins, because the touch changes only the count
			// held.
			Assert.Equal("Coins: " + left + " of " + PathManager.numCoins, Play.Hud("Coins"));
		}
	}

	[Fact]
	public void GummiesInTheGhouliesColourOrderCureIt() {
		Play.Game();
		Play.NoGhoulies();
		GameObject ghoulie = Ghoulie(new intVec2(0, 2));
		PlayerLoop.Frame();
		GhoulieBehavior behavior = ghoulie.GetComponent<GhoulieBehavior>();
		// The three gummies follow colorCombo in order, and the ghoulie must still exist before
		// each one lands.
		for (int i = 0; i < 3; i++) {
			Assert.True(ghoulie);
			Gummy(behavior.colorCombo[i], ghoulie.transform.position);
		}
		Assert.False(ghoulie);
		// Curing the ghoulie also consumes every gummy thrown at it.
		Assert.Empty(GameObject.FindGameObjectsWithTag("Gummy"));
	}

	[Fact]
	public void AWrongColourStartsTheComboOver() {
		Play.Game();
		Play.NoGhoulies();
		GhoulieBehavior ghoulie = Ghoulie(new intVec2(0, 2)).GetComponent<GhoulieBehavior>();
		PlayerLoop.Frame();
		Gummy(ghoulie.colorCombo[0], ghoulie.transform.position);
		Assert.Equal(1, ghoulie.step1);
		// Removing colorCombo's second letter from "rgb" and taking the first remaining letter
		// always gives a wrong second colour. For example, combo "rgb" leaves "rb", so 'r' is
		// thrown.
		Gummy("rgb".Replace(ghoulie.colorCombo.Substring(1, 1), "")[0], ghoulie.transform.position);
		Assert.Equal(0, ghoulie.step1);
		// Exactly one gummy stays in the scene after the wrong throw.
		Assert.Single(GameObject.FindGameObjectsWithTag("Gummy"));
	}

	static string Names(string combo) {
		// Any letter other than 'r' or 'b' maps to Green.
		return string.Join(" ", System.Array.ConvertAll(combo.ToCharArray(), c => c == 'r' ? "Red" : c == 'b' ? "Blue" : "Green"));
	}

	[Fact]
	public void SpotlightOnAGhoulieShowsTheColoursStillNeeded() {
		Play.Game();
		Play.NoGhoulies();
		GhoulieBehavior ghoulie = Ghoulie(new intVec2(0, 1)).GetComponent<GhoulieBehavior>();
		GUIText text = GameObject.Find("GhoulieText(Clone)").GetComponent<GUIText>();
		// Player 1 stands in the cell next to the ghoulie at (0,1), and the view is tilted so the
		// spotlight meets it.
		Play.Stand(0, 0);
		Play.Look(0, -1.5f);
		PlayerLoop.Frame();
		Assert.Equal(Names(ghoulie.colorCombo), text.text);
		Gummy(ghoulie.colorCombo[0], ghoulie.transform.position);
		// After one correct gummy, only the two colours still needed are listed.
		Assert.Equal(Names(ghoulie.colorCombo.Substring(1)), text.text);
		// Turning the view away from the ghoulie clears the text.
		Play.Look(12, 0);
		PlayerLoop.Frame();
		Assert.Equal("", text.text);
	}

	[Fact]
	public void RGAndBThrowAlongTheViewAndShiftDropsAtTheFeet() {
		Play.Game();
		Transform player = Play.Player1.transform;
		player.position = new Vector3(4, 5, 4);
		Play.Look(3, 1);
		Play.Press("r");
		Rigidbody red = GameObject.Find("gummy_r(Clone)").rigidbody;
		Vector3 view = Camera.main.transform.forward;
		// A thrown gummy moves at 14 units per second along the camera's forward. It starts one
		// unit ahead of the player, 0.5 up and 0.28 along the view.
		Assert.Equal(0, (red.velocity - view * 14).magnitude, 3);
		Assert.Equal(0, (red.transform.position - (player.position + player.forward + new Vector3(0, .5f, 0) + view * .28f)).magnitude, 3);
		// With left shift held, the gummy is placed at the player's own position and does not
		// move.
		Play.Press("left shift", "g");
		Assert.Equal(player.position, GameObject.Find("gummy_g(Clone)").transform.position);
		Assert.Equal(Vector3.zero, GameObject.Find("gummy_g(Clone)").rigidbody.velocity);
	}

	[Fact]
	public void ERemovesTheGummyInTheSpotlight() {
		Play.Game();
		Play.Player1.transform.position = new Vector3(4, 5, 4);
		PlayerLoop.Frame();
		GameObject gummy = InView(Play.Player1.GetComponent<Gummies>().GummyBlue);
		PlayerLoop.Frame();
		Assert.True(gummy);
		Play.Press("e");
		Assert.False(gummy);
	}

	/// <summary>
	/// Random.Range(0, 2) in PickUp gives 0 for a good mushroom, 1 for a bad one.
	/// </summary>
	static void Eat(int kind) {
		// The search takes the first seed from 0 whose System.Random draws kind from Next(0, 2).
		// That seed is given to UnityEngine.Random before P is pressed.
		int seed = 0;
		while (new System.Random(seed).Next(0, 2) != kind) seed++;
		GameObject mushroom = InView(Play.Grid.mushroom);
		UnityEngine.Random.seed = seed;
		Play.Press("p");
		Assert.False(mushroom);
	}

	[Fact]
	public void PEatsABadMushroomAndGhouliesHeadForPlayer1() {
		Play.Game();
		var home = new intVec2(0, 0);
		// Player 1 starts over cell (0,0), and the ghoulie starts three steps from it.
		GameObject ghoulie = Ghoulie(Kept().Find(c => Distance(c, home) == 3));
		Eat(1);
		PickUp pickUp = Play.Spotlight;
		Assert.True(pickUp.badMushroom);
		// leftInMushroom starts at 360 when a mushroom is eaten.
		Assert.Equal(360, pickUp.leftInMushroom);
		Scenes.Frames(249);
		// To be one step away after 249 frames, the ghoulie must take two steps of 3 units. At
		// under 0.026 units per frame each step takes at least 116 frames, so two fit in 249.
		Assert.Equal(1, Distance(Cell(ghoulie), home));
	}

	[Fact]
	public void PEatsAGoodMushroomAndGhouliesNextToAPlayerStepAway() {
		Play.Game();
		// The room must be open on its left and have another exit, so the ghoulie can step away
		// from a player in its left neighbour.
		intVec2 cell = Kept().Find(c => c.x > 0 && PathManager.rooms[c.x, c.y].hasConnectionLeft && PathManager.rooms[c.x, c.y].numExits > 1);
		GridRoom room = PathManager.rooms[cell.x, cell.y];
		Play.Player1.transform.position = Centre(new intVec2(cell.x - 1, cell.y), 2);
		GameObject ghoulie = Ghoulie(cell);
		Eat(0);
		Assert.True(Play.Spotlight.goodMushroom && !Play.Spotlight.badMushroom);
		Scenes.Frames(130);
		// The expected escape is right if that side is open, otherwise up, otherwise down. 130
		// frames allow one 3-unit step of at least 116 frames.
		intVec2 away = room.hasConnectionRight ? new intVec2(cell.x + 1, cell.y) : room.hasConnectionUp ? new intVec2(cell.x, cell.y + 1) : new intVec2(cell.x, cell.y - 1);
		Assert.Equal(away, Cell(ghoulie));
	}

	[Fact]
	public void MushroomHudCountsTheEffectDown() {
		Play.Game();
		// No mushroom line shows before one is eaten.
		PlayerLoop.Frames(362);
		Assert.Null(Play.Hud("Good"));
		foreach (var (kind, name) in new[] { (0, "Good Mushroom "), (1, "Bad Mushroom ") }) {
			Eat(kind);
			PlayerLoop.Frame();
			// The countdown shown fits 360 frames counted in sixties. One frame after eating it
			// shows 6, 330 frames later it shows 1, and 40 frames after that the line is gone.
			Assert.Equal(name + 6, Play.Hud(name));
			PlayerLoop.Frames(330);
			Assert.Equal(name + 1, Play.Hud(name));
			PlayerLoop.Frames(40);
			Assert.Null(Play.Hud(name));
		}
	}

	[Fact]
	public void ACharacterTouchingAMushroomRemovesIt() {
		Play.Game();
		Play.NoGhoulies();
		GameObject mushroom = GameObject.FindWithTag("Mushroom");
		// Placing player 1 0.75 above the mushroom is enough contact to remove it within one
		// frame.
		Play.Player1.transform.position = mushroom.transform.position + new Vector3(0, .75f, 0);
		PlayerLoop.Frame();
		Assert.False(mushroom);
	}
}
