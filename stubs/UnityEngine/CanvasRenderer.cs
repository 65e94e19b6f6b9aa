// Stand-in for Unity's CanvasRenderer (UnityEngine.dll): marks an object drawn by a Canvas; holds its color and alpha.
namespace UnityEngine
{
	public sealed class CanvasRenderer : Component
	{
		Color m_Color = Color.white;

		public void SetColor(Color color) { m_Color = color; }
		public Color GetColor() { return m_Color; }
		public void SetAlpha(float alpha) { m_Color.a = alpha; }
		public float GetAlpha() { return m_Color.a; }
	}
}
