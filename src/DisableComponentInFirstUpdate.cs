using UnityEngine;

/// <summary>Lets its component run for one frame, then switches it off: the layout is built once and then left alone.</summary>
public class DisableComponentInFirstUpdate : MonoBehaviour
{
	public Behaviour m_Component;

	private bool m_DisableNextUpdate = true;

	public void Restart()
	{
		if (m_Component != null)
		{
			m_Component.enabled = true;
		}
		m_DisableNextUpdate = true;
	}

	private void Update()
	{
		if (m_DisableNextUpdate && m_Component != null)
		{
			m_DisableNextUpdate = false;
			m_Component.enabled = false;
		}
	}
}
