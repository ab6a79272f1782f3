// Stand-in for Unity's UI and event types (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems)
// and for the namespaces the scripts only name in a using (UnityEngine.SceneManagement, ArabicSupport).
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract class UnityEventBase
	{
		protected List<UnityAction> m_Calls = new List<UnityAction>();

		public void RemoveAllListeners()
		{
			m_Calls.Clear();
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call)
		{
			m_Calls.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction call in m_Calls.ToArray())
			{
				call();
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEngine.Events.UnityEvent
		{
		}

		private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } }
	}

	public class Slider : Selectable
	{
		public float maxValue { get; set; } = 1f;
		public virtual float value { get; set; }
	}

	public class Scrollbar : Selectable
	{
	}

	public class ScrollRect : UIBehaviour
	{
		public Vector2 normalizedPosition { get; set; }
	}

	public class LayoutElement : UIBehaviour
	{
		public virtual float minHeight { get; set; }
	}

	public class VerticalLayoutGroup : UIBehaviour
	{
		public float spacing { get; set; }
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Placeholder: the scripts only name this namespace.</summary>
	public class SceneManager
	{
	}
}

namespace ArabicSupport
{
	/// <summary>Placeholder: the scripts only name this namespace.</summary>
	public class ArabicFixer
	{
	}
}
