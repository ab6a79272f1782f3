/*
 * Small static helpers for logging, prefab children, object activity, colour tags, clearing
 * children and positions; several of them skip a null object or a transform that is not a
 * RectTransform.
 */
using UnityEngine;

public static class Utils
{
	public static void Log(string message, ELogType logType)
	{
		System.Diagnostics.Debug.WriteLine(message);
	}

	public static GameObject CreateNewPrefabObjectAsChildOfThisObject(ref GameObject parent, ref GameObject prefab, string name)
	{
		GameObject child = Object.Instantiate(prefab, parent.transform);
		child.name = name;
		child.SetActive(true);
		return child;
	}

	public static void SetObjectActive(GameObject obj, bool active)
	{
		if (obj != null)
		{
			obj.SetActive(active);
		}
	}

	/// <summary>The layouts are built for the reference aspect ratio, which is the only one here.</summary>
	public static float GetAspectAdjustMultiplier()
	{
		return 1.0f;
	}

	public static string WrapTextWithColorTags(string text, Color colour)
	{
		// Each channel from 0 to 1 is scaled to 0 to 255 and truncated, so r=1, g=0.5, b=0 gives
		// #FF7F00.
		return string.Format("<color=#{0:X2}{1:X2}{2:X2}>{3}</color>", (int)(colour.r * 255), (int)(colour.g * 255), (int)(colour.b * 255), text);
	}

	public static void DestroyChildren(GameObject parent)
	{
		// Destroy takes effect at the end of the frame, so the children are still present until
		// then.
		for (int i = parent.transform.childCount - 1; i >= 0; --i)
		{
			Object.Destroy(parent.transform.GetChild(i).gameObject);
		}
	}

	public static void SetRectTransFormPos(GameObject obj, Vector2 pos)
	{
		RectTransform rect = obj.transform as RectTransform;
		if (rect != null)
		{
			rect.anchoredPosition = pos;
		}
	}
}
