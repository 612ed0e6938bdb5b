using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A column of number labels (the UILabels below this object). View writes one value per label,
/// in label order; SortId fixes that order by the labels' object names.
/// </summary>
public class EquipParamView : MonoBehaviour
{
	public UILabel[] labels;

	UILabel[] GetLabels()
	{
		if (labels == null || labels.Length == 0)
		{
			labels = GetComponentsInChildren<UILabel>(true);
		}
		return labels;
	}

	public void SortId()
	{
		List<UILabel> list = new List<UILabel>(GetLabels());
		list.Sort((a, b) => string.CompareOrdinal(a.gameObject.name, b.gameObject.name));
		labels = list.ToArray();
	}

	/// <summary>
	/// Labels beyond the values keep their text; values beyond the labels are not shown.
	/// </summary>
	public void View(List<int> values)
	{
		UILabel[] l = GetLabels();
		int n = Mathf.Min(l.Length, values.Count);
		for (int i = 0; i < n; i++)
		{
			l[i].text = values[i].ToString();
		}
	}
}
