// Stand-in for Unity's Texture (UnityEngine.dll): an image asset (nothing is drawn).
namespace UnityEngine
{
	public class Texture : Object
	{
		protected Texture() { }
	}
}
