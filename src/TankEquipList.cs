/*
 * Builds a tank equipment list from a SummaryStatusParam and shows it through MLUITankEquipParts
 * rows. TankInitilizeForSplitList collects entries in a fixed order. First comes the tank base
 * whose id equals the tank's wheel id, then owned parts matched against the parsed unit, engine
 * and accessory id lists, then other items matched against the other id list. It then rebuilds one
 * material per entry, and UpdateList fills each row from the entry at the same index.
 * _changeStringToLongList turns the comma-separated id strings into longs and drops pieces it
 * cannot parse.
 */
using UnityEngine;
using UniLinq;
using System.Collections.Generic;

public class TankEquipList : MLUIListTool
{
    /// <summary>
    /// Row payload. Items from UserTankOther never set m_EnhanceNum, so it stays 0 and their
    /// enhancement label is hidden.
    /// </summary>
    public class TankEquipRightListData : ListDataBase
    {
        public int m_EnhanceNum = 0;
        public string m_EquipName = string.Empty;
        public string m_EquipIconName = string.Empty;

        // データ破棄.
        public override void Destory()
        {
            base.Destory();
        }
    }

    // メンバ.
    SummaryStatusParam m_SummaryStatusParam;
    
    // ステートマシン
    private SimpleStateMachine m_StateMashine = new SimpleStateMachine();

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
    /// 戦車装備リスト作成.
    /// </summary>
    /// <param name="i_SummaryStatusParam">リストの元データ.</param>
    public override void TankInitilizeForSplitList(SummaryStatusParam i_SummaryStatusParam = null)
    {
        m_SummaryStatusParam = i_SummaryStatusParam;

        // A fresh list is built on each call, so entries from an earlier build never carry over.
        m_ListData = new List<ListDataBase>();

        // 車体装備取得.
        NR_parts_user_tank userTank = i_SummaryStatusParam.UserTank;
        // Every base whose id matches user_wheel_id is added, so matching duplicates in
        // UserTankBase would produce several rows.
        i_SummaryStatusParam.UserTankBase.Do
        (
            (tankBase) =>
            {
                if (userTank.user_wheel_id == tankBase.user_tank_base_id)
                {
                    TankEquipRightListData listData = new TankEquipRightListData();

                    listData.m_EquipName = tankBase.name;
                    listData.m_EquipIconName = tankBase.icon;
                    listData.m_EnhanceNum = tankBase.enhance_num;
                    m_ListData.Add(listData);
                }
            }
        );

        // リスト作成.
        List<long> cUnitIdList = _changeStringToLongList(userTank.user_cunit_id_list);
        List<long> cEngineIdList = _changeStringToLongList(userTank.user_engine_id_list);
        List<long> cAccessoryIdList = _changeStringToLongList(userTank.user_accessory_id_list);
        List<long> cOtherIdList = _changeStringToLongList(userTank.user_other_id_list);

        // パーツ作成.
        i_SummaryStatusParam.UserTankParts.Do
        (
            (tankParts) =>
            {
                // Order follows UserTankParts, not the id lists: for each part, unit matches come
                // first, then engine, then accessory. An id listed twice, as in 5,5, adds the same
                // part twice.
                cUnitIdList.Do
                (
                    (id) =>
                    {
                        if (id == tankParts.user_tank_parts_id)
                        {
                            TankEquipRightListData listData = new TankEquipRightListData();

                            listData.m_EquipName = tankParts.name;
                            listData.m_EquipIconName = tankParts.icon;
                            listData.m_EnhanceNum = tankParts.enhance_num;
                            m_ListData.Add(listData);
                        }
                    }
                );
                cEngineIdList.Do
                (
                    (id) =>
                    {
                        if (id == tankParts.user_tank_parts_id)
                        {
                            TankEquipRightListData listData = new TankEquipRightListData();

                            listData.m_EquipName = tankParts.name;
                            listData.m_EquipIconName = tankParts.icon;
                            listData.m_EnhanceNum = tankParts.enhance_num;
                            m_ListData.Add(listData);
                        }
                    }
                );
                cAccessoryIdList.Do
                (
                    (id) =>
                    {
                        if (id == tankParts.user_tank_parts_id)
                        {
                            TankEquipRightListData listData = new TankEquipRightListData();

                            listData.m_EquipName = tankParts.name;
                            listData.m_EquipIconName = tankParts.icon;
                            listData.m_EnhanceNum = tankParts.enhance_num;
                            m_ListData.Add(listData);
                        }
                    }
                );
            }
        );

        // そのた作成.
        i_SummaryStatusParam.UserTankOther.Do
        (
            (userOther) =>
            {
                // Other items are matched the same way, only against cOtherIdList, and they get no
                // enhancement number.
                cOtherIdList.Do
                (
                    (id) =>
                    {
                        if (id == userOther.user_tank_other_id)
                        {
                            TankEquipRightListData listData = new TankEquipRightListData();

                            listData.m_EquipName = userOther.name;
                            listData.m_EquipIconName = userOther.icon;
                            m_ListData.Add(listData);
                        }
                    }
                );
            }
        );

        // Rows are rebuilt only after m_ListData is complete, so CreateMaterials gets the final
        // count.
        DeleteAllMaterials();

        CreateMaterials(m_ListData.Count);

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
        // Each material reads the entry at its own index. The counts match because the materials
        // were created from m_ListData.Count.
        m_Materials.Do
        (
            (material, index) =>
            {
                // Entries are expected to be TankEquipRightListData, which is the only type this
                // class builds.
                TankEquipRightListData listData = m_ListData[index] as TankEquipRightListData;
                MLUITankEquipParts tankEquipParts = material.GetComponent<MLUITankEquipParts>();
                if (null != tankEquipParts)
                {
                    tankEquipParts.m_ListId = index;
                    tankEquipParts.Setting(
                        listData.m_EquipName,
                        listData.m_EquipIconName,
                        listData.m_EnhanceNum);
                }
            }
        );
    }

    /// <summary>
    /// 文字列のID達をLong型に変更して格納
    /// </summary>
    /// <param name="i_IdList">カンマ区切りのID文字列</param>
    private List<long> _changeStringToLongList(string i_IdList)
    {
        //装備が無かったら
        if (null == i_IdList)
        {
            // A null or empty string means there is no equipment of that kind and yields an empty
            // list, so the matching loops add nothing for it.
            return new List<long>();
        }
        if (string.Empty == i_IdList)
        {
            return new List<long>();
        }

        // Splitting 12,,x,34 gives four pieces. The empty piece and x fail long.Parse, the
        // exception is swallowed, and the result holds 12 and 34.
        string[] IdList = i_IdList.Split(new char[] { ',' });
        List<long> idLongList = new List<long>();

        IdList.Do
        (
            (idStr) =>
            {
                try
                {
                    // エラー出ないか監視用.
                    long parseId = long.Parse(idStr);
                    idLongList.Add(parseId);
                }
                catch
                {
                }
            }
        );

        return idLongList;
    }
}
