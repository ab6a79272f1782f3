// The host's part: builds in code the scene Unity would load, runs its player loop, and lets a
// person (or a test) read the screen and press its buttons as text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds in code a whole game scene: a flow manager, player data, a set of singleton controls, and
/// one object for each screen value, then fills every empty serialized UI field with a generated
/// child, as editor references would. Fill and Make recurse together: Fill walks an object's public
/// fields, and Make builds one value for a field and calls Fill on it. After construction the
/// caller advances frames with Settle, reads what is showing with Describe, and presses buttons
/// with Click. Describe and Click both use Regions to decide what is visible. Call reaches a public
/// game method by type and name and converts the words it is given into arguments.
/// </summary>
public class GameScene
{
	/// <summary>
	/// Outside-assembly component types that Make will create for an empty field. Any other type
	/// not from the game's assembly, except GameObject, is left null.
	/// </summary>
	private static readonly Type[] FILLED_TYPES = { typeof(Canvas), typeof(TextMeshProUGUI), typeof(Button), typeof(RectTransform), typeof(LayoutElement), typeof(Animator), typeof(Slider), typeof(Scrollbar), typeof(ScrollRect) };

	/// <summary>What the editor would put in each prefab field, by the field's name.</summary>
	private static readonly Dictionary<string, Type[]> PREFABS = new Dictionary<string, Type[]>()
	{
		{ "m_LinePrefab", new[] { typeof(FighterSummaryBulletPointEntry), typeof(LayoutElement) } },
		{ "m_LineOfTextPrefab", new[] { typeof(LineOfTextEntry), typeof(LayoutElement) } },
		{ "m_PaddingPrefab", new[] { typeof(ListEntryPaddingAnim), typeof(LayoutElement) } },
		{ "m_LayoutObject", new[] { typeof(FinanceLayoutDisplay), typeof(LayoutElement) } },
		{ "m_StartScreenPrefab", new[] { typeof(PlayerStartScreen) } },
		{ "m_ButtonPrefab", new[] { typeof(Button), typeof(TextMeshProUGUI) } },
	};

	/// <summary>
	/// A screen value with no entry here gets a plain ScreenBaseComponent.
	/// </summary>
	private static readonly Dictionary<EScreen, Type> SCREEN_CLASSES = new Dictionary<EScreen, Type>()
	{
		{ EScreen.MAIN, typeof(MainScreen) }, { EScreen.INJURY, typeof(InjuryScreen) }, { EScreen.INVESTMENT_SCREEN, typeof(InvestmentScreen) },
		{ EScreen.MISSED_WEIGHT_SCREEN, typeof(MissedWeightScreen) }, { EScreen.MONTH_END_BULLET_POINTS, typeof(MonthEndFighterSummary) },
		{ EScreen.MONTH_END_MAIN_SCREEN, typeof(MonthEndMainScreen) }, { EScreen.MONTHLY_COSTS_SCREEN, typeof(MonthlyCostsScreen) },
		{ EScreen.END_OF_MONTH, typeof(MonthlyFinance) }, { EScreen.CROSS_TRAINING_SELECTION_OPTIONS, typeof(CrossTrainingOptionsScreen) },
		{ EScreen.FIGHTER_DETAILS, typeof(FighterDetailsScreen) }, { EScreen.FIGHTER_CONTRACTS, typeof(FighterSalaryNegotiationScreen) },
		{ EScreen.SCOUTING_RESULTS_LIST, typeof(ScoutingResultsScreen) }, { EScreen.SKILLS_LIST, typeof(SkillsListScreen) },
		{ EScreen.SPONSORS, typeof(SponsorsListScreen) }, { EScreen.CHANGE_NICKNAME, typeof(ChangeFighterNicknameScreen) },
		{ EScreen.COACH_DETAILS, typeof(CoachDetailsScreen) }, { EScreen.FIGHT_TALE_OF_TAPE, typeof(TaleOfTheTapeScreen) },
		{ EScreen.EVENT_POSTER_SCREEN, typeof(EventPosterScreen) }, { EScreen.FIGHT_GAME_PLAN, typeof(GamePlanScreen) },
		{ EScreen.FIGHT_IN_ROUND, typeof(RoundScreen) }, { EScreen.FIGHT_POST_FIGHT, typeof(PostFightScreen) },
		{ EScreen.FIGHT_POST_FIGHT_FEEDBACK, typeof(PostFightFeedbackScreen) }, { EScreen.LEAGUE_CONTRACT, typeof(LeagueContractOffersScreen) },
		{ EScreen.LEAGUE_CONTRACT_OFFER, typeof(LeagueContractOfferScreen) }, { EScreen.FIGHT_OFFERS, typeof(FightOffersScreen) },
		{ EScreen.TRAVEL, typeof(TravelScreen) }, { EScreen.AVAILABLE_COACHES_LIST, typeof(HireCoachesScreen) },
		{ EScreen.COACH_CONTRACTS, typeof(CoachSalaryNegotiationScreen) }, { EScreen.DILEMMA, typeof(DilemmaScreen) },
		{ EScreen.UPCOMING_EVENTS, typeof(UpcomingEventsScreen) }, { EScreen.TEAM_COMMUNICATIONS, typeof(TeamCommunicationScreen) },
		{ EScreen.END_GAME_WARNING, typeof(EndGameWarningScreen) }, { EScreen.FAILED_DRUG_TEST, typeof(FailedDrugTestScreen) },
		{ EScreen.LOAN_SCREEN, typeof(LoanScreen) }, { EScreen.FIGHTER_HISTORY, typeof(FighterHistoryScreen) },
	};

	/// <summary>
	/// Region titles treated as covering the screen. Click searches only the first of these that
	/// Regions lists, so a modal wins over help, help over update notes, and so on.
	/// </summary>
	private static readonly string[] OVERLAYS = { "modal", "help", "update notes", "sponsor message", "start" };

	public ScreenFlowManager Flow { get; private set; }

	/// <summary>Drops any earlier scene, builds this one (wiring the few events the editor would) with saves in the data folder (null: the one the
	/// environment names), wakes it and runs its first frame.</summary>
	public GameScene(string dataFolder, EScreen startScreen = EScreen.NONE, bool newGameEveryRun = false)
	{
		PlayerLoop.Reset(dataFolder);
		Flow = Add<ScreenFlowManager>();
		Flow.m_StartScreen = startScreen;
		// As the scene holds it: no screen has been shown yet.
		Flow.m_CurrentScreen = EScreen.NONE;
		// The flag is set right after Fill and before the scene is woken by Begin, so PlayerData
		// sees it from its first frame.
		Add<PlayerData>().m_NewGameEveryRun = newGameEveryRun;
		foreach (Type type in new[] { typeof(BalanceDatabase), typeof(ModalWindow), typeof(SharedScrollListManager), typeof(SponsorMessageOverlay), typeof(UpdateNotesModal), typeof(FooterButtonsControl), typeof(ScreenHeaderControl), typeof(HelpButtonControl), typeof(MusicManager) })
		{
			Fill(new GameObject(type.Name).AddComponent(type));
		}
		foreach (EScreen screenType in Enum.GetValues(typeof(EScreen)))
		{
			// NONE and PLAYER_START get no screen object; the start screen is the separate start
			// object that Regions checks.
			if (screenType != EScreen.NONE && screenType != EScreen.PLAYER_START)
			{
				Type type;
				GameObject go = new GameObject(screenType.ToString());
				// The canvas is added disabled before the screen component, so every screen starts
				// hidden; Visible treats a disabled canvas as hiding everything under it.
				go.AddComponent<Canvas>().enabled = false;
				ScreenBaseComponent screen = (ScreenBaseComponent)go.AddComponent(SCREEN_CLASSES.TryGetValue(screenType, out type) ? type : typeof(ScreenBaseComponent));
				screen.m_ScreenType = screenType;
				// m_ScreenType is set before Fill so the screen already knows its type when its
				// fields are generated.
				Fill(screen);
				Flow.m_Screens.Add(screen);
			}
		}
		// Fill filled all three slots of the two-option container's arrays. This drops the third
		// button's object and trims both arrays to two, so the container shows two choices.
		InjuryScreen injury = (InjuryScreen)Flow.FindScreenBaseForScreen(EScreen.INJURY);
		TripleButtonOptionsContainer twoOnly = injury.m_TreatmentOptionsTwoOnly;
		Object.Destroy(twoOnly.m_Options[2].gameObject);
		twoOnly.m_Options = twoOnly.m_Options.Take(2).ToArray();
		twoOnly.m_OptionsText = twoOnly.m_OptionsText.Take(2).ToArray();
		// Editor-style event wiring: changing either treatment selection updates the reduced time.
		injury.m_TreatmentOptions.m_OnSelectionChanged.AddListener(injury.UpdateReducedTime);
		injury.m_TreatmentOptionsTwoOnly.m_OnSelectionChanged.AddListener(injury.UpdateReducedTime);
		SharedScrollListManager.Instance.m_Title.gameObject.AddComponent<TextStyleComponent>();
		SharedScrollListManager.Instance.m_Title.gameObject.AddComponent<PalleteSwapComponent>();
		SponsorMessageOverlay.Instance.m_Button.onClick.AddListener(SponsorMessageOverlay.Instance.ShowAdAndHide);
		UpdateNotesModal.Instance.m_UpdateText.text = I2.Loc.LocUtils.GetTranslationWithDefault("UpdateNotesText");
		// Begin runs only after every object exists and is filled, so the first frame sees a
		// complete scene.
		PlayerLoop.Begin();
		PlayerLoop.RunFrames(1);
	}

	/// <summary>
	/// A new object named after the type, holding one component of it, filled like the rest.
	/// </summary>
	private T Add<T>() where T : Component
	{
		T comp = new GameObject(typeof(T).Name).AddComponent<T>();
		Fill(comp);
		return comp;
	}

	/// <summary>As the editor would: every empty UI field gets a child object holding that component.</summary>
	private static void Fill(object owner, GameObject parent = null, string prefix = "")
	{
		// A nested plain object has no GameObject of its own, so its generated children hang under
		// the parent passed down from the owning component.
		parent = parent ?? ((Component)owner).gameObject;
		// m_PlayerStartObject is never generated, so it stays null until the game sets it; Regions
		// checks it for null.
		List<FieldInfo> fields = owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => !f.IsNotSerialized && f.Name != "m_PlayerStartObject").ToList();
		// OrderBy puts false before true, so text fields are filled after every other field. By
		// then a button is already made, and LabelParent can place the text under it.
		foreach (FieldInfo field in fields.OrderBy(f => f.FieldType == typeof(TextMeshProUGUI) || f.FieldType == typeof(TextMeshProUGUI[])))
		{
			Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
			// An array is filled only when it is already allocated: its length comes from the
			// owner, and a null array stays null. Slots that already hold a value are kept, and
			// only null slots get a new child.
			if (field.FieldType.IsArray && field.GetValue(owner) is Array)
			{
				Array array = (Array)field.GetValue(owner);
				for (int i = 0; i < array.Length; ++i)
				{
					array.SetValue(array.GetValue(i) ?? Make(owner, type, prefix + field.Name, i, parent, fields), i);
				}
			}
			else if (field.GetValue(owner) == null && !field.FieldType.IsArray)
			{
				field.SetValue(owner, Make(owner, type, prefix + field.Name, -1, parent, fields));
			}
			else if (type.IsClass && type.IsSerializable && type.Assembly == typeof(ScreenFlowManager).Assembly && field.GetValue(owner) != null)
			{
				Fill(field.GetValue(owner), parent, field.Name + ".");
			}
		}
	}

	private static object Make(object owner, Type type, string name, int index, GameObject parent, List<FieldInfo> fields)
	{
		// For example, slot 2 of m_Options gives the child name "m_Options[2]". fieldName drops
		// any "outer." prefix so that prefab and label lookups use the bare field name.
		string childName = index < 0 ? name : name + "[" + index + "]";
		string fieldName = name.Substring(name.LastIndexOf('.') + 1);
		// Plain serializable game classes are created directly and walked, with no GameObject of
		// their own. An IAPButton takes its pack index from its array slot, or -1 when it is a
		// single field.
		if (type.IsSerializable && type.IsClass && type.Assembly == typeof(ScreenFlowManager).Assembly && !typeof(Component).IsAssignableFrom(type))
		{
			object value = Activator.CreateInstance(type);
			if (value is IAPButton)
			{
				((IAPButton)value).m_PackIndex = index;
			}
			Fill(value, parent, childName + ".");
			return value;
		}
		// Game MonoBehaviours other than screens are treated as widgets and built like UI
		// components.
		bool widget = typeof(MonoBehaviour).IsAssignableFrom(type) && type.Assembly == typeof(ScreenFlowManager).Assembly && !typeof(ScreenBaseComponent).IsAssignableFrom(type);
		if (type != typeof(GameObject) && !FILLED_TYPES.Contains(type) && !widget)
		{
			return null;
		}
		GameObject go = new GameObject(childName);
		// A label text goes under its button, so the button's Label picks it up; anything else
		// goes under the parent.
		go.transform.SetParent(LabelParent(owner, fieldName, index, fields) ?? parent.transform);
		Type[] prefab;
		if (type == typeof(GameObject))
		{
			// A prefab field gets an inactive template object carrying the listed components.
			// Because it is inactive, Visible and Describe never show it.
			if (PREFABS.TryGetValue(fieldName, out prefab))
			{
				go.SetActive(false);
				foreach (Type part in prefab)
				{
					Fill(go.AddComponent(part));
				}
			}
			return go;
		}
		// A RectTransform field takes the new object's own transform rather than an added
		// component.
		Component comp = type == typeof(RectTransform) ? go.transform : go.AddComponent(type);
		// Generated canvases start disabled, like the screen canvases, so nothing under them shows
		// until the game enables them.
		if (comp is Canvas)
		{
			((Canvas)comp).enabled = false;
		}
		Fill(comp);
		return comp;
	}

	/// <summary>A text named as a button plus "Text" is its label; so is one whose name, less "Text", is cut short inside a button's name's last word.</summary>
	private static Transform LabelParent(object owner, string name, int index, List<FieldInfo> fields)
	{
		// Only fields ending in "Text" can be labels.
		if (!name.EndsWith("Text"))
		{
			return null;
		}
		string stem = name.Substring(0, name.Length - 4);
		// For "m_OptionsText" the stem is "m_Options", which matches a button field of that exact
		// name. The stem "m_Ack" would match "m_Acknowledge" because the next character is lower
		// case, but it would not match "m_AckButton".
		FieldInfo button = fields.FirstOrDefault(f => (f.Name == stem || (f.Name.StartsWith(stem) && char.IsLower(f.Name[stem.Length]))) && (f.FieldType == typeof(Button) || f.FieldType == typeof(Button[])));
		object value = button != null ? button.GetValue(owner) : null;
		// An array label uses the button in the same slot: m_OptionsText[1] goes under
		// m_Options[1]. A single text (index -1) uses slot 0.
		Button found = value is Button[] ? ((Button[])value)[Math.Max(index, 0)] : value as Button;
		return found != null ? found.transform : null;
	}

	/// <summary>Runs frames until queued modals (frame 100) and tweens have had their time.</summary>
	public void Settle()
	{
		// At frame 1 this runs 99 + 60 = 159 frames. From frame 100 on it runs only 60.
		PlayerLoop.RunFrames(Math.Max(0, 100 - Time.frameCount) + 60);
	}

	private static bool Visible(GameObject go)
	{
		// A disabled canvas on the object or on any ancestor hides it, even when the object itself
		// is active.
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			Canvas canvas = t.GetComponent<Canvas>();
			if (canvas != null && !canvas.enabled)
			{
				return false;
			}
		}
		return go.activeInHierarchy;
	}

	private static string Label(Button button)
	{
		// Joins the non-empty texts under the button with spaces. With no text it falls back to
		// the object name, for example "m_QueryYes".
		string text = string.Join(" ", button.transform.GetComponentsInChildren<TextMeshProUGUI>().Select(t => t.VisibleText).Where(t => t.Length > 0).ToArray());
		return text.Length > 0 ? text : button.gameObject.name;
	}

	/// <summary>The parts of the display a person can see now, each with its texts and buttons.</summary>
	private List<KeyValuePair<string, Component[]>> Regions()
	{
		List<KeyValuePair<string, Component[]>> regions = new List<KeyValuePair<string, Component[]>>();
		// Only regions that are showing are added. The order of the calls below sets Describe's
		// order and Click's overlay priority.
		Action<string, bool, Component[]> add = (title, shown, parts) => { if (shown) regions.Add(new KeyValuePair<string, Component[]>(title, parts)); };
		ModalWindow modal = ModalWindow.Instance;
		add("modal", modal.m_ModalCanvas.enabled, new Component[] { modal.m_QueryText, modal.m_QueryAcknowledge, modal.m_QueryNo, modal.m_QueryYes });
		add("help", modal.m_HelpModalCanvas.enabled, new Component[] { modal.m_HelpModalText, modal.m_HelpModalAcknowledge });
		add("update notes", UpdateNotesModal.Instance.Visible, new Component[] { UpdateNotesModal.Instance });
		add("sponsor message", SponsorMessageOverlay.Instance.m_Canvas.enabled, new Component[] { SponsorMessageOverlay.Instance });
		add("list", SharedScrollListManager.Instance.m_CanvasComp.enabled, new Component[] { SharedScrollListManager.Instance });
		// The current screen is added only when a screen component is found for it.
		ScreenBaseComponent screen = Flow.FindScreenBaseForScreen(Flow.m_CurrentScreen);
		add("screen " + Flow.m_CurrentScreen, screen != null, new Component[] { screen });
		// The start object is null until the game creates it, so both the check and the part are
		// null-safe; null parts are skipped later.
		add("start", Flow.m_PlayerStartObject != null && Flow.m_PlayerStartObject.activeInHierarchy, new Component[] { Flow.m_PlayerStartObject != null ? Flow.m_PlayerStartObject.transform : null });
		// Header and footer are always listed; Visible still filters out their hidden parts.
		add("header", true, new Component[] { ScreenHeaderControl.Instance, HelpButtonControl.Instance });
		add("footer", true, new Component[] { FooterButtonsControl.Instance });
		return regions;
	}

	public string Describe()
	{
		StringBuilder text = new StringBuilder("== " + Flow.m_CurrentScreen + " ==\n");
		foreach (KeyValuePair<string, Component[]> region in Regions())
		{
			text.Append("[" + region.Key + "]\n");
			foreach (Component part in region.Value.Where(p => p != null))
			{
				// Texts inside a button are skipped here because they appear as that button's
				// label.
				foreach (TextMeshProUGUI line in part.GetComponentsInChildren<TextMeshProUGUI>().Where(t => t.VisibleText.Length > 0 && Visible(t.gameObject) && t.GetComponentsInParentButton() == null))
				{
					// Multi-line texts keep the two-space indent on every line.
					text.Append("  " + line.VisibleText.Replace("\n", "\n  ") + "\n");
				}
				foreach (Button button in part.GetComponentsInChildren<Button>().Where(b => Visible(b.gameObject)))
				{
					text.Append("  <" + Label(button) + ">" + (button.interactable ? string.Empty : " (disabled)") + "\n");
				}
			}
		}
		return text.ToString();
	}

	/// <summary>Presses the visible, interactable button with this label; false when there is none.</summary>
	public bool Click(string label)
	{
		// A full-screen overlay takes the clicks meant for what lies under it: only the topmost one showing can be pressed.
		List<KeyValuePair<string, Component[]>> regions = Regions();
		// Index of the first overlay region showing, or -1 when none is.
		int top = regions.FindIndex(r => OVERLAYS.Contains(r.Key));
		foreach (KeyValuePair<string, Component[]> region in top >= 0 ? regions.GetRange(top, 1) : regions)
		{
			foreach (Component part in region.Value.Where(p => p != null))
			{
				// Within the searched regions, the first visible, interactable button whose label
				// matches exactly is pressed; any later duplicates are never reached.
				Button button = part.GetComponentsInChildren<Button>().FirstOrDefault(b => Visible(b.gameObject) && b.interactable && Label(b) == label);
				if (button != null)
				{
					// onClick is invoked directly, with no input events involved.
					button.onClick.Invoke();
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>Calls a public method of the game's component of that type in the scene, or a static one, with the words as its arguments.</summary>
	public object Call(string target, string[] words)
	{
		// The split is at the last dot, so in "PlayerData.GetFighter" the type is "PlayerData" and
		// the method is "GetFighter".
		int dot = target.LastIndexOf('.');
		Type type = typeof(ScreenFlowManager).Assembly.GetType(target.Substring(0, dot));
		if (type == null)
		{
			throw new ArgumentException("no type " + target.Substring(0, dot));
		}
		// Picks the first public method with that name whose parameters are all enums, primitives
		// or strings, and whose count equals the word count, or is smaller when the last parameter
		// is a string that can take the extra words.
		MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance).FirstOrDefault(m => m.Name == target.Substring(dot + 1) && m.GetParameters().All(p => p.ParameterType.IsEnum || p.ParameterType.IsPrimitive || p.ParameterType == typeof(string))
			&& (m.GetParameters().Length == words.Length || (m.GetParameters().Length > 0 && m.GetParameters().Length < words.Length && m.GetParameters().Last().ParameterType == typeof(string))));
		if (method == null)
		{
			throw new ArgumentException("no public method " + target + " taking " + words.Length + " argument(s)");
		}
		int count = method.GetParameters().Length;
		if (count < words.Length)
		{
			// The last string takes the rest of the line.
			words = words.Take(count - 1).Concat(new[] { string.Join(" ", words.Skip(count - 1).ToArray()) }).ToArray();
		}
		// Enum parameters are parsed by member name. Other parameters are converted with the
		// invariant culture, so "1.5" reads the same under any locale.
		object[] args = method.GetParameters().Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, words[i]) : Convert.ChangeType(words[i], p.ParameterType, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
		// An instance method runs on the first object of that type that FindObjectOfType returns.
		return method.Invoke(method.IsStatic ? null : Object.FindObjectOfType(type), args);
	}
}

internal static class ButtonLabels
{
	/// <summary>The button a text belongs to, if any.</summary>
	public static Button GetComponentsInParentButton(this Component comp)
	{
		// Starts at the component's own object and walks up, returning the nearest Button on it or
		// on an ancestor.
		for (Transform t = comp.transform; t != null; t = t.parent)
		{
			if (t.GetComponent<Button>() != null)
			{
				return t.GetComponent<Button>();
			}
		}
		return null;
	}
}
