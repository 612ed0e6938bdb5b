/*
 * Pools the Text components found under this object, inactive ones included. Start hides each one
 * and marks it free, GetNewTextObj hands out the first free one, and ReturnTextObj frees it again.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class Battle2CanvasManager : MonoBehaviour
{
    [SerializeField]
    public List<TextItem> m_list;

    [Serializable]
    public class TextItem
    {
        public bool bUsing;
        public Text textObj;
    }

    // Use this for initialization
	private void Start ()
    {
        this.m_list = new List<TextItem>();

        Text[] _textobj_list = base.GetComponentsInChildren<Text>(true);
        Array.ForEach(_textobj_list, (i) =>
        {
            var item = new TextItem();
            item.bUsing = false;
            item.textObj = i;
            item.textObj.gameObject.SetActive(false);
            this.m_list.Add(item);
        });
    }

    public Text GetNewTextObj() {
        var item = this.m_list.Find( (i) => { return !i.bUsing; });
        // Throws when every Text is in use; the object handed out stays inactive, so the caller
        // must activate it.
        if (item == null) throw new Exception();
        item.bUsing = true;
        return item.textObj;
    }

    public void ReturnTextObj(Text obj) {
        var item = this.m_list.Find((i) => { return i.textObj == obj; });
        // Throws for a Text that is not from this pool; the object is not hidden here.
        if (item == null) throw new Exception();
        item.bUsing = false;
    }
}
