using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ScrollRectSetup {
    public EScrollRectConfig m_Config;

    public Vector2 m_TitlePos;

    public Vector2 m_RectPos;

    public Vector2 m_RectSize;

    /// <summary>
    /// Added to both the scrollbar height and its y position, so the default -20 makes the bar
    /// shorter and moves it down.
    /// </summary>
    public float m_ScrollBarOffset = -20f;
}

/// <summary>
/// Singleton list that callers fill with spawned entries. It tracks a projected content height to
/// decide whether the scrollbar may show.
/// </summary>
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
    /// Running total of entry heights plus spacing. It is reset by SetConfig and Clear and compared
    /// with m_CurrentScrollRectHeight.
    /// </summary>
    public float m_CurrentProjectedHeight;

    public float m_CurrentScrollRectHeight;

    public SliderVisibilityControl m_VisControl;

    public GameObject m_LineOfTextPrefab;

    public GameObject m_PaddingPrefab;

    /// <summary>
    /// Each padded entry starts this much smaller than the one before, down to m_MinPaddingSize.
    /// </summary>
    public float m_PaddingSizeReductionPerEntry;

    public float m_StartingPaddingSize = 500f;

    public float m_MinPaddingSize;

    private float m_CurrentPaddingSize;

    private bool m_AddPadding;

    public float m_ScrollBarHorizontalPos = -310f;

    [Tooltip("Done like this because the scaler skews the width if you claim it's 768")]
    public float m_ScrollRect4_3_width = 800f;

    public float m_ScrollRect16_10_width = 800f;

    public TextStyleType m_DefaultTitleStyle;

    /// <summary>
    /// Replaced on Show by the content holder's VerticalLayoutGroup spacing when there is one.
    /// </summary>
    private float m_LayoutSpacing = 8f;

    /// <summary>
    /// Holds prefabs, not instances; Clear recycles every spawned copy of each one. A set keeps
    /// each prefab once.
    /// </summary>
    private HashSet<GameObject> m_SpawnedObjs = new HashSet<GameObject>();

    protected SharedScrollListManager() {
    }

    public static void ScrollToTop() {
        SharedScrollListManager instance = Singleton<SharedScrollListManager>.Instance;
        if (instance != null && instance.m_ScrollRectComp != null) {
            // In ScrollRect normalized space (1,1) is top-left, so this jumps to the top of the
            // list.
            instance.m_ScrollRectComp.normalizedPosition = Vector2.one;
        }
    }

    public static void Show(string titleTag, bool allowPreTranslated, EScrollRectConfig config, bool useAnimatedPadding = true) {
        SharedScrollListManager instance = Singleton<SharedScrollListManager>.Instance;
        if (instance != null) {
            if (instance.m_CanvasComp != null) {
                instance.m_CanvasComp.enabled = true;
            }
            // Reads the spacing before entries are added, so their projected heights use the live
            // layout value.
            VerticalLayoutGroup component = Singleton<SharedScrollListManager>.Instance.m_ContentHolder.GetComponent<VerticalLayoutGroup>();
            if (component != null) {
                Singleton<SharedScrollListManager>.Instance.m_LayoutSpacing = component.spacing;
            }
            ScrollToTop();
            I2.Loc.LocUtils.SetTranslatedStringOnUI(instance.m_Title, titleTag, allowPreTranslated, false);
            // Clears the counter text; callers set it again through SetNumEntriesCount.
            I2.Loc.LocUtils.SetTranslatedStringOnUI(instance.m_NumEntriesCount, string.Empty, true, false);
            // SetConfig resets the projected height, so it must run before any entries are added.
            instance.SetConfig(config);
            instance.m_AddPadding = useAnimatedPadding;
            // Each Show restarts the padding shrink from its full starting size.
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
            TextStyleComponent component = m_Title.GetComponent<TextStyleComponent>();
            if (component != null) {
                component.SetTextStyle(styleType);
                // The event title style gets its own palette; every other style uses the normal
                // title colour.
                if (styleType == TextStyleType.EVENT_TITLE) {
                    PalleteSwapComponent component2 = component.GetComponent<PalleteSwapComponent>();
                    if (component2 != null) {
                        component2.SetPaletteType(ColourPaletteType.MONTH_END_WHITE_BUTTON, true);
                    }
                } else {
                    PalleteSwapComponent component3 = component.GetComponent<PalleteSwapComponent>();
                    if (component3 != null) {
                        component3.SetPaletteType(ColourPaletteType.TITLE_TEXT, true);
                    }
                }
            }
        }
    }

    public static void SetNumEntriesCount(int num, int max) {
        SharedScrollListManager instance = Singleton<SharedScrollListManager>.Instance;
        if (instance != null) {
            List<Pair<string, string>> list = new List<Pair<string, string>>();
            list.Add(new Pair<string, string>("num", num.ToString()));
            list.Add(new Pair<string, string>("max", max.ToString()));
            string termTranslationWithParameters = I2.Loc.LocUtils.GetTermTranslationWithParameters(instance.m_ScrollEntryCountFormat, list, false);
            I2.Loc.LocUtils.SetTranslatedStringOnUI(instance.m_NumEntriesCount, termTranslationWithParameters, true, false);
        }
    }

    public static void Hide(bool clearList) {
        SharedScrollListManager instance = Singleton<SharedScrollListManager>.Instance;
        if (instance != null) {
            if (instance.m_CanvasComp != null) {
                instance.m_CanvasComp.enabled = false;
            }
            if (clearList) {
                Clear();
            }
        }
    }

    /// <summary>
    /// Spawns a pooled copy of the prefab under the content holder and adds its LayoutElement
    /// minHeight plus spacing to the projected height. It returns null if there is no instance or
    /// holder.
    /// </summary>
    public static GameObject AddNewEntryToList(ref GameObject prefab, string name, bool addPadding = true) {
        SharedScrollListManager instance = Singleton<SharedScrollListManager>.Instance;
        if (instance != null && instance.m_ContentHolder != null) {
            if (addPadding) {
                // The padding goes in before the entry, so it sits above it in the vertical
                // layout.
                instance.AddPadding();
            }
            instance.m_SpawnedObjs.Add(prefab);
            GameObject gameObject = prefab.Spawn(instance.m_ContentHolder.transform);
            if (gameObject != null) {
                gameObject.name = name;
                LayoutElement component = gameObject.GetComponent<LayoutElement>();
                if (component != null) {
                    instance.m_CurrentProjectedHeight += component.minHeight + instance.m_LayoutSpacing;
                }
                instance.CheckShouldShowScrollBar();
                return gameObject;
            }
        }
        return null;
    }

    public static void AddTextLineToList(string text) {
        SharedScrollListManager instance = Singleton<SharedScrollListManager>.Instance;
        if (instance != null && instance.m_ContentHolder != null && instance.m_LineOfTextPrefab != null) {
            instance.AddPadding();
            instance.m_SpawnedObjs.Add(instance.m_LineOfTextPrefab);
            GameObject gameObject = instance.m_LineOfTextPrefab.Spawn(instance.m_ContentHolder.transform);
            if (gameObject != null) {
                LineOfTextEntry component = gameObject.GetComponent<LineOfTextEntry>();
                if (component != null) {
                    component.SetText(text);
                }
                LayoutElement component2 = gameObject.GetComponent<LayoutElement>();
                if (component2 != null) {
                    instance.m_CurrentProjectedHeight += component2.minHeight + instance.m_LayoutSpacing;
                }
                instance.CheckShouldShowScrollBar();
            }
        }
    }

    /// <summary>
    /// Spawns an animated spacer that shrinks from the current padding size. Each spacer makes the
    /// next one smaller, e.g. start 500, step 100, min 50 gives 500, 400, 300, 200, 100, 50, 50.
    /// </summary>
    private void AddPadding() {
        if (m_AddPadding && m_ContentHolder != null && m_PaddingPrefab != null) {
            m_SpawnedObjs.Add(m_PaddingPrefab);
            GameObject gameObject = m_PaddingPrefab.Spawn(m_ContentHolder.transform);
            if (gameObject != null) {
                ListEntryPaddingAnim component = gameObject.GetComponent<ListEntryPaddingAnim>();
                if (component != null) {
                    component.StartShrink(m_CurrentPaddingSize);
                    m_CurrentPaddingSize -= m_PaddingSizeReductionPerEntry;
                    if (m_CurrentPaddingSize <= m_MinPaddingSize) {
                        m_CurrentPaddingSize = m_MinPaddingSize;
                    }
                    VerticalLayoutGroup component2 = m_ContentHolder.GetComponent<VerticalLayoutGroup>();
                    if (component2 != null) {
                        // A spacer adds two layout gaps (before and after it) to the projected
                        // height; its shrinking height is not counted.
                        m_CurrentProjectedHeight += component2.spacing * 2f;
                    }
                }
            }
        }
    }

    public static void Clear() {
        SharedScrollListManager instance = Singleton<SharedScrollListManager>.Instance;
        if (instance != null) {
            // Turns buttons back on before recycling, so pooled entries are not reused while
            // disabled.
            SetButtonsInListInteractable(true);
            foreach (GameObject spawnedObj in instance.m_SpawnedObjs) {
                if (spawnedObj != null) {
                    spawnedObj.RecycleAll();
                }
            }
            if (instance.m_ContentHolder != null) {
                // Also destroys children that the pool did not manage, such as text added some
                // other way.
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
    /// Applies every config entry that matches. The last match wins if the same config is listed
    /// twice.
    /// </summary>
    public void SetConfig(EScrollRectConfig config) {
        if (m_Configs != null) {
            for (int i = 0; i < m_Configs.Length; i++) {
                if (m_Configs[i] != null && m_Configs[i].m_Config == config) {
                    float aspectAdjustMultiplier = Utils.GetAspectAdjustMultiplier();
                    Vector2 vector = m_Configs[i].m_RectSize;
                    if (m_ScrollRect != null) {
                        m_ScrollRect.anchoredPosition = m_Configs[i].m_RectPos;
                        // Only the width is scaled to the aspect ratio; the height stays fixed.
                        vector.x *= aspectAdjustMultiplier;
                        if (config == EScrollRectConfig.MonthEndFinance) {
                            vector.x += 50f;
                        }
                        m_ScrollRect.sizeDelta = vector;
                    }
                    if (m_ScrollBarRect != null) {
                        float num = m_ScrollBarHorizontalPos;
                        if (!MathExtensions.AlmostEquals(1f, aspectAdjustMultiplier, 0.01f)) {
                            // Off the base aspect ratio, the bar is placed against the scaled
                            // rect's left edge. For example, width 900 and pos -310 give -(450 +
                            // 10) = -460.
                            num = 0f - (vector.x / 2f + (320f + num));
                        }
                        // The bar height uses the unscaled config height, not the aspect-adjusted
                        // vector.
                        m_ScrollBarRect.sizeDelta = new Vector2(m_ScrollBarRect.sizeDelta.x, m_Configs[i].m_RectSize.y + m_Configs[i].m_ScrollBarOffset);
                        m_ScrollBarRect.anchoredPosition = new Vector2(num, m_Configs[i].m_RectPos.y + m_Configs[i].m_ScrollBarOffset);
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
            // Shows the scrollbar only when the content is strictly taller than the view; equal
            // heights keep it hidden.
            bool canShow = m_CurrentProjectedHeight > m_CurrentScrollRectHeight;
            m_VisControl.SetCanShow(canShow);
        }
    }

    public static void SetButtonsInListInteractable(bool interactable) {
        if (Singleton<SharedScrollListManager>.Instance.m_ContentHolder != null) {
            Button[] componentsInChildren = Singleton<SharedScrollListManager>.Instance.m_ContentHolder.transform.GetComponentsInChildren<Button>();
            if (componentsInChildren != null) {
                for (int i = 0; i < componentsInChildren.Length; i++) {
                    Button button = componentsInChildren[i];
                    // Writes only when the value differs, to avoid needless state transitions.
                    if (button != null && button.interactable != interactable) {
                        button.interactable = interactable;
                    }
                }
            }
        }
    }
}
