// A stand-in for Unity's engine: the player loop that the host steps each frame, and 2D physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal static List<GameObject> objects = new();
		internal static HashSet<GameObject> destroyed = new();
		static List<(MonoBehaviour owner, IEnumerator routine, float at)> coroutines = new();
		static HashSet<(Collider2D, Collider2D)> touching = new();
		static float unsimulated;
		internal const float fixedStep = 0.02f;

		public static void Step()
		{
			// Each frame lasts a fixed 1/targetFrameRate, or 1/30 when none is set, rather than
			// the measured time Unity uses.
			float frame = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
			foreach (var behaviour in All<MonoBehaviour>().Where(b => !b.awoken))
			{
				behaviour.awoken = true;
				behaviour.Call("Awake");
			}
			foreach (var behaviour in All<MonoBehaviour>().Where(b => b.enabled && !b.started))
			{
				behaviour.started = true;
				behaviour.Call("Start");
			}
			for (unsimulated += frame; unsimulated >= fixedStep; unsimulated -= fixedStep)
			{
				Call("FixedUpdate");
				Simulate();
			}
			Time.time += frame;
			Time.unscaledDeltaTime = frame;
			Call("Update");
			foreach (var coroutine in coroutines.ToArray().Where(c => c.at <= Time.time))
			{
				coroutines.Remove(coroutine);
				if (coroutine.owner.gameObject.activeSelf)
				{
					Resume(coroutine.owner, coroutine.routine);
				}
			}
			objects.RemoveAll(destroyed.Contains);
			destroyed.Clear();
			SceneManager.EndOfFrame();
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
			}
		}

		internal static IEnumerable<T> All<T>() => objects.ToArray().Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>().ToArray());

		static void Call(string method)
		{
			foreach (var behaviour in All<MonoBehaviour>().Where(b => b.enabled && b.started))
			{
				behaviour.Call(method);
			}
		}

		internal static bool Overlap(Bounds a, Bounds b) => Math.Abs(a.center.x - b.center.x) < a.extents.x + b.extents.x && Math.Abs(a.center.y - b.center.y) < a.extents.y + b.extents.y;

		// Gravity, landing on solid colliders, and a trigger's enter sent once to both objects.
		static void Simulate()
		{
			var colliders = All<Collider2D>().Where(c => c.enabled).ToList();
			foreach (var body in All<Rigidbody2D>())
			{
				body.velocity.y -= 9.81f * body.gravityScale * fixedStep;
				body.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0) * fixedStep;
				foreach (var own in colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
				{
					foreach (var solid in colliders.Where(c => c.gameObject != body.gameObject && !c.isTrigger && body.velocity.y <= 0 && Overlap(own.bounds, c.bounds)))
					{
						// Snaps the body up so its bottom meets the solid's top. Unity resolves
						// contacts in every direction; this stub does so only downward while
						// falling.
						body.transform.position.y += solid.bounds.center.y + solid.bounds.extents.y - own.bounds.center.y + own.bounds.extents.y;
						body.velocity.y = 0;
					}
				}
			}
			var now = colliders.SelectMany(a => colliders.Where(b => (a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject
				&& (a.GetComponent<Rigidbody2D>() ?? b.GetComponent<Rigidbody2D>()) != null && Overlap(a.bounds, b.bounds)).Select(b => (a, b))).ToHashSet();
			foreach (var (a, b) in now.Except(touching))
			{
				a.gameObject.SendMessage("OnTriggerEnter2D", b);
			}
			touching = now;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;

		// Over one fixed step, on a mass of 1.
		public void AddForce(Vector2 force) => velocity = new(velocity.x + force.x * PlayerLoop.fixedStep, velocity.y + force.y * PlayerLoop.fixedStep);
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 size = new(1, 1);
		public Vector2 offset;

		// Empty, at the origin, when disabled.
		public Bounds bounds => enabled ? new Bounds { center = new(transform.position.x + offset.x, transform.position.y + offset.y, 0), extents = new(size.x / 2, size.y / 2, 0) } : default;
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public class CapsuleCollider2D : Collider2D
	{
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		// A ray along an axis, as the scripts cast it.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var half = new Vector3(direction.x * distance / 2, direction.y * distance / 2, 0);
			var ray = new Bounds { center = new(origin.x + half.x, origin.y + half.y, 0), extents = new(Math.Abs(half.x), Math.Abs(half.y), 0) };
			// Gives the first matching collider in object order, not the nearest hit as Unity
			// does.
			return new() { collider = PlayerLoop.All<Collider2D>().FirstOrDefault(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && PlayerLoop.Overlap(c.bounds, ray)) };
		}
	}

	public struct LayerMask
	{
		static List<string> names = new() { "Default" };

		public static int NameToLayer(string layerName)
		{
			if (!names.Contains(layerName))
			{
				names.Add(layerName);
			}
			return names.IndexOf(layerName);
		}

		public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << NameToLayer(n));
	}
}
