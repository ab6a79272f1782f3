/*
 * Holds one player-managed fighter's career state: contract and league terms, sponsor, injury and
 * drug-ban timers, rank tracking, tier progress, perks, career goal and retirement age. The
 * monthly update methods, fight-result hooks and contract methods change this state and push side
 * effects to PlayerData, TweetHelpers and the balance tables. Every derived figure (max contract
 * share, sponsor pay, goal progress, retirement) is looked up from BalanceDatabase using the
 * current league, weight class or tier. Save and Load write and read the fields in one fixed
 * order. Load's version checks let older saves keep default values for fields they never stored.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using I2.Loc;

using LocUtils = I2.Loc.LocUtils;

using UnityEngine;

[Serializable]
public class PlayerFighterInfo
{
	/// <summary>
	/// Rank value that UpdateRankForTracking uses in place of 0 when the league also has an interim
	/// champion in this weight class.
	/// </summary>
	public static int 					INTERIM_CHAMP_RANK												= -99;
	/// <summary>
	/// Starting value for the best rank of a contract period; lower numbers are better ranks, so
	/// any real rank of 50 or less replaces it.
	/// </summary>
	private const int					HUGELY_LOW_RANK													= 50;
	private Fighter						m_Fighter														= new Fighter();
	private int							m_ContractPercentage											= 0;
	private int							m_MaxContractPercentage											= 0;
	/// <summary>
	/// -1 until the constructor or SetLeague assigns a league.
	/// </summary>
	private int							m_CurrentLeague													= -1;
	private int							m_NumLeagueFightsRemaining;
	private int							m_Sponsor;
	private int							m_NumSponsorFightsRemaining;
	private int							m_MonthsOfInjuryRemaining;
	private int							m_FightsCantBeInjured;
	private int							m_UnderCardPay;
	private int							m_MainCardPay;
	private int							m_MainEventPay;
	private int							m_MonthsToNextFightOffer;
	/// <summary>
	/// -1 until UpdateRankForTracking first records a rank, so the first real rank always counts as
	/// a change.
	/// </summary>
	private int							m_LeagueRank													= -1;
	private int							m_HighestRankDuringContractPeriod								= HUGELY_LOW_RANK;
	private int							m_DrugBanTimeRemaining;
	private int							m_FailedDrugTests;
	private int							m_MissedWeight;
	private int							m_RetiralAge;
	private float						m_Popularity													= 0.5f;
	/// <summary>
	/// These three rolls happen in the field initializers, so every instance, including one built
	/// by the parameterless constructor before Load, starts with fresh values in the range 0 to 1.
	/// </summary>
	private float						m_Greed															= UnityEngine.Random.value;
	private float						m_PEDChance														= UnityEngine.Random.value;
	private float						m_MissWeightChance												= UnityEngine.Random.value;
	private float						m_PercentReductionInTrainingEffectivenessThisMonth;
	/// <summary>
	/// UInt32.MaxValue marks a fighter who has never had an opponent; IsFirstContractNegotiation
	/// tests for it.
	/// </summary>
	private uint 						m_LastOpponentID												= UInt32.MaxValue;
	private bool 						m_WonLastFight													= true;
	private bool						m_ReturningFromInjury											= false;
	/// <summary>
	/// Both arrays hold five tiers, indexes 0 to 4; SetupTierUnlocks, Save and Load all assume
	/// exactly five entries.
	/// </summary>
	private bool[]						m_TierUnlocks													= new bool[5];
	private bool[]						m_WonInTier														= new bool[5];
	private List< int>					m_CurrentPerks													= new List<int>();
	private FighterHistory				m_History														= new FighterHistory();
	private RelationshipTracking		m_RelationshipTracking											= new RelationshipTracking();
	private FighterCareerGoal			m_CareerGoal													= new FighterCareerGoal();
	private string						m_CustomNickname												= String.Empty;

	/// <summary>
	/// Parameterless constructor for deserialization; the balance-driven setup in the other
	/// constructor does not run here.
	/// </summary>
	public PlayerFighterInfo() {}

	/// <summary>
	/// Order matters: tier unlocks must be set before CalculateMaxContractPercentage, which reads
	/// the highest unlocked tier, and the retirement age needs the fighter's weight class.
	/// </summary>
	public PlayerFighterInfo( Fighter fighter, int contractPercent)
	{
		m_Fighter = fighter;
		m_ContractPercentage = contractPercent;
		m_CurrentLeague = BalanceDatabase.GetLocalLeagueID();
		m_CareerGoal.GenerateCareerGoal();
		SetupTierUnlocks();
		SetupTierWins();
		CalculateMaxContractPercentage();
		m_FightsCantBeInjured = BalanceDatabase.GetMiscBalanceInt( "FightsUntilCanBeInjured", 1);
		SelectRetiralAgeBasedOnWeightClass();
	}

	public Fighter						Fighter															{ get { return m_Fighter; } set { m_Fighter = value; } }
	public int							ContractPercentage												{ get { return m_ContractPercentage; } set { m_ContractPercentage = value; } }
	public int							MaxContractPercentage											{ get { return m_MaxContractPercentage; } set { m_MaxContractPercentage = value; } }
	public int							CurrentLeague													{ get { return m_CurrentLeague; } set { m_CurrentLeague = value; } }
	public int							NumLeagueFightsRemaining										{ get { return m_NumLeagueFightsRemaining; } set { m_NumLeagueFightsRemaining = value; } }
	/// <summary>
	/// The sponsor boost is added only when read; the setter stores the base value, so writing back
	/// a value read from here stores the boosted figure.
	/// </summary>
	public float						Popularity														{ get { return ( m_Sponsor != 0) ? m_Popularity + BalanceDatabase.Sponsors.GetPopularityBoost( m_Sponsor, m_CurrentLeague) : m_Popularity; } set { m_Popularity = value; } }
	[XmlIgnore]
	public int							PopularityForUI													{ get { return Mathf.FloorToInt( Popularity * 100.0f); } }
	[XmlIgnore]
	public float						Happiness														{ get { return m_RelationshipTracking.Happiness; } }
	[XmlIgnore]
	public int							HappinessForUI													{ get { return m_RelationshipTracking.HappinessForUI; } }
	public RelationshipTracking			RelationshipTracking											{ get { return m_RelationshipTracking; } set { m_RelationshipTracking = value; } }
	public float						Greed															{ get { return m_Greed; } set { m_Greed = value; } }
	public float						PEDChance														{ get { return m_PEDChance; } set { m_PEDChance = value; } }
	public float						MissWeightChance												{ get { return m_MissWeightChance; } set { m_MissWeightChance = value; } }
	public int							MonthsOfInjuryRemaining											{ get { return m_MonthsOfInjuryRemaining; } set { m_MonthsOfInjuryRemaining = value; } }
	public int							FightsCantBeInjured												{ get { return m_FightsCantBeInjured; } set { m_FightsCantBeInjured = value; } }
	public int							DrugBanTimeRemaining											{ get { return m_DrugBanTimeRemaining; } set { m_DrugBanTimeRemaining = value; } }
	public int							NumSponsorFightsRemaining										{ get { return m_NumSponsorFightsRemaining; } set { m_NumSponsorFightsRemaining = value; } }
	public bool							WonLastFight													{ get { return m_WonLastFight; } set { m_WonLastFight = value; } }
	public uint							LastOpponentID													{ get { return m_LastOpponentID; } set { m_LastOpponentID = value; } }
	public int 							Sponsor															{ get { return m_Sponsor; } set { m_Sponsor = value; } }
	public int							UnderCardPay													{ get { return m_UnderCardPay; } set { m_UnderCardPay = value; } }
	public int							MainCardPay														{ get { return m_MainCardPay; } set { m_MainCardPay = value; } }
	public int							MainEventPay													{ get { return m_MainEventPay; } set { m_MainEventPay = value; } }
	public int							MonthsToNextFightOffer											{ get { return m_MonthsToNextFightOffer; } set { m_MonthsToNextFightOffer = value; } }
	public int							Rank															{ get { return m_LeagueRank; } }
	public FighterHistory				History															{ get { return m_History; } set { m_History = value; } }
	public List< int>					Perks															{ get { return m_CurrentPerks; } set { m_CurrentPerks = value; } }
	public float						PercentReductionInTrainingEffectivenessThisMonth				{ get { return m_PercentReductionInTrainingEffectivenessThisMonth; }
																											// Values are clamped into 0 to 1, so 1.4 is stored
																											// as 1 and -0.2 as 0.
																											set { m_PercentReductionInTrainingEffectivenessThisMonth = Mathf.Clamp( value, 0.0f, 1.0f); } }
	public bool[]						TierUnlocks														{ get { return m_TierUnlocks; } set { m_TierUnlocks = value; } }
	public bool[]						WonInTier														{ get { return m_WonInTier; } set { m_WonInTier = value; } }
	public FighterCareerGoal			CareerGoal														{ get { return m_CareerGoal; } set { m_CareerGoal = value; } }
	public bool							ReturningFromInjury												{ get { return m_ReturningFromInjury; } set { m_ReturningFromInjury = value; } }
	public int							HighestRankDuringContractPeriod									{ get { return m_HighestRankDuringContractPeriod; } set { m_HighestRankDuringContractPeriod = value; } }
	/// <summary>
	/// True once the fights-until-injurable counter has reached zero or below; the constructor
	/// seeds that counter from the balance table.
	/// </summary>
	public bool							CanBeInjured													{ get { return m_FightsCantBeInjured <= 0; } }
	[XmlIgnore]
	public bool							CanTakeFights													{ get { return ( ( m_MonthsOfInjuryRemaining == 0) && !m_ReturningFromInjury); } }
	[XmlIgnore]
	public bool							DrugBanned														{ get { return m_DrugBanTimeRemaining > 0; } }
	public bool							IsFirstContractNegotiation										{ get { return m_LastOpponentID == UInt32.MaxValue; } }
	public string						CustomNickname													{ get { return m_CustomNickname; } }
	/// <summary>
	/// An empty custom nickname falls back to the fighter's own; setting String.Empty therefore
	/// restores the default.
	/// </summary>
	public string 						Nickname 														{ get { return m_CustomNickname == String.Empty ? m_Fighter.Nickname : m_CustomNickname; } set { m_CustomNickname = value; } }
	[XmlIgnore]
	public string 						NameFull 														{ get { return LocUtils.GetTermTranslationWithUntranslatedParameters( "FighterNameFormat", new List<string>(){ m_Fighter.Forename, Nickname, m_Fighter.Surname}, false); } }
	[XmlIgnore]
	public string 						Name															{ get { return LocUtils.GetTermTranslationWithUntranslatedParameters( "CoachNameFormat", new List<string>(){ m_Fighter.Forename, m_Fighter.Surname}, false); } }
	[XmlIgnore]
	public string 						NickNameAndLast													{ get { return LocUtils.GetTermTranslationWithUntranslatedParameters( "FighterNameNickNameSurnameFormat", new List<string>(){ Nickname, m_Fighter.Surname}, false); } }
	public int							FailedDrugTests													{ get { return m_FailedDrugTests; } set { m_FailedDrugTests = value; } }
	public int							MissedWeight													{ get { return m_MissedWeight; } set { m_MissedWeight = value; } }
	public int							RetiralAge														{ get { return m_RetiralAge; } set { m_RetiralAge = value; } }

	/// <summary>
	/// The target range runs from 70% to 130% of the highest unlocked tier's max pay share, and
	/// less greed maps toward the top end. With a tier max of 0.2 the range is 0.14 to 0.26, stored
	/// as 14 to 26 after the x100 and rounding. Nothing changes if the fighter or the tier data is
	/// null.
	/// </summary>
	private void CalculateMaxContractPercentage()
	{
		if( m_Fighter != null)
		{
			int currentTier = GetHighestTierUnlocked();

			TierBalanceData tierData = BalanceDatabase.TierBalance.GetTierBalanceData( currentTier);
			if( tierData != null)
			{
				float maxBalance = tierData.MaxFighterPayPercentage;

				float invGreed = 1.0f - m_Greed;
				m_MaxContractPercentage = Mathf.RoundToInt( MathExtensions.ConvertValueToNewRange( invGreed, 0.0f, 1.0f, maxBalance * 0.7f, maxBalance * 1.3f) * 100.0f);
			}
		}
	}

	/// <summary>
	/// delta is positive when the fighter would accept more. For example, max 23 with a contract of
	/// 25 gives delta -2 and returns false.
	/// </summary>
	public bool IsHappyWithContractPercentage( out float delta)
	{
		delta = m_MaxContractPercentage - m_ContractPercentage;
		return ( m_ContractPercentage <= m_MaxContractPercentage);
	}

	/// <summary>
	/// Reads the rank from PlayerData; a change files a rank-change report from the old value to
	/// the new one. Because lower numbers are better, the best-rank field takes the smallest value
	/// seen, so an interim champion's -99 beats any ordinary rank.
	/// </summary>
	public void UpdateRankForTracking()
	{
		if( m_Fighter != null)
		{
			int rank = PlayerData.GetRank( m_Fighter.ID, m_CurrentLeague, m_Fighter.WeightClass);
			if( rank == 0 && PlayerData.DoesLeagueHaveInterimChampion( m_CurrentLeague, m_Fighter.WeightClass))
			{
				rank = INTERIM_CHAMP_RANK;
			}

			if( rank != m_LeagueRank)
			{
				PlayerData.AddFighterReport( m_Fighter.ID, new FRRankChange( m_LeagueRank, rank));
				m_LeagueRank = rank;

				if( m_LeagueRank <= m_HighestRankDuringContractPeriod)
				{
					m_HighestRankDuringContractPeriod = m_LeagueRank;
				}
			}
		}
	}

	/// <summary>
	/// Also posts a new-sponsor tweet, so the sponsor fields are set first and the tweet sees them.
	/// </summary>
	public void SetSponsor( int sponsor, int num_fights)
	{
		m_Sponsor = sponsor;
		m_NumSponsorFightsRemaining = num_fights;

		TweetHelpers.FighterTweet( "FighterTweetNewSponsor", this, String.Empty);
	}

	/// <summary>
	/// The sponsor is cleared only when the count lands exactly on 0; a call when the count is
	/// already 0 takes it to -1 and leaves the sponsor set.
	/// </summary>
	public void DecrementNumSponsorFightsRemaining()
	{
		m_NumSponsorFightsRemaining--;

		if( m_NumSponsorFightsRemaining == 0)
		{
			m_Sponsor = 0;
		}
	}

	/// <summary>
	/// Pay depends on both the sponsor and the current league, which is why SetLeague revalidates
	/// the sponsor after changing leagues.
	/// </summary>
	public int GetSponsorPay( ECardPlacement card_placement)
	{
		return BalanceDatabase.Sponsors.GetSponsorPay( m_Sponsor, m_CurrentLeague, card_placement);
	}

	public string GetSponsorName()
	{
		if( m_Sponsor != 0)
		{
			return BalanceDatabase.Sponsors.GetSponsorName( m_Sponsor);
		}

		// Returns a term key rather than a display string when there is no sponsor.
		return "SponsorNone";
	}

	public int GetSponsorID()
	{
		return m_Sponsor;
	}

	/// <summary>
	/// A sponsor whose main-event pay in the current league is 0 is treated as not active there and
	/// is dropped along with its fight count.
	/// </summary>
	private void ValidateSponsor()
	{
		if( m_Sponsor != 0)
		{
			int mainEventPay = GetSponsorPay( ECardPlacement.MainEvent);
			if( mainEventPay == 0)
			{
				m_NumSponsorFightsRemaining = 0;
				m_Sponsor = 0;
			}
		}
	}

	/// <summary>
	/// Applies a contract with a league. When the league changes, the old league is still current
	/// while the belt is checked, the fighter is moved, the report is filed and the tiers are
	/// compared, so m_CurrentLeague is only overwritten afterwards. Passing the current league just
	/// renews terms and perks, but still adds league reputation and revalidates the sponsor.
	/// </summary>
	public void SetLeague( int league, int num_fights, int undercardPay, int mainCardPay, int mainEventPay, List< int> perks)
	{
		bool moveLeague = false;
		float happinessDelta = 0.0f;
		if( league != m_CurrentLeague)
		{
			// Rank 0 in the league being left means the fighter holds its belt, which the team
			// record loses on the move.
			if( PlayerData.GetRank( m_Fighter.ID, m_CurrentLeague, m_Fighter.WeightClass) == 0)
			{
				PlayerData.TeamRecordLostBelt( this);
			}

			m_HighestRankDuringContractPeriod = HUGELY_LOW_RANK;
			PlayerData.MovePlayerFighterToLeague( this, league, m_CurrentLeague);
			m_History.ResetLeagueRecord();
			PlayerData.AddFighterReport( m_Fighter.ID, new FRLeagueChange( m_CurrentLeague, league));
		    moveLeague = true;

			// Tiers are compared between the old and new league. Only a tier change unlocks the
			// new tier, recalculates the max contract share and sets a happiness delta.
			int currentTier = BalanceDatabase.FightLeagues.GetTierForLeague( m_CurrentLeague);
			int newTier = BalanceDatabase.FightLeagues.GetTierForLeague( league);

			if( newTier != currentTier)
			{
				UnlockTier( newTier);
				CalculateMaxContractPercentage();

				if( newTier > currentTier)
				{
					// moving up in a 'lower' league will give a happiness boost
					happinessDelta = BalanceDatabase.GetMiscBalanceFloat( "LeagueUpHappinessDelta", 0.5f);
				}
				else if( newTier < currentTier)
				{
					// moving down in a 'higher' league will give a happiness penalty
					happinessDelta = BalanceDatabase.GetMiscBalanceFloat( "LeagueDownHappinessDelta", -0.5f);
				}

				PlayerData.EventManager.CheckForFighterContractHappinessDilemma( this);
			}

			// Runs on every league change, including same-tier moves where the delta stays 0;
			// ModifyHappiness counts a 0 as a happy interaction.
			ModifyHappiness( happinessDelta);
		}

		m_CurrentLeague = league;
		m_NumLeagueFightsRemaining = num_fights;
		MainEventPay = mainEventPay;
		MainCardPay = mainCardPay;
		UnderCardPay = undercardPay;

		// Perks are replaced outright by a copy of the offer's list; a null list leaves the
		// fighter with none.
		m_CurrentPerks.Clear();
		if( perks != null)
		{
			for( int i = 0; i < perks.Count; i++)
			{
				m_CurrentPerks.Add( perks[i]);
			}
		}
		// Tweets only for moves into a league other than the local one. A zero delta sends no
		// happiness effect text and is flagged as positive.
		if( moveLeague && m_CurrentLeague != BalanceDatabase.GetLocalLeagueID())
		{
			string semanticString = MathExtensions.AlmostEquals( 0.0f, happinessDelta, float.Epsilon) ? String.Empty : TweetHelpers.GetFormattedTweetEffect( TweetHelpers.EffectType.TweetEffectFighterHappiness, happinessDelta);
			TweetHelpers.FighterTweet( "FighterTweetNewLeague", this, semanticString, happinessDelta >= 0);
			TweetHelpers.MediaTweetsFromRandomOutlets( "QuotePromotionNewLeague", this);
		}

		PlayerData.ModifyLeagueReputation( m_CurrentLeague, BalanceDatabase.GetMiscBalanceFloat( "LeagueRepSignedFighter", 0.5f));

		// check that the sponsor is still valid
		ValidateSponsor();
	}

	/// <summary>
	/// A null offer leaves every contract field unchanged.
	/// </summary>
	public void SetLeague( int leagueID, LeagueContractOffer offer)
	{
		if( offer != null)
		{
			SetLeague( leagueID, offer.NumFights, offer.UnderCardPay, offer.MainCardPay, offer.MainEventPay, offer.Perks);
		}
	}

	/// <summary>
	/// Returns true only on the call that brings the count to exactly 0.
	/// </summary>
	public bool DecrementNumLeagueFightsReamining()
	{
		m_NumLeagueFightsRemaining--;
		return m_NumLeagueFightsRemaining == 0;
	}

	/// <summary>
	/// Any placement not listed pays 0.
	/// </summary>
	public int GetShowFee( ECardPlacement placement)
	{
		switch( placement)
		{
			case ECardPlacement.MainCard:
			{
				return m_MainCardPay;
			}
			case ECardPlacement.MainEvent:
			{
				return m_MainEventPay;
			}
			case ECardPlacement.UnderCard:
			{
				return m_UnderCardPay;
			}
			default:
			{
				return 0;
			}
		}
	}

	/// <summary>
	/// Win pay is the same per-placement figure as show pay.
	/// </summary>
	public int GetWinFee( ECardPlacement placement)
	{
		return GetShowFee( placement);
	}

	/// <summary>
	/// Leaves the wait unchanged if the current league cannot be found.
	/// </summary>
	public void DeclineOfferedFights()
	{
		FightLeague league = BalanceDatabase.FightLeagues.GetLeague( m_CurrentLeague);
		if( league != null)
		{
			m_MonthsToNextFightOffer = league.GetMonthsToNextOffer();
		}
	}

	/// <summary>
	/// Monthly injury tick. Each month out records a happiness interaction and applies the fitness
	/// penalty. A report is filed only if the UI-level fitness value actually moves, since small
	/// penalties may not change the rounded figure. On the month the count reaches 0, the fighter
	/// is marked as returning, which keeps CanTakeFights false.
	/// </summary>
	public void UpdateInjuryTimeRemaining()
	{
		if( m_MonthsOfInjuryRemaining > 0)
		{
			ModifyHappiness( BalanceDatabase.GetMiscBalanceFloat( "MissedFightHappinessPenalty", 0.5f));

			int oldConditionStat = m_Fighter.GetStatForUI( EFighterStats.Fitness);
			m_Fighter.Stats.ImproveStat( EFighterStats.Fitness, BalanceDatabase.GetMiscBalanceFloat( "MonthOfInjuryPenalty", -0.005f), 1.0f);
			int condition = m_Fighter.GetStatForUI( EFighterStats.Fitness);

			if( condition != oldConditionStat)
			{
				PlayerData.AddFighterReport( m_Fighter.ID, new FRStatChange( EFighterStats.Fitness, oldConditionStat, condition));
			}

			// decrement the number of injury months
			m_MonthsOfInjuryRemaining--;
			if( m_MonthsOfInjuryRemaining == 0)
			{
                m_ReturningFromInjury = true;
				PlayerData.AddInjuryHealedReport( this.Fighter.ID);

                TweetHelpers.FighterTweet( "FighterTweetHealedFromInjury", this, String.Empty, true);
			}
		}
	}

	/// <summary>
	/// Monthly drug-ban tick. It records the same missed-fight happiness interaction as the injury
	/// tick and tweets only on the month the ban reaches 0.
	/// </summary>
	public void UpdateDrugBanRemaining()
	{
		if( m_DrugBanTimeRemaining > 0)
		{
			ModifyHappiness( BalanceDatabase.GetMiscBalanceFloat( "MissedFightHappinessPenalty", 0.5f));
			m_DrugBanTimeRemaining--;
			if( m_DrugBanTimeRemaining == 0)
			{
				TweetHelpers.FighterTweet( "FighterTweetDrugBanEnded", this, String.Empty, true);
			}
		}
	}

	/// <summary>
	/// Only the sign of delta is used: 0.5 and 0.01 each record one happy interaction, any negative
	/// value records one unhappy interaction, and 0 counts as happy.
	/// </summary>
	public void ModifyHappiness( float delta)
	{
		m_RelationshipTracking.RecordRelationshipInteraction( delta >= 0.0f);
	}

	/// <summary>
	/// Tiers 0 and 1 are always open. If the fighter's level maps to a tier above 1, every tier up
	/// to it opens as well, capped at index 4; a level tier of 3 opens 0 to 3 and leaves 4 locked.
	/// </summary>
	public void SetupTierUnlocks()
	{
		m_TierUnlocks[ 0] = true;
		m_TierUnlocks[ 1] = true;
		m_TierUnlocks[ 2] = false;
		m_TierUnlocks[ 3] = false;
		m_TierUnlocks[ 4] = false;

		int tier = BalanceDatabase.FightLeagues.GetTierForFighterLevel( m_Fighter.Level);

		if( tier > 1)
		{
			for( int i = 0; i <= tier && i < 5; ++i)
			{
				m_TierUnlocks[ i] = true;
			}
		}
	}

	/// <summary>
	/// Out-of-range tiers are ignored, and the objectives hook fires only for valid ones.
	/// </summary>
	public void UnlockTier( int tier)
	{
		if( tier >= 0 && tier < m_TierUnlocks.Length)
		{
			m_TierUnlocks[ tier] = true;
			PlayerData.ObjectivesUnlockedTier( tier);
		}
	}

	public bool HasUnlockedTier( int tier)
	{
		if( tier >= 0 && tier < m_TierUnlocks.Length)
		{
			return m_TierUnlocks[ tier];
		}

		return false;
	}

	/// <summary>
	/// Scans down from tier 4 and returns the first unlocked index; since SetupTierUnlocks always
	/// opens tiers 0 and 1, the result is normally at least 1.
	/// </summary>
	private int GetHighestTierUnlocked()
	{
		int tier = 4; 

		while( !m_TierUnlocks[ tier] && tier >= 0 )
		{
			--tier;
		}

		return tier;
	}

	public void SetupTierWins()
	{
		m_WonInTier[ 0] = false;
		m_WonInTier[ 1] = false;
		m_WonInTier[ 2] = false;
		m_WonInTier[ 3] = false;
		m_WonInTier[ 4] = false;
	}

	/// <summary>
	/// Marks the current league's tier as won. The objective completes only once all five flags are
	/// true, and every later win calls it again.
	/// </summary>
	public void RecordWinForTier()
	{
		int currentTier = BalanceDatabase.FightLeagues.GetTierForLeague( m_CurrentLeague);

		m_WonInTier[ currentTier] = true;
		
		//See if we've won in every tier
		for(int i =0; i < 5; i++)
		{
			if(!m_WonInTier[i])
			{
				//We haven't won in all tiers, so return
				return;
			}
		}

		//If we've made it here, we've won in all tiers
		PlayerData.CompleteObjective(EObjective.WonInEveryTier);
	}

	// NOT CORRECT IN ALL CASES
	// WinStreak - This can go down if the fighter loses a fight
	// RetireWithLosses - This can go down with each loss
	public float GetProgessPercentage()
	{
		// Progress is the current count divided by Target1 as a float, so 7 wins against a target
		// of 10 gives 0.7. Goal types not handled here leave the count at 0.
		if( m_CareerGoal != null && m_History != null)
		{
			int currentVal = 0;

			if( m_CareerGoal.CareerGoal == ECareerGoals.WinStreak)
			{
				if( m_History.WinningStreak)
				{
					currentVal = m_History.CurrentStreak;
				}
			}
			else if( m_CareerGoal.CareerGoal == ECareerGoals.NumWins)
			{
				currentVal = m_History.TotalWins;
			}
			else if( m_CareerGoal.CareerGoal == ECareerGoals.NumKnockouts)
			{
				currentVal = m_History.GetNumWinsByType( EFightResult.KO);
			}
			else if( m_CareerGoal.CareerGoal == ECareerGoals.NumSubmissions)
			{
				currentVal = m_History.GetNumWinsByType( EFightResult.Submission);
			}
			else if( m_CareerGoal.CareerGoal == ECareerGoals.Popularity)
			{
				currentVal = Mathf.FloorToInt(Popularity * 100.0f);
			}

			return (float)currentVal / m_CareerGoal.Target1;
		}

		return 0.0f;
	}

	/// <summary>
	/// Only the retire-with-losses goal can become impossible: once losses exceed Target2 it
	/// returns false; every other goal returns true.
	/// </summary>
	public bool IsCareerGoalStilAchieveable()
	{
		if( m_CareerGoal != null && m_History != null && m_CareerGoal.CareerGoal == ECareerGoals.RetireWithNumLosses)
		{
			return (m_History.TotalLosses <= m_CareerGoal.Target2);
		}

		return true;
	}

	/// <summary>
	/// Returns true when no goal is set.
	/// </summary>
	public bool DoesCareerGoalHavePercentage()
	{
		if( m_CareerGoal != null)
		{
			switch( m_CareerGoal.CareerGoal)
			{
				case ECareerGoals.RetireWithNumLosses:
				case ECareerGoals.WinBeltInLeague:
					return false;
				default:
					break;
			}
		}

		return true;
	}

	/// <summary>
	/// For the belt goal, Target1 holds the league id whose title must be won.
	/// </summary>
	public void CheckCareerGoalWonTitle( int league_id)
	{
		if( m_CareerGoal != null && !m_CareerGoal.Achieved && m_CareerGoal.CareerGoal == ECareerGoals.WinBeltInLeague && m_CareerGoal.Target1 == league_id)
		{
			CompleteCareerGoal();
		}
	}

	/// <summary>
	/// Uses the same per-goal counts as GetProgessPercentage but completes the goal once the count
	/// reaches Target1. Belt goals are left to CheckCareerGoalWonTitle and already achieved goals
	/// are skipped.
	/// </summary>
	public void CheckCareerGoalsStats()
	{
		if( m_CareerGoal != null && !m_CareerGoal.Achieved && m_CareerGoal.CareerGoal != ECareerGoals.WinBeltInLeague)
		{
			int currentVal = 0;

			if( m_CareerGoal.CareerGoal == ECareerGoals.WinStreak)
			{
				if( m_History.WinningStreak)
				{
					currentVal = m_History.CurrentStreak;
				}
			}
			else if( m_CareerGoal.CareerGoal == ECareerGoals.NumWins)
			{
				currentVal = m_History.TotalWins;
			}
			else if( m_CareerGoal.CareerGoal == ECareerGoals.NumKnockouts)
			{
				currentVal = m_History.GetNumWinsByType( EFightResult.KO);
			}
			else if( m_CareerGoal.CareerGoal == ECareerGoals.NumSubmissions)
			{
				currentVal = m_History.GetNumWinsByType( EFightResult.Submission);
			}
			else if( m_CareerGoal.CareerGoal == ECareerGoals.Popularity)
			{
				currentVal = Mathf.FloorToInt(Popularity * 100.0f);
			}

			if( currentVal >= m_CareerGoal.Target1)
			{
				CompleteCareerGoal();
			}
		}
	}

	/// <summary>
	/// For this goal, Target1 is the minimum number of fights and Target2 the most losses allowed.
	/// With targets 20 and 3, a record of 18-2 completes it, but 17-4 does not.
	/// </summary>
	public void CheckRetiralCareerGoal()
	{
		if( m_CareerGoal != null && m_CareerGoal.CareerGoal == ECareerGoals.RetireWithNumLosses && m_History != null && m_History.TotalLosses <= m_CareerGoal.Target2 && ( m_History.TotalWins + m_History.TotalLosses) >= m_CareerGoal.Target1)
		{
			CompleteCareerGoal();
		}
	}

	/// <summary>
	/// Achieved is set before any reward, so repeated calls grant nothing more. Rewards come from
	/// the goal's balance row, and each applies only when positive. The stat boost goes to six
	/// attack and defence stats, and the popularity boost is added to the stored base value without
	/// clamping.
	/// </summary>
	private void CompleteCareerGoal()
	{
		if( m_CareerGoal != null && !m_CareerGoal.Achieved)
		{
			m_CareerGoal.Achieved = true;
			CareerGoal achievement = BalanceDatabase.CareerGoals.GetCareerGoal( m_CareerGoal.CareerGoalIndex);

			if(achievement != null )
			{
				CareerGoalCompletionPopOver.ShowCareerGoalInfo( m_CareerGoal, this);

				float balance = achievement.StatBoost;
				if( balance > 0.0f)
				{
					m_Fighter.Stats.ImproveStat( EFighterStats.StrikingOffensive, balance, 1.0f);
					m_Fighter.Stats.ImproveStat( EFighterStats.StrikingDefensive, balance, 1.0f);
					m_Fighter.Stats.ImproveStat( EFighterStats.GrapplingOffensive, balance, 1.0f);
					m_Fighter.Stats.ImproveStat( EFighterStats.GrapplingDefensive, balance, 1.0f);
					m_Fighter.Stats.ImproveStat( EFighterStats.WrestlingOffensive, balance, 1.0f);
					m_Fighter.Stats.ImproveStat( EFighterStats.WrestlingDefensive, balance, 1.0f);
				}

				balance = achievement.HappinessBoost;
				if( balance > 0.0f)
				{
					ModifyHappiness( balance);
				}

				balance = achievement.PopularityBoost;
				if( balance > 0.0f)
				{
					m_Popularity += balance;
				}

				balance = achievement.GymRep;
				if( balance > 0.0f)
				{
					PlayerData.ModifyGymReputation( balance);
				}
			}
		}
	}

	/// <summary>
	/// Perks are stored as ids and resolved through the balance table each time; ids with no entry
	/// are skipped.
	/// </summary>
	public bool HasPerk( EPerk perk)
	{
		for( int i = 0; i < m_CurrentPerks.Count; ++i)
		{
			Perk newPerk = BalanceDatabase.Perks.GetPerk( m_CurrentPerks[ i]); 
			if( newPerk != null && newPerk.PerkType == perk)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Removes only the first matching perk, even if the list holds several of the same type.
	/// </summary>
	public void RemovePerk( EPerk perk)
	{
		for( int i = 0; i < m_CurrentPerks.Count; ++i)
		{
			Perk newPerk = BalanceDatabase.Perks.GetPerk( m_CurrentPerks[ i]); 
			if( newPerk != null && newPerk.PerkType == perk)
			{
				m_CurrentPerks.RemoveAt( i);
				break;
			}
		}
	}

	public bool IsFemaleFighter()
	{
		if( m_Fighter != null)
		{
			return m_Fighter.IsFemaleFighter();
		}

		return false;
	}

	/// <summary>
	/// The write order here is the save format; Load must read the same fields in the same order
	/// and with the same types, so any new field goes at the end behind a save-version check.
	/// </summary>
	public void Save( ref BinaryWriter bw)
	{
		m_Fighter.Save( ref bw);
		bw.Write( m_ContractPercentage);
		bw.Write( m_MaxContractPercentage);
		bw.Write( m_CurrentLeague);
		bw.Write( m_NumLeagueFightsRemaining);
		bw.Write( m_Sponsor);
		bw.Write( m_NumSponsorFightsRemaining);
		bw.Write( m_MonthsOfInjuryRemaining);
		bw.Write( m_UnderCardPay);
		bw.Write( m_MainCardPay);
		bw.Write( m_MainEventPay);
		bw.Write( m_MonthsToNextFightOffer);
		bw.Write( m_LeagueRank);
		bw.Write( m_DrugBanTimeRemaining);
		bw.Write( m_Popularity);
		bw.Write( m_Greed);
		bw.Write( m_PercentReductionInTrainingEffectivenessThisMonth);
		bw.Write( m_LastOpponentID);
		bw.Write( m_WonLastFight);
		bw.Write( m_ReturningFromInjury);
		bw.Write( m_TierUnlocks[ 0]);
		bw.Write( m_TierUnlocks[ 1]);
		bw.Write( m_TierUnlocks[ 2]);
		bw.Write( m_TierUnlocks[ 3]);
		bw.Write( m_TierUnlocks[ 4]);
		bw.Write( m_WonInTier[ 0]);
		bw.Write( m_WonInTier[ 1]);
		bw.Write( m_WonInTier[ 2]);
		bw.Write( m_WonInTier[ 3]);
		bw.Write( m_WonInTier[ 4]);
		bw.Write( m_CurrentPerks.Count);
		for( int i = 0; i < m_CurrentPerks.Count; ++i)
		{
			bw.Write( m_CurrentPerks[ i]);
		}
		m_History.Save( ref bw);
		bw.Write( m_RelationshipTracking.HappyInteractions);
		bw.Write( m_RelationshipTracking.TotalInteractions);
		m_CareerGoal.Save( ref bw);
		bw.Write( m_CustomNickname);
		bw.Write( m_FightsCantBeInjured);
		bw.Write( m_HighestRankDuringContractPeriod);
		bw.Write( m_PEDChance);
		bw.Write( m_MissWeightChance);
		bw.Write( m_FailedDrugTests);
		bw.Write( m_MissedWeight);
		bw.Write( m_RetiralAge);
	}

	/// <summary>
	/// Reads in Save's order. Fields added in later save versions are read only when the loading
	/// version allows, and older saves keep the values set by the field initializers.
	/// </summary>
	public void Load( ref BinaryReader br)
	{
		m_Fighter.Load( ref br);
		m_ContractPercentage = br.ReadInt32();
		m_MaxContractPercentage = br.ReadInt32();
		m_CurrentLeague = br.ReadInt32();
		m_NumLeagueFightsRemaining = br.ReadInt32();
		m_Sponsor = br.ReadInt32();
		m_NumSponsorFightsRemaining = br.ReadInt32();
		m_MonthsOfInjuryRemaining = br.ReadInt32();
		m_UnderCardPay = br.ReadInt32();
		m_MainCardPay = br.ReadInt32();
		m_MainEventPay = br.ReadInt32();
		m_MonthsToNextFightOffer = br.ReadInt32();
		m_LeagueRank = br.ReadInt32();
		m_DrugBanTimeRemaining = br.ReadInt32();
		m_Popularity = br.ReadSingle();
		m_Greed = br.ReadSingle();
		m_PercentReductionInTrainingEffectivenessThisMonth = br.ReadSingle();
		m_LastOpponentID = br.ReadUInt32();
		m_WonLastFight = br.ReadBoolean();
		m_ReturningFromInjury = br.ReadBoolean();
		m_TierUnlocks[ 0] = br.ReadBoolean();
		m_TierUnlocks[ 1] = br.ReadBoolean();
		m_TierUnlocks[ 2] = br.ReadBoolean();
		m_TierUnlocks[ 3] = br.ReadBoolean();
		m_TierUnlocks[ 4] = br.ReadBoolean();
		m_WonInTier[ 0] = br.ReadBoolean();
		m_WonInTier[ 1] = br.ReadBoolean();
		m_WonInTier[ 2] = br.ReadBoolean();
		m_WonInTier[ 3] = br.ReadBoolean();
		m_WonInTier[ 4] = br.ReadBoolean();
		int numPerks = br.ReadInt32();
		// A count outside 0 to 200 means the stream is out of step, so loading throws instead of
		// reading on.
		if( numPerks > 200 || numPerks < 0)
		{
			throw new ArgumentException("num perks is too large, save data is misaligned!");
		}
		for( int i = 0; i < numPerks; ++i)
		{
			// Perks are appended to the list as it stands.
			m_CurrentPerks.Add( br.ReadInt32());
		}
		m_History.Load( ref br);
		m_RelationshipTracking.HappyInteractions = br.ReadUInt32();
		m_RelationshipTracking.TotalInteractions = br.ReadUInt32();
		m_CareerGoal.Load( ref br);
		m_CustomNickname = br.ReadString();
		m_FightsCantBeInjured = br.ReadInt32();
		m_HighestRankDuringContractPeriod = br.ReadInt32();

		if( PlayerData.LoadingSaveVersion >= 29)
		{
			m_PEDChance = br.ReadSingle();
			m_MissWeightChance = br.ReadSingle();
			m_FailedDrugTests = br.ReadInt32();
			m_MissedWeight = br.ReadInt32();

			if( PlayerData.LoadingSaveVersion >= 34)
			{
				m_RetiralAge = br.ReadInt32();
				// Stored ages are raised to the weight class minimum if the balance data now asks
				// for more.
				FixupRetiralAgeIfBelowMin();
			}
			else
			{
				// Saves from versions 29 to 33 have no stored age, so one is rolled from the
				// weight class.
				SelectRetiralAgeBasedOnWeightClass();
			}
		}
	}

	/// <summary>
	/// A fighter with fewer than the required fights never retires; if the history is null, the age
	/// check alone decides.
	/// </summary>
	public bool ShouldRetire()
	{
		int numFightsRequired = BalanceDatabase.GetMiscBalanceInt( "MinFightsBeforeRetiring", 10);
		if( m_History != null && m_History.NumFights < numFightsRequired)
		{
			return false;
		}

		return m_Fighter.Age >= m_RetiralAge;
	}

	void SelectRetiralAgeBasedOnWeightClass()
	{
		if( m_Fighter != null )
		{
			WeightClassData wcdata = BalanceDatabase.WeightClassBalance.GetWeightClassData( m_Fighter.WeightClass );
			if ( wcdata != null )
			{
				// Random.Range with integer bounds excludes the upper bound, so the +1 makes the
				// max age possible; a class with min 34 and max 38 yields 34 to 38.
				m_RetiralAge = UnityEngine.Random.Range( wcdata.MinRetiralAge, wcdata.MaxRetiralAge + 1);
			}
		}
	}

	void FixupRetiralAgeIfBelowMin()
	{
		if( m_Fighter != null )
		{
			WeightClassData wcdata = BalanceDatabase.WeightClassBalance.GetWeightClassData( m_Fighter.WeightClass );
			if ( wcdata != null )
			{
				// Only ever raises the age; a value above the max is left as it is.
				if ( wcdata.MinRetiralAge > m_RetiralAge )
				{
					m_RetiralAge = wcdata.MinRetiralAge;
				}
			}
		}
	}

	/// <summary>
	/// Three bands on the fighter's fixed miss-weight roll. Below the low boundary the answer is
	/// always false. In the middle band, a failed first roll falls through to the second, so with
	/// the defaults the chance is 0.5 + 0.5 x 0.75 = 0.875. At or above the high boundary only the
	/// second roll applies, giving 0.75.
	/// </summary>
	public bool WillMissWeight()
	{
		if( m_MissWeightChance < BalanceDatabase.GetMiscBalanceFloat( "PEDMissWeightLowBoundary", 0.4f))
		{
			return false;
		}

		if( m_MissWeightChance < BalanceDatabase.GetMiscBalanceFloat( "PEDMissWeightHighBoundary", 0.8f) && UnityEngine.Random.value < BalanceDatabase.GetMiscBalanceFloat( "PEDMissWeightMidChance", 0.5f))
		{
			return true;
		}

		return UnityEngine.Random.value < BalanceDatabase.GetMiscBalanceFloat( "PEDMissWeightHighChance", 0.75f);
	}

	/// <summary>
	/// Same three-band shape as WillMissWeight, driven by the PED roll and its own drug-test
	/// boundaries, but it uses the same mid and high chance settings as WillMissWeight.
	/// </summary>
	public bool WillFailDrugTest()
	{
		if( m_PEDChance < BalanceDatabase.GetMiscBalanceFloat( "DrugTestLowBoundary", 0.4f))
		{
			return false;
		}

		if( m_PEDChance < BalanceDatabase.GetMiscBalanceFloat( "DrugTestHighBoundary", 0.8f) && UnityEngine.Random.value < BalanceDatabase.GetMiscBalanceFloat( "PEDMissWeightMidChance", 0.5f))
		{
			return true;
		}

		return UnityEngine.Random.value < BalanceDatabase.GetMiscBalanceFloat( "PEDMissWeightHighChance", 0.75f);
	}
}
