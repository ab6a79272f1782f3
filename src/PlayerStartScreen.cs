/*
 * Runs the start screen. SetStartBoost stores an extra starting amount and fills the title and
 * money labels. StartNewCareer clears any previous game, sets up and saves a fresh career, then
 * hides this screen and shows MAIN. Both the amount shown and the amount granted come from
 * StartingMoney, so the boost must be set before either.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>The player start canvas: its start action begins a new career and shows MAIN.</summary>
public class PlayerStartScreen : MonoBehaviour
{
	public TextMeshProUGUI m_Title;
	public TextMeshProUGUI m_StartMoney;
	public string m_GymLocation = "GBR";

	private int m_StartAmountBoost;

	public void SetStartBoost(int startAmountBoost)
	{
		m_StartAmountBoost = startAmountBoost;
		I2.Loc.LocUtils.SetTranslatedStringOnUI(m_Title, "PlayerStartTitle");
		I2.Loc.LocUtils.SetTranslatedStringOnUI(m_StartMoney, I2.Loc.LocUtils.GetTermTranslationWithUntranslatedParameters("PlayerStartMoneyFormat", new List<string>() { I2.Loc.LocUtils.GetCostString(StartingMoney) }, false));
	}

	/// <summary>
	/// The StartingMoney balance value plus the boost, read on each use.
	/// </summary>
	private int StartingMoney { get { return BalanceDatabase.GetMiscBalanceInt("StartingMoney", 25000) + m_StartAmountBoost; } }

	public void StartNewCareer(string gymName)
	{
		// Clearing first creates a fresh PlayerDataRaw, so the assignments below go to the new
		// career.
		PlayerData.ClearExistingGame();
		PlayerDataRaw career = PlayerData.Raw;
		career.GymName = gymName;
		career.GymLocation = m_GymLocation;
		career.GenerateFightersForOtherLeagues();
		career.BankBalance = StartingMoney;
		career.GymSettings.GenerateProspects(false);
		// The new career is saved before MAIN is shown.
		PlayerData.Save();

		gameObject.SetActive(false);
		ScreenFlowManager.Instance.ShowScreen(EScreen.MAIN);
	}
}
