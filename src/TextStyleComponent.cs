using UnityEngine;

/// <summary>The style a title is drawn in; there is no font to change here, so the style is kept for the layout to read.</summary>
public class TextStyleComponent : MonoBehaviour
{
	public TextStyleType m_Style;

	public void SetTextStyle(TextStyleType styleType)
	{
		m_Style = styleType;
	}
}
