/*
 * Opens the vending modal prefab through the inherited modal manager, passing the machine id, and
 * runs the caller's callback once the modal reports completion.
 */
using System;
using pumpkin.events;
using pumpkin.swf;
using pumpkin.display;
using UnityEngine;

    /// <summary>
    /// ダンジョンモーダルマネージャー
    /// </summary>
public class DungeonModalManager : CommonModalManager
{
    // 各種モーダルのブレファブ
    public UIPassingDataForVender m_VenderModal;

    // ショップモーダルを開く
    public void OpenVenderModal(string machine_id, Action i_CallBack = null)
    {
        manager.Open<UIPassingDataForVender>(m_VenderModal).Args(machine_id).Callback(() =>
            {
                // The callback is optional, so a null one is skipped.
                if (i_CallBack != null)
                {
                    i_CallBack();
                }
            });
    }
}
