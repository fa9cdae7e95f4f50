// Stand-in for Unity's engine (not Unity): plain 2D physics. Bodies fall, rest on top of solid
// colliders and send OnTriggerEnter2D when they start to overlap a trigger; overlap queries by layer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		static readonly string[] Names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
		static readonly Dictionary<string, int> named = new Dictionary<string, int>();
		public static void Define(int layer, string name) => named[name] = layer;
		public static int NameToLayer(string name)
		{
			int builtIn = Array.IndexOf(Names, name);
			return builtIn >= 0 ? builtIn : named.TryGetValue(name, out int layer) ? layer : -1;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
		/// <summary>
		/// With no mass, Force adds force times deltaTime and Impulse adds force to velocity at
		/// once, which matches Unity only for a body of mass 1.
		/// </summary>
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
			velocity += force * (mode == ForceMode2D.Impulse ? 1 : Time.deltaTime);
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		internal bool Usable => !destroyed && enabled && gameObject.activeInHierarchy;
		internal abstract Vector2 Extent { get; }
		internal abstract bool Round { get; }
		internal float Bottom => transform.position.y - Extent.y;
		internal float Top => transform.position.y + Extent.y;

		internal bool Contains(Vector2 p) => Overlaps(p, 0);

		internal bool Overlaps(Vector2 c, float r)
		{
			Vector2 p = transform.position, e = Extent;
			if (Round) return (p - c).magnitude <= e.x + r;
			float dx = Math.Max(Math.Abs(c.x - p.x) - e.x, 0), dy = Math.Max(Math.Abs(c.y - p.y) - e.y, 0);
			return new Vector2(dx, dy).magnitude <= r;
		}

		internal bool Overlaps(Collider2D other)
		{
			if (Round) return other.Overlaps(transform.position, Extent.x);
			if (other.Round) return Overlaps(other.transform.position, other.Extent.x);
			Vector2 a = transform.position, b = other.transform.position, ea = Extent, eb = other.Extent;
			return Math.Abs(a.x - b.x) <= ea.x + eb.x && Math.Abs(a.y - b.y) <= ea.y + eb.y;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Vector2 Extent
		{
			// Rotation is ignored, so a rotated box keeps axis-aligned edges here, unlike Unity's
			// collider, which turns with its transform.
			get { Vector3 s = transform.lossyScale; return new Vector2(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y)) / 2; }
		}
		internal override bool Round => false;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override Vector2 Extent
		{
			get { Vector3 s = transform.lossyScale; float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); return new Vector2(r, r); }
		}
		internal override bool Round => true;
	}

	public static class Physics2D
	{
		/// <summary>
		/// A single vertical number here, while Unity's Physics2D.gravity is a Vector2.
		/// </summary>
		public static float gravity = -9.81f;
		static readonly bool[,] ignored = new bool[32, 32];
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		internal static void Reset()
		{
			Array.Clear(ignored);
			touching.Clear();
		}

		public static void IgnoreLayerCollision(int a, int b, bool ignore = true)
		{
			if (a < 0 || b < 0) return;
			ignored[a, b] = ignored[b, a] = ignore;
		}

		static List<Collider2D> Colliders() =>
			Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.Usable).ToList();

		static bool InMask(Collider2D c, int mask) => (mask & (1 << c.gameObject.layer)) != 0;

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = -1) =>
			Colliders().FirstOrDefault(c => InMask(c, layerMask) && c.Overlaps(point, radius));

		public static Collider2D OverlapPoint(Vector2 point, int layerMask = -1) =>
			Colliders().Where(c => InMask(c, layerMask) && c.Contains(point)).OrderBy(c => c.transform.position.z).FirstOrDefault();

		internal static void Step(float dt)
		{
			List<Collider2D> all = Colliders();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			foreach (Rigidbody2D body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b).ToList())
			{
				List<Collider2D> own = body.gameObject.components.OfType<Collider2D>().Where(c => c.Usable).ToList();
				body.velocity += new Vector2(0, gravity * body.gravityScale * dt);
				Dictionary<Collider2D, float> before = own.ToDictionary(c => c, c => c.Bottom);
				body.transform.position += (Vector3)(body.velocity * dt);
				// Only a body falling onto the top of a solid collider is stopped; it passes
				// through sides and from below, and no OnCollisionEnter2D, OnTriggerStay2D or
				// OnTriggerExit2D is sent, where Unity blocks in every direction and sends those.
				foreach (Collider2D mine in own.Where(c => !c.isTrigger))
					foreach (Collider2D ground in all)
						if (!ground.isTrigger && ground.gameObject != body.gameObject && Collides(mine, ground)
							&& body.velocity.y <= 0 && before[mine] >= ground.Top - 0.05f && mine.Overlaps(ground))
						{
							body.transform.position += new Vector3(0, ground.Top - mine.Bottom, 0);
							body.velocity = new Vector2(body.velocity.x, 0);
						}
				foreach (Collider2D mine in own)
					foreach (Collider2D other in all)
						if (other.gameObject != body.gameObject && (mine.isTrigger || other.isTrigger) && Collides(mine, other) && mine.Overlaps(other))
							now.Add((mine, other));
			}
			foreach ((Collider2D mine, Collider2D other) in now)
				if (!touching.Contains((mine, other)) && mine.Usable && other.Usable)
				{
					Engine.SendToObject(other.gameObject, "OnTriggerEnter2D", mine);
					Engine.SendToObject(mine.gameObject, "OnTriggerEnter2D", other);
				}
			touching = now;
		}

		static bool Collides(Collider2D a, Collider2D b) => !ignored[a.gameObject.layer, b.gameObject.layer];
	}
}
