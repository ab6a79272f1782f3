/*
 * Shows either a fighter's name and stats or a coach's name and salary in one details text. Each
 * setup nulls the other kind's field, so only one of them is held, along with the screen to return
 * to.
 */
using System.Collections.Generic;
using I2.Loc;
using TMPro;

/// <summary>A fighter's stats, or a coach's details.</summary>
public class SkillsListScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private PlayerFighterInfo m_Fighter;
	private Coach m_Coach;
	private EScreen m_ReturnScreen;

	public void SetupFighterData(PlayerFighterInfo fighter, EScreen returnScreen)
	{
		m_Fighter = fighter;
		m_Coach = null;
		m_ReturnScreen = returnScreen;
		List<string> lines = new List<string>() { fighter.NameFull };
		// Steps through every enum value from StrikingOffensive to Fitness inclusive, giving one
		// translated line each.
		for (EFighterStats stat = EFighterStats.StrikingOffensive; stat <= EFighterStats.Fitness; ++stat)
		{
			lines.Add(LocUtils.GetTranslationWithDefault("Stat" + stat) + ": " + fighter.Fighter.GetStatForUI(stat));
		}
		ShowLines(m_Details, lines.ToArray());
	}

	public void SetupCoachData(Coach coach, EScreen returnScreen)
	{
		m_Fighter = null;
		m_Coach = coach;
		m_ReturnScreen = returnScreen;
		ShowLines(m_Details, coach.Name, Format("CoachSalaryFormat", LocUtils.GetCostString(coach.Salary)));
	}
}
