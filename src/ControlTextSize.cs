using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// This is a modified variation of the Unity Content Size Fitter.
/// It has a max width or height, and prevents its parent content size fitter from working while active.
/// 
/// ! This MonoBehaviour MUST go on the same gameObject as your TextMeshPro component!
/// </summary>
[RequireComponent(typeof(TMP_Text))]
public class ControlTextSize: MonoBehaviour, ILayoutElement
{
	TMP_Text curTxt;
	bool cached = false;
	/// <summary>
	/// Zero means no limit on the preferred width or height.
	/// </summary>
	public float maxPreferredWidth = 0;
	public float maxPreferredHeight = 0;
	public float flexibleHeight { get { cacheReferences(); return curTxt.flexibleHeight; } }
	public float flexibleWidth { get { cacheReferences(); return curTxt.flexibleWidth; } }
	/// <summary>
	/// Priority 1 beats the text's own layout element, so layout reads these capped values.
	/// </summary>
	public int layoutPriority { get { return 1; } }
	public float minHeight { get { cacheReferences(); return curTxt.minHeight; } }
	public float minWidth { get { cacheReferences(); return curTxt.minWidth; } }
	public float preferredHeight
	{
		get
		{
			cacheReferences();
			// Approximately treats tiny values as zero, so they also mean no limit.
			if (Mathf.Approximately(maxPreferredHeight, 0)) return curTxt.preferredHeight;
			else
			{
				// Clamp the preferred size: text wanting 500 with a cap of 300 reports 300.
				if (curTxt.preferredHeight > maxPreferredHeight) return maxPreferredHeight;
				else return curTxt.preferredHeight;
			}
		}
	}
	public float preferredWidth
	{
		get
		{
			cacheReferences();
			if (Mathf.Approximately(maxPreferredWidth, 0)) return curTxt.preferredWidth;
			else
			{
				if (curTxt.preferredWidth > maxPreferredWidth) return maxPreferredWidth;
				else return curTxt.preferredWidth;
			}
		}
	}
	public void CalculateLayoutInputHorizontal()
	{
		cacheReferences();
	}
	public void CalculateLayoutInputVertical()
	{
		cacheReferences();
	}
	/// <summary>
	/// The lookup is lazy because layout can query these properties before Awake runs.
	/// </summary>
	void cacheReferences()
	{
		if (!cached)
		{
			curTxt = gameObject.GetComponent<TMP_Text>();
			cached = true;
		}
	}
}
