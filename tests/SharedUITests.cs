/*
 * Exercises shared UI pieces: the modal window, the shared scroll list, the sponsor overlay, the
 * update notes pages and a set of small widgets. Time is advanced through PlayerLoop.RunFrames or
 * m_Scene.Settle, and buttons are pressed by label through Click. Most checks read component
 * fields directly or match text in m_Scene.Describe().
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SharedUITests : SceneTest
{
	[Fact]
	public void ModalShowsAfterFrame100PausesTheScreenAndHidesBeforeItsAction()
	{
		NewCareer();
		// The scene is started a second time on the saved career, so the modal is shown in a fresh
		// scene whose frame count is still low.
		StartScene();
		ModalWindow modal = ModalWindow.Instance;
		bool hiddenWhenRun = false;
		// The action records whether the canvas was already disabled when it ran. The assertion
		// after the click uses this to show that the modal hides before the action runs.
		ModalWindow.ShowMessage("One\nTwo\nThree", "Confirm", () => hiddenWhenRun = !modal.m_ModalCanvas.enabled);
		// The run ends at frame 90, where the modal counts as showing but its canvas is still off.
		// The next 20 frames take it past frame 100, and there the canvas is enabled.
		PlayerLoop.RunFrames(90 - Time.frameCount);
		Assert.False(modal.m_ModalCanvas.enabled);
		Assert.True(ModalWindow.Showing);
		PlayerLoop.RunFrames(20);
		Assert.True(modal.m_ModalCanvas.enabled);
		Assert.Equal(160f, modal.m_QueryTextLayoutElement.minHeight);
		// While the modal is up, the footer's right button is not interactable. Confirming the
		// modal makes it interactable again.
		Assert.False(FooterButtonsControl.Instance.m_RightButton.interactable);
		Click("Confirm");
		Assert.True(hiddenWhenRun);
		Assert.True(FooterButtonsControl.Instance.m_RightButton.interactable);
		Assert.False(ModalWindow.Showing);

		ModalWindow.ShowQuery("Sure?", "No", null, "Yes", null);
		ModalWindow.ShowQuery("Really sure?", "No", null, "Yes", null);
		// Two queries are queued, and the description then holds the second query's text and both
		// of its buttons.
		m_Scene.Settle();
		Assert.Contains("[modal]\n  Really sure?\n  <No>\n  <Yes>", m_Scene.Describe());
		Click("No");
		UpdateNotesModal.Show();
		Assert.True(ModalWindow.Showing);
	}

	[Fact]
	public void SharedListShowsEntriesAndShowsItsScrollbarOnlyWhenTheyOverflow()
	{
		StartScene();
		SharedScrollListManager list = SharedScrollListManager.Instance;
		// A single config with a rect 100 high replaces the list's configs, which is where the
		// height of 100 checked below comes from.
		list.m_Configs = new[] { new ScrollRectSetup() { m_Config = EScrollRectConfig.WithNoHeader, m_RectSize = new Vector2(600f, 100f) } };
		SharedScrollListManager.Show("MonthlyIncomeTitle", false, EScrollRectConfig.WithNoHeader);
		SharedScrollListManager.SetTitleStyle(TextStyleType.EVENT_TITLE);
		Assert.Equal("Monthly finances", list.m_Title.text);
		Assert.Equal(ColourPaletteType.MONTH_END_WHITE_BUTTON, list.m_Title.GetComponent<PalleteSwapComponent>().m_PaletteType);
		Assert.Equal(100f, list.m_ScrollRect.sizeDelta.y);

		SharedScrollListManager.AddTextLineToList("first");
		// One line of text does not overflow the 100-high rect, so the scrollbar control is not
		// allowed to show.
		Assert.False(list.m_VisControl.m_CanShow);
		GameObject prefab = list.m_LineOfTextPrefab;
		// The shared prefab itself is changed through the ref parameter. At a min height of 150
		// the next entry overflows the rect, and the scrollbar may show.
		prefab.GetComponent<LayoutElement>().minHeight = 150f;
		GameObject entry = SharedScrollListManager.AddNewEntryToList(ref prefab, "second");
		Assert.Equal("second", entry.name);
		Assert.True(list.m_VisControl.m_CanShow);
		Assert.Equal(4, list.m_ContentHolder.transform.childCount);
		SharedScrollListManager.SetNumEntriesCount(2, 5);
		Assert.Equal("2 of 5", list.m_NumEntriesCount.text);

		entry.AddComponent<Button>();
		SharedScrollListManager.SetButtonsInListInteractable(false);
		Assert.False(entry.GetComponent<Button>().interactable);

		// Hiding with true empties the content holder and makes the list's buttons interactable
		// again.
		SharedScrollListManager.Hide(true);
		Assert.False(list.m_CanvasComp.enabled);
		Assert.Equal(0, list.m_ContentHolder.transform.childCount);
		Assert.False(list.m_VisControl.m_CanShow);
		Assert.True(entry.GetComponent<Button>().interactable);
	}

	[Fact]
	public void SponsorMessagesTweenInAndRunTheirActionOnceAfterTheAd()
	{
		StartScene();
		SponsorMessageOverlay overlay = SponsorMessageOverlay.Instance;
		int runs = 0;
		SponsorMessageOverlay.ShowPrefightSponsorMessage("RFC 3", () => runs++);
		Assert.Equal("RFC 3", overlay.m_EventTitle.text);
		// The title starts at y -1280 and the settle tweens it to 200.
		Assert.Equal(-1280f, overlay.m_EventTitle.rectTransform.anchoredPosition.y);
		m_Scene.Settle();
		Assert.Equal(200f, overlay.m_EventTitle.rectTransform.anchoredPosition.y);
		int interstitials = AdMobWrapper.InterstitialsShown;
		// The prefight message shows an AdMob interstitial on click and disables its button and
		// canvas. The action runs only once ShowAdAndHide is called.
		Click("m_Button");
		Assert.Equal(interstitials + 1, AdMobWrapper.InterstitialsShown);
		Assert.False(overlay.m_Button.interactable);
		Assert.False(overlay.m_Canvas.enabled);
		overlay.ShowAdAndHide();
		Assert.Equal(1, runs);

		int ads = UnityAdsWrapper.AdsShown;
		// The monthly message shows a Unity ad instead, and its action runs on the click itself,
		// which brings runs to 2.
		SponsorMessageOverlay.ShowMonthlySponsorMessage(() => runs++);
		Assert.Equal("This month is brought to you by our sponsors", overlay.m_MessageText.text);
		Click("m_Button");
		Assert.Equal(ads + 1, UnityAdsWrapper.AdsShown);
		Assert.Equal(2, runs);
	}

	[Fact]
	public void UpdateNotesPageThroughAndHidingMarksThemSeen()
	{
		// The tutorial is left unfinished and the update notes are left unseen, so the notes can
		// be shown with their full three pages.
		NewCareer(false);
		UpdateNotesModal notes = UpdateNotesModal.Instance;
		UpdateNotesModal.Show();
		Assert.Equal("Page 1 of 3", notes.m_PagesIndicator.text);
		Assert.False(notes.m_PreviousPageButton.activeSelf);
		Assert.True(notes.m_NextPageButton.activeSelf);
		// Three calls from page 1 stop at page 3, and the next-page button is hidden on the last
		// page.
		notes.NextPage();
		notes.NextPage();
		notes.NextPage();
		Assert.Equal("Page 3 of 3", notes.m_PagesIndicator.text);
		Assert.False(notes.m_NextPageButton.activeSelf);
		notes.PrevPage();
		Assert.Contains("Page 2 of 3\n  Weight classes can be changed", m_Scene.Describe());
		// The tutorial is finished before Hide, and the Yes click that follows leads to the weight
		// classes screen.
		while (TutorialManager.Stage != TutorialStage.FINISHED)
		{
			TutorialManager.Advance();
		}
		notes.Hide();
		Assert.False(notes.Visible);
		Assert.True(PlayerData.SeenWeightClassesChangeQuery);
		m_Scene.Settle();
		Click("Yes");
		Assert.Equal(EScreen.CHANGE_WEIGHTCLASSES, Flow.m_CurrentScreen);
		// After a restart on the same data folder the notes are no longer due, so marking them
		// seen was saved.
		StartScene();
		Assert.False(PlayerData.NeedsToShowUpdateNotes);
	}

	[Fact]
	public void Widgets()
	{
		StartScene();
		GameObject go = new GameObject("widgets");
		// The two value pairs below pin the slider's output and its negative fill colour.
		ComparisonSlider comparison = new ComparisonSlider() { m_Slider = go.AddComponent<Slider>(), m_PalleteFill = new GameObject().AddComponent<PalleteSwapComponent>() };
		comparison.SetupSlider(50, 57);
		Assert.Equal(40f, comparison.m_Slider.value);
		Assert.Equal(ColourPaletteType.SLIDER_FOREGROUND_NEGATIVE, comparison.m_PalleteFill.m_PaletteType);
		comparison.SetupSlider(99, 1);
		Assert.Equal(95f, comparison.m_Slider.value);

		StatBar bar = go.AddComponent<StatBar>();
		bar.m_Single = new GameObject().AddComponent<StatSliderSingle>();
		bar.m_Double = new GameObject().AddComponent<StatSliderDouble>();
		bar.ShowDoubleBar("StatFitness", 10, 20);
		Assert.False(bar.m_Single.gameObject.activeSelf);
		Assert.True(bar.m_Double.gameObject.activeSelf);

		TextMeshProUGUI text = new GameObject().AddComponent<TextMeshProUGUI>();
		text.text = new string('x', 50);
		// Each marquee is built while its object is inactive and activated only after its fields
		// are set. It then runs for 60 frames.
		GameObject StartMarquee(float speed)
		{
			GameObject marquee = new GameObject();
			marquee.SetActive(false);
			ScrollingText scroller = marquee.AddComponent<ScrollingText>();
			scroller.m_Scroller = text;
			scroller.m_ScrollSpeed = speed;
			scroller.m_UpdateType = ScrollingText.UpdateType.FixedUpdate;
			marquee.SetActive(true);
			PlayerLoop.RunFrames(60);
			return marquee;
		}
		GameObject fast = StartMarquee(30f);
		Assert.Equal(-100f, text.rectTransform.anchoredPosition.x);
		// A slow scroll still moves, from the text's own start x; empty text stays there.
		fast.SetActive(false);
		text.rectTransform.anchoredPosition = new Vector2(5f, 0f);
		StartMarquee(1f);
		Assert.Equal(-15f, text.rectTransform.anchoredPosition.x);
		text.text = string.Empty;
		PlayerLoop.RunFrames(1);
		Assert.Equal(5f, text.rectTransform.anchoredPosition.x);

		ShortLivedBacking backing = go.AddComponent<ShortLivedBacking>();
		backing.m_Canvas = new GameObject().AddComponent<Canvas>();
		backing.Show();
		// The backing is still shown after 10 frames, and within 5 more frames both its canvas and
		// the component itself are disabled.
		PlayerLoop.RunFrames(10);
		Assert.True(backing.m_Canvas.enabled);
		PlayerLoop.RunFrames(5);
		Assert.False(backing.m_Canvas.enabled);
		Assert.False(backing.enabled);

		DisableComponentInFirstUpdate disabler = go.AddComponent<DisableComponentInFirstUpdate>();
		disabler.m_Component = go.AddComponent<Canvas>();
		// Restart leaves the component enabled until the next frame's update disables it.
		disabler.Restart();
		Assert.True(disabler.m_Component.enabled);
		PlayerLoop.RunFrames(1);
		Assert.False(disabler.m_Component.enabled);

		ListEntryPaddingAnim padding = go.AddComponent<ListEntryPaddingAnim>();
		LayoutElement layout = go.AddComponent<LayoutElement>();
		// The min height starts at once at 300, is between 100 and 200 after 15 frames, and is 0
		// after 30.
		padding.StartShrink(300f);
		Assert.Equal(300f, layout.minHeight);
		PlayerLoop.RunFrames(15);
		Assert.InRange(layout.minHeight, 100f, 200f);
		PlayerLoop.RunFrames(15);
		Assert.Equal(0f, layout.minHeight);

		SliderVisibilityControl control = new GameObject().AddComponent<SliderVisibilityControl>();
		control.m_ScrollRect = (RectTransform)new GameObject().transform;
		control.m_ScrollRect.sizeDelta = new Vector2(100f, 100f);
		control.m_ContentRect = (RectTransform)new GameObject().transform;
		// The size-change listener is attached before the content is resized, so the control is
		// told of each change. Content 300 high overflows the 100-high scroll rect and shows the
		// control, and content 50 high hides it.
		control.m_ContentRect.gameObject.AddComponent<SliderInformOnSizeChange>().m_ListeningSlider = control;
		control.m_ContentRect.sizeDelta = new Vector2(100f, 300f);
		PlayerLoop.RunFrames(1);
		Assert.True(control.gameObject.activeSelf);
		control.m_ContentRect.sizeDelta = new Vector2(100f, 50f);
		PlayerLoop.RunFrames(1);
		Assert.False(control.gameObject.activeSelf);
	}
}
