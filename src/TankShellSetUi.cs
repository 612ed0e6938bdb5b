/*
 * Lists the user's shells as a paged list of 50 rows for the tank in a TankEquipData handed in by
 * the equipment screen. A modal lets the player change how many of the selected shell are loaded.
 * Rows are pooled: ResetViewArea moves each shown row from usedItems into itemStok and hides it,
 * and MakeEquipList takes rows from that stock before instantiating new ones. Changes are written
 * straight into tankEquipData.user_shell_json_hash, and SetShellNum recomputes the loaded total
 * against the tank's shell_max.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class TankShellSetUi : EquipMainUiBase
{

    public UIModal shellChangeModal;
    
    public UIButton nextPageButton;
    public UIButton pravPageButton;
    public UILabel pageLabel;

    public UILabel magazineLabel;

    /// <summary>
    /// いろんなボタン配列
    /// 0:→変更
    /// </summary>
    public UnityEngine.GameObject[] buttonObjs;
    /// <summary>
    /// UIButton components looked up from buttonObjs in Init, index for index.
    /// </summary>
    private UIButton[] buttons;

    public UIScrollView scroll;
    public Transform itemViewArea;
    public GameObject itemBase;
    private UIGrid grid;

    private TankDataUtil tankUtil;
    private TankDataIndex tankIndex;

    private TankEquipData tankEquipData;

    private TankModelData myTank;

    private ItemBase selectItem; //選択アイテム

    /// <summary>
    /// Rows per page: page p covers usedShells indexes p*50 through p*50+49.
    /// </summary>
    int MAX_VIEW_DATA = 50;

    /// <summary>
    /// Sum of every count in user_shell_json_hash, recomputed by SetShellNum.
    /// </summary>
    int numShell;
    /// <summary>
    /// The tank's shell_max; maxShell minus numShell is the free room handed to the change modal.
    /// </summary>
    int maxShell;

    /// <summary>
    /// Zero-based page index. Init does not reset it, so reopening the panel keeps the last page.
    /// </summary>
    private int selectPage;
    private int pageMax;

    //使ってるものList
    private Dictionary<string, EquipChangeShellItamData> usedItems;
    //使ってないものList
    private List<EquipChangeShellItamData> itemStok;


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
        
        // Only a TankEquipData triggers Init; any other data leaves the previous list as it was.
        if (m_ExData != null && m_ExData is TankEquipData)
        {
            this.tankEquipData = ((TankEquipData)m_ExData);
            this.dungionNowFlg = this.tankEquipData.dungionNow;
            this.Init();
        }
        _endRady();

        m_StateMachine.Goto(_wait);
    }

    protected void _beforeShutPanel(bool i_bFirst)
    {
        this._endRady();

        m_StateMachine.Goto(_wait);
    }
    #endregion

    public void Init()
    {
        var id = this.tankEquipData.user_tank_id.ToString();
        // Runs on the first call only: it resolves shared services and creates the pools, so later
        // calls reuse existing rows.
        if (null == tankUtil)
        {
            tankUtil = TankDataUtil.Instance;
            tankIndex = TankAssemblerAPI.TankDatas;
            grid = itemViewArea.GetComponent<UIGrid>();
            usedItems = new Dictionary<string,EquipChangeShellItamData>();
            itemStok = new List<EquipChangeShellItamData>();
        }
        if (null == myModal)
        {
            myModal = tankUtil.ModalInstance;
        }
        if (null == this.modalManagerForItemDetail)
        {
            this.modalManagerForItemDetail = tankUtil.DetailModalInstance;
        }
        // An unknown id keeps the previous myTank.
        if (!String.IsNullOrEmpty(id) && tankIndex.tanks.ContainsKey(id))
        {
            myTank = tankIndex.tanks[id];
        }
        int max = buttonObjs.Length;
        if (buttons == null)
        {
            buttons = new UIButton[max];
        }
        // Every button starts disabled, and all of them are hidden while dungionNowFlg is set.
        for (int index = 0; index < max; index += 1)
        {
            buttons[index] = buttonObjs[index].GetComponent<UIButton>();
            buttons[index].isEnabled = false;
            buttonObjs[index].SetActive(!this.dungionNowFlg);
        }

        this.SetShellNum();

        // ResetViewArea must run first so the old rows are back in stock before the new page is
        // filled.
        this.ResetViewArea();
        MakeEquipList();
    }

    private void SetShellNum()
    {
        // Example: counts of 3 and 5 with a shell_max of 10 give numShell 8 and the label "8 /
        // 10".
        List<int> nums = new List<int>(this.tankEquipData.user_shell_json_hash.Values);
        int max = nums.Count;
        int sumNum = 0;
        for (int index = 0; index < max; index += 1)
        {
            sumNum += nums[index];
        }
        this.numShell = sumNum;
        this.maxShell = myTank.tankParam.GetSlotData.shell_max;
        this.magazineLabel.text = numShell + " / " + maxShell;
    }

    /// <summary>
    /// 装備一覧生成
    /// </summary>
    private void MakeEquipList()
    {

        int index = 0;
        if (0 < this.selectPage)
        {
            // The list starts at the current page's first item. NextPage and PrevPage change
            // selectPage and then rebuild the list.
            index = this.selectPage * MAX_VIEW_DATA;
        }
        int startIndex = index;

        // Loaded count per master shell id; a shell missing from this map is shown with 0 loaded.
        Dictionary<string, int> mstShellList = myTank.tankParam.GetShellEquip;

        // Every shell the user owns, sorted by tank_shell_id and then by rarity before slicing
        // into pages.
        List<NR_parts_user_tank_shell> usedShells = new List<NR_parts_user_tank_shell>(Global.param.user.user_tank_shell_list.Values);
        usedShells.Sort(ItemSortUtility.OrderBy(
            (NR_parts_user_tank_shell e) => { return e.tank_shell_id; },
            (NR_parts_user_tank_shell e) => { return e.rarity;}
            ));

        int max = usedShells.Count;
        // Example: with selectPage 2 and 130 shells, index runs from 100 to 129.
        for (; index < max && index < MAX_VIEW_DATA + startIndex; index += 1)
        {
            EquipChangeShellItamData item = null;
            // A stocked row is reused first; new rows are parented under itemViewArea and scaled
            // once, when created.
            if (0 < itemStok.Count)
            {
                item = itemStok[0];
                item.VisibleItem(true);
                itemStok.RemoveAt(0);
            }
            else
            {
                GameObject baseItem = (GameObject)Instantiate(itemBase, tankUtil.POINT_ZEOR, tankUtil.ROTATE_IDENTITY);
                item = baseItem.GetComponent<EquipChangeShellItamData>();

                item.transform.parent = itemViewArea;
                item.transform.localScale = tankUtil.BASE_SIZE;
            }

            item.gameObject.name = index.ToString();

            item.SetData(usedShells[index], this.ItemClick, this.modalManagerForItemDetail);
            string mst_shell_id = usedShells[index].master_data.tank_shell_id;
            int mstShellNum = 0;
            if (mstShellList.ContainsKey(mst_shell_id))
            {
                mstShellNum = mstShellList[mst_shell_id];
            }
            item.SetShellNum(mstShellNum, usedShells[index].num);

            // The loop stops before startIndex + 50, so every filled row is registered in
            // usedItems and ResetViewArea returns it to the stock.
            if (index >= MAX_VIEW_DATA + startIndex)
            {
                break;
            }
            //使ってるものRegister
            usedItems[mst_shell_id] = item;
        }

        grid.Reposition();
        scroll.ResetPosition();

        // Example: 130 shells give 130 / 50 + 1 = 3 pages, and the label on the first page reads
        // "1/3".
        this.pageMax = (max / MAX_VIEW_DATA) + 1;
        this.pageLabel.text = (1 + this.selectPage).ToString() + "/" + this.pageMax.ToString();
        // Paging buttons are disabled when there is a single page; otherwise they follow the
        // current page.
        if (pageMax <= 1)
        {
            this.nextPageButton.isEnabled = false;
            this.pravPageButton.isEnabled = false;
        }
        else
        {
            this.nextPageButton.isEnabled = this.selectPage < this.pageMax - 1;
            this.pravPageButton.isEnabled = 0 < this.selectPage;
        }
    }
    /// <summary>
    /// 諸々の初期化
    /// </summary>
    private void ResetViewArea()
    {
        // Switches the toggle group to dummyToggle and forgets the selected row.
        dummyToggle.value = true;
        selectItem = null;
        //情報初期化
        if (usedItems != null && 0 < usedItems.Count)
        {
            // Keys are copied to an array first because entries are removed from usedItems inside
            // the loop.
            string[] keys = usedItems.Keys.ToArray();
            int max = keys.Length;
            for (int index = 0; index < max; index += 1)
            {
                itemStok.Add(usedItems[keys[index]]);
                usedItems[keys[index]].VisibleItem(false);
                usedItems.Remove(keys[index]);
            }
        }
        
        // Buttons stay disabled until ItemClick enables them for a new selection.
        foreach (var button in this.buttons)
        {
            button.isEnabled = false;
        }

    }


    /// <summary>
    /// 着せかえアイテム選択時の挙動
    /// </summary>
    /// <param name="inData"></param>
    public void ItemClick(ItemBase inData)
    {
        this.selectItem = inData;
        // Buttons are enabled only outside a dungeon, when tankEquipData.tank is set and its
        // rental_tank_id is empty.
        if (!this.dungionNowFlg && this.tankEquipData.tank != null && String.IsNullOrEmpty(this.tankEquipData.tank.rental_tank_id))
        {
            int max = buttonObjs.Length;
            for (int index = 0; index < max; index += 1)
            {
                this.buttons[index].isEnabled = true;
            }
        }
    }

    public void ViewChangeModal()
    {
        // Does nothing when TGSManager.IsTGS() is true or when the selection is not a shell row.
        if (TGSManager.IsTGS()) { return; }

        if (this.selectItem is EquipChangeShellItamData)
        {
            EquipChangeShellItamData item = (EquipChangeShellItamData)this.selectItem;
            // The last argument is the free magazine room; for example, 8 loaded out of 10 passes
            // 2.
            ShellChengeData model = new ShellChengeData(item.master.tank_shell_id, item.nowShell, item.stokShell,this.maxShell - this.numShell);
            this.myModal.Open<UiShellChangeModal>(this.shellChangeModal).Args(model).Callback(ChangeExect);

        }
    }

    private void ChangeExect(ShellChengeData value)
    {
        // A null result from the modal leaves the data and the labels unchanged.
        if (value == null) { return; }

        // Writes the new count under the master shell id, then updates the row and recomputes the
        // magazine total.
        this.tankEquipData.user_shell_json_hash[value.id] = value.num;
        //変更処理（モデル＆見た目）
        EquipChangeShellItamData item = (EquipChangeShellItamData)this.selectItem;
        item.SetShellNum(value.num, value.stockNum);
        this.SetShellNum();
    }

    public void NextPage()
    {
        this.selectPage += 1;
        // Clamps to the last page, so pressing next on the last page rebuilds that same page.
        if (pageMax - 1 < this.selectPage) { this.selectPage = this.pageMax - 1; }
        if (this.pageMax - 1 <= this.selectPage)
        {
            this.nextPageButton.isEnabled = false;
        }
        else
        {
            this.nextPageButton.isEnabled = true;
        }
        this.pravPageButton.isEnabled = true;
        this.pageLabel.text = (1 + this.selectPage).ToString() + "/" + this.pageMax.ToString();

        // Deselects the row before the rebuild hides it.
        if (this.selectItem != null)
        {
            this.selectItem.SetToggleSelection(false);
        }
        this.selectItem = null;
        this.ResetViewArea();
        MakeEquipList();
    }

    public void PrevPage()
    {
        this.selectPage -= 1;
        // Clamps at page 0, so pressing previous on the first page rebuilds that same page.
        if (selectPage < 0) { this.selectPage = 0; }
        if (0 < this.selectPage)
        {
            this.pravPageButton.isEnabled = true;
        }
        else
        {
            this.pravPageButton.isEnabled = false;
        }
        this.nextPageButton.isEnabled = true;
        this.pageLabel.text = (1 + this.selectPage).ToString() + "/" + this.pageMax.ToString();
        if (this.selectItem != null)
        {
            this.selectItem.SetToggleSelection(false);
        }
        this.selectItem = null;
        this.ResetViewArea();
        MakeEquipList();
    }
}
