/*
 * Shows the result of a missed weigh-in, either for the player's own fighter or for the opponent.
 * Each of the two setters stores the fighter and bout. Each also fills the header, the title, a
 * randomly chosen localised blurb and the consequences text, which is coloured with the
 * negative-text colour when a palette is set. The single Next button passes the stored bout on to
 * the tale-of-the-tape screen, and Hide clears both stored fields. The stored fighter also
 * supplies the share-screenshot text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class MissedWeightScreen : ScreenBaseComponent
{
	public FighterHeader m_FighterHeader;

	public TextMeshProUGUI m_BlurbText;
	public TextMeshProUGUI m_ConsequencesText;
	public TextMeshProUGUI m_Title;

	public PalleteSwapComponent m_PalleteSwapComp;

	/// <summary>
	/// Set by either setter and cleared on Hide. For an opponent it is a temporary wrapper built
	/// only for display.
	/// </summary>
	PlayerFighterInfo m_FighterInfo = null;
	BoutAgreement m_BoutAgreement = null;

	/// <summary>
	/// Localisation term names, editable in the inspector. Both deduction formats take the
	/// formatted deduction percentage.
	/// </summary>
	public string m_DeductionsFormat = "MissedWeightDeductionFormat";
	public string m_OpponentDeductionsFormat = "MissedWeightOpponentDeductionFormat";
	public string m_TitleTerm = "MissedWeightTitle";
	public string m_OppTitleTerm = "MissedWeightOppMissedTitle";

	#region Inherited Code

	public override bool SubMenu
	{
		get
		{
			return true;
		}
	}

	public override bool ShowDefaultScreenHeader { get { return false; } }

	public override void Show(EScreen screenReplacing)
	{
		base.Show(screenReplacing);
	}

	public override void Hide(EScreen screenReplacingThis)
	{
		base.Hide(screenReplacingThis);

		// Clearing these makes GetShareScreenshotText return empty until a setter runs again.
		m_FighterInfo = null;
		m_BoutAgreement = null;
	}

	public override void SetupFooterButtons()
	{
		// Next is the only footer action; it leads on to the tale of the tape for the stored bout.
		FooterButtonsControl.SetLHSButtonFull("Next", ExitScreen, ColourPaletteType.NEGATIVE_BUTTON);
	}

	#endregion Inherited Code

	#region State Setting

	public void SetAgreement(BoutAgreement boutAgreement)
	{
		m_FighterInfo = PlayerData.GetFighter(boutAgreement.PlayersFighterID);
		m_BoutAgreement = boutAgreement;

		if (m_FighterInfo != null && boutAgreement != null)
		{
			// Each call adds one to the fighter's missed-weight count, so this setter should run
			// once per missed weigh-in.
			m_FighterInfo.MissedWeight++;

			#region Blurb Text

			// Tag names must match the placeholders in the chosen text. The text key is picked at
			// random from the missed-weight tweet variants.
			List<Pair<string, string>> blurbTags = new List<Pair<string, string>>();
			blurbTags.Add(new Pair<string, string>("{gymName}", PlayerData.GymName));
			string leagueName = BalanceDatabase.GetLeagueNameTranslated(m_FighterInfo.CurrentLeague);
			blurbTags.Add(new Pair<string, string>("leagueName", leagueName));
			blurbTags.Add(new Pair<string, string>("weightClass", WeightClassNames.GetName(m_FighterInfo.Fighter.WeightClass)));
			blurbTags.Add(new Pair<string, string>("fighterName", m_FighterInfo.NameFull));
			blurbTags.Add(new Pair<string, string>("event", boutAgreement.GetEventName()));
			blurbTags.Add(new Pair<string, string>("opponent", boutAgreement.GetOpponentName()));

			string keyBlurb = "TweetsDilemmas/" + BalanceDatabase.Tweets.GetRandomTextTagForTweet((int)Tweets.TweetIDs.TWEET_ID_MISSED_WEIGHT_PLAYER);
			string localisedBlurb = LocUtils.GetTermTranslationWithParameters(keyBlurb, blurbTags, m_FighterInfo.IsFemaleFighter());

			LocUtils.SetTranslatedStringOnUI(m_BlurbText, localisedBlurb);

			#endregion Blurb Text

			#region Consequences Text

			// Each consequence amount comes from balance data by numeric key, with 0 as the
			// default when absent.
			float playerHappinessHit = BalanceDatabase.GetMiscBalanceFloat(-2105364475, 0.0f);
			string ConsequencesText = TweetHelpers.GetFormattedTweetEffect(TweetHelpers.EffectType.TweetEffectFighterHappiness, playerHappinessHit);

			// A league reputation hit is listed only for bouts outside the local league.
			if (m_BoutAgreement.LeagueID != BalanceDatabase.GetLocalLeagueID())
			{
				float leagueRepHit = BalanceDatabase.GetMiscBalanceFloat(1216827788, 0.0f);
				ConsequencesText += "\n";
				ConsequencesText += TweetHelpers.GetFormattedTweetEffect(TweetHelpers.EffectType.TweetEffectLeagueRep, leagueRepHit);
			}

			ConsequencesText += "\n";

			// The deduction is a 0..1 fraction shown as a percentage to one decimal place, so 0.2
			// shows as 20.0.
			float deductionPercentage = BalanceDatabase.GetMiscBalanceFloat(-1241107207, 0.0f);
			ConsequencesText += LocUtils.GetTermTranslationWithParameters(m_DeductionsFormat, new List<string>(){ LocUtils.GetPercentageStringToOneDPFromZeroToOne(deductionPercentage) }, m_FighterInfo.IsFemaleFighter());

			// Without a palette component the consequences text keeps its default colour.
			if (m_PalleteSwapComp != null)
			{
				Color c = m_PalleteSwapComp.GetColour(ColourPaletteType.NEGATIVE_TEXT);
				ConsequencesText = Utils.WrapTextWithColorTags(ConsequencesText, c);
			}

			LocUtils.SetTranslatedStringOnUI(m_ConsequencesText, ConsequencesText);

			#endregion Consequences Text

			if (m_FighterHeader != null)
			{
				m_FighterHeader.SetFighter(m_FighterInfo,false);
			}

			LocUtils.SetTranslatedStringOnUI(m_Title, m_TitleTerm);
		}
	}

	public void SetAgreementForOpponent(BoutAgreement boutAgreement)
	{
		PlayerFighterInfo playersFighter = PlayerData.GetFighter(boutAgreement.PlayersFighterID);
		if(playersFighter == null)
		{
			return;
		}

		// The opponent is looked up within the bout's league and the player's fighter's weight
		// class; if it is not found, nothing is set.
		Fighter oppFighter = PlayerData.GetNonPlayerFighter(boutAgreement.OpponentID, boutAgreement.LeagueID, playersFighter.Fighter.WeightClass);
		if (oppFighter != null)
		{
			//can't rely on this having the PlayerFighterInfo but we need it anyway, so create a temp one
			m_FighterInfo = new PlayerFighterInfo(oppFighter, 10);
			m_FighterInfo.CurrentLeague = boutAgreement.LeagueID;

			//make sure stats are generated
			if (oppFighter.Stats == null)
			{
				oppFighter.GenerateStats( BalanceDatabase.FightLeagues.GetTierForLeague( boutAgreement.LeagueID ) );
			}

			m_BoutAgreement = boutAgreement;

			if (m_FighterInfo != null && boutAgreement != null)
			{
				#region Blurb Text

				List<Pair<string, string>> blurbTags = new List<Pair<string, string>>();
				string leagueName = BalanceDatabase.GetLeagueNameTranslated(m_FighterInfo.CurrentLeague);
				blurbTags.Add(new Pair<string, string>("leagueName", leagueName));
				blurbTags.Add(new Pair<string, string>("weightClass", WeightClassNames.GetName(oppFighter.WeightClass)));
				blurbTags.Add(new Pair<string, string>("fighterName", m_FighterInfo.NameFull));
				blurbTags.Add(new Pair<string, string>("event", boutAgreement.GetEventName()));
				blurbTags.Add(new Pair<string, string>("{gymName}", PlayerData.GymName));
				// Here the player's fighter is the one named as the opponent in the text.
				blurbTags.Add(new Pair<string, string>("opponent", playersFighter.NameFull));
				string keyBlurb = "TweetsDilemmas/" + BalanceDatabase.Tweets.GetRandomTextTagForTweet((int)Tweets.TweetIDs.TWEET_ID_MISSED_WEIGHT_PLAYER);
				string localisedBlurb = LocUtils.GetTermTranslationWithParameters(keyBlurb, blurbTags, m_FighterInfo.IsFemaleFighter());

				LocUtils.SetTranslatedStringOnUI(m_BlurbText, localisedBlurb);

				#endregion Blurb Text

				#region Consequences Text

				float deductionPercentage = BalanceDatabase.GetMiscBalanceFloat(-1241107207, 0.0f);
				// The consequences term reuses all blurb tags plus the percentage, so it can also
				// name the fighter, event, league and gym.
				blurbTags.Add(new Pair<string, string>("percentage", LocUtils.GetPercentageStringToOneDPFromZeroToOne(deductionPercentage)));
				string localisedConsequences = LocUtils.GetTermTranslationWithParameters(m_OpponentDeductionsFormat, blurbTags, m_FighterInfo.IsFemaleFighter());

				if (m_PalleteSwapComp != null)
				{
					Color c = m_PalleteSwapComp.GetColour(ColourPaletteType.NEGATIVE_TEXT);
					localisedConsequences = Utils.WrapTextWithColorTags(localisedConsequences, c);
				}

				LocUtils.SetTranslatedStringOnUI(m_ConsequencesText, localisedConsequences);

				#endregion Consequences Text

				if (m_FighterHeader != null)
				{
					m_FighterHeader.SetFighter(m_FighterInfo, false);
				}

				LocUtils.SetTranslatedStringOnUI(m_Title, m_OppTitleTerm);
			}
		}
	}

	#endregion State Setting

	#region Screen Flow

	void ExitScreen()
	{
		ScreenFlowManager.Instance.ShowTaleOfTheTape(m_BoutAgreement, false);
	}

	#endregion Screen Flow

	#region Social Manager

	public override string GetShareScreenshotText()
	{
		// Returns empty when no fighter is set, for example after Hide. Otherwise it picks a
		// random screenshot text filled with the short league name, the gym name and the fighter's
		// surname.
		if (m_FighterInfo != null)
		{
			List<Pair<string, string>> shareTags = new List<Pair<string, string>>();

			shareTags.Add(new Pair<string, string>("leagueName", BalanceDatabase.GetLeagueNameShort(m_FighterInfo.CurrentLeague)));
			shareTags.Add(new Pair<string, string>("gymName", PlayerData.GymName));
			shareTags.Add(new Pair<string, string>("fighterName", m_FighterInfo.Fighter.Surname));

			string tweetIDKey = BalanceDatabase.Tweets.GetRandomTextTagForTweet((int)Tweets.TweetIDs.TWEET_ID_SCREENSHOT_MISSED_WEIGHT);
			return LocUtils.GetTermTranslationWithParameters( "TweetsScreenshots/" + tweetIDKey, shareTags, m_FighterInfo.IsFemaleFighter() );
		}

		return string.Empty;
	}

	#endregion Social Manager
}
