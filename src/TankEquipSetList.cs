/*
 * A two-row list of MLUITankEquipSetParts. TankInitilizeForSplitList rebuilds exactly two
 * materials, stores the SummaryStatusParam, and calls UpdateList. UpdateList gives row 0 the Body
 * type and row 1 the Turret type and passes both rows the same stored parameter. The state machine
 * sits in the empty _wait state and is ticked each frame.
 */
using UnityEngine;
using UniLinq;

public class TankEquipSetList : MLUIListTool
{
    // ステートマシン
    protected SimpleStateMachine m_StateMashine = new SimpleStateMachine();

    // リストの元データ.
    private SummaryStatusParam m_SummaryStatusParam = null;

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
    /// <param name="i_SummaryStatusParam">リストの元データ.</param>
    public override void TankInitilizeForSplitList(SummaryStatusParam i_SummaryStatusParam = null)
    {
        DeleteAllMaterials();
        // Fixed at two rows regardless of the parameter's contents, one for each EquipType used in
        // UpdateList.
        CreateMaterials(2);

        // Stored after the rows are created but before UpdateList reads it; any later UpdateList
        // call reuses the same parameter.
        m_SummaryStatusParam = i_SummaryStatusParam;

        // UI更新.
        UpdateList();
    }

    /// <summary>
    /// リスト更新.
    /// </summary>
    public override void UpdateList()
    {
        if (null == m_Materials)
        {
            return;
        }
        m_Materials.Do
        (
            (material, index) =>
            {
                // Index 0 keeps Body and index 1 becomes Turret; any further index would also get
                // Body.
                MLUITankEquipSetParts.EquipType type = MLUITankEquipSetParts.EquipType.Body;
                if (index == 1)
                {
                    type = MLUITankEquipSetParts.EquipType.Turret;
                }

                MLUITankEquipSetParts tankEquipParts = material.GetComponent<MLUITankEquipSetParts>();
                if (null != tankEquipParts)
                {
                    tankEquipParts.m_ListId = index;
                    tankEquipParts.Setting(
                        m_SummaryStatusParam,
                        type);
                }

            }
        );
    }
}
