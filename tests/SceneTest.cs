using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh scene, the one the example builds, with a fresh data folder.</summary>
public abstract class SceneTest : IDisposable
{
	protected readonly string m_DataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	protected GameScene m_Scene;
	private readonly Dictionary<BalanceDatabase.BalanceFile.MiscValue, float> m_ChangedBalance = new Dictionary<BalanceDatabase.BalanceFile.MiscValue, float>();

	protected GameScene StartScene(EScreen startScreen = EScreen.NONE, bool newGameEveryRun = false)
	{
		m_Scene = new GameScene(m_DataFolder, startScreen, newGameEveryRun);
		m_Scene.Settle();
		return m_Scene;
	}

	protected void Click(string label)
	{
		Assert.True(m_Scene.Click(label), "no button " + label + " in\n" + m_Scene.Describe());
		m_Scene.Settle();
	}

	protected ScreenFlowManager Flow { get { return m_Scene.Flow; } }

	protected T Screen<T>(EScreen type) where T : ScreenBaseComponent
	{
		return (T)Flow.FindScreenBaseForScreen(type);
	}

	/// <summary>A new career through the start screen; with the tutorial finished when asked, and then no nudges due.</summary>
	protected void NewCareer(bool finishTutorial = true)
	{
		StartScene();
		m_Scene.Call("PlayerStartScreen.StartNewCareer", new[] { "Test", "Gym" });
		while (finishTutorial && TutorialManager.Stage != TutorialStage.FINISHED)
		{
			TutorialManager.Advance();
		}
		if (finishTutorial)
		{
			PlayerData.SetLastUpdateNotesSeenToCurrent();
			PlayerData.SetCantNudge();
			PlayerData.Save();
		}
		m_Scene.Settle();
	}

	/// <summary>A fighter signed to the given league for the given number of fights.</summary>
	protected PlayerFighterInfo AddFighter(int league = 0, int fights = 4, int tier = 0)
	{
		Fighter fighter = FighterGeneration.GenerateNonPlayerFighter(tier, PlayerData.Raw.WeightClasses[0], 0f, 0f);
		fighter.GenerateID();
		PlayerFighterInfo info = new PlayerFighterInfo(fighter, 10);
		PlayerData.Fighters.Add(info);
		info.SetLeague(league, fights, 100, 200, 400, null);
		return info;
	}

	/// <summary>Sets a misc balance value for this test only (the balance data is loaded once per run), so that a roll on it is certain.</summary>
	protected void SetBalance(string name, float value)
	{
		BalanceDatabase.BalanceFile.MiscValue misc = BalanceDatabase.Data.m_Misc.Find(m => m.m_Name == name);
		if (!m_ChangedBalance.ContainsKey(misc))
		{
			m_ChangedBalance[misc] = misc.m_Value;
		}
		misc.m_Value = value;
	}

	public void Dispose()
	{
		foreach (KeyValuePair<BalanceDatabase.BalanceFile.MiscValue, float> changed in m_ChangedBalance)
		{
			changed.Key.m_Value = changed.Value;
		}
		PlayerLoop.Reset(m_DataFolder);
		if (Directory.Exists(m_DataFolder))
		{
			Directory.Delete(m_DataFolder, true);
		}
	}
}
