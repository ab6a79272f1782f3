/*
 * Translates the dilemma's term with the fighter's full name as its parameter and passes whether
 * that fighter is female. A fighter ID that finds no fighter gives an empty name and a false flag.
 */
using System.Collections.Generic;
using I2.Loc;
using TMPro;

/// <summary>The active dilemma about one of the fighters; confirming it answers it and returns to MAIN.</summary>
public class DilemmaScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private EventManager.CurrentDilemma m_Dilemma;

	public void Setup(EventManager.CurrentDilemma dilemma)
	{
		m_Dilemma = dilemma;
		PlayerFighterInfo fighter = PlayerData.GetFighter(dilemma.FighterID);
		string name = fighter != null ? fighter.NameFull : string.Empty;
		LocUtils.SetTranslatedStringOnUI(m_Details, LocUtils.GetTermTranslationWithUntranslatedParameters(dilemma.Term, new List<string>() { name }, fighter != null && fighter.IsFemaleFighter()), true);
	}

	public override void SetupFooterButtons()
	{
		FooterButtonsControl.SetRHSButtonFull("Confirm", Answer, ColourPaletteType.POSITIVE_BUTTON);
	}

	private void Answer()
	{
		// Cleared before PlayerData.Save, so the state that gets saved is taken after the dilemma
		// is answered.
		PlayerData.EventManager.ResolveActiveDilemma();
		PlayerData.Save();
		ScreenFlowManager.Instance.ShowScreen(EScreen.MAIN);
	}
}
