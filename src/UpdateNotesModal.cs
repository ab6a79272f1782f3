/*
 * Shows update notes in a modal whose text is split into TextMeshPro pages, with previous and next
 * buttons and a page indicator. Show enables the canvas and goes back to page one. NextPage and
 * PrevPage move within range, and RefreshPage then updates the buttons and indicator. Hide marks
 * the current notes as seen, may ask once about changing weight classes, and saves player data.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpdateNotesModal : Singleton<UpdateNotesModal> {
    public Canvas m_Canvas;

    public GameObject m_ButtonHolders;

    public GameObject m_PreviousPageButton;

    public GameObject m_NextPageButton;

    public TMPro.TextMeshProUGUI m_PagesIndicator;

    public TMPro.TextMeshProUGUI m_UpdateText;

    protected UpdateNotesModal() {
    }

    public bool Visible {
        get {
            return m_Canvas != null && m_Canvas.enabled;
        }
    }

    public static void Show() {
        Singleton<UpdateNotesModal>.Instance.ShowInternal();
    }

    private void ShowInternal() {
        if (m_Canvas != null) {
            m_Canvas.enabled = true;
            // Nothing happens at all without a canvas, including the page reset.
            if (m_UpdateText) {
                m_UpdateText.pageToDisplay = 1;
            }
            RefreshPage();
        }
    }

    private void RefreshPage() {
        if (m_UpdateText != null) {
            int page = m_UpdateText.pageToDisplay;
            int pageCount = m_UpdateText.textInfo.pageCount;
            // A button shows only when a move in its direction exists. Page 2 of 3 shows both,
            // page 3 of 3 hides next, and a single page hides both.
            Utils.SetObjectActive(m_PreviousPageButton, page > 1 && pageCount > 1);
            Utils.SetObjectActive(m_NextPageButton, page < pageCount && pageCount > 1);
            I2.Loc.LocUtils.SetTranslatedStringOnUI(m_PagesIndicator, I2.Loc.LocUtils.GetTermTranslationWithParameters("UpdateNotesPageNumberFormat", new List<string> {
                page.ToString(),
                pageCount.ToString()
            }, false), true, false);
        }
    }

    public void NextPage() {
        if (m_UpdateText != null) {
            int page = m_UpdateText.pageToDisplay;
            int pageCount = m_UpdateText.textInfo.pageCount;
            if (page < pageCount) {
                m_UpdateText.pageToDisplay = page + 1;
            }
        }
        // Refreshes even when the page did not change, so the buttons and indicator stay in step.
        RefreshPage();
    }

    public void PrevPage() {
        if (m_UpdateText != null) {
            int page = m_UpdateText.pageToDisplay;
            if (page > 1) {
                m_UpdateText.pageToDisplay = page - 1;
            }
        }
        RefreshPage();
    }

    public void Hide() {
        if (m_Canvas != null) {
            m_Canvas.enabled = false;
        }
        // Both seen flags are set before the single Save that follows.
        PlayerData.SetLastUpdateNotesSeenToCurrent();
        DoChangeWeightClassesCheck();
        PlayerData.Save();
    }

    private void DoChangeWeightClassesCheck() {
        // Asked only after the tutorial is finished, when the query has never been seen and no
        // other modal is up. The flag is set as soon as the query is shown, whatever the player
        // answers.
        if (TutorialManager.Stage == TutorialStage.FINISHED && !PlayerData.SeenWeightClassesChangeQuery && !ModalWindow.Showing) {
            ModalWindow.ShowQuery("UpdateChangeWeightClassQuery", "No", null, "Yes", delegate () {
                ScreenFlowManager.Instance.ShowScreen(EScreen.CHANGE_WEIGHTCLASSES);
            });
            PlayerData.SeenWeightClassesChangeQuery = true;
        }
    }
}
