// Stand-in for the engine's Camera: real perspective math on the 1024x768 screen (rays through a screen point, a world point onto the screen); nothing is drawn.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		/// <summary>
		/// These values are fixed in this stub; the engine's Camera lets fieldOfView and the clip
		/// planes be set.
		/// </summary>
		const float FieldOfView = 60, NearClipPlane = 0.3f, FarClipPlane = 1000;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
					if (go.activeInHierarchy && go.tag == "MainCamera")
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled)
							return c;
					}
				return null;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Matrix4x4 worldToCameraMatrix
		{
			get { return Matrix4x4.Scale(new Vector3(1, 1, -1)) * transform.worldToLocalMatrix; }
		}

		public Matrix4x4 cameraToWorldMatrix { get { return worldToCameraMatrix.inverse; } }

		public Matrix4x4 projectionMatrix
		{
			get { return Matrix4x4.Perspective(FieldOfView, aspect, NearClipPlane, FarClipPlane); }
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 view = worldToCameraMatrix.MultiplyPoint3x4(position);
			Vector3 ndc = projectionMatrix.MultiplyPoint(view);
			return new Vector3((ndc.x + 1) / 2 * Screen.width, (ndc.y + 1) / 2 * Screen.height, -view.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = position.x / Screen.width * 2 - 1;
			float ny = position.y / Screen.height * 2 - 1;
			float t = Mathf.Tan(FieldOfView * Mathf.Deg2Rad / 2);
			Vector3 dir = transform.TransformDirection(new Vector3(nx * t * aspect, ny * t, 1));
			// This ray starts at the camera itself; the engine's starts on the near clip plane.
			return new Ray(transform.position, dir);
		}
	}
}
