/*
 * Covers joining and failed joins, the M teleport, the Tab camera switch, mouse look, objects that
 * another peer owns, and the arena spawn. Play.Menu(hosted: true) starts the menu with a server
 * already listening, so Join Game has one to reach.
 */
using UnityEngine;
using Xunit;

public class NetworkTests {
	[Fact]
	public void JoinGameConnectsSpawnsPlayer2AndLocksTheCursor() {
		Play.Menu(hosted: true);
		Menu menu = GameObject.Find("Menu").GetComponent<Menu>();
		Play.Click("Join Game");
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		Assert.Equal(2, players.Length);
		// The second player found is the joiner. It is recorded as PathManager.player2, stands at
		// (0,2,0), and the menu's camera is switched off.
		Assert.Same(players[1], PathManager.player2);
		Assert.Equal(new Vector3(0, 2, 0), players[1].transform.position);
		Assert.False(menu.cameraToShutDown.activeSelf);
		// Clearing player2 and running a frame shows it is set again on the frame that also locks
		// the cursor.
		PathManager.player2 = null;
		PlayerLoop.Frame();
		Assert.True(Screen.lockCursor);
		Assert.Same(players[1], PathManager.player2);
	}

	[Fact]
	public void JoinWithNoServerBehindTheAddressSpawnsNothing() {
		// There are two failures. With no server, the address is 127.0.0.1. With a server, an
		// empty address is typed. Either way no second player joins and the join button is still
		// drawn.
		foreach (bool hosted in new[] { false, true }) {
			Play.Menu(hosted);
			string address = hosted ? "" : "127.0.0.1";
			// The address field takes this text during the frame that follows.
			GUI.typed = address;
			PlayerLoop.Frame();
			Play.Click("Join Game");
			Assert.Equal(hosted ? 1 : 0, GameObject.FindGameObjectsWithTag("Player").Length);
			Assert.Null(PathManager.player2);
			Assert.Contains("connection request to " + address + ":25000 failed", Play.errors.ToString());
			PlayerLoop.Frame();
			Assert.False(Screen.lockCursor);
			Assert.Contains("<Join Game>", GUI.drawn);
		}
	}

	[Fact]
	public void MTeleportsBothPlayersToTheArenaFacingMinusZ() {
		Play.Menu(hosted: true);
		Play.Click("Join Game");
		Play.Press("m");
		// Player 1 goes to (-30,2,0), and player 2 two units further along -x.
		Assert.Equal((new Vector3(-30, 2, 0), new Vector3(-32, 2, 0)), (PathManager.player1.transform.position, PathManager.player2.transform.position));
		Assert.Equal(0, (PathManager.player1.transform.forward - new Vector3(0, 0, -1)).magnitude, 4);
		Assert.Equal(0, (PathManager.player2.transform.forward - new Vector3(0, 0, -1)).magnitude, 4);
	}

	[Fact]
	public void TabSwitchesToTheOverheadCameraAndBack() {
		Play.Game();
		Assert.Equal("Camera", Camera.main.name);
		Play.Press("tab");
		Assert.Equal("OverheadCamera", Camera.main.name);
		Play.Press("tab");
		Assert.Equal("Camera", Camera.main.name);
	}

	[Fact]
	public void MouseTurnsThePlayerAndTiltsTheViewWithin60Degrees() {
		Play.Game();
		// Mouse X of 6 turns the player to face +x. Mouse Y of 2 tilts the camera to forward.y
		// 0.5, which is 30 degrees.
		Play.Look(6, 2);
		Assert.Equal(0, (Play.Player1.transform.forward - new Vector3(1, 0, 0)).magnitude, 4);
		Assert.Equal(0.5f, Camera.main.transform.forward.y, 4);
		Play.Look(0, 10);
		// Further tilting stops at 0.866, the sine of 60 degrees, whether up or down.
		Assert.Equal(0.866f, Camera.main.transform.forward.y, 3);
		Play.Look(0, -20);
		Assert.Equal(-0.866f, Camera.main.transform.forward.y, 3);
	}

	[Fact]
	public void ObjectsAnotherPeerOwnsTurnOffOrStopTheirScripts() {
		Play.Game();
		GameObject player = (GameObject)Network.Instantiate(Play.Grid.player, new Vector3(9, 2, 9), Quaternion.identity, 0);
		GameObject coin = (GameObject)Network.Instantiate(Play.Grid.coin, new Vector3(9, 1, 9), Quaternion.identity, 0);
		// Every view on the player and the coin is marked as owned by another peer. The two frames
		// that follow let their scripts react.
		foreach (NetworkView view in player.GetComponentsInChildren<NetworkView>()) view.isMine = false;
		coin.networkView.isMine = false;
		PlayerLoop.Frames(2);
		Assert.False(player.GetComponentsInChildren<Camera>()[0].gameObject.activeInHierarchy);
		Assert.False(player.GetComponent<Gummies>().enabled);
		Assert.False(player.GetComponent<MouseLook>().enabled);
		Assert.False(coin.GetComponent<Coin>().enabled);
		// On a peer that does not own the maze, GridCreator builds and spawns nothing.
		PlayerLoop.Reset();
		Scenes.NickScene();
		// Ownership is taken away before the scene's first frame, so GridCreator disables itself
		// before building anything.
		Play.Grid.networkView.isMine = false;
		PlayerLoop.Frame();
		Assert.False(Play.Grid.enabled);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Player"));
	}

	[Fact]
	public void SpawnSceneHostsAndSpawnsTheArenaAtTheOrigin() {
		Play.Game();
		GameObject arena = GameObject.Find("Arena(Clone)");
		Assert.Equal(Vector3.zero, arena.transform.position);
		Assert.True(arena.networkView.isMine);
		// Starting another server fails here too, so the scene is already hosting.
		Assert.Equal(NetworkConnectionError.CreateSocketOrThreadFailure, Network.InitializeServer(10, 25000, false));
	}
}
