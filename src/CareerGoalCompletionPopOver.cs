/*
 * Translates the term "CareerGoal" plus the goal's name with both targets filled in. It then shows
 * that text inside a completion message naming the fighter, with the fighter's gender selecting
 * the form.
 */
using System.Collections.Generic;

/// <summary>Tells the player which career goal a fighter reached.</summary>
public class CareerGoalCompletionPopOver
{
	public static void ShowCareerGoalInfo(FighterCareerGoal goal, PlayerFighterInfo fighter)
	{
		string goalText = I2.Loc.LocUtils.GetTermTranslationWithUntranslatedParameters("CareerGoal" + goal.CareerGoal, new List<string>() { goal.Target1.ToString(), goal.Target2.ToString() }, false);
		ModalWindow.ShowMessage(I2.Loc.LocUtils.GetTermTranslationWithUntranslatedParameters("CareerGoalCompletedFormat", new List<string>() { fighter.NameFull, goalText }, fighter.IsFemaleFighter()));
	}
}
