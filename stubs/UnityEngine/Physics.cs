// Stand-in for Unity's physics: axis-aligned colliders, trigger messages (OnTriggerEnter on the
// first fixed step two colliders overlap, OnTriggerStay after, sent to both objects), the layer
// collision matrix and a CharacterController that stands on y = 0 and does not walk into solid
// boxes. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public Vector3 center;
		public abstract Bounds bounds { get; }
		protected Vector3 WorldCenter { get { return transform.position + transform.rotation * center; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		/// <summary>
		/// Unity's bounds also apply the transform's scale and the box's rotation; here the box
		/// keeps its size axis-aligned, only its center is rotated.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(WorldCenter, size); } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public override Bounds bounds { get { return new Bounds(WorldCenter, Vector3.one * (radius * 2)); } }
	}

	public class CharacterController : Component
	{
		public float radius = 0.5f;
		public float height = 2f;
		public bool isGrounded { get; private set; }

		Bounds At(Vector3 position) { return new Bounds(position + new Vector3(0, height / 2, 0), new Vector3(radius * 2, height, radius * 2)); }

		public void Move(Vector3 motion)
		{
			Vector3 pos = transform.position;
			Vector3 next = pos + new Vector3(motion.x, 0, 0);
			if (!Blocked(pos, next)) pos = next;
			next = pos + new Vector3(0, 0, motion.z);
			if (!Blocked(pos, next)) pos = next;
			pos.y += motion.y;
			isGrounded = pos.y <= 0;
			if (isGrounded) pos.y = 0;
			transform.position = pos;
		}

		bool Blocked(Vector3 from, Vector3 to)
		{
			foreach (BoxCollider box in Object.FindObjectsOfType(typeof(BoxCollider)))
			{
				if (box.isTrigger || !box.enabled || Physics.IsIgnored(gameObject.layer, box.gameObject.layer)) continue;
				if (box.transform.IsChildOf(transform)) continue;
				Bounds b = box.bounds;
				if (At(to).Intersects(b) && !At(from).Intersects(b)) return true;
			}
			return false;
		}
	}

	public static class Physics
	{
		static bool[,] mIgnore = new bool[32, 32];
		static HashSet<(Collider, Collider)> mTouching = new HashSet<(Collider, Collider)>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			mIgnore[layer1, layer2] = ignore;
			mIgnore[layer2, layer1] = ignore;
		}

		internal static bool IsIgnored(int layer1, int layer2) { return mIgnore[layer1, layer2]; }
		internal static void Reset() { mTouching.Clear(); }

		internal static void Step()
		{
			Object[] all = Object.FindObjectsOfType(typeof(Collider));
			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
			{
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = (Collider)all[i], b = (Collider)all[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					if (!a.enabled || !b.enabled || a.gameObject == b.gameObject) continue;
					if (IsIgnored(a.gameObject.layer, b.gameObject.layer)) continue;
					if (a == null || b == null || !a.bounds.Intersects(b.bounds)) continue;
					touching.Add((a, b));
					// Unity also sends OnTriggerExit when a pair stops overlapping and needs a
					// Rigidbody on one of the two; this stub sends no exit message and checks for
					// no Rigidbody.
					string message = mTouching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
					a.gameObject.SendMessage(message, b);
					b.gameObject.SendMessage(message, a);
				}
			}
			mTouching = touching;
		}
	}
}
