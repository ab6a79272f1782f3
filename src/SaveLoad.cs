using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The career's save file in the data folder: the save version, then PlayerDataRaw.Save. A save that
/// can't be read is moved aside as quarantined, for the player to send in.
/// </summary>
public static class SaveLoad
{
	private static string SavePath { get { return Path.Combine(Application.persistentDataPath, "career.sav"); } }
	private static string QuarantinePath { get { return Path.Combine(Application.persistentDataPath, "career.quarantined"); } }

	public static bool HasSave()
	{
		return File.Exists(SavePath);
	}

	public static void Save(PlayerDataRaw data)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		using (BinaryWriter bw = new BinaryWriter(File.Create(SavePath)))
		{
			BinaryWriter writer = bw;
			writer.Write(PlayerData.GetSaveVersion());
			data.Save(ref writer);
		}
	}

	/// <summary>The saved career, or null when there is none or it is quarantined.</summary>
	public static PlayerDataRaw Load()
	{
		if (!HasSave())
		{
			return null;
		}
		try
		{
			using (BinaryReader br = new BinaryReader(File.OpenRead(SavePath)))
			{
				BinaryReader reader = br;
				PlayerData.LoadingSaveVersion = reader.ReadInt32();
				PlayerDataRaw data = new PlayerDataRaw();
				data.Load(ref reader);
				return data;
			}
		}
		catch (Exception e) when (e is ArgumentException || e is IOException || e is FormatException)
		{
			Utils.Log("Save quarantined: " + e.Message, ELogType.ELT_STANDARD);
			File.Delete(QuarantinePath);
			File.Move(SavePath, QuarantinePath);
			return null;
		}
	}

	public static void Delete()
	{
		File.Delete(SavePath);
	}

	/// <summary>Tells the player about a quarantined save; startup goes on when the message is closed.</summary>
	public static bool NeedToShowQuarantineModal()
	{
		if (File.Exists(QuarantinePath))
		{
			ModalWindow.ShowMessage("SaveQuarantinedMessage", "Confirm", ScreenFlowManager.Instance.NormalStartup);
			return true;
		}
		return false;
	}

	/// <summary>Only Android keeps its saves where a reinstall can lose them; this build is not for Android, so nothing is checked.</summary>
	public static bool DoAndroidSaveChecks(Action onContinue)
	{
		return false;
	}
}
