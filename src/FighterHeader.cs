/*
 * Fills four text fields from a fighter: the name, the nickname unless compact, a record formatted
 * from total wins and losses, and the translated league name.
 */
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using UnityEngine;

/// <summary>A fighter's name, nickname, record and league over a screen.</summary>
public class FighterHeader : MonoBehaviour
{
	public TextMeshProUGUI m_Name;
	public TextMeshProUGUI m_Nickname;
	public TextMeshProUGUI m_Record;
	public TextMeshProUGUI m_League;

	/// <summary>Compact leaves the nickname out.</summary>
	public void SetFighter(PlayerFighterInfo fighter, bool compact)
	{
		LocUtils.SetTranslatedStringOnUI(m_Name, fighter.Name, true);
		// Compact mode writes an empty string instead of hiding the field, which clears any
		// earlier nickname text.
		LocUtils.SetTranslatedStringOnUI(m_Nickname, compact ? string.Empty : fighter.Nickname, true);
		LocUtils.SetTranslatedStringOnUI(m_Record, LocUtils.GetTermTranslationWithUntranslatedParameters("FighterRecordFormat", new List<string>() { fighter.History.TotalWins.ToString(), fighter.History.TotalLosses.ToString() }, false), true);
		LocUtils.SetTranslatedStringOnUI(m_League, BalanceDatabase.GetLeagueNameTranslated(fighter.CurrentLeague), true);
	}
}
