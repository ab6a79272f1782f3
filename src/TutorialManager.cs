/*
 * Static tutorial state: a stage that only moves forward and stops at FINISHED, plus nudge flags.
 * Reset starts a career at Intro. Save and Load write and read the stage and the six flags in the
 * same order, as one int and six bools.
 */
using System.IO;

/// <summary>The tutorial's stage and the nudges already given; saved with the career.</summary>
public static class TutorialManager
{
	public static TutorialStage Stage { get; private set; }
	public static bool HasWarnedAboutCoaches { get; set; }
	public static bool HasSeenEasyModeNudge { get; set; }
	public static bool GymUpgradesUnlocked { get; set; }
	public static bool HasSeenDebtNudge { get; set; }
	public static bool GymEquipmentNudged { get; set; }
	public static bool CorporateSponsorshipNudged { get; set; }

	public static void Reset()
	{
		Stage = TutorialStage.Intro;
		HasWarnedAboutCoaches = false;
		HasSeenEasyModeNudge = false;
		GymUpgradesUnlocked = false;
		HasSeenDebtNudge = false;
		GymEquipmentNudged = false;
		CorporateSponsorshipNudged = false;
	}

	public static void Advance()
	{
		// The guard keeps the stage from passing FINISHED, so extra calls do nothing.
		if (Stage < TutorialStage.FINISHED)
		{
			Stage++;
		}
	}

	/// <summary>The current screen's tutorial text shows in the header until the tutorial is finished.</summary>
	public static void ShowHeaderForCurrentStage()
	{
		// The text stays null once the tutorial is finished, which hides the header's tutorial
		// text.
		string text = null;
		if (Stage != TutorialStage.FINISHED)
		{
			ScreenFlowManager flow = ScreenFlowManager.Instance;
			string term = "Tutorial/" + flow.GetTutorialString(flow.m_CurrentScreen);
			// A screen with no tutorial text leaves the header's text hidden.
			text = I2.Loc.LocUtils.GetTranslationWithDefault(term) != term ? term : null;
		}
		ScreenHeaderControl.SetTutorialText(text);
	}

	public static void Save(ref BinaryWriter bw)
	{
		// The field order here must match Load exactly; reordering or adding a field shifts every
		// later read in the save.
		bw.Write((int)Stage);
		bw.Write(HasWarnedAboutCoaches);
		bw.Write(HasSeenEasyModeNudge);
		bw.Write(GymUpgradesUnlocked);
		bw.Write(HasSeenDebtNudge);
		bw.Write(GymEquipmentNudged);
		bw.Write(CorporateSponsorshipNudged);
	}

	public static void Load(ref BinaryReader br)
	{
		Stage = (TutorialStage)br.ReadInt32();
		HasWarnedAboutCoaches = br.ReadBoolean();
		HasSeenEasyModeNudge = br.ReadBoolean();
		GymUpgradesUnlocked = br.ReadBoolean();
		HasSeenDebtNudge = br.ReadBoolean();
		GymEquipmentNudged = br.ReadBoolean();
		CorporateSponsorshipNudged = br.ReadBoolean();
	}
}
