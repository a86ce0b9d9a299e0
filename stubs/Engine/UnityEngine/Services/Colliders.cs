// Stand-in for UnityEngine's colliders (Collider, BoxCollider, BoxCollider2D): shapes held, no physics.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }
	}

	public class BoxCollider2D : Behaviour
	{
	}
}
