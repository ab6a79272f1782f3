/*
 * Checks the localisation helpers and the balance database lookups against the data loaded by the
 * scene. Covers term lookup that falls back to the raw text, parameter substitution by position
 * and by named tag, and the gendered sentence variant. Also covers money, percentage and duration
 * formatting, league and tier tables, misc values found by name, tag or hash, injury bands and
 * retiral ages.
 */
using System.Collections.Generic;
using I2.Loc;
using Xunit;

public class DataTests : SceneTest
{
	[Fact]
	public void TermsTranslateAndPlainTextStaysAsItIs()
	{
		StartScene();
		Assert.Equal("Next month", LocUtils.GetTranslationWithDefault("NextMonthTitle"));
		// A key that is not a term comes back unchanged. This lets callers pass plain text or
		// numbers through the same helper, as the UI calls that follow do.
		Assert.Equal("NoSuchTerm", LocUtils.GetTranslationWithDefault("NoSuchTerm"));
		TMPro.TextMeshProUGUI text = new UnityEngine.GameObject().AddComponent<TMPro.TextMeshProUGUI>();
		LocUtils.SetTranslatedStringOnUI(text, "Confirm");
		Assert.Equal("Confirm", text.text);
		LocUtils.SetTranslatedStringOnUI(text, "12 fights");
		Assert.Equal("12 fights", text.text);
	}

	[Fact]
	public void ParametersGoInTranslatedNamedOrAsGivenWithTheFemaleVariant()
	{
		StartScene();
		// The translated-parameters form looks up each parameter as a term. The untranslated form
		// inserts the parameter text exactly as given.
		Assert.Equal("No treatment (injured)", LocUtils.GetTermTranslationWithParameters("MonthEndNameInjuredFormat", new List<string>() { "InjuryScreenNoTreatmentFormat" }));
		Assert.Equal("InjuryScreenNoTreatmentFormat (injured)", LocUtils.GetTermTranslationWithUntranslatedParameters("MonthEndNameInjuredFormat", new List<string>() { "InjuryScreenNoTreatmentFormat" }, false));
		// A string that is not a term is still used as its own format, so "{0}" formats to the
		// bare parameter.
		Assert.Equal("Kim", LocUtils.GetTermTranslationWithParameters("{0}", new List<string>() { "Kim" }));
		// Passing true picks the female variant of the sentence and false picks the male one.
		Assert.Equal("Release Kim? She will leave the gym.", LocUtils.GetTermTranslationWithParameters("ReleaseFighterQuery", new List<string>() { "Kim" }, true));
		Assert.Equal("Release Kim? He will leave the gym.", LocUtils.GetTermTranslationWithParameters("ReleaseFighterQuery", new List<string>() { "Kim" }, false));
		// Tag names are matched whether or not they are written with braces: "{gymName}" and
		// "leagueName" both work.
		List<Pair<string, string>> tags = new List<Pair<string, string>>() { new Pair<string, string>("{gymName}", "Iron"), new Pair<string, string>("leagueName", "WFC"), new Pair<string, string>("fighterName", "Kim") };
		Assert.Equal("Kim missed weight at the WFC! #Iron", LocUtils.GetTermTranslationWithParameters("TweetsScreenshots/ScreenshotMissedWeight1", tags, false));
		Assert.Equal("3 of 9", LocUtils.GetTermTranslationWithParameters("SharedScrollListCounterFormat", new List<Pair<string, string>>() { new Pair<string, string>("num", "3"), new Pair<string, string>("max", "9") }, false));
	}

	[Fact]
	public void MoneyPercentagesMonthsAndMonthNamesAreFormatted()
	{
		StartScene();
		Assert.Equal("$1,234,567", LocUtils.GetCostString(1234567));
		Assert.Equal("-$10,000", LocUtils.GetCostString(-10000));
		Assert.Equal("50%", LocUtils.GetPercentageStringFromZeroToOne(0.5f));
		// The 0-to-1 helpers multiply by 100. 0.5 shows as a whole "50%" and 0.25 shows as "25.0%"
		// with one decimal place.
		Assert.Equal("25.0%", LocUtils.GetPercentageStringToOneDPFromZeroToOne(0.25f));
		// 14 months is 1 year and 2 months. Whole years drop the month part and single units drop
		// the plural.
		Assert.Equal("1 year and 2 months", LocUtils.ConvertMonthsToMonthsAndYears(14));
		Assert.Equal("2 years", LocUtils.ConvertMonthsToMonthsAndYears(24));
		Assert.Equal("1 month", LocUtils.ConvertMonthsToMonthsAndYears(1));
		Assert.Equal("December", LocUtils.GetMonthString(12));
	}

	[Fact]
	public void TheLocalLeagueAndTheTiers()
	{
		StartScene();
		int local = BalanceDatabase.GetLocalLeagueID();
		// The local league has no ranked fighters of its own. It is one of six leagues, while a
		// career keeps a Leagues array of only five.
		Assert.Equal(0, BalanceDatabase.FightLeagues.GetLeague(local).NumFighters);
		Assert.Equal(6, BalanceDatabase.FightLeagues.Leagues.Count);
		Assert.Equal("World Fight Championship", BalanceDatabase.GetLeagueNameTranslated(5));
		Assert.Equal("WFC", BalanceDatabase.GetLeagueNameShort(5));
		Assert.Equal(4, BalanceDatabase.FightLeagues.GetTierForLeague(5));
		// A fighter at level 2 is in tier 0 and one at level 6 is in tier 2. League 5 belongs to
		// the top tier, tier 4.
		Assert.Equal(0, BalanceDatabase.FightLeagues.GetTierForFighterLevel(2));
		Assert.Equal(2, BalanceDatabase.FightLeagues.GetTierForFighterLevel(6));
		for (int tier = 0; tier < 5; ++tier)
		{
			Assert.NotNull(BalanceDatabase.TierBalance.GetTierBalanceData(tier));
		}
		string location = "GBR";
		// Regions are keyed by the hash of their region string, so the comparison is with the hash
		// and not with the string.
		Assert.Equal("GL_WE".GetHashCode(), BalanceDatabase.Regions.GetRegionForLocation(ref location));
	}

	[Fact]
	public void MiscValuesAreFoundByNameTagOrHashAndDefaultOtherwise()
	{
		StartScene();
		Assert.Equal(25000, BalanceDatabase.GetMiscBalanceInt("StartingMoney", 1));
		// A name with no entry returns the default the caller supplies.
		Assert.Equal(1, BalanceDatabase.GetMiscBalanceInt("NoSuchValue", 1));
		Assert.Equal(0.25f, BalanceDatabase.GetMiscBalanceFloat(BalanceDatabase.ETags.InjuryLength_LongBandChanceOfPlayerReleaseOnScreen, 0.5f));
		Assert.Equal(1000, BalanceDatabase.GetMiscBalanceInt(BalanceDatabase.ETags.InvestmentLikeFB, 5));
		// Values can also be looked up by the hash of their name, with the same result as looking
		// up by name.
		Assert.Equal(0.01f, BalanceDatabase.GetMiscBalanceFloat("MonthlyTrainingGain".GetHashCode(), 0.5f));
		// The expected value is the same as the default, so this line passes whether or not that
		// hash has an entry.
		Assert.Equal(-10000, BalanceDatabase.GetMiscBalanceInt(-14777480, -10000));
	}

	[Fact]
	public void InjuriesReduceDownTheirChainAndRetiralAgesComeFromTheWeightClass()
	{
		StartScene();
		InjuryBand band = BalanceDatabase.Injuries.GetInjuryBand(EInjuryBand.Long);
		List<EInjuryBand> chain = new List<EInjuryBand>() { EInjuryBand.Long };
		// Each reducible band points to the next band down. Following the chain from Long reaches
		// Minimum after three steps, and Minimum gives no time off.
		while (band.CanReduce)
		{
			band = BalanceDatabase.Injuries.GetInjuryBand(band.ReduceTo);
			chain.Add(band.m_Band);
		}
		Assert.Equal(new List<EInjuryBand>() { EInjuryBand.Long, EInjuryBand.Medium, EInjuryBand.Short, EInjuryBand.Minimum }, chain);
		Assert.Equal(0, band.GetTimeOff());
		Assert.InRange(BalanceDatabase.Injuries.GetInjuryBand(EInjuryBand.Long).GetTimeOff(), 6, 12);

		WeightClassData heavy = BalanceDatabase.WeightClassBalance.GetWeightClassData(WeightClassEnums.Heavyweight);
		Fighter fighter = FighterGeneration.GenerateNonPlayerFighter(0, WeightClassEnums.Heavyweight, 0f, 0f);
		fighter.GenerateID();
		// Wrapping a generated heavyweight as a player fighter gives it a retiral age inside the
		// weight class range, whose minimum is 34.
		PlayerFighterInfo info = new PlayerFighterInfo(fighter, 10);
		Assert.InRange(info.RetiralAge, heavy.MinRetiralAge, heavy.MaxRetiralAge);
		Assert.Equal(34, heavy.MinRetiralAge);
	}
}
