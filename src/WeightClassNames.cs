/// <summary>
/// Translates the class's data name, or its enum name when there is no row.
/// </summary>
public class WeightClassNames
{
	public static string GetName(WeightClassEnums weightClass)
	{
		WeightClassData data = BalanceDatabase.WeightClassBalance.GetWeightClassData(weightClass);
		return I2.Loc.LocUtils.GetTranslationWithDefault(data != null ? data.m_Name : weightClass.ToString());
	}
}
