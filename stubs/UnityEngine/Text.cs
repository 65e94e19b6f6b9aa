// Stand-in for Unity's Text (UnityEngine.UI.dll): a label holding its string and style; preferred sizes are estimated from the character count.
using System;
using System.Linq;

namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		[SerializeField] protected string m_Text = "";
		[SerializeField] Font m_Font;
		[SerializeField] int m_FontSize = 14;
		[SerializeField] float m_LineSpacing = 1f;
		[SerializeField] bool m_RichText = true;
		[SerializeField] bool m_BestFit;

		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public Font font { get { return m_Font; } set { m_Font = value; } }
		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
		public float lineSpacing { get { return m_LineSpacing; } set { m_LineSpacing = value; } }
		public bool supportRichText { get { return m_RichText; } set { m_RichText = value; } }
		public bool resizeTextForBestFit { get { return m_BestFit; } set { m_BestFit = value; } }

		// about 0.6 em per character on the longest line; one line height per line
		public virtual float preferredWidth
		{
			get { return m_Text.Length == 0 ? 0f : m_Text.Split('\n').Max(l => l.Length) * m_FontSize * 0.6f; }
		}
		public virtual float preferredHeight
		{
			get { return m_Text.Length == 0 ? 0f : m_Text.Split('\n').Length * m_FontSize * m_LineSpacing; }
		}
	}
}
