using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen for choosing how an injured fighter is treated. Option 0 is no treatment, 1 is normal and
/// 2 is specialist. A Short injury shows the two-button container only, and a Minimum injury hides
/// the options.
/// </summary>
public class InjuryScreen : ScreenBaseComponent
{
	// Public
	public FighterHeader				m_Header = null;
	public TMPro.TextMeshProUGUI		m_InjuryType = null;
	public TMPro.TextMeshProUGUI		m_TimeOut = null;
	public TMPro.TextMeshProUGUI		m_ReducedTimeOut = null;
	public TMPro.TextMeshProUGUI		m_TreatmentEffects = null;
	public TripleButtonOptionsContainer	m_TreatmentOptions = null;
	public TripleButtonOptionsContainer	m_TreatmentOptionsTwoOnly = null;
	public string						m_TreatmentOptionTitle = "InjuryScreenTreatmentsTitle";
	/// <summary>
	/// Index 0 is used as a term as it stands. Indices 1 and 2 take the cost as a parameter. Fewer
	/// than three entries leaves the option buttons without new data.
	/// </summary>
	public List<string>					m_TreatmentOptionFormats = new List<string>() { "InjuryScreenNoTreatmentFormat", "InjuryScreenNormalTreatmentFormat", "InjuryScreenSpecialistTreatmentFormat" };
	public string						m_PerkLeagueMedicalCost = "PerkLeagueMedicalCost";

	// Private
	private bool			m_UseTwoOptions = false;
	private string			m_FighterNameString = string.Empty;
	private BoutAgreement	m_Agreement = null;
	private PlayerFighterInfo		m_Fighter = null;
	private EInjuryBand		m_Injury = EInjuryBand.Minimum;
	private string		m_InjuryTerm = string.Empty;
	private int			m_NumMonthsOff = 0;
	private int			m_ReducedMonthsOff = 0;
	private bool 		m_FreeMedical = false;

	public override bool SubMenu
	{
		get { return true; }
	}

	/// <summary>
	/// Every read of the selected option goes through here, so it has to match the container that
	/// SetupInjuryData activated.
	/// </summary>
	private TripleButtonOptionsContainer TreatmentOptions
	{
		get { return m_UseTwoOptions ? m_TreatmentOptionsTwoOnly : m_TreatmentOptions; }
	}

	/// <summary>
	/// Must run before Show. Show and the confirm flow both read m_Fighter, m_Agreement and
	/// m_Injury.
	/// </summary>
	public void SetupScreen(BoutAgreement agreement, EInjuryBand injury)
	{
		// Save
		m_Agreement = agreement;
		m_Fighter = PlayerData.GetFighter(m_Agreement.PlayersFighterID);
		m_Injury = injury;

		// Set up fighter data
		SetupFighterData();
		SetupInjuryData();
	}

	private void SetupFighterData()
	{
		if (m_Fighter != null)
		{
			// Save the name string
			m_FighterNameString = m_Fighter.NameFull;

			// Setup header
			if (m_Header != null)
			{
				m_Header.SetFighter(m_Fighter, false);
			}

			// Setup age, height and reach
			SetupFighterAgeHeightReach(m_Fighter, null, null, null);
		}
	}

	private void SetupInjuryData()
	{
		InjuryBand injuryBand = BalanceDatabase.Injuries.GetInjuryBand(m_Injury);
		if(injuryBand != null)
		{
			// Get the injury term
			m_InjuryTerm = injuryBand.GetRandomInjuryName();

			// Get duration off.
			m_NumMonthsOff = injuryBand.GetTimeOff();
			if(injuryBand.CanReduce)
			{
				// The reduced time comes from the band named by ReduceTo. If that band is missing,
				// m_ReducedMonthsOff keeps whatever value it had before.
				InjuryBand reducedBand = BalanceDatabase.Injuries.GetInjuryBand(injuryBand.ReduceTo);
				if(reducedBand != null)
				{
					m_ReducedMonthsOff = reducedBand.GetTimeOff();
				}
			}
			else
			{
				// When the band can't be reduced, the reduced time equals the full time, so
				// picking a treatment doesn't shorten the layoff.
				m_ReducedMonthsOff = m_NumMonthsOff;
			}

			// Update screen...
			I2.Loc.LocUtils.SetTranslatedStringOnUI(m_InjuryType, m_InjuryTerm, false);
			I2.Loc.LocUtils.SetTranslatedStringOnUI(m_TimeOut, I2.Loc.LocUtils.ConvertMonthsToMonthsAndYears(m_NumMonthsOff), true);

			// Activate controls...
			m_UseTwoOptions = m_Injury == EInjuryBand.Short;
			if (m_TreatmentOptions != null)
			{
				Utils.SetObjectActive(m_TreatmentOptions.gameObject, !m_UseTwoOptions);
			}
			if (m_TreatmentOptionsTwoOnly != null)
			{
				Utils.SetObjectActive(m_TreatmentOptionsTwoOnly.gameObject, m_UseTwoOptions);
			}

			if(TreatmentOptions != null)
			{
				// A Minimum injury hides the treatment choice. The selection still decides the
				// outcome through GetCurrentTreatmentEffects.
				TreatmentOptions.gameObject.SetActive(m_Injury != EInjuryBand.Minimum);

				// Customise treatmentoptions...
				if(m_Injury != EInjuryBand.Minimum && m_TreatmentOptionFormats.Count >= 3)
				{
					List<string> options = new List<string>() { m_TreatmentOptionFormats[0] };
					int costToReduce = injuryBand.CostToReduce;
					options.Add(I2.Loc.LocUtils.GetTermTranslationWithParameters(m_TreatmentOptionFormats[1], new List<string>() { costToReduce.ToString() }));
					// The specialist option costs twice the normal option. For example,
					// CostToReduce 500 shows 500 and 1000, which matches cost = CostToReduce *
					// option.
					options.Add(I2.Loc.LocUtils.GetTermTranslationWithParameters(m_TreatmentOptionFormats[2], new List<string>() { (costToReduce * 2).ToString() }));

					TreatmentOptions.SetData(m_TreatmentOptionTitle, options);
				}

				// Update reduced time...
				UpdateReducedTime();
			}
		}
	}

	public void UpdateReducedTime()
	{
		// Get update time off...
		int time = 0;
		int cost = 0;
		// Recalculated from the current button selection, so this must run again after every
		// selection change.
		float effects = GetCurrentTreatmentEffects(out time, out cost);

		// Update time off depending on whether we're using a treatment option or not...
		I2.Loc.LocUtils.SetTranslatedStringOnUI(m_ReducedTimeOut, I2.Loc.LocUtils.ConvertMonthsToMonthsAndYears(time), true);
		I2.Loc.LocUtils.SetTranslatedStringOnUI(m_TreatmentEffects, I2.Loc.LocUtils.GetPercentageStringToOneDPFromZeroToOne(effects), true);
	}

	// Return the happiness hit for the selected treatment
	private float GetCurrentTreatmentEffects(out int monthsOff, out int cost)
	{
		float happinessHit = 0.0f;
		monthsOff = m_NumMonthsOff;
		cost = 0;

		InjuryBand injuryBand = BalanceDatabase.Injuries.GetInjuryBand(m_Injury);
		if(injuryBand != null && TreatmentOptions != null)
		{
			int option = TreatmentOptions.m_CurrentSelected;
			switch (option)
			{
				case 0:
					happinessHit = injuryBand.HappinessHit;
				break;
				case 1:
				case 2:
				{
					InjuryBand reducedBand = BalanceDatabase.Injuries.GetInjuryBand(injuryBand.ReduceTo);
					// If the reduced band is missing, options 1 and 2 fall back to no happiness
					// hit, full time off and zero cost.
					if(reducedBand != null)
					{
						happinessHit = reducedBand.HappinessHit / option;
						monthsOff = m_ReducedMonthsOff;
						cost = injuryBand.CostToReduce * option;
					}
				}
				break;
			}
		}

		// Return the effects...
		return happinessHit;
	}

	//--------------------------------------------------------------------------
	// Screen setup
	public override void Show(EScreen screenReplacing)
	{
		base.Show(screenReplacing);

		// The career-ending roll happens on every Show of a Long injury. When it hits, that modal
		// replaces the medical perk check.
		if(!IsCareerEndingInjury())
		{
			// Check for medical insurance perk
			CheckForMedicalInsurancePerk();
		}
	}

	public override void Hide(EScreen screenReplacingThis)
	{
		base.Hide(screenReplacingThis);
	}

	//--------------------------------------------------------------------------
	// Functionality
	private void Cleanup()
	{
		m_Agreement = null;
		m_Fighter = null;
	}

	private void ProgressToNextScreen()
	{
		// Set up correspondingly to treatment choice
		int time = 0;
		int cost = 0;
		// The same selection-based values are used for what gets applied, so what the player saw
		// is what is charged.
		float effects = GetCurrentTreatmentEffects(out time, out cost);

		// Set.
		m_Fighter.ModifyHappiness(effects);
		m_Fighter.MonthsOfInjuryRemaining = time;
		// A Long injury also lowers retirement age by one year, whatever treatment is chosen.
		if(m_Injury == EInjuryBand.Long)
		{
			m_Fighter.RetiralAge--;
		}

		// Check free medical
		if(!m_FreeMedical)
		{
			// Spend...
			PlayerData.Spend(EOutgoingsReason.FighterMedicalSpending, cost);
		}

		// Check if the fighter can still take fights...
		if(m_Fighter.CanTakeFights)
		{
			ActuallyProgressToNextScreen();
		}
		else
		{
			string message = I2.Loc.LocUtils.GetTermTranslationWithParameters("InjuryScreenFighterUnavailableMessage", new List<string>() { m_Fighter.NameFull}, m_Fighter.IsFemaleFighter() );

			// Tell
			ModalWindow.ShowMessage(message, "Confirm", ActuallyProgressToNextScreen);
		}
	}

	private void ActuallyProgressToNextScreen()
	{
		// Pop down the currently booked fight. (The fighter)
		PlayerData.PopBookedFight();

		// A fighter with no league fights left goes to league offers first, even if he is injured
		// or banned.
		if (m_Fighter.NumLeagueFightsRemaining <= 0)
		{
			// Go to the new league offer screen for that fighter...
			Singleton<ScreenFlowManager>.Instance.ShowLeagueOffersForFighter(m_Fighter, null);
		}
		else if(m_Fighter.CanTakeFights && !m_Fighter.DrugBanned)
		{
			// Go to the new fight offer screen for that fighter...
			Singleton<ScreenFlowManager>.Instance.ShowFightOffers(m_Fighter, null);
		}
		else
		{
			// Go back to main menu.
			Singleton<ScreenFlowManager>.Instance.ShowScreen(EScreen.MAIN);
			if (Singleton<MusicManager>.Instance != null)
			{
				Singleton<MusicManager>.Instance.PlayTrack(MusicManager.TrackName.MAIN_MENU);
			}
		}

		// Cleanup clears m_Fighter. That is why it comes last, after every read of the fighter
		// above.
		Cleanup();
	}

	//--------------------------------------------------------------------------
	// Buttons
	public override void SetupFooterButtons()
	{
		FooterButtonsControl.SetRHSButtonFull("Confirm", ProgressToNextScreen, ColourPaletteType.POSITIVE_BUTTON);
	}

	private void ReleaseFighter()
	{
		string tweet = string.Empty;

		// Add additional effects for releasing during Injury...
		if(m_Fighter.MonthsOfInjuryRemaining > 0)
		{
			float gymrep = BalanceDatabase.GetMiscBalanceFloat( BalanceDatabase.ETags.ReleasingDuringInjury_ModifyGymRep, -0.5f);
			PlayerData.ModifyGymReputation(gymrep);

			// Show gym rep
			TweetHelpers.MediaTweetFromRandomOutlet(-366045552, m_Fighter, null, null, TweetHelpers.GetFormattedTweetEffect(TweetHelpers.EffectType.TweetEffectGymRep, gymrep), (gymrep >= 0.0f));

			// Also do the happiness on roster members
			float happiness = BalanceDatabase.GetMiscBalanceFloat( BalanceDatabase.ETags.ReleasingDuringInjury_ModifyAllFighterHappiness, -0.5f);
			// This changes the happiness of every fighter the player has, so it happens before the
			// release below.
			PlayerData.ModifyAllPlayerFightersHappiness(happiness);

			// How many players affected
			tweet = TweetHelpers.GetFormattedTweetEffect(TweetHelpers.EffectType.TweetEffectAllFighterHappiness, happiness);
		}

		// Main tweet
		TweetHelpers.FighterTweet(-592983350, m_Fighter, tweet);

		//  We can't take this fighter any more...
		PlayerData.ReleaseFighter(m_Fighter);

		// Go back to main menu and clean up this screen...
		Singleton<ScreenFlowManager>.Instance.ShowScreen(EScreen.MAIN);
		// Releasing ends this screen's flow. The injury outcome in ProgressToNextScreen is never
		// applied.
		Cleanup();
	}

	public void		ReleaseFighterQuery()
	{
		// Uses the name cached in SetupFighterData, so the query still has a name to show.
		if(m_Fighter != null)
		{
			// ARE YOU SURE
			string message = I2.Loc.LocUtils.GetTermTranslationWithParameters("ReleaseFighterQuery", new List<string>() { m_FighterNameString }, m_Fighter.IsFemaleFighter() );

			// Ask a question
			ModalWindow.ShowQuery(message, "No", null, "Yes", ReleaseFighter);
		}
	}

	// Called after checking for career ending injury...
	private void ReleaseAndProgressToNextScreen()
	{
		// Main tweet
		if(m_Fighter.MonthsOfInjuryRemaining > 0)
		{
			TweetHelpers.MediaTweetFromRandomOutlet(-80607638, m_Fighter);
		}

		TweetHelpers.FighterTweet(1564145895, m_Fighter);

		//  We can't take this fighter any more...
		PlayerData.ReleaseFighter(m_Fighter);

		// Go back to main menu and clean up this screen...
		Singleton<ScreenFlowManager>.Instance.ShowScreen(EScreen.MAIN);
		Cleanup();
	}

	private bool	IsCareerEndingInjury()
	{
		if(m_Fighter != null && m_Injury == EInjuryBand.Long)
		{
			// Random.value is in [0,1]. With the default of 0.5, about half of Long injuries end
			// the fighter's career.
			float chance = Random.value;
			if(chance <= BalanceDatabase.GetMiscBalanceFloat(BalanceDatabase.ETags.InjuryLength_LongBandChanceOfPlayerReleaseOnScreen, 0.5f))
			{
				// Show a different modal for long term injury, to include reference to end of career
				List<string>  untranslatedParameters = new List<string>();
				untranslatedParameters.Add(m_Fighter.NameFull);
				untranslatedParameters.Add(I2.Loc.LocUtils.GetTranslationWithDefault(m_InjuryTerm, false));
				untranslatedParameters.Add(BalanceDatabase.GetLeagueNameTranslated(m_Agreement.LeagueID));
				string message = I2.Loc.LocUtils.GetTermTranslationWithUntranslatedParameters("CareerEndingInjuryMessage", untranslatedParameters, m_Fighter.IsFemaleFighter());
				ModalWindow.ShowMessage(message, "Confirm", ReleaseAndProgressToNextScreen);

				return true;
			}
		}
		return false;
	}

	public void		CheckForMedicalInsurancePerk()
	{
		// Reset on each check so that a perk from an earlier fighter doesn't carry over to this
		// one.
		m_FreeMedical = false;
		// Check for perk
		if (m_Fighter != null && m_Fighter.HasPerk(EPerk.Medical) && TreatmentOptions != null)
		{
			// Yes. So use this option and give a message
			m_FreeMedical = true;

			// Select option
			TreatmentOptions.SelectButton(m_UseTwoOptions ? 1 : 2);

			// Update the text...
			UpdateReducedTime();
			int monthsOff = 0;
			int cost = 0;
			// Reads the cost and time for the option just selected, for use in the message
			// parameters.
			GetCurrentTreatmentEffects(out monthsOff, out cost);

			// Message...
			List<string>  untranslatedParameters = new List<string>();
			untranslatedParameters.Add(m_Fighter.NameFull);
			untranslatedParameters.Add(I2.Loc.LocUtils.GetTranslationWithDefault(m_InjuryTerm, false));
			untranslatedParameters.Add(BalanceDatabase.GetLeagueNameTranslated(m_Agreement.LeagueID));
			untranslatedParameters.Add(I2.Loc.LocUtils.GetCostString(cost));
			untranslatedParameters.Add(m_Fighter.Fighter.Surname);
			untranslatedParameters.Add(I2.Loc.LocUtils.ConvertMonthsToMonthsAndYears(monthsOff));
			string message = I2.Loc.LocUtils.GetTermTranslationWithUntranslatedParameters(m_PerkLeagueMedicalCost, untranslatedParameters, m_Fighter.IsFemaleFighter());

			// Confirming goes straight to ProgressToNextScreen. The player cannot change the
			// treatment picked for the perk.
			ModalWindow.ShowMessage(message, "Confirm", ProgressToNextScreen);
		}
	}
}
