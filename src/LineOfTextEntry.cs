/*
 * Puts one string on this entry's text through the localisation helper.
 */
using TMPro;
using UnityEngine;

public class LineOfTextEntry : MonoBehaviour
{
	public TextMeshProUGUI m_Text;

	public void SetText(string text)
	{
		I2.Loc.LocUtils.SetTranslatedStringOnUI(m_Text, text, true);
	}
}
