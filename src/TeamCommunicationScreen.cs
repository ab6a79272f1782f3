/*
 * Builds the month's team messages from the fighters and coaches. The same list decides whether
 * the screen is needed and, rebuilt on each show, fills the details text. Back returns to the
 * month-end screen.
 */
using System.Collections.Generic;
using I2.Loc;
using TMPro;

/// <summary>What the team has to say this month: unhappy fighters, fighters unhappy with their share, coaches whose contract ends.</summary>
public class TeamCommunicationScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private static List<string> GetMessages()
	{
		List<string> messages = new List<string>();
		// The threshold comes from the balance data under this key, with 0.5 passed as the
		// fallback.
		float threshold = BalanceDatabase.GetMiscBalanceFloat("TeamCommsHappinessThreshold", 0.5f);
		foreach (PlayerFighterInfo fighter in PlayerData.Fighters)
		{
			float delta;
			// A contract complaint takes the place of an unhappiness message, so each fighter adds
			// at most one line.
			if (!fighter.IsHappyWithContractPercentage(out delta))
			{
				messages.Add(LocUtils.GetTermTranslationWithUntranslatedParameters("TeamCommsContractMessage", new List<string>() { fighter.NameFull }, fighter.IsFemaleFighter()));
			}
			else if (fighter.Happiness < threshold)
			{
				messages.Add(LocUtils.GetTermTranslationWithUntranslatedParameters("TeamCommsUnhappyMessage", new List<string>() { fighter.NameFull }, fighter.IsFemaleFighter()));
			}
		}
		foreach (Coach coach in PlayerData.Coaches)
		{
			// Coaches with one month or less left on contract, zero or negative included, get a
			// warning.
			if (coach.MonthsOnContract <= 1)
			{
				messages.Add(LocUtils.GetTermTranslationWithUntranslatedParameters("TeamCommsCoachContractMessage", new List<string>() { coach.Name }, false));
			}
		}
		return messages;
	}

	public static bool ShouldShowScreen()
	{
		return GetMessages().Count > 0;
	}

	public override void Show(EScreen screenReplacing)
	{
		base.Show(screenReplacing);
		LocUtils.SetTranslatedStringOnUI(m_Details, string.Join("\n", GetMessages().ToArray()), true);
	}

	public override void SetupFooterButtons()
	{
		FooterButtonsControl.SetLHSButtonFull("Back", () => ScreenFlowManager.Instance.ShowScreen(EScreen.MONTH_END_MAIN_SCREEN), ColourPaletteType.NEGATIVE_BUTTON);
	}
}
