// Stand-in for Unity's Text (UnityEngine.UI.dll): a label holding its string and style; preferred sizes are estimated from the character count.
using System;
using System.Linq;

namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		[SerializeField] protected string m_Text = "";
		[SerializeField] int m_FontSize = 14;
		[SerializeField] float m_LineSpacing = 1f;

		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }

		// about 0.6 em per character on the longest line; one line height per line
		public virtual float preferredHeight
		{
			get { return m_Text.Length == 0 ? 0f : m_Text.Split('\n').Length * m_FontSize * m_LineSpacing; }
		}
	}
}
