using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as a fresh run of the example would, and reads back what the scene holds.
/// </summary>
static class Play {
	public static StringWriter errors;

	public static void Menu(bool hosted = false) {
		// A fresh process: PathManager's statics start empty.
		PathManager.numCoins = 0;
		PathManager.player1 = PathManager.player2 = null;
		Debug.errors = errors = new StringWriter();
		Scenes.Start(hosted);
		PlayerLoop.Frame();
	}

	/// <summary>
	/// The menu's "Start Server".
	/// </summary>
	public static void Game() {
		Menu();
		Click("Start Server");
	}

	public static void NoGhoulies() {
		foreach (GameObject ghoulie in GameObject.FindGameObjectsWithTag("Ghoulie")) Network.Destroy(ghoulie);
	}

	public static void Click(string label) {
		GUI.click = label;
		PlayerLoop.Frame();
	}

	public static void Press(params string[] keys) {
		foreach (string key in keys) Input.keysDown.Add(key);
		PlayerLoop.Frame();
	}

	public static void Look(float mouseX, float mouseY) {
		Input.axes["Mouse X"] = mouseX;
		Input.axes["Mouse Y"] = mouseY;
		PlayerLoop.Frame();
	}

	public static T Spawn<T>(GameObject prefab, Vector3 position) where T : Component {
		return ((GameObject)Network.Instantiate(prefab, position, Quaternion.identity, 0)).GetComponent<T>();
	}

	public static GridCreator Grid { get { return GameObject.Find("MainSceneObjectToSpawn").GetComponent<GridCreator>(); } }
	public static CoinManager Coins { get { return GameObject.Find("CoinManager(Clone)").GetComponent<CoinManager>(); } }
	public static GameObject Player1 { get { return PathManager.player1; } }
	public static PickUp Spotlight { get { return GameObject.FindWithTag("MainCamera").GetComponent<PickUp>(); } }

	public static List<T> All<T>() where T : Component {
		var found = new List<T>();
		foreach (GameObject go in PlayerLoop.objects) if (go.GetComponent<T>()) found.Add(go.GetComponent<T>());
		return found;
	}

	public static string Hud(string start) {
		foreach (string text in PlayerLoop.Texts()) if (text.StartsWith(start)) return text;
		return null;
	}

	/// <summary>
	/// Stands player 1 in a cell, at the height a player stands on the floor.
	/// </summary>
	public static void Stand(int x, int z) {
		Player1.transform.position = new Vector3(x * 3, 1, z * 3);
		PlayerLoop.Frame();
	}
}
