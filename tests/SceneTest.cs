using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh scene, the one the example builds, with a fresh data folder.</summary>
public abstract class SceneTest : IDisposable
{
	protected readonly string m_DataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	protected GameScene m_Scene;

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

	public void Dispose()
	{
		PlayerLoop.Reset(m_DataFolder);
		if (Directory.Exists(m_DataFolder))
		{
			Directory.Delete(m_DataFolder, true);
		}
	}
}
