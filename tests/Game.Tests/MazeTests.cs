/*
 * Checks the start menu, the generated maze and coin pickup. Reachable floods the grid from cell
 * (0,0), stepping only through sides that are open from both rooms. The maze test then matches
 * each kept room against the scene object at its centre, and checks coins, creatures, player 1's
 * position and the HUD.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MazeTests {
	[Fact]
	public void MenuStartServerLoadsNickSceneHostingOn25000() {
		Play.Menu();
		Assert.Equal(new[] { "[]", "<Start Server>" }, GUI.drawn.GetRange(0, 2));
		Assert.StartsWith("[Jager", GUI.drawn[2]);
		Assert.Equal(new[] { "{127.0.0.1}", "<Join Game>" }, GUI.drawn.GetRange(3, 2));
		Play.Click("Start Server");
		Assert.Null(GameObject.Find("Menu"));
		Assert.NotNull(GameObject.Find("MainSceneObjectToSpawn"));
		// A second server on port 25000 fails, which shows the click left one listening there.
		Assert.Equal(NetworkConnectionError.CreateSocketOrThreadFailure, Network.InitializeServer(10, 25000));
	}

	/// <summary>
	/// This is a depth-first flood from (0,0), so rooms[0, 0] must hold a room. It returns how many
	/// cells were reached, the start included.
	/// </summary>
	static int Reachable(GridRoom[,] rooms) {
		var seen = new HashSet<(int, int)> { (0, 0) };
		var todo = new Stack<(int, int)>(seen);
		while (todo.Count > 0) {
			var (x, z) = todo.Pop();
			GridRoom r = rooms[x, z];
			void go(bool open, int nx, int nz, System.Func<GridRoom, bool> back) {
				// A move needs an open side in both rooms, a neighbour inside the 10 by 10 grid,
				// and a room there. seen.Add rejects cells already reached, so each cell is pushed
				// once.
				if (open && nx >= 0 && nz >= 0 && nx < 10 && nz < 10 && rooms[nx, nz] != null && back(rooms[nx, nz]) && seen.Add((nx, nz))) todo.Push((nx, nz));
			}
			go(r.hasConnectionUp, x, z + 1, n => n.hasConnectionDown);
			go(r.hasConnectionDown, x, z - 1, n => n.hasConnectionUp);
			go(r.hasConnectionLeft, x - 1, z, n => n.hasConnectionRight);
			go(r.hasConnectionRight, x + 1, z, n => n.hasConnectionLeft);
		}
		return seen.Count;
	}

	[Fact]
	public void MazeKeepsFiftyMatchingRoomsWithCoinsCreaturesPlayerAndHud() {
		Play.Game();
		PlayerLoop.Frame();
		GridRoom[,] rooms = PathManager.rooms;
		var coins = new HashSet<(float, float)>();
		var shapes = new Dictionary<(float, float), GameObject>();
		foreach (GameObject go in PlayerLoop.objects) {
			Vector3 p = go.transform.position;
			// Each coin must sit at a different x, z spot.
			if (go.GetComponent<Coin>()) Assert.True(coins.Add((p.x, p.z)));
			if (go.name.EndsWith("Room(Clone)") || go.name.EndsWith("Wall(Clone)") || go.name == "hall(Clone)") shapes[(p.x, p.z)] = go;
		}
		int kept = 0;
		for (int x = 0; x < 10; x++)
			for (int z = 0; z < 10; z++) {
				if (rooms[x, z] == null) continue;
				kept++;
				// The room's shape must sit at the cell centre (3x, 3z); the dictionary lookup
				// throws if nothing is there.
				GameObject shape = shapes[(x * 3, z * 3)];
				Assert.Equal(rooms[x, z].getPrefabNameToUse() + "(Clone)", shape.name);
				Assert.Equal(rooms[x, z].getRotation().eulerAngles.y, shape.transform.rotation.eulerAngles.y, 2);
				Assert.Contains((x * 3f, z * 3f), coins);
			}
		// Every kept room must be reachable from (0,0) through sides open both ways.
		Assert.Equal(kept, Reachable(rooms));
		Assert.True(kept >= 50);
		Assert.Equal(kept, coins.Count);
		Assert.Equal(kept, shapes.Count);
		// There must be between one ghoulie and a quarter of the rooms, rounded down. For example,
		// 50 rooms allow at most 12.
		Assert.InRange(Play.All<GhoulieBehavior>().Count, 1, kept / 4);
		Assert.InRange(Play.All<Mushroom>().Count, 1, kept / 4);
		Assert.Equal(new Vector3(0, 2, 0), Play.Player1.transform.position);
		Assert.Equal("Coins: 0 of " + kept, Play.Hud("Coins"));
		Assert.NotNull(GameObject.Find("GhoulieText(Clone)").GetComponent<GUIText>());
		Assert.NotNull(GameObject.Find("ShroomDisplay(Clone)").GetComponent<GUIText>());
		Assert.NotNull(GameObject.Find("MushManager(Clone)"));
		// The CoinManager's x position equals the number of kept rooms.
		Assert.Equal(new Vector3(kept, 0, 0), GameObject.Find("CoinManager(Clone)").transform.position);
	}

	[Fact]
	public void TouchingCoinsCountsThemOnTheHud() {
		Play.Game();
		Play.NoGhoulies();
		Assert.Equal(0, Play.Coins.numCoins);
		int coinsLeft = Play.All<Coin>().Count;
		// Two cells, (0,0) then (0,1), each give up one coin.
		Play.Stand(0, 0);
		Play.Stand(0, 1);
		Assert.Equal(coinsLeft - 2, Play.All<Coin>().Count);
		PlayerLoop.Frame();
		Assert.Equal("Coins: 2 of " + coinsLeft, Play.Hud("Coins"));
	}
}
