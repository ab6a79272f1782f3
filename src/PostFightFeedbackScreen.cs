using System.Collections.Generic;
using I2.Loc;
using TMPro;

/// <summary>The feedback after a fight: the result, the bonus and the popularity change.</summary>
public class PostFightFeedbackScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private BoutAgreement m_Agreement;
	private bool m_WonFight;
	private EFightResult m_ResultType;

	public void SetupScreen(BoutAgreement agreement, bool wonFight, EFightResult resultType, int perfBonus, float fighterPopChange)
	{
		m_Agreement = agreement;
		m_WonFight = wonFight;
		m_ResultType = resultType;
		ShowLines(ResultLines(agreement, wonFight, resultType, perfBonus, fighterPopChange));
	}

	private void ShowLines(params string[] lines)
	{
		LocUtils.SetTranslatedStringOnUI(m_Details, string.Join("\n", lines), true);
	}

	private static string[] ResultLines(BoutAgreement agreement, bool wonFight, EFightResult resultType, int bonus, float popularityChange)
	{
		PlayerFighterInfo fighter = PlayerData.GetFighter(agreement.PlayersFighterID);
		return new string[] { fighter != null ? fighter.NameFull : string.Empty, LocUtils.GetTranslationWithDefault(wonFight ? "FightWon" : "FightLost"), LocUtils.GetTranslationWithDefault("Result" + resultType), LocUtils.GetCostString(bonus), TweetHelpers.GetFormattedTweetEffect(TweetHelpers.EffectType.TweetEffectFighterHappiness, popularityChange) };
	}
}
