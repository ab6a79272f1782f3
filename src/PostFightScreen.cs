/*
 * Shows a fight's result lines in its details text through ShowLines. PostFightFeedbackScreen
 * reuses ResultLines as well. It builds five strings in order: the fighter's name, won or lost,
 * the result type, the bonus as a cost string, and the popularity change formatted as a happiness
 * tweet effect.
 */
using I2.Loc;
using TMPro;

/// <summary>A fight's result: who won, how, the bonus and the popularity change.</summary>
public class PostFightScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private BoutAgreement m_Agreement;
	private bool m_WonFight;
	private EFightResult m_ResultType;

	public void SetupScreen(BoutAgreement agreement, bool wonFight, EFightResult resultType, int performanceBonus, float fighterPopChange)
	{
		m_Agreement = agreement;
		m_WonFight = wonFight;
		m_ResultType = resultType;
		ShowLines(m_Details, ResultLines(agreement, wonFight, resultType, performanceBonus, fighterPopChange));
	}

	internal static string[] ResultLines(BoutAgreement agreement, bool wonFight, EFightResult resultType, int bonus, float popularityChange)
	{
		// A fighter no longer on the roster gives an empty name line rather than an error.
		PlayerFighterInfo fighter = PlayerData.GetFighter(agreement.PlayersFighterID);
		// The result term is "Result" followed by the enum value's name, so a value X looks up
		// ResultX.
		return new string[] { fighter != null ? fighter.NameFull : string.Empty, LocUtils.GetTranslationWithDefault(wonFight ? "FightWon" : "FightLost"), LocUtils.GetTranslationWithDefault("Result" + resultType), LocUtils.GetCostString(bonus), TweetHelpers.GetFormattedTweetEffect(TweetHelpers.EffectType.TweetEffectFighterHappiness, popularityChange) };
	}
}
