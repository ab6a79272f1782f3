/*
 * Runs one shared scrollable list panel. Callers Show it with a title and a layout preset, add
 * entries or text lines, may set an entry counter, and then Hide or Clear it. Presets in m_Configs
 * place and size the scroll rect, the scroll bar and the title for each EScrollRectConfig. A
 * projected content height is built from each added item's LayoutElement minimum height plus
 * spacing. It is compared with the preset height to tell the SliderVisibilityControl whether the
 * bar may show. Spawned prefabs are remembered so that Clear can recycle their instances.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One layout preset, looked up by m_Config in SetConfig.
/// </summary>
[System.Serializable]
public class ScrollRectSetup {
    public EScrollRectConfig m_Config;

    public Vector2 m_TitlePos;

    public Vector2 m_RectPos;

    public Vector2 m_RectSize;

    /// <summary>
    /// Added to both the bar's height and its y position.
    /// </summary>
    public float m_ScrollBarOffset = -20f;
}

public class SharedScrollListManager : Singleton<SharedScrollListManager> {
    public Canvas m_CanvasComp;

    public GameObject m_ContentHolder;

    public RectTransform m_ScrollRect;

    public ScrollRect m_ScrollRectComp;

    public RectTransform m_ScrollBarRect;

    public Scrollbar m_ScrollBar;

    public TMPro.TextMeshProUGUI m_Title;

    public TMPro.TextMeshProUGUI m_NumEntriesCount;

    public string m_ScrollEntryCountFormat = "SharedScrollListCounterFormat";

    public ScrollRectSetup[] m_Configs;

    /// <summary>
    /// Sum of minHeight plus spacing for each entry, plus twice the spacing for each animated
    /// padding. SetConfig and Clear zero it.
    /// </summary>
    public float m_CurrentProjectedHeight;

    public float m_CurrentScrollRectHeight;

    public SliderVisibilityControl m_VisControl;

    public GameObject m_LineOfTextPrefab;

    public GameObject m_PaddingPrefab;

    /// <summary>
    /// Padding starts at m_StartingPaddingSize and shrinks by this much per entry, floored at
    /// m_MinPaddingSize. For example, start 500, reduction 100 and minimum 200 give 500, 400, 300,
    /// 200, 200.
    /// </summary>
    public float m_PaddingSizeReductionPerEntry;

    public float m_StartingPaddingSize = 500f;

    public float m_MinPaddingSize;

    private float m_CurrentPaddingSize;

    /// <summary>
    /// Set by Show. When false, no padding is spawned even if an entry asks for it.
    /// </summary>
    private bool m_AddPadding;

    public float m_ScrollBarHorizontalPos = -310f;

    [Tooltip("Done like this because the scaler skews the width if you claim it's 768")]
    public float m_ScrollRect4_3_width = 800f;

    public float m_ScrollRect16_10_width = 800f;

    public TextStyleType m_DefaultTitleStyle;

    /// <summary>
    /// Replaced by the content holder's VerticalLayoutGroup spacing on each Show, so height
    /// estimates match the real layout.
    /// </summary>
    private float m_LayoutSpacing = 8f;

    /// <summary>
    /// Holds prefabs rather than instances. The set keeps each prefab once, so Clear calls
    /// RecycleAll once per prefab.
    /// </summary>
    private HashSet<GameObject> m_SpawnedObjs = new HashSet<GameObject>();

    protected SharedScrollListManager() {
    }

    public static void ScrollToTop() {
        SharedScrollListManager instance = Singleton<SharedScrollListManager>.Instance;
        if (instance != null && instance.m_ScrollRectComp != null) {
            // Vector2.one is the top (and right) end of a ScrollRect's normalized range.
            instance.m_ScrollRectComp.normalizedPosition = Vector2.one;
        }
    }

    /// <summary>
    /// Show does not remove existing entries. SetConfig zeroes the projected height, so entries
    /// already present no longer count toward the scroll bar check.
    /// </summary>
    public static void Show(string titleTag, bool allowPreTranslated, EScrollRectConfig config, bool useAnimatedPadding = true) {
        SharedScrollListManager instance = Singleton<SharedScrollListManager>.Instance;
        if (instance != null) {
            if (instance.m_CanvasComp != null) {
                instance.m_CanvasComp.enabled = true;
            }
            VerticalLayoutGroup layoutGroup = instance.m_ContentHolder.GetComponent<VerticalLayoutGroup>();
            if (layoutGroup != null) {
                instance.m_LayoutSpacing = layoutGroup.spacing;
            }
            ScrollToTop();
            I2.Loc.LocUtils.SetTranslatedStringOnUI(instance.m_Title, titleTag, allowPreTranslated, false);
            // The counter is blanked until SetNumEntriesCount fills it.
            I2.Loc.LocUtils.SetTranslatedStringOnUI(instance.m_NumEntriesCount, string.Empty, true, false);
            instance.SetConfig(config);
            instance.m_AddPadding = useAnimatedPadding;
            // Each Show restarts the padding sequence at full size.
            instance.m_CurrentPaddingSize = instance.m_StartingPaddingSize;
            instance.SetTitleStyleInternal(instance.m_DefaultTitleStyle);
        }
    }

    public static void SetTitleStyle(TextStyleType styleType) {
        SharedScrollListManager instance = Singleton<SharedScrollListManager>.Instance;
        if (instance != null) {
            instance.SetTitleStyleInternal(styleType);
        }
    }

    private void SetTitleStyleInternal(TextStyleType styleType) {
        if (m_Title != null) {
            TextStyleComponent textStyle = m_Title.GetComponent<TextStyleComponent>();
            if (textStyle != null) {
                textStyle.SetTextStyle(styleType);
                // Event titles use the month-end white palette; every other style uses the title
                // text palette.
                if (styleType == TextStyleType.EVENT_TITLE) {
                    PalleteSwapComponent palette = textStyle.GetComponent<PalleteSwapComponent>();
                    if (palette != null) {
                        palette.SetPaletteType(ColourPaletteType.MONTH_END_WHITE_BUTTON, true);
                    }
                } else {
                    PalleteSwapComponent palette = textStyle.GetComponent<PalleteSwapComponent>();
                    if (palette != null) {
                        palette.SetPaletteType(ColourPaletteType.TITLE_TEXT, true);
                    }
                }
            }
        }
    }

    public static void SetNumEntriesCount(int num, int max) {
        SharedScrollListManager instance = Singleton<SharedScrollListManager>.Instance;
        if (instance != null) {
            List<Pair<string, string>> parameters = new List<Pair<string, string>>();
            parameters.Add(new Pair<string, string>("num", num.ToString()));
            parameters.Add(new Pair<string, string>("max", max.ToString()));
            // The counter text comes from the m_ScrollEntryCountFormat term with "num" and "max"
            // filled in.
            I2.Loc.LocUtils.SetTranslatedStringOnUI(instance.m_NumEntriesCount, I2.Loc.LocUtils.GetTermTranslationWithParameters(instance.m_ScrollEntryCountFormat, parameters, false), true, false);
        }
    }

    public static void Hide(bool clearList) {
        SharedScrollListManager instance = Singleton<SharedScrollListManager>.Instance;
        if (instance != null) {
            if (instance.m_CanvasComp != null) {
                instance.m_CanvasComp.enabled = false;
            }
            // Passing false keeps the entries, so the list can be shown again with its contents.
            if (clearList) {
                Clear();
            }
        }
    }

    /// <summary>
    /// Returns the spawned entry, or null when there is no manager or content holder or the spawn
    /// fails. Padding is spawned first, so it sits above the entry. An entry without a
    /// LayoutElement adds no projected height.
    /// </summary>
    public static GameObject AddNewEntryToList(ref GameObject prefab, string name, bool addPadding = true) {
        SharedScrollListManager instance = Singleton<SharedScrollListManager>.Instance;
        if (instance != null && instance.m_ContentHolder != null) {
            if (addPadding) {
                instance.AddPadding();
            }
            // The prefab is registered before spawning, so Clear can recycle its instances.
            instance.m_SpawnedObjs.Add(prefab);
            GameObject entry = prefab.Spawn(instance.m_ContentHolder.transform);
            if (entry != null) {
                entry.name = name;
                LayoutElement layoutElement = entry.GetComponent<LayoutElement>();
                if (layoutElement != null) {
                    instance.m_CurrentProjectedHeight += layoutElement.minHeight + instance.m_LayoutSpacing;
                }
                instance.CheckShouldShowScrollBar();
                return entry;
            }
        }
        return null;
    }

    public static void AddTextLineToList(string text) {
        SharedScrollListManager instance = Singleton<SharedScrollListManager>.Instance;
        if (instance != null && instance.m_ContentHolder != null && instance.m_LineOfTextPrefab != null) {
            // Text lines always request padding, but AddPadding still obeys m_AddPadding.
            instance.AddPadding();
            instance.m_SpawnedObjs.Add(instance.m_LineOfTextPrefab);
            GameObject entry = instance.m_LineOfTextPrefab.Spawn(instance.m_ContentHolder.transform);
            if (entry != null) {
                LineOfTextEntry lineOfText = entry.GetComponent<LineOfTextEntry>();
                if (lineOfText != null) {
                    lineOfText.SetText(text);
                }
                LayoutElement layoutElement = entry.GetComponent<LayoutElement>();
                if (layoutElement != null) {
                    instance.m_CurrentProjectedHeight += layoutElement.minHeight + instance.m_LayoutSpacing;
                }
                instance.CheckShouldShowScrollBar();
            }
        }
    }

    /// <summary>
    /// Padding height is counted only when the object has a ListEntryPaddingAnim. It counts as
    /// twice the layout spacing, not the padding's own shrinking size. With spacing 8, each padding
    /// adds 16.
    /// </summary>
    private void AddPadding() {
        if (m_AddPadding && m_ContentHolder != null && m_PaddingPrefab != null) {
            m_SpawnedObjs.Add(m_PaddingPrefab);
            GameObject padding = m_PaddingPrefab.Spawn(m_ContentHolder.transform);
            if (padding != null) {
                ListEntryPaddingAnim paddingAnim = padding.GetComponent<ListEntryPaddingAnim>();
                if (paddingAnim != null) {
                    paddingAnim.StartShrink(m_CurrentPaddingSize);
                    m_CurrentPaddingSize -= m_PaddingSizeReductionPerEntry;
                    if (m_CurrentPaddingSize <= m_MinPaddingSize) {
                        m_CurrentPaddingSize = m_MinPaddingSize;
                    }
                    VerticalLayoutGroup layoutGroup = m_ContentHolder.GetComponent<VerticalLayoutGroup>();
                    if (layoutGroup != null) {
                        m_CurrentProjectedHeight += layoutGroup.spacing * 2f;
                    }
                }
            }
        }
    }

    public static void Clear() {
        SharedScrollListManager instance = Singleton<SharedScrollListManager>.Instance;
        if (instance != null) {
            // Buttons are re-enabled first, in case SetButtonsInListInteractable disabled them
            // while the list was shown.
            SetButtonsInListInteractable(true);
            foreach (GameObject spawnedObj in instance.m_SpawnedObjs) {
                if (spawnedObj != null) {
                    spawnedObj.RecycleAll();
                }
            }
            if (instance.m_ContentHolder != null) {
                // Destroying the children also removes anything under the holder that was not
                // spawned here.
                Utils.DestroyChildren(instance.m_ContentHolder);
            }
            instance.m_CurrentProjectedHeight = 0f;
            instance.CheckShouldShowScrollBar();
        }
    }

    public static GameObject ContentHolder {
        get {
            return Singleton<SharedScrollListManager>.Instance.m_ContentHolder;
        }
    }

    public static RectTransform ScrollRectTransform {
        get {
            return Singleton<SharedScrollListManager>.Instance.m_ScrollRect;
        }
    }

    /// <summary>
    /// Every matching preset is applied in turn, so a later duplicate wins. The width is scaled by
    /// the aspect multiplier, and MonthEndFinance gets 50 more.
    /// </summary>
    public void SetConfig(EScrollRectConfig config) {
        if (m_Configs != null) {
            for (int i = 0; i < m_Configs.Length; i++) {
                if (m_Configs[i] != null && m_Configs[i].m_Config == config) {
                    float aspectAdjustMultiplier = Utils.GetAspectAdjustMultiplier();
                    Vector2 rectSize = m_Configs[i].m_RectSize;
                    if (m_ScrollRect != null) {
                        m_ScrollRect.anchoredPosition = m_Configs[i].m_RectPos;
                        rectSize.x *= aspectAdjustMultiplier;
                        if (config == EScrollRectConfig.MonthEndFinance) {
                            rectSize.x += 50f;
                        }
                        m_ScrollRect.sizeDelta = rectSize;
                    }
                    if (m_ScrollBarRect != null) {
                        float scrollBarX = m_ScrollBarHorizontalPos;
                        // Away from the native aspect, the bar follows the rect's left edge. For
                        // example, width 1000 and the default -310 give -(500 + 10) = -510. Near a
                        // multiplier of 1, it stays at m_ScrollBarHorizontalPos.
                        if (!MathExtensions.AlmostEquals(1f, aspectAdjustMultiplier, 0.01f)) {
                            scrollBarX = -(rectSize.x / 2f + (320f + scrollBarX));
                        }
                        // The bar height uses the unscaled config height, not the aspect-adjusted
                        // size.
                        m_ScrollBarRect.sizeDelta = new Vector2(m_ScrollBarRect.sizeDelta.x, m_Configs[i].m_RectSize.y + m_Configs[i].m_ScrollBarOffset);
                        m_ScrollBarRect.anchoredPosition = new Vector2(scrollBarX, m_Configs[i].m_RectPos.y + m_Configs[i].m_ScrollBarOffset);
                    }
                    m_CurrentProjectedHeight = 0f;
                    m_CurrentScrollRectHeight = m_Configs[i].m_RectSize.y;
                    CheckShouldShowScrollBar();
                    if (m_Title != null) {
                        Utils.SetRectTransFormPos(m_Title.gameObject, m_Configs[i].m_TitlePos);
                    }
                }
            }
        }
    }

    public void CheckShouldShowScrollBar() {
        if (m_VisControl != null) {
            // Strictly greater, so content exactly as tall as the rect does not allow the bar.
            bool canShow = m_CurrentProjectedHeight > m_CurrentScrollRectHeight;
            m_VisControl.SetCanShow(canShow);
        }
    }

    /// <summary>
    /// GetComponentsInChildren without includeInactive skips buttons on inactive objects, so those
    /// keep their state. Only buttons whose state differs are changed.
    /// </summary>
    public static void SetButtonsInListInteractable(bool interactable) {
        if (Singleton<SharedScrollListManager>.Instance.m_ContentHolder != null) {
            Button[] buttons = Singleton<SharedScrollListManager>.Instance.m_ContentHolder.transform.GetComponentsInChildren<Button>();
            if (buttons != null) {
                for (int i = 0; i < buttons.Length; i++) {
                    Button button = buttons[i];
                    if (button != null && button.interactable != interactable) {
                        button.interactable = interactable;
                    }
                }
            }
        }
    }
}
