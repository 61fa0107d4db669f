// A stand-in for the Unity engine: the player loop, plain box physics and the scenes that the start registers and drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string sceneToLoad;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void Step(int frames = 1)
		{
			for (int frame = 0; frame < frames; frame++)
			{
				if (sceneToLoad != null)
				{
					foreach (GameObject o in objects)
						o.inScene = false;
					objects.Clear();
					string scene = sceneToLoad;
					sceneToLoad = null;
					scenes[scene]();
				}
				Input.NextFrame();
				Send("Start", true);
				if (Time.timeScale > 0)
				{
					// FixedUpdate and the physics run once per frame here, not on a fixed timestep
					// of their own as in Unity.
					Send("FixedUpdate");
					Simulate();
				}
				Send("Update");
				Send("LateUpdate");
			}
		}

		// Takes a template out of the scene, as a prefab is, until Instantiate copies it in.
		public static GameObject Prefab(GameObject template)
		{
			template.Remove();
			return template;
		}

		static bool Runs(Behaviour script) => script.enabled && script.gameObject.inScene && script.gameObject.activeInHierarchy;

		static void Send(string message, bool start = false)
		{
			foreach (MonoBehaviour script in objects.ToList().SelectMany(o => o.GetComponents<MonoBehaviour>()))
				if (Runs(script) && script.started != start)
				{
					script.started = true;
					Call(script, message);
				}
		}

		static void Call(MonoBehaviour script, string message, params object[] args)
		{
			MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static bool Apart(float a, float b, float size) => Math.Abs(a - b) >= size / 2 - 0.001f;

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 p = a.transform.position, q = b.transform.position, size = a.size + b.size;
			return !Apart(p.x, q.x, size.x) && !Apart(p.y, q.y, size.y) && !Apart(p.z, q.z, size.z);
		}

		static bool Stands(Collider a, Collider b)
		{
			Vector3 p = a.transform.position, q = b.transform.position, size = a.size + b.size;
			return !b.isTrigger && Math.Abs(p.y - a.size.y / 2 - q.y - b.size.y / 2) < 0.01f && !Apart(p.x, q.x, size.x) && !Apart(p.z, q.z, size.z);
		}

		/// <summary>
		/// Boxes are never pushed apart here: a solid overlap only sends OnCollisionEnter, and a
		/// body stops falling only while resting on a solid box top, whereas Unity keeps solid
		/// colliders from passing through each other.
		/// </summary>
		static void Simulate()
		{
			float dt = Time.deltaTime;
			List<GameObject> active = objects.Where(o => o.activeInHierarchy).ToList();
			List<Collider> boxes = active.SelectMany(o => o.GetComponents<Collider>()).ToList();
			foreach (Rigidbody body in active.SelectMany(o => o.GetComponents<Rigidbody>()))
			{
				Collider own = body.GetComponent<Collider>();
				if (body.useGravity && !boxes.Any(box => own != null && Stands(own, box)))
					body.velocity.y -= 9.81f * dt;
				body.velocity = body.velocity * Math.Max(0f, 1f - body.drag * dt);
				body.transform.position = body.transform.position + body.velocity * dt;
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if (Overlap(boxes[i], boxes[j]))
						now.Add((boxes[i], boxes[j]));
			foreach ((Collider a, Collider b) in now.Except(touching).ToList())
				foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
					foreach (MonoBehaviour script in self.gameObject.GetComponents<MonoBehaviour>())
						if (Runs(script) && other.gameObject.inScene)
						{
							if (a.isTrigger || b.isTrigger)
								Call(script, "OnTriggerEnter", other);
							else
								Call(script, "OnCollisionEnter", new Collision { collider = other });
						}
			touching = now;
		}
	}
}
