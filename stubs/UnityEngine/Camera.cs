// Stand-in for Unity's Camera (UnityEngine.dll): holds its settings (nothing is drawn). Screen and world points map one to one
// (x, y; z passes through), as for an orthographic camera whose view is the screen in pixels: the UI is laid out in screen pixels too.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public int cullingMask { get; set; } = -1;
		public DepthTextureMode depthTextureMode { get; set; }

		// World to camera space: camera at the origin looking down -z, as in Unity (OpenGL convention).
		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				Quaternion inverse = Quaternion.Inverse(transform.rotation);
				return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * Matrix4x4.TRS(inverse * -transform.position, inverse, Vector3.one);
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }

		public Ray ScreenPointToRay(Vector3 pos)
		{
			return new Ray(new Vector3(pos.x, pos.y, transform.position.z), transform.rotation * Vector3.forward);
		}
	}
}
