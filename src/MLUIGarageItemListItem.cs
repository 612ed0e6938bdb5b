/*
 * One selectable item row that shows an item and its equipped mark. Taps on the row or its detail
 * button are forwarded to a callback along with the stored item.
 */
using UnityEngine;
using System;

public class MLUIGarageItemListItem : MLMonoBehaviour
{
    public GaragePartsItem m_parts_item;
    public UISprite m_sp_equip;

    public enum CMD
    {
        SELECT,
        DETAIL,
    }

    UserItemParam m_item;
    Action<CMD, UserItemParam> m_action;

    override protected void _Awake()
    {
        // The icon's object starts inactive; SetItem only enables the sprite, so the mark shows
        // only after SetActiveEquipIcon(true) as well.
        this.SetActiveEquipIcon(false);
    }
    override protected void _Start()
    {
    }
    override protected void _Update(float i_deltaTime)
    {
    }

    [HideInInspector]
    public void SetItem( UserItemParam item, Action<CMD, UserItemParam> action )
    {
        m_action = action;
        m_item = item;
        m_parts_item.SetItem( item );

        m_sp_equip.enabled = item.is_equip;
    }
    public void SetActiveEquipIcon(bool f)
    {
        m_sp_equip.gameObject.SetActive(f);
    }
    public void ClickItem()
    {
        // With no callback set, taps are ignored.
        if( m_action != null )
            m_action.Invoke(CMD.SELECT, m_item);
    }
    public void ClickDetail()
    {
        if (m_action != null)
            m_action.Invoke(CMD.DETAIL, m_item);
    }
}
