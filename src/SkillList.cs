/*
 * A list of skill rows built from SkillListData entries. Initialize stores the entries, rebuilds
 * one material per entry through the base class, and calls UpdateList. UpdateList finds each
 * material's MLUISkillParts and passes it the entry at the same index. The state machine starts in
 * the empty _wait state and is ticked every frame.
 */
using UnityEngine;
using UniLinq;
using System.Collections.Generic;

public class SkillList : MLUIListTool
{
    // 位置.
    public enum ListPos
    {
        Left =0,
        Right,
    }
    // 位置 データorGameObject関連付け.
    public ListPos m_ListPos = ListPos.Left;

    /// <summary>
    /// Carries only the name and icon passed to MLUISkillParts.Setting, where an empty name gives
    /// placeholder or blank content.
    /// </summary>
    public class SkillListData : ListDataBase
    {
        public string m_SkillName = string.Empty;
        public string m_SkillIconName = string.Empty;

        // データ破棄.
        public override void Destory()
        {
            base.Destory();
        }
    }

    protected SimpleStateMachine m_StateMashine = new SimpleStateMachine();
    

    /// <summary>
    /// 準備.
    /// </summary>
    private void Start()
    {
        m_StateMashine.Goto(_wait);
    }

    /// <summary>
    /// 更新.
    /// </summary>
    private void Update()
    {
        m_StateMashine.Update();
    }

    /// <summary>
    /// 待機.
    /// </summary>
    public void _wait(bool i_bFirst)
    {
    }

    /// <summary>
    /// リスト作成.
    /// </summary>
    /// <param name="i_ListDataBases">リストの元データ.</param>
    public void Initialize(List<ListDataBase> i_ListDataBases = null)
    {
        // A null or empty list clears the rows but leaves m_ListData as it was.
        if (null == i_ListDataBases
            || 0 >= i_ListDataBases.Count)
        {
            DeleteAllMaterials();
            return;
        }

        m_ListData = i_ListDataBases;

        // Delete runs before create, so the material count equals m_ListData.Count. UpdateList
        // relies on this when it indexes both lists by the same index.
        DeleteAllMaterials();

        CreateMaterials(m_ListData.Count);

        UpdateList();
    }

    /// <summary>
    /// リスト更新.
    /// </summary>
    public override void UpdateList()
    {
        // There is nothing to fill until materials exist.
        if (null == m_Materials)
        {
            return;
        }

        m_Materials.Do
        (
            (material, index) =>
            {
                // The entry at the material's index is expected to be a SkillListData; as yields
                // null for any other type.
                SkillListData listData = m_ListData[index] as SkillListData;
                MLUISkillParts skillParts = material.GetComponent<MLUISkillParts>();
                // Materials without MLUISkillParts are skipped but still keep their index
                // position.
                if (null != skillParts)
                {
                    skillParts.m_ListId = index;
                    skillParts.Setting(
                        listData.m_SkillName,
                        listData.m_SkillIconName);
                }
            }
        );
    }

}
