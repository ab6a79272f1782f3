using System.Collections.Generic;
using UnityEngine;

public static class FighterGeneration
{
	/// <summary>
	/// A new fighter for the tier. Of all generated, the retired share comes out already at the
	/// tier's maximum retiral age and the retiring share at its minimum; the rest are younger.
	/// </summary>
	public static Fighter GenerateNonPlayerFighter(int tier, WeightClassEnums weight_class, float retired_percentage_threshold, float retiring_percentage_threshold)
	{
		BalanceDatabase.BalanceFile data = BalanceDatabase.Data;
		TierBalanceData tierData = BalanceDatabase.TierBalance.GetTierBalanceData(tier);
		int minRetiral = tierData != null ? tierData.MinRetiralAge : 32;
		int maxRetiral = tierData != null ? tierData.MaxRetiralAge : 38;

		float roll = Random.value;
		int age = Random.Range(18, minRetiral);
		if (roll < retired_percentage_threshold)
		{
			age = maxRetiral;
		}
		else if (roll < retired_percentage_threshold + retiring_percentage_threshold)
		{
			age = minRetiral;
		}

		bool female = Random.value < BalanceDatabase.GetMiscBalanceFloat("FemaleFighterChance", 0.2f);
		Fighter fighter = new Fighter();
		fighter.Setup(Pick(female ? data.m_FemaleForenames : data.m_Forenames), Pick(data.m_Surnames), Pick(data.m_Nicknames), female, age, Random.Range(1, 13), weight_class);
		fighter.GenerateStats(tier);
		return fighter;
	}

	private static string Pick(List<string> names)
	{
		return names[Random.Range(0, names.Count)];
	}
}
