// Stand-in for the game engine's 2D physics, kept plain: bodies keep the velocity that code gives
// them and do not move by themselves; overlap queries test collider boxes; contacts are reported by
// the host (StandIn.BeginContact / EndContact).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode2D
	{
		Force
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
		public float mass = 1f;

		/// <summary>
		/// The force acts for one fixed step of 0.02 s.
		/// </summary>
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			velocity += force * (StandIn.FixedStep / mass);
		}

		public void AddRelativeForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			AddForce(force, mode);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		internal virtual Rect Box()
		{
			Vector2 centre = (Vector2)transform.position + offset;
			return new Rect(centre.x, centre.y, 0, 0);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override Rect Box()
		{
			Vector2 centre = (Vector2)transform.position + offset;
			return new Rect(centre.x - size.x / 2, centre.y - size.y / 2, size.x, size.y);
		}
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Collider2D collider;

		public Collision2D(Collider2D collider)
		{
			this.collider = collider;
			gameObject = collider.gameObject;
		}
	}

	public static class Physics2D
	{
		static List<Collider2D> Colliders(int layerMask)
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach (GameObject go in StandIn.Live())
			{
				Collider2D c = go.GetComponent<Collider2D>();
				if (c != null && c.enabled && go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
					found.Add(c);
			}
			return found;
		}

		public static Collider2D OverlapPoint(Vector2 point, int layerMask = -1)
		{
			foreach (Collider2D c in Colliders(layerMask))
				if (c.Box().Contains(point))
					return c;
			return null;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1)
		{
			return Colliders(layerMask).FindAll(c =>
			{
				Rect box = c.Box();
				float dx = point.x - Mathf.Clamp(point.x, box.x, box.x + box.width);
				float dy = point.y - Mathf.Clamp(point.y, box.y, box.y + box.height);
				return dx * dx + dy * dy <= radius * radius;
			}).ToArray();
		}
	}
}
