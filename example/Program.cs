/*
 * Runs the game as a text console. Each input line is turned into stub input: keys, mouse axes, a
 * GUI click, typed text or a player position. Those go into the engine stub's static Input and GUI
 * fields, and then one frame runs, which reads and clears them. Print rebuilds the view from scene
 * lookups on each call and keeps no state of its own. Commands that fail with the three caught
 * exceptions print a question mark and the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The start: the host's part in a console. It builds the menu (with --hosted, over a game that a server in
// this process already hosts), runs frames and reads one typed command a line until the input ends.
Scenes.Start(args.Contains("--hosted"));
PlayerLoop.Frame();
View.Print();
string line;
while ((line = Console.ReadLine()) != null) {
	try {
		View.Run(line.Trim());
	} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException) {
		// A missing argument (IndexOutOfRange), a number float.Parse rejects (Format) or a null
		// reference such as an unset player only reports the line, so one bad command does not end
		// the session.
		Console.WriteLine("? " + line + " (" + e.Message + ")");
	}
}

static class View {
	const string help = "commands: click LABEL | type TEXT | press KEY... (r g b shift e p m tab) | mouse DX DY | move X Y Z | frames N | show";

	/// <summary>
	/// InvariantCulture makes "1.5" parse the same on any machine locale.
	/// </summary>
	static float number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	public static void Run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		// Relies on the caller having trimmed the line, so the first word starts at index 0; inner
		// spaces survive, and "click Join Game" gives "Join Game".
		string rest = line.Substring(words[0].Length).Trim();
		switch (words[0]) {
		case "click": GUI.click = rest; break;
		case "type": GUI.typed = rest; break;
		// The word shift becomes "left shift", the key name Input uses for KeyCode.LeftShift;
		// other words pass as typed, so "press r e" holds r and e for the next frame.
		case "press": foreach (string key in words.Skip(1)) Input.keysDown.Add(key == "shift" ? "left shift" : key); break;
		case "mouse": Input.axes["Mouse X"] = number(words[1]); Input.axes["Mouse Y"] = number(words[2]); break;
		case "move": PathManager.player1.transform.position = new Vector3(number(words[1]), number(words[2]), number(words[3])); break;
		// Scenes.Frames runs its own frames, so return skips the extra frame below.
		case "frames": Scenes.Frames(int.Parse(words[1])); return;
		case "show": Print(); return;
		default: Console.WriteLine(help); return;
		}
		// One frame consumes the input, because the stub clears keys, axes, click and typed text
		// at its end.
		PlayerLoop.Frame();
	}

	/// What a player would see: the GUI, the HUD texts, the players, the maze from above and the arena.
	public static void Print() {
		Console.WriteLine("--- frame " + PlayerLoop.frameCount + ", view: " + (Camera.main ? Camera.main.name : "none") + (Screen.lockCursor ? ", cursor locked" : ""));
		if (GUI.drawn.Count > 0) Console.WriteLine(string.Join(" ", GUI.drawn));
		List<string> texts = PlayerLoop.Texts().Where(text => text != "").ToList();
		if (texts.Count > 0) Console.WriteLine("HUD: " + string.Join(" | ", texts));
		// Without an active object of this name, the map and arena are not printed.
		if (!GameObject.Find("MainSceneObjectToSpawn")) return;
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		for (int i = 0; i < players.Length; i++)
			Console.WriteLine("player " + (i + 1) + " at " + players[i].transform.position + " facing " + players[i].transform.forward);
		Maze(players);
		Arena();
	}

	static void Maze(GameObject[] players) {
		var marks = new Dictionary<(int, int), char>();
		void mark(GameObject go, char c) {
			// Cells are 3 units wide and centred on multiples of 3: x = 4.4 gives floor(5.9 / 3) =
			// 1, and x = -1.6 gives -1, which is off the 10 by 10 grid and not drawn.
			int x = (int)Math.Floor((go.transform.position.x + 1.5) / 3), z = (int)Math.Floor((go.transform.position.z + 1.5) / 3);
			if (x >= 0 && x < 10 && z >= 0 && z < 10) marks[(x, z)] = c;
		}
		// Later loops overwrite earlier marks in the same cell, so players win over ghoulies,
		// mushrooms, gummies and coins in that order.
		foreach (GameObject go in PlayerLoop.objects.ToArray()) if (go.GetComponent<Coin>()) mark(go, '$');
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Gummy")) mark(go, 'o');
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Mushroom")) mark(go, 'M');
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Ghoulie")) mark(go, 'G');
		// Going from the last player down lets player 1 overwrite player 2 when both share a cell.
		for (int i = players.Length - 1; i >= 0; i--) mark(players[i], (char)('1' + i));
		// The highest z is printed first, so larger z is higher on the screen.
		for (int z = 9; z >= 0; z--) {
			string top = "", middle = "", bottom = "";
			for (int x = 0; x < 10; x++) {
				GridRoom room = PathManager.rooms[x, z];
				// A missing room still takes three blank characters on each line, so the columns
				// stay aligned.
				if (room == null) { top += "   "; middle += "   "; bottom += "   "; continue; }
				char content = marks.TryGetValue((x, z), out char c) ? c : ' ';
				// Each room is three characters by three lines: a gap where it connects, a wall
				// character where it does not.
				top += "+" + (room.hasConnectionUp ? ' ' : '-') + "+";
				middle += (room.hasConnectionLeft ? ' ' : '|') + content.ToString() + (room.hasConnectionRight ? ' ' : '|');
				bottom += "+" + (room.hasConnectionDown ? ' ' : '-') + "+";
			}
			Console.WriteLine(top + "\n" + middle + "\n" + bottom);
		}
		Console.WriteLine("1 2 players, G ghoulie, M mushroom, $ coin, o gummy");
	}

	static void Arena() {
		foreach (GameObject go in PlayerLoop.objects.ToArray()) {
			BossBehavior boss = go.GetComponent<BossBehavior>();
			if (boss) Console.WriteLine("arena: boss " + colour(boss.renderer.material.color) + " at height " + boss.transform.position.y.ToString("0.0", CultureInfo.InvariantCulture));
			if (go.GetComponent<VerticalSliderBehavior>() || go.GetComponent<HorizontalSliderBehavior>() || go.GetComponent<FallingObstacleBehavior>())
				Console.WriteLine("arena: " + (go.renderer ? colour(go.renderer.material.color) + " " : "") + go.name + " at " + go.transform.position);
		}
	}

	static string colour(Color c) {
		// Only r, g and b are compared, exactly; alpha is ignored, and any other colour, such as a
		// tinted one, prints as white.
		foreach (var (name, known) in new[] { ("red", Color.red), ("green", Color.green), ("blue", Color.blue), ("yellow", Color.yellow), ("gray", Color.gray) })
			if (c.r == known.r && c.g == known.g && c.b == known.b) return name;
		return "white";
	}
}
