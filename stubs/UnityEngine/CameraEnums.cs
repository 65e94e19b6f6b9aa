// Stand-in for Unity's CameraClearFlags and DepthTextureMode (UnityEngine.dll): camera settings, held only.
using System;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		Depth = 3
	}

	[Flags]
	public enum DepthTextureMode
	{
		None = 0,
		Depth = 1
	}
}
