/*
 * Shows the shortcut tray's buttons as a scrollable list, one part per name in BtnIconList, and
 * forwards clicks to MLShortCutAction by name. m_bBtnAction is the click gate: the tray manager
 * opens it with ScrollBtnAction after the tray has opened and closes it when closing starts. Each
 * accepted click also closes it. Initialize prepares the MLShortCutAction, so it must run before
 * any full-service click.
 */
using UnityEngine;
using UniLinq;

public class ShortCutList : MLUIListTool 
{
    #region メンバ変数
    public UIModalManager m_ModalManager;
    public MLShortCutAction m_ShortCutAction;
    /// <summary>
    /// Each name is handed to a part's Setting and also selects that button's action in
    /// _selectBtnClick, so the array order sets the button order.
    /// </summary>
    public string[] BtnIconList =  new string[]{ "btnSlideMenu01", "btnSlideMenu02", 
        "btnSlideMenu03", "btnSlideMenu04", 
        "btnSlideMenu05", "btnSlideMenu06", 
        "btnSlideMenu07", "btnSlideMenu08" };
    private bool m_bBtnAction = false;
    #endregion
    
    #region 標準関数
    private void Start()
    {
    }

	private void Update () 
    {
        
	}
    #endregion

    #region メソッド

    /// <summary>
    /// 位置をリセットする
    /// </summary>
    public void ResetPosition() 
    {
        this.m_ScrollView.ResetPosition();
    }
    #region 設定系関数

    /// <summary>
    /// Enables or disables the UIScrollView component. The tray manager uses this to freeze the
    /// list during its animations.
    /// </summary>
    public void ScrollEnable(bool i_Bool) 
    {
        this.m_ScrollView.enabled = i_Bool ;
    }
    public void ScrollBtnAction(bool i_Bool) 
    {
        this.m_bBtnAction = i_Bool;
    }
    #endregion

    /// <summary>
    /// 初期化
    /// </summary>
    public void Initialize() 
    {
        this.DeleteAllMaterials();
        // Creates one part per button name, which is 8 with the initial array.
        this.CreateMaterials(this.BtnIconList.Length);

        this.UpdateList();
        this.m_ScrollView.ResetPosition();
        // Prepares the close callback used by the full-service button.
        this.m_ShortCutAction.Initialize();
    }

    /// <summary>
    /// リストの更新
    /// </summary>
    public override void UpdateList()
    {
        if (null == this.m_Materials) { return; }

        int count = 0;
        m_Materials.Do((material, index) =>
        {

            // Parts beyond the button names are hidden.
            if (index < this.BtnIconList.Length)
            {
                material.gameObject.SetActive(true);

                MLUIShortCutParts parts = material.GetComponent<MLUIShortCutParts>();
                string BtnIcon = BtnIconList[index];

                if (null != parts)
                {
                    parts.m_ListId = index;
                    parts.Setting(BtnIcon);
                    // The handler is bound by a name string, so renaming _selectBtnClick breaks
                    // clicks without a compile error.
                    NGUIEventDelegate del = new NGUIEventDelegate(this, "_selectBtnClick");
                    parts.SetDelegate(del);
                    count++;
                }
            }
            else
            {
                material.gameObject.SetActive(false);
            }
        });
        this.m_ScrollView.ResetPosition();
    }

    #region メソッド内関数
     /// <summary>
     /// ボタンクリック
     /// </summary>
     /// <param name="i_ListId">ボタンのリストID</param>
    private void _selectBtnClick(int i_ListId) 
    {
        if (!this.m_bBtnAction) { return; }
        // The gate closes on every accepted click so a second tap is ignored. Only the
        // full-service branch reopens it, when the modal finishes closing; the scene-changing
        // branches leave it closed.
        m_bBtnAction = false;
        string ButonType = BtnIconList[i_ListId];

        if (ButonType != null)
        {
                // Dispatch is by name, not by index. Example: slot 0 holds "btnSlideMenu01", which
                // opens the full-service modal. A name without a case does nothing and leaves the
                // gate closed.
                switch (ButonType)
            {
                case "btnSlideMenu01":
                        this.m_ShortCutAction.OnFullClick(() =>
                        {
                            m_bBtnAction = true;
                        }
                    );
                    break;

                case "btnSlideMenu02":
                    this.m_ShortCutAction.OnRewardClick();
                    break;

                case "btnSlideMenu03":
                    this.m_ShortCutAction.OnQuestClick();
                    break;

                case "btnSlideMenu04":
                    this.m_ShortCutAction.OnEmployClick();
                    break;

                case "btnSlideMenu05":
                    this.m_ShortCutAction.OnDevelopmentClick();
                    break;

                case "btnSlideMenu06":
                    this.m_ShortCutAction.OnStrengthenClick();
                    break;

                case "btnSlideMenu07":
                    this.m_ShortCutAction.OnResurrectClick();
                    break;

                case "btnSlideMenu08":
                    this.m_ShortCutAction.OnRepairClick();
                    break;
            }
        }
    }
    #endregion

    #endregion
}
