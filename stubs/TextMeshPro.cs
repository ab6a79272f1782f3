// Stand-in for TextMesh Pro's text component (TMPro): the text, its colour, and layout figures worked
// out from the text itself (lines, <page> breaks, a width from its length). Nothing is drawn.
using System;
using UnityEngine;

namespace TMPro
{
	public class TMP_TextInfo
	{
		public int lineCount;
		public int pageCount;
	}

	public abstract class TMP_Text : MonoBehaviour
	{
		private const string PAGE_BREAK = "<page>";
		private string m_Text = string.Empty;

		public string text
		{
			get { return m_Text; }
			set
			{
				hasChanged = hasChanged || m_Text != value;
				m_Text = value ?? string.Empty;
			}
		}

		public Color color { get; set; }
		public bool hasChanged { get; set; }
		public int pageToDisplay { get; set; } = 1;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
		public virtual float preferredWidth { get { return m_Text.Length * 10.0f; } }
		public TMP_TextInfo textInfo { get { return GetTextInfo(m_Text); } }

		public TMP_TextInfo GetTextInfo(string text)
		{
			text = text ?? string.Empty;
			TMP_TextInfo info = new TMP_TextInfo();
			info.lineCount = text.Split('\n').Length;
			info.pageCount = text.Split(new[] { PAGE_BREAK }, StringSplitOptions.None).Length;
			return info;
		}

		/// <summary>The text of the page on display, as a reader would see it.</summary>
		public string VisibleText
		{
			get
			{
				string[] pages = m_Text.Split(new[] { PAGE_BREAK }, StringSplitOptions.None);
				return pages.Length == 1 ? m_Text : pages[Math.Max(0, Math.Min(pageToDisplay, pages.Length) - 1)];
			}
		}
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}
}
