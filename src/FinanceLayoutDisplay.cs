/*
 * Builds the finance panel's three texts from the player's monthly figures. Each line is a
 * translated term followed by the amount as a cost string. The costs and income columns each end
 * with their own total, and the balance is income minus costs. Enabling the object redraws the
 * panel itemised, so it is current whenever it opens.
 */
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using UnityEngine;

/// <summary>This month's costs and income, line by line, with their totals.</summary>
public class FinanceLayoutDisplay : MonoBehaviour
{
	public TextMeshProUGUI m_CostsText;
	public TextMeshProUGUI m_IncomeText;
	public TextMeshProUGUI m_TotalText;

	private void OnEnable()
	{
		Refresh(true);
	}

	/// <summary>
	/// Formats one line as the translated term, a colon and the cost text. For example,
	/// "FinanceGym" with 300 gives that term's translation, then ": ", then the cost string for
	/// 300.
	/// </summary>
	private static string Line(string term, int amount)
	{
		return LocUtils.GetTranslationWithDefault(term) + ": " + LocUtils.GetCostString(amount);
	}

	/// <summary>The fixed monthly lines, and with itemised set each outgoing and income of the month too.</summary>
	public void Refresh(bool itemised)
	{
		List<string> costs = new List<string>() { Line("FinanceGym", PlayerData.MonthlyGymCost), Line("FinanceDorms", PlayerData.MonthlyDormCost), Line("FinanceCoaches", PlayerData.MonthlyCoachingCost), Line("FinanceCrossTraining", PlayerData.MonthlyCrossTraining) };
		List<string> income = new List<string>() { Line("FinanceCorporateSponsorship", PlayerData.MonthlyCorporateSponsorship), Line("FinanceGymTraining", PlayerData.MonthlyGymTrainingIncome) };
		// The totals repeat the fixed figures listed above. A line added to either list also has
		// to be added to its total, or the totals and balance will not match the lines shown.
		int totalCosts = PlayerData.MonthlyGymCost + PlayerData.MonthlyDormCost + PlayerData.MonthlyCoachingCost + PlayerData.MonthlyCrossTraining;
		int totalIncome = PlayerData.MonthlyCorporateSponsorship + PlayerData.MonthlyGymTrainingIncome;
		if (itemised)
		{
			foreach (OutgoingsInfo outgoing in PlayerData.MonthlyOutgoings)
			{
				// The term is the prefix plus the reason's enum name, so a reason named X looks up
				// "OutgoingX".
				costs.Add(Line("Outgoing" + outgoing.m_Reason, outgoing.m_Cost));
				totalCosts += outgoing.m_Cost;
			}
			foreach (IncomeInfo entry in PlayerData.MonthlyIncome)
			{
				income.Add(Line("Income" + entry.m_Reason, entry.m_Cost));
				totalIncome += entry.m_Cost;
			}
		}
		costs.Add(Line("FinanceTotalCosts", totalCosts));
		income.Add(Line("FinanceTotalIncome", totalIncome));
		LocUtils.SetTranslatedStringOnUI(m_CostsText, string.Join("\n", costs.ToArray()), true);
		LocUtils.SetTranslatedStringOnUI(m_IncomeText, string.Join("\n", income.ToArray()), true);
		// A loss shows as a negative balance. For example, income 800 and costs 1000 give -200.
		LocUtils.SetTranslatedStringOnUI(m_TotalText, Line("FinanceBalance", totalIncome - totalCosts), true);
	}
}
