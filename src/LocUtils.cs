/*
 * Resolves display text from a term table read lazily from terms.txt in the application's base
 * directory. When a term has no entry, the term itself is used as the text. Lookup picks the
 * female column when it is asked for and present. The public helpers then substitute parameters
 * into the resolved text, either numbered {0}, {1} placeholders or named keys. The percentage,
 * cost, month-name and duration helpers build their strings from the same table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using TMPro;

namespace I2.Loc
{
	/// <summary>
	/// The game's text helper. Terms and their English text come from Resources/terms.txt: a term, a
	/// tab, its text, and optionally a tab and the text used for a female fighter.
	/// </summary>
	public static class LocUtils
	{
		/// <summary>
		/// Term table keyed by term, with the whole split line as the value. It stays null until
		/// Terms first reads the file.
		/// </summary>
		private static Dictionary<string, string[]> s_Terms;

		private static Dictionary<string, string[]> Terms
		{
			get
			{
				if (s_Terms == null)
				{
					// The dictionary is assigned before the file is read. If reading throws, later
					// calls find it non-null and see only the entries added so far.
					s_Terms = new Dictionary<string, string[]>();
					string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "terms.txt");
					foreach (string line in File.ReadAllLines(path))
					{
						string[] parts = line.Split('\t');
						// A line with no tab splits into one part and is skipped. A repeated term
						// keeps its last line.
						if (parts.Length >= 2)
						{
							s_Terms[parts[0]] = parts;
						}
					}
				}
				return s_Terms;
			}
		}

		private static string Lookup(string term, bool isFemale)
		{
			string[] parts;
			if (term != null && Terms.TryGetValue(term, out parts))
			{
				// parts[1] is the default text. A third column exists only when the line had a
				// second tab: for "T\tA\tB" a female lookup gives B, and any other lookup gives A.
				return (isFemale && parts.Length > 2) ? parts[2] : parts[1];
			}
			return null;
		}

		public static void SetTranslatedStringOnUI(TextMeshProUGUI textComp, string termOrText, bool allowPreTranslated = false, bool isFemale = false)
		{
			if (textComp != null)
			{
				// Unknown terms and plain text are shown as given. A null termOrText sets the text
				// to null.
				textComp.text = Lookup(termOrText, isFemale) ?? termOrText;
			}
		}

		public static string GetTranslationWithDefault(string term, bool isFemale = false)
		{
			return Lookup(term, isFemale) ?? term;
		}

		public static string GetTermTranslationWithParameters(string term, List<string> parameters, bool isFemale = false)
		{
			// Each parameter is first looked up as a term, with the default column, and the
			// results fill the numbered placeholders.
			List<string> translated = parameters.ConvertAll(p => GetTranslationWithDefault(p));
			return GetTermTranslationWithUntranslatedParameters(term, translated, isFemale);
		}

		/// <summary>A key written with braces stands as it is; a bare key stands for "{key}".</summary>
		public static string GetTermTranslationWithParameters(string term, List<Pair<string, string>> parameters, bool isFemale)
		{
			string text = GetTranslationWithDefault(term, isFemale);
			foreach (Pair<string, string> parameter in parameters)
			{
				// Key "name" replaces "{name}", while "{name}" is used as is. Pairs apply in list
				// order, so a value inserted earlier that contains a later key is replaced as
				// well.
				string key = parameter.First.StartsWith("{") ? parameter.First : "{" + parameter.First + "}";
				text = text.Replace(key, parameter.Second);
			}
			return text;
		}

		public static string GetTermTranslationWithUntranslatedParameters(string term, List<string> untranslatedParameters, bool isFemale)
		{
			string text = GetTranslationWithDefault(term, isFemale);
			for (int i = 0; i < untranslatedParameters.Count; ++i)
			{
				// Placeholder {i} takes the i-th parameter verbatim: with ["3"], "{0} x" becomes
				// "3 x". Placeholders beyond the list's length stay in the text.
				text = text.Replace("{" + i + "}", untranslatedParameters[i]);
			}
			return text;
		}

		public static string GetPercentageStringFromZeroToOne(float value)
		{
			// Math.Round rounds halves to even, so 0.125 gives "12%" and 0.375 gives "38%". The
			// invariant culture keeps the digits independent of the device locale.
			return Math.Round(value * 100.0f).ToString(CultureInfo.InvariantCulture) + "%";
		}

		public static string GetPercentageStringToOneDPFromZeroToOne(float value)
		{
			// The "0.0" format always keeps one decimal with a point: 0.1234 gives "12.3%".
			return (value * 100.0f).ToString("0.0", CultureInfo.InvariantCulture) + "%";
		}

		public static string ConvertMonthsToMonthsAndYears(int months)
		{
			// Splits the total into whole years and a remainder: 14 gives 1 year and 2 months.
			// Integer division truncates toward zero, so -14 gives -1 and -2.
			int years = months / 12;
			months -= years * 12;
			string monthText = GetTermTranslationWithUntranslatedParameters(months == 1 ? "MonthSingularFormat" : "MonthPluralFormat", new List<string>() { months.ToString() }, false);
			// With no whole year only the month part is returned, so 0 gives the plural month form
			// with "0".
			if (years == 0)
			{
				return monthText;
			}
			string yearText = GetTermTranslationWithUntranslatedParameters(years == 1 ? "YearSingularFormat" : "YearPluralFormat", new List<string>() { years.ToString() }, false);
			// Exact years such as 24 drop the month part and return the plural year form with "2".
			if (months == 0)
			{
				return yearText;
			}
			return GetTermTranslationWithUntranslatedParameters("YearsAndMonthsFormat", new List<string>() { yearText, monthText }, false);
		}

		public static string GetCostString(int cost)
		{
			// The magnitude is taken as a long so that int.MinValue can be negated. N0 groups
			// digits: -12500 gives "12,500" inside CostFormat, with "-" placed before the whole
			// string.
			string amount = Math.Abs((long)cost).ToString("N0", CultureInfo.InvariantCulture);
			return (cost < 0 ? "-" : string.Empty) + GetTermTranslationWithUntranslatedParameters("CostFormat", new List<string>() { amount }, false);
		}

		public static string GetMonthString(int month)
		{
			// Month 3 looks up the term "Month3". A number with no term comes back as that term
			// name.
			return GetTranslationWithDefault("Month" + month);
		}
	}
}
