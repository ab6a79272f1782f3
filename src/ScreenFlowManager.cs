/*
 * Decides which UI screen is showing. On Start it loads balance data if needed, runs a one-time
 * quarantine check, and then either opens the player-start flow or loads an existing save. All
 * navigation goes through ShowScreen: it calls HideScreen on the screen being left, records the
 * new EScreen in m_CurrentScreen and plays the hide and show movements. Screens are found by a
 * linear search of the inspector-filled m_Screens list. The helper methods fetch the target
 * screen, hand it its data while m_CurrentScreen still names the screen being left, and then call
 * ShowScreen. A bout agreement is held in m_BoutAgreement between TakeFightImpl and its callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenFlowManager : Singleton<ScreenFlowManager>
{
	/// <summary>
	/// PlayerPrefs key whose stored int records which version of the quarantine check has run; a
	/// missing key reads as 0 in Start.
	/// </summary>
	private const string QUARANTINE_FILE_CHECK_KEY = "QuarantineFileCheck";
	/// <summary>
	/// Raising this number makes every install with a lower stored value run the check again on its
	/// next start.
	/// </summary>
	private const int QUARANTINE_CHECK_VERSION = 1;

	/// <summary>
	/// When not EScreen.NONE, DoPlayerSetup opens this screen directly and skips both the new-game
	/// path and the load path.
	/// </summary>
	public EScreen m_StartScreen;
	public GameObject m_StartScreenPrefab;
	/// <summary>
	/// Either assigned in the inspector or created from m_StartScreenPrefab by
	/// CreateStartScreenIfNoExistingOne; DoPlayerSetup destroys it when an existing save is loaded.
	/// </summary>
	public GameObject m_PlayerStartObject;
	public ShortLivedBacking m_ShortLivedBacking;

	/// <summary>
	/// Registry searched by FindScreenBaseForScreen; the first live entry whose ScreenType matches
	/// wins, so each EScreen should appear only once.
	/// </summary>
	public List<ScreenBaseComponent> m_Screens = new List<ScreenBaseComponent>();
	/// <summary>
	/// Starts as MAIN, so a first ShowScreen(EScreen.MAIN) does nothing. PLAYER_START may be stored
	/// here even when m_Screens has no matching entry.
	/// </summary>
	public EScreen m_CurrentScreen = EScreen.MAIN;

	//Screen Transition Variables
	public float m_AnimDuration     = 0.75f;
	public float m_AnimDurationOut  = 0.5f;
	public DG.Tweening.Ease m_AnimEaseIn  = DG.Tweening.Ease.OutExpo;
	public DG.Tweening.Ease m_AnimEaseOut = DG.Tweening.Ease.OutExpo;

	public Vector2 m_TweenStart			  = new Vector2(1024.0f, 0.0f);
	public Vector2 m_TweenStartMain		  = new Vector2(0.0f, -1280.0f);
	public Vector2 m_TweenHide			  = new Vector2(-1024.0f, 0.0f);
	public Vector2 m_TweenShowingTarget	  = new Vector2(0.0f, 0.0f);

	/// <summary>
	/// Holds the agreement from TakeFightImpl until TakeFightImplImpl runs, because the
	/// sponsor-message path calls back with no arguments.
	/// </summary>
	private BoutAgreement m_BoutAgreement = null;

	/// <summary>
	/// Protected so outside code cannot construct the manager with new.
	/// </summary>
	protected ScreenFlowManager() {}


	/// <summary>
	/// Writes the current check version and flushes PlayerPrefs to disk at once rather than waiting
	/// for the application to quit.
	/// </summary>
	void SaveQuarantineCheckVersion()
	{
		PlayerPrefs.SetInt(QUARANTINE_FILE_CHECK_KEY, QUARANTINE_CHECK_VERSION);
		PlayerPrefs.Save();
	}

	void Start()
	{
		// just in case in ANY case we got here but do not have data loaded yet - and we did not launch the start flow!
		if(BalanceDatabase.Instance != null && !BalanceDatabase.Instance.HasLoaded())
		{
			// Code below, such as TakeFightImplImpl and ShowLeagueOffersForFighter, reads
			// BalanceDatabase tables, so data must be loaded before any screen is opened.
			BalanceDatabase.Instance.LoadData();
		}

		// Example: a fresh install reads 0, which is below 1, so the check runs if mail is
		// available; once the save persists, later starts read 1 and skip it.
		int checkVersion = PlayerPrefs.GetInt (QUARANTINE_FILE_CHECK_KEY, 0);
		if(NPBinding.Sharing.IsMailServiceAvailable () && checkVersion < QUARANTINE_CHECK_VERSION)
		{
			// we need to check every time we start until the version key is stored so on IOS we have to check twice a session until persistence works
			SaveQuarantineCheckVersion();

			// The version is saved before asking, so a save that persists stops the check on later
			// starts even when a modal takes over now. Returning here skips NormalStartup for this
			// Start.
			if(SaveLoad.NeedToShowQuarantineModal())
			{
				return;
			}
		}

		// Reached when mail is unavailable, when the check already ran for this version, or when
		// no quarantine modal is needed.
		NormalStartup();
	}

	public void NormalStartup()
	{
		// we need this check in ScreenFlow not PlayerData because it will already be loaded in Awake before we can check the toggle and show the dialog
		bool showingCheck = SaveLoad.DoAndroidSaveChecks(DoPlayerSetup);
		// DoAndroidSaveChecks receives DoPlayerSetup as a callback. A true result means it is
		// showing a check and DoPlayerSetup is left to that callback, so DoPlayerSetup is called
		// directly here only on false.
		if(!showingCheck)
		{
			DoPlayerSetup();
		}

	}

	/// <summary>
	/// Picks one of three start paths in priority order: the configured m_StartScreen; the
	/// player-start screen when there is no save or m_NewGameEveryRun is set; otherwise loading the
	/// existing save.
	/// </summary>
	public void DoPlayerSetup()
	{
		if (m_StartScreen != EScreen.NONE)
		{
			ShowScreen(m_StartScreen);
		}
		else if(!PlayerData.HasExistingGame() || Singleton<PlayerData>.Instance.m_NewGameEveryRun)
		{
			ShowPlayerStartScreen();
		}
		else
		{
			if(m_PlayerStartObject != null)
			{
				// The start canvas is not used when continuing a save, so it is destroyed before
				// loading.
				Destroy(m_PlayerStartObject);
			}

			// actually main screen gets shown when game is loaded
			PlayerData.Load();
		}
	}

	// this will be used on load when we do not have an existing screen
	private void CreateStartScreenIfNoExistingOne()
	{
		// FindObjectOfType searches the loaded scene objects, so a start screen placed elsewhere
		// prevents a duplicate. In that case m_PlayerStartObject stays null.
		PlayerStartScreen existingStartScreen = (PlayerStartScreen)FindObjectOfType(typeof(PlayerStartScreen));
		if(existingStartScreen == null && m_StartScreenPrefab != null)
		{
			// use playerstart canvas instead
			GameObject goParent = gameObject;
			// The instance is parented under this manager's GameObject and stored, so
			// ShowPlayerStartScreen can reactivate it and DoPlayerSetup can destroy it.
			m_PlayerStartObject = Utils.CreateNewPrefabObjectAsChildOfThisObject(ref goParent, ref m_StartScreenPrefab, "PlayerStartCanvas");
		}
	}
	
	/// <summary>
	/// Always starts a fresh game, because save data is cleared before any UI changes.
	/// startAmountBoost defaults to 0 and is forwarded to PlayerStartScreen.SetStartBoost.
	/// </summary>
	public void ShowPlayerStartScreen(int startAmountBoost = 0)
	{
		PlayerData.ClearExistingGame();

		// allow next screen to destroy off screens
		ScreenBaseComponent nextScreen = HideScreen(m_CurrentScreen, EScreen.PLAYER_START);
		if(nextScreen != null)
		{
			// The screen being left has its canvas disabled outright, since no screen from
			// m_Screens plays a show movement on this path.
			nextScreen.SetCanvasEnabled(false);
		}
		// Set after hiding, so HideScreen still received the previous screen. If PLAYER_START has
		// no entry in m_Screens, the next ShowScreen hides nothing.
		m_CurrentScreen = EScreen.PLAYER_START;

		if(m_PlayerStartObject != null)
		{
			m_PlayerStartObject.SetActive(true);
		}
		else
		{
			// then we need to create one on the fly
			CreateStartScreenIfNoExistingOne();
		}

		// Checked again because CreateStartScreenIfNoExistingOne leaves the field null when a
		// start screen already exists or no prefab is set; in that case the boost is not applied.
		if(m_PlayerStartObject != null)
		{
			PlayerStartScreen playerStart = m_PlayerStartObject.GetComponent<PlayerStartScreen>();
			if(playerStart != null)
			{
				playerStart.SetStartBoost(startAmountBoost);
			}
		}
	}

	/// <summary>
	/// Returns the shown component, or null when screenType is already current or not registered.
	/// ScoutForProspects relies on that null to skip its setup.
	/// </summary>
	public ScreenBaseComponent ShowScreen(EScreen screenType)
	{
		ScreenBaseComponent newScreen = null;

		// Asking for the current screen again does nothing except the help-button refresh, so a
		// screen is never hidden and shown in the same call.
		if (screenType != m_CurrentScreen)
		{
			EScreen prevScreen = m_CurrentScreen;
			ScreenBaseComponent nextScreen = HideScreen(prevScreen, screenType);
			// Updated before Show so the incoming screen and anything it calls see the new current
			// screen, while prevScreen keeps the old one for the transition.
			m_CurrentScreen = screenType;
		
			newScreen = FindScreenBaseForScreen(screenType);
			if (newScreen != null)
			{
				newScreen.Show(prevScreen);

				// the next screen needs to know what type of screen to move off screen
				if(nextScreen != null)
				{
					// The hide movement plays only when the new screen was found. Navigating to an
					// unregistered EScreen still hides the old screen and changes m_CurrentScreen,
					// but without PlayHideMovement.
					nextScreen.PlayHideMovement(screenType);
				}

				newScreen.PlayShowMovement(prevScreen);
				// Tutorial requirements are applied on entry and undone by HideScreen on exit,
				// which keeps them paired for each visit.
				newScreen.ApplyTutorialRequirements();
			}
		}
		
		// any screen need to be able to override too (this might not be the best functionality!..)
		HelpButtonControl.RefreshVisibility();

		return newScreen;
	}

	/// <summary>
	/// Calls Hide and UndoTutorialEffects on the screen being left and returns it so the caller can
	/// animate or disable it. Returns null with no side effects when screenType has no entry.
	/// </summary>
	public ScreenBaseComponent HideScreen(EScreen screenType, EScreen nextScreen, bool forceHide = false)
	{
		ScreenBaseComponent foundBase = FindScreenBaseForScreen(screenType);

		if (foundBase != null)
		{
			foundBase.Hide(nextScreen);
			foundBase.UndoTutorialEffects();
		}

		return foundBase;
	}

	public ScreenBaseComponent FindScreenBaseForScreen(EScreen screenType)
	{
		for (int baseIndex = 0; baseIndex < m_Screens.Count; ++baseIndex)
		{
			// The implicit bool test on a Unity object skips both empty slots and destroyed
			// components.
			if (m_Screens[baseIndex] && m_Screens[baseIndex].ScreenType == screenType)
			{
				return m_Screens[baseIndex];
			}
		}

		return null;
	}

	#region Helper functions
	public void ShowFightersScreen()
	{
		ShowScreen(EScreen.FIGHTERS);
	}

	public void ShowCoachesScreen()
	{
		ShowScreen(EScreen.COACHES);
	}

	/// <summary>
	/// Like the other helpers, data is set up before ShowScreen so that m_CurrentScreen still names
	/// the screen being left, which SetupData receives as the return target. The direct cast throws
	/// if the entry registered for this EScreen is a different component type.
	/// </summary>
	public void ShowCrossTrainingOptionsScreen(CrossTrainingSelection selection)
	{
		if (selection != null)
		{
			//Find the Cross Training Options Screen
			ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.CROSS_TRAINING_SELECTION_OPTIONS);
			if (screenBase != null)
			{
				CrossTrainingOptionsScreen crossOptScreen = (CrossTrainingOptionsScreen)screenBase;

				if (crossOptScreen != null)
				{
					crossOptScreen.SetupData(selection, m_CurrentScreen);
				}
			}

			ShowScreen(EScreen.CROSS_TRAINING_SELECTION_OPTIONS);
		}
	}

	public void ShowFighterDetailsScreen(PlayerFighterInfo fighter, bool isProspect, bool forceReturnToMain = false)
	{
		if (fighter != null)
		{
			// these are weird exceptions to doing this onClick events...
			if( TutorialManager.Stage == TutorialStage.SponsorFighter_Main ||
				TutorialManager.Stage == TutorialStage.RecruitSecondFighter_Results)
			{
				// Advancing before SetupData and ShowScreen means the details screen already sees
				// the next stage when ShowScreen applies tutorial requirements.
				TutorialManager.Advance();
			}

			//Find the FighterDetailsScreen
			ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.FIGHTER_DETAILS);
			if (screenBase != null)
			{
				FighterDetailsScreen fighterDetailsScreen = (FighterDetailsScreen)screenBase;

				if (fighterDetailsScreen != null)
				{
					// Captured before ShowScreen changes m_CurrentScreen; forceReturnToMain
					// replaces it with MAIN. Example: opened from PROSPECT_LIST with the flag
					// false, the details screen is told to return to PROSPECT_LIST.
					EScreen returnScreen = m_CurrentScreen;
					if (forceReturnToMain == true)
					{
						returnScreen = EScreen.MAIN;
					}

					fighterDetailsScreen.SetupData(fighter, returnScreen, isProspect);
				}
			}

			ShowScreen(EScreen.FIGHTER_DETAILS);
		}
	}

	public void ShowFighterNegotiationScreen(PlayerFighterInfo fighter, bool isEmployee)
	{
		if(fighter != null)
		{
			ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.FIGHTER_CONTRACTS);
			if(screenBase != null)
			{
				FighterSalaryNegotiationScreen fighterContract = (FighterSalaryNegotiationScreen)screenBase;
				if(fighterContract != null)
				{
					fighterContract.SetFighter(fighter, isEmployee);
				}
			}

			ShowScreen(EScreen.FIGHTER_CONTRACTS);
		}
	}

	public void ScoutForProspects(int scoutingLevelIndex)
	{
		// Here ShowScreen runs first and its return value is used. If SCOUTING_RESULTS_LIST is
		// already current, ShowScreen returns null and PopulateProspects is not called.
		ScreenBaseComponent screenBase = ShowScreen(EScreen.SCOUTING_RESULTS_LIST);
		if (screenBase != null)
		{
			ScoutingResultsScreen scoutingResults = (ScoutingResultsScreen)screenBase;
			if (scoutingResults != null)
			{
				scoutingResults.PopulateProspects(scoutingLevelIndex);
			}
		}
	}

	/// <summary>
	/// The fighter overload takes an explicit returnScreen, whereas the Coach overload passes
	/// m_CurrentScreen.
	/// </summary>
	public void ShowSkillsList(PlayerFighterInfo fighter, EScreen returnScreen)
	{
		if (fighter != null)
		{
			ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.SKILLS_LIST);
			if (screenBase != null)
			{
				SkillsListScreen skillsListScreen = (SkillsListScreen)screenBase;

				if (skillsListScreen != null)
				{
					skillsListScreen.SetupFighterData(fighter, returnScreen);
				}
			}

			ShowScreen(EScreen.SKILLS_LIST);
		}
	}

	public void ShowSkillsList(Coach coach)
	{
		if (coach != null)
		{
			ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.SKILLS_LIST);
			if (screenBase != null)
			{
				SkillsListScreen skillsListScreen = (SkillsListScreen)screenBase;

				if (skillsListScreen != null)
				{
					skillsListScreen.SetupCoachData(coach, m_CurrentScreen);
				}
			}

			ShowScreen(EScreen.SKILLS_LIST);
		}
	}

	public void ShowSponsorsScreen(PlayerFighterInfo fighter)
	{
		if (fighter != null)
		{
			ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.SPONSORS);
			if (screenBase != null)
			{
				SponsorsListScreen sponsorsScreen = (SponsorsListScreen)screenBase;

				if (sponsorsScreen != null)
				{
					sponsorsScreen.SetupFighterData(fighter);
				}
			}

			ShowScreen(EScreen.SPONSORS);
		}
	}

	public void ShowChangeNickname(PlayerFighterInfo fighter)
	{
		if(fighter != null)
		{
			ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.CHANGE_NICKNAME);
			if(screenBase != null)
			{
				ChangeFighterNicknameScreen nickScreen = (ChangeFighterNicknameScreen)screenBase;
				if(nickScreen != null)
				{
					nickScreen.SetFighterData(fighter);
				}
			}

			ShowScreen(EScreen.CHANGE_NICKNAME);
		}
	}

	/// <summary>
	/// Shares the SPONSORS entry with ShowSponsorsScreen but sets it up for the gym instead of a
	/// fighter, so there is no argument to check.
	/// </summary>
	public void ShowGymSponsorsScreen()
	{
		ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.SPONSORS);
		if (screenBase != null)
		{
			SponsorsListScreen sponsorsScreen = (SponsorsListScreen)screenBase;

			if (sponsorsScreen != null)
			{
				sponsorsScreen.SetupForGym();
			}
		}

		ShowScreen(EScreen.SPONSORS);
	}

	/// <summary>
	/// returnToMain works like forceReturnToMain in ShowFighterDetailsScreen, and it is read before
	/// ShowScreen changes the current screen.
	/// </summary>
	public void ShowCoachDetailsScreen(Coach coach, bool isEmployee, bool returnToMain = false)
	{
		if (coach != null)
		{
			ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.COACH_DETAILS);
			if (screenBase != null)
			{
				CoachDetailsScreen coachDetailsScreen = (CoachDetailsScreen)screenBase;

				if (coachDetailsScreen != null)
				{
					EScreen returnScreen = m_CurrentScreen;
					if (returnToMain == true)
					{
						returnScreen = EScreen.MAIN;
					}

					coachDetailsScreen.SetupData(coach, returnScreen, isEmployee);
				}
			}

			ShowScreen(EScreen.COACH_DETAILS);
		}
	}

	public void ShowTaleOfTheTape(BoutAgreement agreement, bool fromGameplan)
	{
		if (agreement != null)
		{
			ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.FIGHT_TALE_OF_TAPE);
			if (screenBase != null)
			{
				TaleOfTheTapeScreen totTScreen = (TaleOfTheTapeScreen)screenBase;
				if (totTScreen != null)
				{
					totTScreen.SetupData(agreement, fromGameplan);
				}
			}

			ShowScreen(EScreen.FIGHT_TALE_OF_TAPE);
		}
	}

	/// <summary>
	/// Starts accepting a bout. Players without the remove-ads purchase who are at or past
	/// SponsorFighter_Main first see a sponsor message, which calls TakeFightImplImpl when done;
	/// all others go straight on. The stage test depends on the ordering of TutorialStage values.
	/// </summary>
	public void TakeFightImpl(BoutAgreement agreement)
	{
		if(agreement != null)
		{
			m_BoutAgreement = agreement;

			if(!IAP.IsProductPurchased(ref IAP.REMOVE_ADS_IAP) && TutorialManager.Stage >= TutorialStage.SponsorFighter_Main)
			{
				SponsorMessageOverlay.ShowPrefightSponsorMessage(agreement.GetEventName(), TakeFightImplImpl);
			}
			else
			{
				TakeFightImplImpl();
			}
		}


	}

	/// <summary>
	/// Clears m_BoutAgreement at the end, so a repeated callback for the same agreement does
	/// nothing.
	/// </summary>
	public void TakeFightImplImpl()
	{
		if(m_BoutAgreement != null)
		{
			TweetHelpers.TweetAboutFightBefore(m_BoutAgreement);

			// A player fighter who misses weight takes precedence; the opponent roll happens only
			// otherwise.
			if(m_BoutAgreement.PlayerFighterMissesWeight)
			{
				ShowMissedWeightScreen(m_BoutAgreement, true);
			}
			else
			{
				int tierLeague = BalanceDatabase.FightLeagues.GetTierForLeague(m_BoutAgreement.LeagueID);
				TierBalanceData tierBalance = BalanceDatabase.TierBalance.GetTierBalanceData(tierLeague);

				// Tier 0 never rolls. Example: with ChanceOfOpponentMissingWeight at 0.1, a
				// Random.value of 0.07 flags the opponent and shows the missed-weight screen,
				// while 0.4 goes to the tale of the tape.
				if(tierLeague > 0 && tierBalance != null && Random.value <= tierBalance.ChanceOfOpponentMissingWeight)
				{
					// The flag is set on the agreement before the screen is set up, so later
					// screens that use the same agreement see it.
					m_BoutAgreement.OppFighterMissesWeight = true;
					ShowMissedWeightScreen(m_BoutAgreement, false);
				}
				else
				{
					ShowTaleOfTheTape(m_BoutAgreement, false);
				}
			}

			m_BoutAgreement = null;
		}
	}

	public void ShowEventPosterScreen(BoutAgreement agreement)
	{
		if (agreement != null)
		{
			ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.EVENT_POSTER_SCREEN);
			if (screenBase != null)
			{
				EventPosterScreen eventPosterScreen = (EventPosterScreen)screenBase;
				if (eventPosterScreen != null)
				{
					eventPosterScreen.SetAgreement(agreement);
				}
			}

			ShowScreen(EScreen.EVENT_POSTER_SCREEN);
		}
	}

	/// <summary>
	/// playerFighter picks which side of the agreement the screen describes: SetAgreement for the
	/// player's fighter, SetAgreementForOpponent for the opponent.
	/// </summary>
	public void ShowMissedWeightScreen(BoutAgreement agreement, bool playerFighter)
	{
		if (agreement != null)
		{
			ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.MISSED_WEIGHT_SCREEN);
			if (screenBase != null)
			{
				MissedWeightScreen missedWeightScreen = (MissedWeightScreen)screenBase;
				if (missedWeightScreen != null)
				{
					if(playerFighter)
					{
						missedWeightScreen.SetAgreement(agreement);
					}
					else
					{
						missedWeightScreen.SetAgreementForOpponent(agreement);
					}
				}
			}

			ShowScreen(EScreen.MISSED_WEIGHT_SCREEN);
		}
	}

	public void ShowGamePlanScreen(PlayerFighterInfo playerFighter, Fighter opponent, BoutAgreement agreement)
	{
		if (playerFighter != null &&
			opponent != null)
		{
			ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.FIGHT_GAME_PLAN);
			if (screenBase != null)
			{
				GamePlanScreen gamePlanScreen = (GamePlanScreen)screenBase;
				if (gamePlanScreen != null)
				{
					gamePlanScreen.SetupFighters(playerFighter, opponent, agreement);
				}
			}

			ShowScreen(EScreen.FIGHT_GAME_PLAN);
		}
	}

	/// <summary>
	/// Sets up the round screen with the chosen intensity, location preference and techniques, then
	/// shows it; the arguments are passed on without checks here.
	/// </summary>
	public void ShowRoundScreen(PlayerFighterInfo playerFighter, Fighter opp, BoutAgreement agreement,
								EFightIntensity intensity, 
								EFightLocationPreference location_pref, int[] techniques)
	{
		ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.FIGHT_IN_ROUND);
		if (screenBase != null)
		{
			RoundScreen roundScreen = (RoundScreen)screenBase;

			if (roundScreen != null)
			{
				roundScreen.SetupData(playerFighter, opp, agreement, intensity, location_pref, ref techniques);
			}
		}
		ShowScreen(EScreen.FIGHT_IN_ROUND);
	}
	
	public void ShowPostFightScreen(BoutAgreement agreement, bool wonFight, EFightResult resultType, int performanceBonus, float fighterPopChange)
	{
		if (agreement != null)
		{
			ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.FIGHT_POST_FIGHT);
			if (screenBase != null)
			{
				PostFightScreen postFightScreen = (PostFightScreen)screenBase;

				if (postFightScreen != null)
				{
					postFightScreen.SetupScreen(agreement, wonFight, resultType, performanceBonus, fighterPopChange);
				}
			}

			ShowScreen(EScreen.FIGHT_POST_FIGHT);
		}
	}
	
	/// <summary>
	/// Takes the same inputs as ShowPostFightScreen but targets the FIGHT_POST_FIGHT_FEEDBACK
	/// entry.
	/// </summary>
	public void ShowPostFightFeedbackScreen(BoutAgreement agreement, bool wonFight, EFightResult resultType, int perfBonus, float fighterPopChange)
	{
		if (agreement != null)
		{
			ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.FIGHT_POST_FIGHT_FEEDBACK);
			if (screenBase != null)
			{
				PostFightFeedbackScreen postFightScreen = (PostFightFeedbackScreen)screenBase;

				if (postFightScreen != null)
				{
					postFightScreen.SetupScreen(agreement, wonFight, resultType, perfBonus, fighterPopChange);
				}
			}

			ShowScreen(EScreen.FIGHT_POST_FIGHT_FEEDBACK);
		}
	}

	public void ShowInjuryScreen(BoutAgreement agreement, EInjuryBand injuryType)
	{
		if(agreement != null)
		{
			ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.INJURY);
			if(screenBase != null)
			{
				InjuryScreen injScreen = (InjuryScreen)screenBase;
				if(injScreen != null)
				{
					injScreen.SetupScreen(agreement, injuryType);
				}
			}

			ShowScreen(EScreen.INJURY);
		}
	}

	/// <summary>
	/// Chooses between a league-choice screen and an automatic local contract. onlyLocalLeague
	/// stays true before SponsorFighter_Negotiation, so early in the tutorial the fighter always
	/// gets the local offer.
	/// </summary>
	public void ShowLeagueOffersForFighter(PlayerFighterInfo info, Dictionary<int, ContractOffer> existingOffers = null)
	{
		if (info != null)
		{
			// this will be checked on each screen update in the main screen
			bool onlyLocalLeague = true;

			if(TutorialManager.Stage >= TutorialStage.SponsorFighter_Negotiation)
			{
				// only allow contract offer modal if this is not the regular league 
				foreach (KeyValuePair<int, FightLeague> kvPair in BalanceDatabase.FightLeagues.Leagues)
				{
					// Stops at the first non-local league willing to offer; a local-league match
					// does not count. Example: if only the local league would sign the fighter,
					// the loop ends with onlyLocalLeague still true.
					if (kvPair.Value.WouldOfferThisFighterAContract(info, kvPair.Key))
					{
						// this is only valid if its not a local league
						if(kvPair.Key != BalanceDatabase.GetLocalLeagueID())
						{
							onlyLocalLeague = false;
							break;
						}
					}
				}
			}

			if(!onlyLocalLeague)
			{
				ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.LEAGUE_CONTRACT);
				if (screenBase != null)
				{
					LeagueContractOffersScreen offersScreen = (LeagueContractOffersScreen)screenBase;
					if (offersScreen != null)
					{
						offersScreen.SetFighter(info, existingOffers);
					}
				}

				ShowScreen(EScreen.LEAGUE_CONTRACT);
			}
			else
			{
				// automatically set up contract for local league
				LeagueContractNegotiation negotiation = new LeagueContractNegotiation(BalanceDatabase.GetLocalLeagueID(), info);
				ContractOffer offer = new ContractOffer(BalanceDatabase.GetLocalLeagueID(), 0, negotiation);

				ShowLeagueContractNegotiation(info, offer, new Dictionary<int, ContractOffer>());
			}
		}
	}

	public void ShowLeagueContractNegotiation(PlayerFighterInfo fighter, ContractOffer offer, Dictionary<int, ContractOffer> existingOffers)
	{
		if (fighter != null)
		{
			ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.LEAGUE_CONTRACT_OFFER);
			if (screenBase != null)
			{
				LeagueContractOfferScreen offerScreen = (LeagueContractOfferScreen)screenBase;
				if (offerScreen != null)
				{
					offerScreen.SetupData(fighter, offer, existingOffers);
				}
			}

			ShowScreen(EScreen.LEAGUE_CONTRACT_OFFER);
		}
	}

	public void ShowFightOffers(PlayerFighterInfo info, List<FightOffer> existingOffers = null)
	{
		if (info != null)
		{
			ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.FIGHT_OFFERS);
			if (screenBase != null)
			{
				FightOffersScreen offersScreen = (FightOffersScreen)screenBase;
				if (offersScreen != null)
				{
					offersScreen.SetFighter(info, existingOffers);
				}
			}
			ShowScreen(EScreen.FIGHT_OFFERS);
		}
	}

	public void ShowTravelScreen(BoutAgreement agreement, List<FightOffer> offers)
	{
		if (agreement != null)
		{
			ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.TRAVEL);
			if (screenBase != null)
			{
				TravelScreen travelScreen = (TravelScreen)screenBase;
				if (travelScreen != null)
				{
					travelScreen.SetBoutAgreement(agreement, offers);
				}
			}

			ShowScreen(EScreen.TRAVEL);
		}
	}

	/// <summary>
	/// Refreshes values only while MAIN is the current screen, so calls made while another screen
	/// is up are ignored. The tutorial header is reshown alongside the refresh.
	/// </summary>
	public void RefreshMainScreen()
	{
		ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.MAIN);

		if (screenBase != null && m_CurrentScreen == EScreen.MAIN)
		{
			MainScreen mainScreen = (MainScreen)screenBase;
			if (mainScreen != null)
			{
				mainScreen.RefreshScreenValues();
				TutorialManager.ShowHeaderForCurrentStage();
			}
		}
	}

	public void ShowGymScreen()
	{
		ShowScreen(EScreen.GYM);
	}

    public void ShowReputationScreen()
	{
		ShowScreen(EScreen.REPUTATION_SCREEN);
	}

	public void ShowHelp()
	{
		ScreenBaseComponent screenBase = FindScreenBaseForScreen(m_CurrentScreen);
		
		// A screen with an empty HelpTextTag shows no modal. The tag is prefixed with
		// "ScreenHelp/" to form the message key.
		if(screenBase != null && screenBase.HelpTextTag != string.Empty)
		{
			ModalWindow.ShowMessage("ScreenHelp/" + screenBase.HelpTextTag, "Confirm", null, true);
		}
	}

	/// <summary>
	/// Prefers the screen's TutorialTextTag and falls back to HelpTextTag; an unregistered screen
	/// yields an empty string.
	/// </summary>
	public string GetTutorialString(EScreen screenTut)
	{
		ScreenBaseComponent screenBase = FindScreenBaseForScreen(screenTut);
		if(screenBase != null)
		{
			if(screenBase.TutorialTextTag != string.Empty)
			{
				return screenBase.TutorialTextTag;
			}
			else
			{
				return screenBase.HelpTextTag;
			}
		}
		
		return string.Empty;
	}

	public bool ShowHelpButton()
	{
		ScreenBaseComponent screenBase = FindScreenBaseForScreen(m_CurrentScreen);
		if(screenBase != null)
		{
			return screenBase.ShowHelpButton;
		}

		return false;
	}

	public bool ShowScreenshotButton()
	{
		ScreenBaseComponent screenBase = FindScreenBaseForScreen(m_CurrentScreen);
		if(screenBase != null)
		{
			return screenBase.ShowScreenshotButton;
		}
		
		// When the current screen has no entry, such as an unlisted PLAYER_START, the screenshot
		// button is allowed, whereas ShowHelpButton returns false.
		return true;
	}

	public void ShowLeagueRankings()
	{
		ShowScreen(EScreen.LEAGUE_RANKINGS);
	}

	/// <summary>
	/// Tells the coaches list not to repopulate on open, so the list it already holds is kept when
	/// returning to it.
	/// </summary>
	public void ShowAvailableCoachesWithoutRepopulation()
	{
		ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.AVAILABLE_COACHES_LIST);
		if (screenBase != null)
		{
			HireCoachesScreen availCoaches = (HireCoachesScreen)screenBase;
			if (availCoaches != null)
			{
				availCoaches.SetRepopulateOnOpen(false);
			}

			ShowScreen(EScreen.AVAILABLE_COACHES_LIST);
		}
	}

	public void ShowAvailableCoachesWithoutRepopulationAndRemoveCoach(Coach coachToRemove)
	{
		ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.AVAILABLE_COACHES_LIST);
		if (screenBase != null)
		{
			HireCoachesScreen availCoaches = (HireCoachesScreen)screenBase;
			if (availCoaches != null)
			{
				// The coach is removed before repopulation is turned off and the screen is shown.
				availCoaches.RemoveCoach(coachToRemove);
				availCoaches.SetRepopulateOnOpen(false);
			}

			ShowScreen(EScreen.AVAILABLE_COACHES_LIST);
		}
	}

	public void ShowCoachNegotiationScreen(Coach coach, bool isEmployee, bool isFromDilemma)
	{
		ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.COACH_CONTRACTS);
		if (screenBase != null)
		{
			CoachSalaryNegotiationScreen coachContract = (CoachSalaryNegotiationScreen)screenBase;
			if (coachContract != null)
			{
				coachContract.SetCoach(coach, isEmployee, isFromDilemma);
			}
			ShowScreen(EScreen.COACH_CONTRACTS);
		}
	}

	public void ShowCurrentDilemma()
	{
		// Nothing happens when the event manager has no active dilemma.
		EventManager.CurrentDilemma dilemma = PlayerData.EventManager.ActiveDilemma;
		if( dilemma != null)
		{
			ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.DILEMMA);
			if (screenBase != null)
			{
				DilemmaScreen dilemmaScreen = (DilemmaScreen)screenBase;
				if (dilemmaScreen != null)
				{
					dilemmaScreen.Setup(dilemma);
				}

				ShowScreen(EScreen.DILEMMA);
			}
		}
	}

	/// <summary>
	/// If ShouldShow is false, the player lands on TEAM_COMMUNICATIONS instead. If UPCOMING_EVENTS
	/// has no registered entry, neither screen is shown.
	/// </summary>
	public void ShowUpcomingEvents()
	{
		ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.UPCOMING_EVENTS);
		if (screenBase != null)
		{
			UpcomingEventsScreen upcomingEvents = (UpcomingEventsScreen)screenBase;

			if(upcomingEvents != null && upcomingEvents.ShouldShow())
			{
				// Reset to false here and set to true by ShowAllBookedFights, so the flag reflects
				// whichever of the two entry points was used last.
				upcomingEvents.ShowAllFights = false;
				ShowScreen(EScreen.UPCOMING_EVENTS);
			}
			else
			{
				// if no fights, go straight to team comms
				ShowScreen(EScreen.TEAM_COMMUNICATIONS);
			}
		}
	}
	
	public void ShowAllBookedFights()
	{
		ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.UPCOMING_EVENTS);
		if (screenBase != null)
		{
			UpcomingEventsScreen upcomingEvents = (UpcomingEventsScreen)screenBase;
			
			if (upcomingEvents != null)
			{
				upcomingEvents.ShowAllFights = true;
				ShowScreen(EScreen.UPCOMING_EVENTS);
			}
		}
	}

	public void ShowObjectives()
	{
		ShowScreen(EScreen.OBJECTIVES);
	}

	public void ShowProspects()
	{
		if( TutorialManager.Stage == TutorialStage.IntroMain_Main ||			            // @01 - This triggers it if AddFighter objective gets shown first (if loaded for example)
			TutorialManager.Stage == TutorialStage.RecruitSecondFighter_Main ||             // @18 - This triggers it if AddFighter objective gets shown last
			TutorialManager.Stage == TutorialStage.HireCoach_Main )				            // @21 - This triggers it if AddFighter objective gets shown last
		{
			TutorialManager.Advance();
		}

		ShowScreen(EScreen.PROSPECT_LIST);
	}

	/// <summary>
	/// Navigates only when GAME_OVER is registered; no data is set up first.
	/// </summary>
	public void ShowEndGameMessage()
	{
		ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.GAME_OVER);
		if (screenBase != null)
		{
			ShowScreen(EScreen.GAME_OVER);
		}
	}

	public void ShowEndGameWarning(int monthsTilEnd, int losingAmount, int curBankBalance)
	{
		ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.END_GAME_WARNING);
		
		if (screenBase != null)
		{
			EndGameWarningScreen endGameScreen = (EndGameWarningScreen)screenBase;
			if (endGameScreen != null)
			{
				endGameScreen.SetData(monthsTilEnd, losingAmount, curBankBalance);
			}
			
			ShowScreen(EScreen.END_GAME_WARNING);
		}
	}

	public void ShowFailedDrugTestScreen(PlayerFighterInfo failedFighter, BoutAgreement boutAgreement, bool playerWon)
	{
		if(failedFighter != null)
		{
			ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.FAILED_DRUG_TEST);	
			if(screenBase != null)
			{
				FailedDrugTestScreen drugTestScreen = (FailedDrugTestScreen)screenBase;
				if(drugTestScreen != null)
				{
					drugTestScreen.SetFighter(failedFighter, boutAgreement, playerWon);
				}

				ShowScreen(EScreen.FAILED_DRUG_TEST);
			}
		}
	}

	/// <summary>
	/// Pauses or resumes only the current screen, for use around modal windows; does nothing when
	/// the current EScreen has no entry.
	/// </summary>
	public void SetCurrentScreenPauseState(bool paused)
	{
		ScreenBaseComponent screenBase = FindScreenBaseForScreen(m_CurrentScreen);
		if(screenBase != null)
		{
			if(paused)
			{
				screenBase.PauseForModalScreen();
			}
			else
			{
				screenBase.UnPauseForModalScreen();
			}
		}
	}

	/// <summary>
	/// gameOver is forwarded to SetGameOverVersion before showing. ShowInvestmentScreen and
	/// ShowMonthlyCosts both refuse to open while LOAN_SCREEN is current.
	/// </summary>
	public void ShowLoanScreen(bool gameOver)
	{
		ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.LOAN_SCREEN);	
		if(screenBase != null)
		{
			LoanScreen loanScreen = (LoanScreen)screenBase;
			if(loanScreen != null)
			{
				loanScreen.SetGameOverVersion(gameOver);
			}

			ShowScreen(EScreen.LOAN_SCREEN);
		}
	}
	
	public void ShowInvestmentScreen()
	{
		// don't show this if don't have unlocked yet, while in game over mode (-1) or already in screen
		if(m_CurrentScreen == EScreen.INVESTMENT_SCREEN || m_CurrentScreen == EScreen.LOAN_SCREEN || TutorialManager.Stage < TutorialStage.SponsorFighter_Main)
		{
			return;
		}

		ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.INVESTMENT_SCREEN);	
		if(screenBase != null)
		{
			InvestmentScreen investScreen = (InvestmentScreen)screenBase;
			if(investScreen != null && m_CurrentScreen != EScreen.LOAN_SCREEN)
			{
				// Example: going from MAIN to monthly costs stores MAIN there. Opening investments
				// from monthly costs then copies that MAIN rather than storing
				// MONTHLY_COSTS_SCREEN, so the investment screen records MAIN as the screen it
				// replaced.
				if(m_CurrentScreen != EScreen.MONTHLY_COSTS_SCREEN)
				{
					investScreen.SetScreenReplaced(m_CurrentScreen);
				}
				else
				{
					// the monthly costs screen needs to preserve the stored screen
					ScreenBaseComponent monthlyScreenBase = FindScreenBaseForScreen(m_CurrentScreen);
					// The as cast falls back to MAIN when the registered entry is missing or is
					// not a MonthlyCostsScreen.
					MonthlyCostsScreen monthlyCosts = monthlyScreenBase as MonthlyCostsScreen;
					EScreen monthlyCostStored = EScreen.MAIN;
					if(monthlyCosts != null)
					{
						monthlyCostStored = monthlyCosts.ScreenReplaced;
					}
					investScreen.SetScreenReplaced(monthlyCostStored);
				}
			}

			ShowScreen(EScreen.INVESTMENT_SCREEN);
		}
	}

	/// <summary>
	/// Shows the backing only when it is assigned; m_CurrentScreen is not changed.
	/// </summary>
	public void ShowShortLivedBacking()
	{
		if(m_ShortLivedBacking != null)
		{
			m_ShortLivedBacking.Show();
		}
	}

	public void ShowMonthlyCosts()
	{
		// don't show this if don't have unlocked yet, while in game over mode (-1) or already in screen
		if(m_CurrentScreen == EScreen.MONTHLY_COSTS_SCREEN || m_CurrentScreen == EScreen.LOAN_SCREEN || TutorialManager.Stage < TutorialStage.SponsorFighter_Main)
		{
			return;
		}

		ScreenBaseComponent screenBase = FindScreenBaseForScreen(EScreen.MONTHLY_COSTS_SCREEN);	
		if(screenBase != null)
		{
			MonthlyCostsScreen monthlyCostScreen = (MonthlyCostsScreen)screenBase;
			if(monthlyCostScreen != null)
			{
				// Mirrors ShowInvestmentScreen. Coming from the investment screen, its stored
				// ScreenReplaced is copied, so both overlays keep pointing at the screen that was
				// showing before either one opened.
				if(m_CurrentScreen != EScreen.INVESTMENT_SCREEN && m_CurrentScreen != EScreen.LOAN_SCREEN)
				{
					monthlyCostScreen.SetScreenReplaced(m_CurrentScreen);
				}
				else
				{
					// the investment screen needs to preserve the stored screen
					ScreenBaseComponent investScreenBase = FindScreenBaseForScreen(m_CurrentScreen);
					InvestmentScreen investScreen = investScreenBase as InvestmentScreen;
					EScreen investScreenStored = EScreen.MAIN;
					if(investScreen != null)
					{
						investScreenStored = investScreen.ScreenReplaced;
					}
					monthlyCostScreen.SetScreenReplaced(investScreenStored);
				}

			}
			
			ShowScreen(EScreen.MONTHLY_COSTS_SCREEN);
		}
	}

	public void ShowCredits()
	{
		ShowScreen(EScreen.CREDITS);
	}

	/// <summary>
	/// Returns an empty string when the current screen has no entry.
	/// </summary>
	public string GetCurrentShareScreenshotText()
	{
		ScreenBaseComponent screenBase = FindScreenBaseForScreen(m_CurrentScreen);
		if(screenBase != null)
		{
			return screenBase.GetShareScreenshotText();
		}

		return string.Empty;
	}

	public void ShowFighterHistory(PlayerFighterInfo fighter)
	{
		// Uses an as cast, so a missing or differently typed entry shows nothing, unlike the
		// direct casts elsewhere, which throw on a type mismatch.
		FighterHistoryScreen historyScreen = FindScreenBaseForScreen(EScreen.FIGHTER_HISTORY) as FighterHistoryScreen;
		if(historyScreen != null)
		{
			historyScreen.SetFighter(fighter);
			ShowScreen(EScreen.FIGHTER_HISTORY);
		}
	}
	#endregion
}
