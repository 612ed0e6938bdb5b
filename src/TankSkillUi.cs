/*
 * Shows the skills equipped on the tank named by a PartyPanalViewData, and when one is clicked,
 * its name and description. Init finds the tank through TankAssemblerAPI.TankDatas, fills the name
 * and chassis labels from the user's saved tank data, and builds one pooled SkillItemData row per
 * skill entry. Rows move between usedItems and itemsStok: ResetViewArea hides and stocks every
 * shown row. Back, ViewStatus and ViewEquip call it before leaving, so the next Init can reuse
 * those rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// スキル着せ替えUiの挙動
/// </summary>
public class TankSkillUi : SkillUiBase
{
    public UILabel nameLabel;
    public UILabel chassiseLabel;
    public Transform itemViewArea;
    private UIGrid grid;

    public UIScrollView scroll;

    public UILabel skillNameLabel;
    public UILabel skillDetailLabel;

    public GameObject noSkillLabel;

    private TankDataUtil util;
    private TankDataIndex index;

    private string myId;
    private Battle2AI.AIFightEngine.CHARADATA_AI myTankParam;
    private List<NR_parts_mst_skill> mySkillList;

    private List<SkillItemData> itemsStok; // 保持してるけど画面に表示してない
    /// <summary>
    /// 使用してるもの
    /// </summary>
    private Dictionary<string, SkillItemData> usedItems;

    private SkillItemData selectItem;


    #region UnityMonoMethod

    /// <summary>
    /// 初期化関数
    /// </summary>
    void Awake()
    {

        if (m_StateMachine == null)
        {
            m_StateMachine = new SimpleStateMachine();
        }
        m_StateMachine.Goto(_wait);
    }

    /// <summary>
    /// 更新関数
    /// </summary>
    void Update()
    {

        if (m_StateMachine != null)
        {
            m_StateMachine.Update();
        }
    }
    #endregion

    #region UIManager
    [UnityEngine.HideInInspector]
    public override void StartPanel()
    {
        m_StateMachine.Goto(_beforeShowPanel);
        base.StartPanel();
    }

    [UnityEngine.HideInInspector]
    public override void ShutPanel()
    {
        m_StateMachine.Goto(_beforeShutPanel);
        base.ShutPanel();
    }
    protected void _beforeShowPanel(bool i_bFirst)
    {
        // Only a PartyPanalViewData triggers Init, which calls _endRady itself once the list is
        // built.
        if (m_ExData != null && m_ExData is PartyPanalViewData)
        {
            myViewData = ((PartyPanalViewData)m_ExData);
            this.dungionNowFlg = myViewData.dunginNow;
            this.Init();
        }
        m_StateMachine.Goto(_wait);
    }

    protected void _beforeShutPanel(bool i_bFirst)
    {
        this._endRady();

        m_StateMachine.Goto(_wait);
    }
    #endregion

    /// <summary>
    /// 初期データ取得
    /// </summary>
    public void Init()
    {
        // Runs on the first call only: it caches services, creates the pools and finds the grid.
        if (null == this.index)
        {
            this.index = TankAssemblerAPI.TankDatas;
            this.util = TankDataUtil.Instance;
            this.mySkillList = new List<NR_parts_mst_skill>();
            this.itemsStok = new List<SkillItemData>();
            this.usedItems = new Dictionary<string, SkillItemData>();
            this.grid = this.itemViewArea.gameObject.GetComponent<UIGrid>();
        }

        myId = myViewData.id;
        // The tank is looked up by myViewData.id with the indexer, so an id missing from tanks
        // throws KeyNotFoundException.
        TankModelData model = index.tanks[myId];
        myTankParam = model.tankParam.userDataCache;

        NR_parts_user_tank save = Global.param.user.GetUserTankData(myTankParam.id);
        nameLabel.text = save.name;
        NR_parts_user_tank_base baseData = Global.param.user.GetUserTankBaseData(save.user_chassis_id);
        chassiseLabel.text = baseData.master_data.name;

        // The detail area shows the not-selected text until a skill is clicked.
        skillNameLabel.text = String.Empty;
        skillDetailLabel.text = TextGet.GetText(StringTableKeys.KEY.skill_not_selected);
        this.MakeEquipList(myTankParam.skillEntry);

        _endRady();
    }

    /// <summary>
    /// リストビュー項目を生成
    /// </summary>
    private void MakeEquipList(List<Battle2AI.AIFightEngine.SKILL> skills)
    {
        int max = skills.Count;
        // The empty-state label is shown only when there are no skill entries.
        this.noSkillLabel.SetActive(0 >= max);
        for (int index = 0; index < max; index += 1)
        {
            SkillItemData item;
            string key;
            // Takes a stocked row first, or else instantiates the shared skill item resource.
            // Either way the row is registered under its position as the key, such as "0" or "1".
            if (0 < this.itemsStok.Count)
            {
                item = this.itemsStok[0];
                key = index.ToString();
                this.usedItems[key] = item;
                item.VisibleItem(true);
                this.itemsStok.RemoveAt(0);
            }
            else
            {
                GameObject obj = (GameObject)Instantiate(this.util.GetSkillItemResource, this.util.POINT_ZEOR, this.util.ROTATE_IDENTITY);
                item = obj.GetComponent<SkillItemData>();
                key = index.ToString();
                this.usedItems[key] = item;
            }

            SkillItemData.SkillData model = new SkillItemData.SkillData();
            model.Init(skills[index].sid, true);
            item.SetData(model, this.ItemClick);
            item.NewMark(false);
            item.LockMark(false);
            item.LightUp(true);

            // Reparenting, position and scale are applied to reused rows too, before the grid lays
            // them out.
            item.transform.parent = itemViewArea;
            item.transform.position = itemViewArea.position;
            item.transform.localScale = this.util.BASE_SIZE;
        }

        grid.Reposition();
        scroll.ResetPosition();
    }
    /// <summary>
    /// 諸々の初期化
    /// </summary>
    private void ResetViewArea()
    {
        dummyToggle.value = true;
        //情報初期化
        if (usedItems != null && 0 < usedItems.Count)
        {
            // Keys are copied first because entries are removed from usedItems inside the loop.
            List<string> keys = new List<string>(usedItems.Keys);
            int max = keys.Count;
            for (int index = 0; index < max; index += 1)
            {
                itemsStok.Add(usedItems[keys[index]]);
                usedItems[keys[index]].VisibleItem(false);
                usedItems.Remove(keys[index]);
            }
        }
    }

    public override void Back()
    {
        ResetViewArea();
        base.Back();
    }
    /// <summary>
    /// 着せかえアイテム選択時の挙動
    /// </summary>
    /// <param name="inData"></param>
    public void ItemClick(SkillItemData inData)
    {
        // Shows the clicked skill's details; the clicked row is not stored in selectItem.
        this.skillNameLabel.text = inData.myDeteil.name;
        this.skillDetailLabel.text = inData.myDeteil.description;
    }

    public override void ViewStatus()
    {
        // Stocks the rows first, then hands myViewData to panel 4 before the base class runs.
        this.ResetViewArea();
        var panel = this.m_PanelManager.GetPanel(4);
        panel.m_ExData = this.myViewData;
        this.m_PanelManager.PanelChangeByIndex(4);
        base.ViewStatus();
    }


    public override void ViewEquip()
    {
        // Same sequence as ViewStatus, but it opens panel 1.
        this.ResetViewArea();
        var panel = this.m_PanelManager.GetPanel(1);
        panel.m_ExData = this.myViewData;
        this.m_PanelManager.PanelChangeByIndex(1);
        base.ViewEquip();
    }
}
