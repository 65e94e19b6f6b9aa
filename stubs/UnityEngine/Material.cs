// Stand-in for Unity's Material (UnityEngine.dll): holds a color and a main texture (nothing is drawn).
namespace UnityEngine
{
	public class Material : Object
	{
		Material() { }

		/// <summary>
		/// Unity copies the shader and every property; this copies only these three.
		/// </summary>
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
		}

		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
	}
}
