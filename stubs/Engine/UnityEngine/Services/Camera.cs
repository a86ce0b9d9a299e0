// Stand-in for UnityEngine.Camera: its settings, Camera.main, and ScreenToWorldPoint for an orthographic view of the 1280x720 screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	public sealed class Camera : Behaviour
	{
		static readonly List<Camera> all = new List<Camera>();

		public Camera()
		{
			all.Add(this);
		}

		public static Camera main
		{
			get
			{
				// There is no tag check, while Unity requires the MainCamera tag.
				all.RemoveAll(c => c == null);
				foreach (Camera c in all)
				{
					if (c.enabled && c.gameObject.activeInHierarchy && c.targetTexture == null)
					{
						return c;
					}
				}
				return null;
			}
		}

		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0f);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public RenderTexture targetTexture { get; set; }

		public int pixelWidth
		{
			get { return (int)(Screen.width * rect.width); }
		}

		public int pixelHeight
		{
			get { return (int)(Screen.height * rect.height); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			// Always uses the orthographic mapping, even when orthographic is false, where Unity
			// projects through the perspective view.
			float unitsPerPixel = 2f * orthographicSize / pixelHeight;
			Vector3 offset = new Vector3(
				(position.x - rect.x * Screen.width - pixelWidth * 0.5f) * unitsPerPixel,
				(position.y - rect.y * Screen.height - pixelHeight * 0.5f) * unitsPerPixel,
				position.z);
			return transform.position + transform.rotation * offset;
		}
	}
}
