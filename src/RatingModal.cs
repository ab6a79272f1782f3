/*
 * Shows a one-time rating query once enough game months have passed and no modal is open, and
 * records in PlayerPrefs that it was asked. Accepting records that as well and opens the store
 * page.
 */
using UnityEngine;

/// <summary>Asks once, after some months of play, whether the player will rate the game.</summary>
public class RatingModal
{
	private const string ASKED_KEY = "RatingAsked";
	private const string RATED_KEY = "RatingAccepted";
	public const string STORE_URL = "https://store.example/game";

	public static void ShowRatingBoxCheck()
	{
		int monthsPlayed = Date.MonthsBetween(PlayerData.Month, 1, PlayerData.Year, 2015);
		// The asked flag is saved as soon as the query appears, so declining still prevents any
		// later prompt.
		if (PlayerPrefs.GetInt(ASKED_KEY, 0) == 0 && monthsPlayed >= BalanceDatabase.GetMiscBalanceInt("MonthsBeforeRatingPrompt", 12) && !ModalWindow.Showing)
		{
			ModalWindow.ShowQuery("RatingQuery", "No", null, "Yes", Rate);
			PlayerPrefs.SetInt(ASKED_KEY, 1);
			PlayerPrefs.Save();
		}
	}

	private static void Rate()
	{
		PlayerPrefs.SetInt(RATED_KEY, 1);
		PlayerPrefs.Save();
		Application.OpenURL(STORE_URL);
	}
}
