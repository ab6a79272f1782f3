/*
 * Checks startup with no save, and that ShowScreen swaps canvases between screens.
 */
using System.IO;
using Xunit;

public class StartupTests : SceneTest
{
	[Fact]
	public void StartWithNoSaveShowsThePlayerStartScreen()
	{
		StartScene();
		Assert.Equal(EScreen.PLAYER_START, Flow.m_CurrentScreen);
		Assert.Contains("Starting money: $25,000", m_Scene.Describe());
	}

	[Fact]
	public void ShowScreenHidesTheOldScreenShowsTheNewOneAndIgnoresTheCurrent()
	{
		StartScene(EScreen.GAME_OVER);
		ScreenBaseComponent gameOver = Flow.FindScreenBaseForScreen(EScreen.GAME_OVER);
		ScreenBaseComponent credits = Flow.FindScreenBaseForScreen(EScreen.CREDITS);
		Assert.True(gameOver.GetComponent<UnityEngine.Canvas>().enabled);

		// ShowScreen returns the new screen's component. Asked again for the screen that is
		// already current, it returns null and the current screen stays.
		Assert.Same(credits, Flow.ShowScreen(EScreen.CREDITS));
		m_Scene.Settle();
		Assert.False(gameOver.GetComponent<UnityEngine.Canvas>().enabled);
		Assert.True(credits.GetComponent<UnityEngine.Canvas>().enabled);
		Assert.Null(Flow.ShowScreen(EScreen.CREDITS));
		Assert.Equal(EScreen.CREDITS, Flow.m_CurrentScreen);
	}
}
