using UnityEngine;
using UnityEngine.UI;

/// <summary>A spacer in a list whose height shrinks from its start size to nothing, so the entries below slide up.</summary>
public class ListEntryPaddingAnim : MonoBehaviour
{
	public float m_ShrinkTime = 0.5f;

	private float m_StartSize;
	private float m_Elapsed;

	public void StartShrink(float startSize)
	{
		m_StartSize = startSize;
		m_Elapsed = 0.0f;
		SetHeight(startSize);
	}

	private void SetHeight(float height)
	{
		LayoutElement layout = GetComponent<LayoutElement>();
		if (layout != null)
		{
			layout.minHeight = height;
		}
	}

	private void Update()
	{
		if (m_Elapsed < m_ShrinkTime)
		{
			m_Elapsed += Time.deltaTime;
			SetHeight(m_Elapsed >= m_ShrinkTime ? 0.0f : m_StartSize * (1.0f - m_Elapsed / m_ShrinkTime));
		}
	}
}
