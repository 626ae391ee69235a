/*
 * Builds the game's scenes in code. Start clears the engine's state, registers NickScene as the
 * builder that a level load calls, and lays the menu over it. Placeholder objects are made through
 * Prefab and Child, which take each object and its children out of PlayerLoop.objects, so they
 * enter the scene only as instantiated copies. Sphere gives an object a collider of a given radius
 * and trigger flag. Scripts are added as components and linked by field before any frame runs, so
 * their Start and Update see the wiring already in place.
 */
using System;
using UnityEngine;

/// <summary>
/// The host's part of the scenes: builds the menu scene and NickScene with blank placeholder prefabs, as
/// the editor's scene files would.
/// </summary>
public static class Scenes {

	/// <summary>
	/// A fresh game at the menu. When hosted, a server already runs in this process, as another peer on
	/// this machine would host it: NickScene is started first and the menu laid over it.
	/// </summary>
	public static void Start(bool hosted) {
		// Reset must come first: it empties PlayerLoop.objects and the network's server ports, so
		// a second Start does not inherit the last run's objects or a port already marked in use.
		PlayerLoop.Reset();
		// Registered before any scene is built, so a LoadLevel("NickScene") from the menu finds
		// its builder; the frame loop destroys every scene object and then calls it.
		Application.levels["NickScene"] = NickScene;
		if (hosted) {
			NickScene();
			// One frame runs NickScene's Start and Update before the menu objects exist.
			PlayerLoop.Frame();
		}
		Menu();
	}

	/// <summary>
	/// Runs frames 20 ms apart, as a running game's, so the scripts' clocks move on with them.
	/// </summary>
	public static void Frames(int count) {
		for (int i = 0; i < count; i++) {
			// Sleep lets real time pass between frames, so 10 frames take at least 200 ms.
			System.Threading.Thread.Sleep(20);
			PlayerLoop.Frame();
		}
	}

	public static void Menu() {
		// Tagged MainCamera so Camera.main finds it while the menu shows; the menu keeps it in
		// cameraToShutDown.
		GameObject camera = new GameObject("MenuCamera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		Menu menu = new GameObject("Menu").AddComponent<Menu>();
		menu.player = Player();
		menu.cameraToShutDown = camera;
	}

	public static void NickScene() {
		GameObject main = new GameObject("MainSceneObjectToSpawn");
		main.AddComponent<NetworkView>();
		GridCreator grid = main.AddComponent<GridCreator>();
		grid.openRoom = Prefab("openRoom");
		grid.oneWall = Prefab("oneWall");
		grid.twoWall = Prefab("twoWall");
		grid.threeWall = Prefab("threeWall");
		grid.hall = Prefab("hall");
		// Sphere returns the same object, so calls nest; the ghoulie below gets two trigger
		// colliders, radius 0.5 and 0.2, because each call adds a new Collider.
		grid.coin = Sphere(Prefab("coin"), 0.25f, true);
		grid.coin.AddComponent<Coin>();
		grid.ghoulie = Sphere(Sphere(Prefab("ghoulie", "Ghoulie", 10), 0.5f, true), 0.2f, true);
		grid.ghoulie.AddComponent<GhoulieBehavior>();
		grid.mushroom = Sphere(Prefab("mushroom", "Mushroom", 8), 0.3f, false);
		grid.mushroom.AddComponent<Mushroom>();
		grid.player = Player();
		grid.ghoulieText = Text<GhoulieText>("GhoulieText", (script, text) => script.ghoulieText = text);
		grid.statusText = Text<ShroomDisplay>("ShroomDisplay", (script, text) => script.shroomText = text);
		grid.coinText = Text<CoinDisplay>("CoinDisplay", (script, text) => script.coinDisplay = text);
		grid.coinManager = Prefab("CoinManager");
		grid.coinManager.AddComponent<CoinManager>();
		grid.mushManager = Prefab("MushManager");
		grid.mushManager.AddComponent<MushManager>();

		// Arena gets the ghoulie prefab so BossBehavior can refer to it, and SpawnScene holds the
		// arena prefab.
		new GameObject("SpawnScene").AddComponent<SpawnScene>().spawnThis = Arena(grid.ghoulie);
		new GameObject("BossTeleport").AddComponent<BossTeleport>();
		GameObject godCam = new GameObject("OverheadCamera") { tag = "MainCamera" };
		godCam.AddComponent<Camera>();
		godCam.transform.position = new Vector3(13.5f, 30, 13.5f);
		// Forward set to (0, -1, 0) points the overhead camera straight down from 30 units up.
		godCam.transform.forward = new Vector3(0, -1, 0);
		CameraController cameras = new GameObject("CameraController").AddComponent<CameraController>();
		cameras.godCam = godCam;
		cameras.FPSMode = true;
	}

	/// <summary>
	/// The player, named with "Character", with its camera as a child.
	/// </summary>
	static GameObject Player() {
		GameObject player = Sphere(Prefab("Character", "Player"), 0.5f, false);
		player.AddComponent<Rigidbody>();
		player.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseX;
		Gummies gummies = player.AddComponent<Gummies>();
		gummies.GummyRed = Gummy("gummy_r");
		gummies.GummyGreen = Gummy("gummy_g");
		gummies.GummyBlue = Gummy("gummy_b");
		GameObject camera = Child(player, "Camera", new Vector3(0, 0.5f, 0));
		camera.tag = "MainCamera";
		camera.AddComponent<NetworkView>();
		camera.AddComponent<Camera>();
		camera.AddComponent<PickUp>();
		camera.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseY;
		camera.AddComponent<TurnOffIfNotMine>();
		return player;
	}

	static GameObject Gummy(string name) {
		GameObject gummy = Sphere(Prefab(name, "Gummy", 8), 0.1f, false);
		gummy.AddComponent<Rigidbody>();
		return gummy;
	}

	/// <summary>
	/// The boss arena, spawned at the origin, its parts placed around (-30, 0, 0).
	/// </summary>
	static GameObject Arena(GameObject ghoulie) {
		GameObject arena = Prefab("Arena");
		// The boss sits at (-30, 0, -6) relative to the arena, with two trigger colliders of
		// radius 2.
		GameObject boss = Sphere(Sphere(Child(arena, "Boss", new Vector3(-30, 0, -6)), 2, true), 2, true);
		boss.AddComponent<MeshRenderer>();
		boss.AddComponent<Animation>();
		BossBehavior behavior = boss.AddComponent<BossBehavior>();
		behavior.sliderVertical = Slider<VerticalSliderBehavior>("sliderVertical");
		behavior.sliderHorizontal = Slider<HorizontalSliderBehavior>("sliderHorizontal");
		behavior.ghoulie = ghoulie;
		Sphere(Child(arena, "FallingObstacle", new Vector3(-25, 1, 0)), 1, true).AddComponent<FallingObstacleBehavior>();
		return arena;
	}

	static GameObject Slider<T>(string name) where T : MonoBehaviour, new() {
		GameObject slider = Sphere(Prefab(name), 1.5f, true);
		slider.AddComponent<MeshRenderer>();
		slider.AddComponent<T>();
		return slider;
	}

	static GameObject Text<T>(string name, Action<T, GUIText> show) where T : MonoBehaviour, new() {
		GameObject text = Prefab(name);
		// The script and its GUIText are added together, and the lambda stores the text component
		// in the script's field.
		show(text.AddComponent<T>(), text.AddComponent<GUIText>());
		return text;
	}

	static GameObject Prefab(string name, string tag = "Untagged", int layer = 0) {
		GameObject prefab = new GameObject(name) { tag = tag, layer = layer };
		// Each prefab gets a NetworkView so Network.Instantiate can give its copies view IDs.
		prefab.AddComponent<NetworkView>();
		return PlayerLoop.Asset(prefab);
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		// Asset removes only this child and its descendants from the scene objects; its parent is
		// left where it is.
		return PlayerLoop.Asset(child);
	}

	static GameObject Sphere(GameObject go, float radius, bool trigger) {
		Collider collider = go.AddComponent<Collider>();
		collider.radius = radius;
		collider.isTrigger = trigger;
		return go;
	}
}
