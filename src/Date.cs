/// <summary>
/// Month-and-year arithmetic, with months numbered 1 to 12.
/// </summary>
public static class Date
{
	/// <summary>Months from (month2, year2) to (month1, year1).</summary>
	public static int MonthsBetween(int month1, int month2, int year1, int year2)
	{
		return (year1 - year2) * 12 + (month1 - month2);
	}

	public static void AddMonths(int month, int year, int monthsToAdd, ref int newMonth, ref int newYear)
	{
		// For example, month 11 of year 2 plus 3 months gives a total of 24 + 10 + 3 = 37, which
		// becomes year 3, month 2.
		int total = (year * 12) + (month - 1) + monthsToAdd;
		newYear = total / 12;
		newMonth = (total % 12) + 1;
	}
}
