// The game's small enums. EOutgoingsReason, EIncomeReason, ECardPlacement, EFightResult, EFighterStats,
// WeightClassEnums and TutorialStage are saved as numbers, so their values are fixed.

public enum EScreen
{
	/// <summary>
	/// Values are implicit and count up from NONE at 0, so inserting a name shifts every screen
	/// after it.
	/// </summary>
	NONE = 0,
	MAIN,
	PLAYER_START,
	FIGHTERS,
	COACHES,
	CROSS_TRAINING_SELECTION_OPTIONS,
	FIGHTER_DETAILS,
	FIGHTER_CONTRACTS,
	SCOUTING_RESULTS_LIST,
	SKILLS_LIST,
	SPONSORS,
	CHANGE_NICKNAME,
	COACH_DETAILS,
	FIGHT_TALE_OF_TAPE,
	EVENT_POSTER_SCREEN,
	MISSED_WEIGHT_SCREEN,
	FIGHT_GAME_PLAN,
	FIGHT_IN_ROUND,
	FIGHT_POST_FIGHT,
	FIGHT_POST_FIGHT_FEEDBACK,
	INJURY,
	LEAGUE_CONTRACT,
	LEAGUE_CONTRACT_OFFER,
	FIGHT_OFFERS,
	TRAVEL,
	GYM,
	REPUTATION_SCREEN,
	LEAGUE_RANKINGS,
	AVAILABLE_COACHES_LIST,
	COACH_CONTRACTS,
	DILEMMA,
	UPCOMING_EVENTS,
	TEAM_COMMUNICATIONS,
	OBJECTIVES,
	PROSPECT_LIST,
	GAME_OVER,
	END_GAME_WARNING,
	FAILED_DRUG_TEST,
	LOAN_SCREEN,
	INVESTMENT_SCREEN,
	MONTHLY_COSTS_SCREEN,
	CREDITS,
	FIGHTER_HISTORY,
	OPTIONS_SCREEN,
	MONTH_END_BULLET_POINTS,
	END_OF_MONTH,
	MONTH_END_MAIN_SCREEN,
	SIMULATED_FIGHTS,
	CHANGE_WEIGHTCLASSES
}

/// <summary>Declaration order is the tutorial's order: the code compares stages with &lt; and &gt;=.</summary>
public enum TutorialStage
{
	Intro = 0,
	IntroMain_Main,
	FightOffers,
	FirstFight_Fight,
	PostFightFeedback,
	FirstFight_EndMonth,
	SponsorFighter_Main,
	SponsorFighter_Negotiation,
	StartingObjectives,
	RecruitSecondFighter_Main,
	RecruitSecondFighter_Results,
	HireCoach_Main,
	HireCoach_AdvanceMonth,
	HireCoach_AdvancingMonth,
	/// <summary>
	/// FINISHED comes last, so every other stage compares below it.
	/// </summary>
	FINISHED
}

public enum ColourPaletteType
{
	FG_DEFAULT = 0,
	TITLE_TEXT,
	UNAVAILABLE_TEXT,
	NEGATIVE_TEXT,
	POSITIVE_BUTTON,
	NEGATIVE_BUTTON,
	FIGHT_BUTTON,
	MONTH_END_WHITE_BUTTON,
	SLIDER_FOREGROUND_POSITIVE,
	SLIDER_FOREGROUND_NEGATIVE
}

public enum TextStyleType
{
	DEFAULT = 0,
	EVENT_TITLE
}

public enum EScrollRectConfig
{
	Default = 0,
	MonthEndFinance,
	WithNoHeader
}

public enum ELogType
{
	ELT_STANDARD = 0
}

public enum EOutgoingsReason
{
	/// <summary>
	/// The explicit values keep saved reasons stable if names are added or reordered.
	/// </summary>
	LoanPayment = 0,
	FighterMedicalSpending = 1
}

public enum EIncomeReason
{
	Loan = 0,
	LikedFacebook = 1,
	WatchedVideo = 2,
	PurchasedPack = 3
}

public enum ECardPlacement
{
	/// <summary>
	/// FightOffer sorts higher values first, so MainEvent offers lead within a month. The names
	/// also form translation terms such as CardMainEvent.
	/// </summary>
	UnderCard = 0,
	MainCard = 1,
	MainEvent = 2
}

public enum EFightResult
{
	/// <summary>
	/// FighterHistory writes results as these ints and counts wins per result type with them.
	/// </summary>
	Decision = 0,
	KO = 1,
	Submission = 2
}

public enum EFighterStats
{
	/// <summary>
	/// The first six are the fighting stats that FighterStats sums to get a level. Fitness, at 6,
	/// sets that array's length to 7, and the names also form Stat terms.
	/// </summary>
	StrikingOffensive = 0,
	StrikingDefensive,
	GrapplingOffensive,
	GrapplingDefensive,
	WrestlingOffensive,
	WrestlingDefensive,
	Fitness
}

public enum EInjuryBand
{
	Minimum = 0,
	Short,
	Medium,
	Long
}

public enum ECareerGoals
{
	/// <summary>
	/// FighterCareerGoal writes this value as an int, so the numbering is part of the save.
	/// </summary>
	WinStreak = 0,
	NumWins,
	NumKnockouts,
	NumSubmissions,
	Popularity,
	RetireWithNumLosses,
	WinBeltInLeague
}

public enum EObjective
{
	UnlockedTier = 0,
	WonInEveryTier
}

public enum EPerk
{
	None = 0,
	Medical,
	TravelPaid
}

public enum EFightIntensity
{
	Normal = 0
}

public enum EFightLocationPreference
{
	Standing = 0
}

public enum WeightClassEnums
{
	/// <summary>
	/// Fighter saves the weight class as an int.
	/// </summary>
	Flyweight = 0,
	Bantamweight,
	Featherweight,
	Lightweight,
	Welterweight,
	Middleweight,
	LightHeavyweight,
	Heavyweight
}
