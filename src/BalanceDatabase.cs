/*
 * Reads Resources/balance.xml beside the application into one static BalanceFile the first time
 * Data is used, and serves its sections and misc values through static accessors. The file is read
 * only while the static copy is null, while the loaded flag belongs to each instance, so a new
 * instance only marks itself loaded. Misc lookups scan the list in order and round the float for
 * the int forms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The game's balance data, read once from Resources/balance.xml. Misc values are looked up by tag:
/// the string and ETags forms by name, the int forms by the hash of a name the data holds; a tag the
/// data does not hold gives the caller's default.
/// </summary>
public class BalanceDatabase : Singleton<BalanceDatabase>
{
	/// <summary>
	/// Each member is looked up through ToString, so its name must match a misc m_Name in the data
	/// exactly.
	/// </summary>
	public enum ETags
	{
		ReleasingDuringInjury_ModifyGymRep,
		ReleasingDuringInjury_ModifyAllFighterHappiness,
		InjuryLength_LongBandChanceOfPlayerReleaseOnScreen,
		InvestmentLikeFB,
		InvestmentAdVideo
	}

	[XmlRoot("Balance")]
	public class BalanceFile
	{
		public class MiscValue
		{
			[XmlAttribute] public string m_Name;
			[XmlAttribute] public float m_Value;
		}

		/// <summary>
		/// Each misc entry is one &lt;Value&gt; element with its name and value as attributes.
		/// </summary>
		[XmlArrayItem("Value")] public List<MiscValue> m_Misc = new List<MiscValue>();
		public FightLeaguesBalance m_FightLeagues;
		public TierBalanceDatabase m_Tiers;
		public RegionsBalance m_Regions;
		public SponsorsBalance m_Sponsors;
		public CareerGoalsBalance m_CareerGoals;
		public PerksBalance m_Perks;
		public WeightClassBalanceDatabase m_WeightClasses;
		public InjuriesBalance m_Injuries;
		public Tweets m_Tweets;
		[XmlArrayItem("Name")] public List<string> m_Forenames = new List<string>();
		[XmlArrayItem("Name")] public List<string> m_FemaleForenames = new List<string>();
		[XmlArrayItem("Name")] public List<string> m_Surnames = new List<string>();
		[XmlArrayItem("Name")] public List<string> m_Nicknames = new List<string>();
		[XmlArrayItem("Term")] public List<string> m_Dilemmas = new List<string>();
	}

	/// <summary>
	/// Shared by all instances; LoadData reads the file only while this is null.
	/// </summary>
	private static BalanceFile s_File;
	private bool m_Loaded;

	public bool HasLoaded()
	{
		return m_Loaded;
	}

	public void LoadData()
	{
		if (s_File == null)
		{
			// The path is built from the application's base directory, not the working directory;
			// File.OpenRead throws when the file is absent.
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "balance.xml");
			using (FileStream stream = File.OpenRead(path))
			{
				s_File = (BalanceFile)new XmlSerializer(typeof(BalanceFile)).Deserialize(stream);
			}
		}
		m_Loaded = true;
	}

	public static BalanceFile Data
	{
		get
		{
			if (!Instance.HasLoaded())
			{
				Instance.LoadData();
			}
			return s_File;
		}
	}

	public static FightLeaguesBalance FightLeagues { get { return Data.m_FightLeagues; } }
	public static TierBalanceDatabase TierBalance { get { return Data.m_Tiers; } }
	public static RegionsBalance Regions { get { return Data.m_Regions; } }
	public static SponsorsBalance Sponsors { get { return Data.m_Sponsors; } }
	public static CareerGoalsBalance CareerGoals { get { return Data.m_CareerGoals; } }
	public static PerksBalance Perks { get { return Data.m_Perks; } }
	public static WeightClassBalanceDatabase WeightClassBalance { get { return Data.m_WeightClasses; } }
	public static InjuriesBalance Injuries { get { return Data.m_Injuries; } }
	public static Tweets Tweets { get { return Data.m_Tweets; } }

	/// <summary>
	/// Returns the key of the first league, in the collection's enumeration order, that has zero
	/// fighters, or -1 when none does.
	/// </summary>
	public static int GetLocalLeagueID()
	{
		foreach (KeyValuePair<int, FightLeague> league in FightLeagues.Leagues)
		{
			if (league.Value.NumFighters == 0)
			{
				return league.Key;
			}
		}
		return -1;
	}

	private static float GetMisc(Predicate<string> matches, float defaultValue)
	{
		// With duplicate names, the first entry in file order wins.
		BalanceFile.MiscValue found = Data.m_Misc.Find(misc => matches(misc.m_Name));
		return found != null ? found.m_Value : defaultValue;
	}

	/// <summary>
	/// Compares string.GetHashCode of each name, so the hash passed in must come from the same
	/// runtime; string hash codes are not stable across runtimes.
	/// </summary>
	public static int GetMiscBalanceInt(int tagHash, int defaultValue)
	{
		// Mathf.RoundToInt rounds halves to even: 2.5 gives 2 and 3.5 gives 4.
		return Mathf.RoundToInt(GetMisc(name => name.GetHashCode() == tagHash, defaultValue));
	}

	public static int GetMiscBalanceInt(string tag, int defaultValue)
	{
		return Mathf.RoundToInt(GetMisc(name => name == tag, defaultValue));
	}

	public static int GetMiscBalanceInt(ETags tag, int defaultValue)
	{
		return GetMiscBalanceInt(tag.ToString(), defaultValue);
	}

	public static float GetMiscBalanceFloat(int tagHash, float defaultValue)
	{
		return GetMisc(name => name.GetHashCode() == tagHash, defaultValue);
	}

	public static float GetMiscBalanceFloat(string tag, float defaultValue)
	{
		return GetMisc(name => name == tag, defaultValue);
	}

	public static float GetMiscBalanceFloat(ETags tag, float defaultValue)
	{
		return GetMiscBalanceFloat(tag.ToString(), defaultValue);
	}

	public static string GetLeagueNameTranslated(int leagueID)
	{
		FightLeague league = FightLeagues.GetLeague(leagueID);
		return league != null ? I2.Loc.LocUtils.GetTranslationWithDefault(league.m_Name) : string.Empty;
	}

	public static string GetLeagueNameShort(int leagueID)
	{
		FightLeague league = FightLeagues.GetLeague(leagueID);
		return league != null ? league.m_ShortName : string.Empty;
	}
}
