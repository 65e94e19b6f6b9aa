// Stand-in for Unity's HideFlags (UnityEngine.dll): editor visibility flags of an Object, held only.
using System;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags
	{
		NotEditable = 8
	}
}
