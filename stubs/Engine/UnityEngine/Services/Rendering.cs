// Stand-in for UnityEngine's rendering data (Shader, Material, Renderer, SpriteRenderer, Mesh, MeshFilter): values held, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

		Shader()
		{
		}

		public static Shader Find(string name)
		{
			Shader shader;
			// Any name gives a shader here; Unity returns null for an unknown name.
			if (!found.TryGetValue(name, out shader))
			{
				shader = new Shader();
				shader.name = name;
				found[name] = shader;
			}
			return shader;
		}
	}

	public class Material : Object
	{
		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
			renderQueue = source.renderQueue;
		}

		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public int renderQueue { get; set; } = 2000;
	}

	public class Renderer : Component
	{
		Material[] own;

		public Material material
		{
			// No copy is made, unlike Unity, which instances the shared material on first read.
			get { return materials[0]; }
			set { own = new Material[] { value }; }
		}

		public Material[] materials
		{
			get
			{
				if (own == null)
				{
					own = new Material[] { new Material(Shader.Find("Diffuse")) };
				}
				return own;
			}
			set { own = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];

		public void Clear()
		{
			vertices = new Vector3[0];
			triangles = new int[0];
		}

		public void Optimize()
		{
		}

		public void RecalculateNormals()
		{
		}
	}

	public sealed class MeshFilter : Component
	{
		Mesh own;

		public Mesh mesh
		{
			get { return own ?? (own = new Mesh()); }
			set { own = value; }
		}
	}
}
