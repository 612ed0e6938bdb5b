/*
 * Pools the Text components under this canvas. Start records every child Text, inactive ones
 * included, as free; GetNewTextObj hands out the first free one and marks it used; ReturnTextObj
 * frees it again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Map2Canvas : MonoBehaviour {

	[System.Serializable]
	public class TextItem
	{
		public bool bUsing;
		public Text textObj;
	}

	public List<TextItem> m_list;

	// Use this for initialization
	void Start () {
		m_list = new List<TextItem>();
		Text[] list = GetComponentsInChildren<Text>(true);
		System.Array.ForEach(list, (i) => {
			var item = new TextItem();
			item.bUsing = false;
			item.textObj = i;
			m_list.Add(item);
		});
	}

	public Text GetNewTextObj()
	{
		var item = m_list.Find(i => ! i.bUsing);
		// Throws when every pooled Text is in use, because the pool never grows.
		if (item == null) throw new System.Exception();
		item.bUsing = true;

		return item.textObj;
	}

	public void ReturnTextObj(Text obj)
	{
		var item = m_list.Find(i => i.textObj == obj);
		if (item == null) throw new System.Exception();
		item.bUsing = false;
	}
}
