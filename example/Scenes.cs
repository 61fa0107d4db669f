/*
 * Register files each builder in the engine's scene table inside a wrapper, so loading a scene
 * empties the name table, runs the builder and then fills the scripts' empty fields. The builders
 * make their objects through make, which records each under its name, and compose the run from
 * box, coin, redCoin, obstacle and platform. platform's two templates leave the scene through
 * Engine.Prefab and go to gameMasterScript. Names are what tie builders to fields: a field takes
 * the object last made under its name, or else one made by find, which every later field of that
 * name in the same load shares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds the three scenes in code, as the scene files would. Each public field of a script that is
/// not set here by hand gets the scene object named after it, made on first use.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Maps each name to the last object made or found under it in the current load; a name made
	/// twice, as every platform coin is, keeps the later one.
	/// </summary>
	static readonly Dictionary<string, Object> named = new Dictionary<string, Object>();

	public static void Register() {
		register("splashScreen", splashScreen);
		register("mainMenu", mainMenu);
		register("endlessRun", endlessRun);
	}

	public static void splashScreen() {
		make("splashScreen", null, 0, 0, 0).AddComponent<splashScreenScript>();
	}

	public static void mainMenu() {
		make("mainMenu", null, 0, 0, 0).AddComponent<mainMenuScript>();
		// sceneName sets where this loadGame leads: the menu's leads to the run, and the run's,
		// under transition, leads back to the menu.
		make("startAnimation", null, 0, 0, 0).AddComponent<loadGame>().sceneName = "endlessRun";
	}

	public static void endlessRun() {
		// At y 1 the cube's unit box has its bottom at 0.5, the top of the floor made below at y 0
		// with height 1, so the stub physics counts it as standing and applies no gravity at the
		// start.
		GameObject player = make("thePlayer", null, 0, 1, 0);
		player.tag = "Player";
		box(player, 1, 1, 1, false);
		Rigidbody body = player.AddComponent<Rigidbody>();
		body.drag = 10;
		player.AddComponent<Renderer>();
		playerMovement movement = player.AddComponent<playerMovement>();
		movement.rb = body;
		// Fields set by hand are non-null, so the name filling in register leaves them alone.
		movement.thisScript = movement;
		player.AddComponent<playerCollision>().movementScript = movement;

		GameObject cam = make("theCam", null, 0, 3, -5);
		movement.playerCam = cam.AddComponent<Camera>();
		cam.AddComponent<followPlayer>().player = player.transform;
		foreach (Behaviour effect in new Behaviour[] { cam.AddComponent<Grayscale>(), cam.AddComponent<EdgeDetection>(), cam.AddComponent<MotionBlur>() })
			effect.enabled = false;

		GameObject track = make("track", null, 0, 0, 0);
		track.AddComponent<platformMovement>();
		track.AddComponent<checkpointScript>();
		// Centred at z 170 with length 400, the starting floor spans z -30 to 370 and x -4.5 to
		// 4.5 under the cube.
		GameObject floor = make("floor", track, 0, 0, 170);
		floor.tag = "StartingPoint";
		box(floor, 9, 1, 400, false);
		GameObject checkpoint = make("checkpoint", track, 0, 0, 0);
		checkpoint.AddComponent<Renderer>();
		// A field named theCheckpointMarker gets this checkpoint rather than a fresh object of its
		// own.
		named["theCheckpointMarker"] = checkpoint;
		make("distMarker", track, 0, 0, 0);
		coin("coin", track, 0, 20);
		redCoin(track, 3, 30);
		obstacle(track, 45);

		make("collectParticle", null, 0, 0, 0).tag = "coinParticle";
		make("redCollectParticle", null, 0, 0, 0).tag = "redCoinParticle";
		make("platformSpawnPoint", null, 0, 0, 120);
		GameObject master = make("gameMaster", null, 0, 0, -32);
		box(master, 20, 4, 6, true);
		// The two prefabs put their coin rows in opposite lanes, -3 and 3, each with its red coin
		// in the other lane.
		master.AddComponent<gameMasterScript>().prePlatform = new[] { platform("platformA", -3), platform("platformB", 3) };
		make("transition", null, 0, 0, 0).AddComponent<loadGame>().sceneName = "mainMenu";
	}

	static void register(string scene, Action build) {
		Engine.scenes[scene] = () => {
			// Clearing first keeps names from the previous scene out of this one.
			named.Clear();
			build();
			// ToList takes a snapshot because find adds new objects to Engine.objects during the
			// loop; objects made that way are not scanned themselves.
			foreach (MonoBehaviour script in Engine.objects.ToList().SelectMany(o => o.GetComponents<MonoBehaviour>()))
				foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					if (field.GetValue(script) == null && typeof(Object).IsAssignableFrom(field.FieldType))
						field.SetValue(script, find(field.Name, field.FieldType));
		};
	}

	static Object find(string name, Type type) {
		if (!named.TryGetValue(name, out Object found)) {
			// A GameObject field gets a bare object, a component field a new object holding that
			// component, and any other Object type a plain instance, each named after the field.
			if (type == typeof(GameObject))
				found = new GameObject(name);
			else if (type.IsSubclassOf(typeof(Component)))
				found = new GameObject(name).AddComponent(type);
			else
				found = (Object)Activator.CreateInstance(type);
			found.name = name;
			named[name] = found;
		}
		return found;
	}

	static GameObject make(string name, GameObject parent, float x, float y, float z) {
		GameObject o = new GameObject(name);
		// Parent is set before position, so the given coordinates are world ones even under a
		// moved parent.
		o.transform.parent = parent?.transform;
		o.transform.position = new Vector3(x, y, z);
		named[name] = o;
		return o;
	}

	static void box(GameObject o, float width, float height, float length, bool trigger) {
		Collider collider = o.AddComponent<Collider>();
		collider.size = new Vector3(width, height, length);
		collider.isTrigger = trigger;
	}

	// A coin sits under a holder of its own, since collecting it destroys its parent.
	static GameObject coin(string name, GameObject parent, float x, float z) {
		GameObject coin = make(name, make(name + "Holder", parent, x, 1, z), x, 1, z);
		box(coin, 1, 1, 1, true);
		coin.AddComponent<coinScript>();
		return coin;
	}

	static void redCoin(GameObject parent, float x, float z) {
		GameObject redCoin = coin("redCoin", parent, x, z);
		redCoin.tag = "redCoin";
		redCoin.transform.parent.gameObject.AddComponent<activeScript>();
	}

	static void obstacle(GameObject parent, float z) {
		GameObject obstacle = make("obstacle", parent, 0, 1, z);
		obstacle.tag = "Obstacle";
		box(obstacle, 1, 1, 1, false);
		obstacle.AddComponent<obstacleCollision>().rb = obstacle.AddComponent<Rigidbody>();
	}

	// Spawned at z 120, a platform's floor reaches back under the cube, and its trigger at the back
	// end reaches the game master only as the floor's far end comes under the cube.
	static GameObject platform(string name, float coinLane) {
		GameObject platform = make(name, null, 0, 0, 0);
		platform.tag = "Platform";
		platform.AddComponent<platformMovement>();
		box(platform, 1, 1, 1, true);
		// Centred 45 back with length 154, the floor spans from 122 behind the platform's origin
		// to 32 ahead of it.
		box(make("platformFloor", platform, 0, 0, -45), 9, 1, 154, false);
		// Fifteen coins sit every 4 units at relative z -80, -76, up to -24.
		for (int i = 0; i < 15; i++)
			coin("coin", platform, coinLane, -80 + 4 * i);
		redCoin(platform, -coinLane, -50);
		obstacle(platform, -15);
		// Out of the scene, the template's scripts get no messages until a copy of it is made.
		return Engine.Prefab(platform);
	}
}
