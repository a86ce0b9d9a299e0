// Stand-in for UnityEngine.Transform (Unity 4.6): the hierarchy and local/world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 localPos;
		Vector3 localScl = new Vector3(1f, 1f, 1f);
		Quaternion localRot = new Quaternion(0f, 0f, 0f, 1f);

		internal Transform()
		{
		}

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Vector3 localScale
		{
			get { return localScl; }
			set { localScl = value; }
		}

		public Quaternion localRotation
		{
			get { return localRot; }
			set { localRot = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.PointToWorld(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.PointToLocal(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : Multiply(parentTransform.rotation, localRot); }
			set { localRot = parentTransform == null ? value : Multiply(Inverse(parentTransform.rotation), value); }
		}

		/// <summary>
		/// Internal here, while Unity exposes lossyScale publicly.
		/// </summary>
		internal Vector3 lossyScale
		{
			get { return parentTransform == null ? localScl : Scale(parentTransform.lossyScale, localScl); }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 worldPos = position;
			Quaternion worldRot = rotation;
			Vector3 worldScale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			SetParentRaw(parent);
			if (worldPositionStays)
			{
				position = worldPos;
				rotation = worldRot;
				localScl = parentTransform == null ? worldScale : Divide(worldScale, parentTransform.lossyScale);
			}
			if (wasActive != gameObject.activeInHierarchy)
			{
				Loop.Refresh(gameObject);
			}
		}

		// Hands this object's place, values and children to the transform that replaces it (a RectTransform).
		internal void MoveTo(Transform to)
		{
			to.localPos = localPos;
			to.localRot = localRot;
			to.localScl = localScl;
			to.parentTransform = parentTransform;
			if (parentTransform != null)
			{
				parentTransform.children[parentTransform.children.IndexOf(this)] = to;
			}
			foreach (Transform child in children)
			{
				child.parentTransform = to;
				to.children.Add(child);
			}
			children.Clear();
			parentTransform = null;
		}

		internal void SetParentRaw(Transform parent)
		{
			if (parentTransform == parent)
			{
				return;
			}
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			else
			{
				Loop.roots.Remove(gameObject);
			}
			parentTransform = parent;
			if (parent != null)
			{
				parent.children.Add(this);
			}
			else if (!gameObject.destroyed)
			{
				Loop.roots.Add(gameObject);
			}
		}

		public void SetAsLastSibling()
		{
			List<Transform> list = parentTransform != null ? parentTransform.children : null;
			if (list != null)
			{
				list.Remove(this);
				list.Add(this);
			}
		}

		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0)
				{
					continue;
				}
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public void Translate(Vector3 translation)
		{
			position = Add(position, Rotate(rotation, translation));
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z));
		}

		Vector3 PointToWorld(Vector3 local)
		{
			return Add(position, Rotate(rotation, Scale(lossyScale, local)));
		}

		Vector3 PointToLocal(Vector3 world)
		{
			Vector3 p = position;
			Vector3 d = Rotate(Inverse(rotation), new Vector3(world.x - p.x, world.y - p.y, world.z - p.z));
			return Divide(d, lossyScale);
		}

		static Vector3 Add(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}

		static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		static Quaternion Multiply(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		static Vector3 Rotate(Quaternion q, Vector3 v)
		{
			if (q.x == 0f && q.y == 0f && q.z == 0f)
			{
				return v;
			}
			Quaternion r = Multiply(Multiply(q, new Quaternion(v.x, v.y, v.z, 0f)), Inverse(q));
			return new Vector3(r.x, r.y, r.z);
		}
	}
}
