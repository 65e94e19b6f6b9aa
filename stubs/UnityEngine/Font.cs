// Stand-in for Unity's Font (UnityEngine.dll): a font asset, known by name (no glyphs: nothing is drawn).
namespace UnityEngine
{
	public sealed class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }
	}
}
