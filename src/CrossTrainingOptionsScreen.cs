/*
 * Stores the cross-training selection and return screen, then shows the fighter's full name (an
 * empty line when no fighter is set) and the stat's translated name.
 */
using I2.Loc;
using TMPro;

/// <summary>The cross training options for a fighter's pick.</summary>
public class CrossTrainingOptionsScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private CrossTrainingSelection m_Selection;
	private EScreen m_ReturnScreen;

	public void SetupData(CrossTrainingSelection selection, EScreen returnScreen)
	{
		m_Selection = selection;
		m_ReturnScreen = returnScreen;
		ShowLines(m_Details, selection.Fighter != null ? selection.Fighter.NameFull : string.Empty, LocUtils.GetTranslationWithDefault("Stat" + selection.Stat));
	}
}
