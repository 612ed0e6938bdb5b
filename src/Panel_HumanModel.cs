/*
 * Shows a character's 3D model with its name, level, gender and class icons, driven by a state
 * machine that Update ticks. StartPanel moves the machine into _beforeShowPanel. That step fills
 * the labels and sets the background. It also starts loading the model through setUp under a
 * nested loading overlay and input blocker. The load callback picks an animation from the weapon
 * slot held in count. OnWeaponOnOff steps count through 0, 1 and 2 and plays the matching
 * animation, and ShutPanel ends the model view through setUp.ViewFinish.
 */
using System;
using UnityEngine;

/// <summary>
/// 人間ステータスモデル用パネル.
/// </summary>
public class Panel_HumanModel : ML_UIModelPanelBase
{

    /// <summary>自身のパネルインデックス.</summary>
    public int m_MyPanelIndex;

    /// <summary>名前.</summary>
    public UILabel m_TxCharacterName;
    /// <summary>レベル.</summary>
    public UILabel m_TxCharacterLevel;
    /// <summary>性別.</summary>
    public UILabel m_TxCharacterGender;

    /// <summary>職業.</summary>
    public UISprite m_SpClassNameIcon;
    /// <summary>職業アイコン.</summary>
    public UISprite m_SpClassIcon;

    public VisitorClothesSetUp setUp;

    public ModelViewUi m_ModelViewUI;

    int count = 0;

    public Panel_HumanModel() { }

    #region モノビヘイビア関数

    /// <summary>
    /// Awake.
    /// </summary>
    private void Awake()
    {
        // Created in Awake so the machine exists before Update or the StartPanel/ShutPanel
        // overrides use it; it idles in _wait until a panel event moves it.
        m_StateMachine = new SimpleStateMachine();
        m_StateMachine.Goto(_wait);
    }

    /// <summary>
    /// Use this for initialization.
    /// </summary>
    void Start()
    {

    }

    /// <summary>
    /// Update is called once per frame.
    /// </summary>
    void Update()
    {
        m_StateMachine.Update();
    }

    /// <summary>
    /// On destroy.
    /// </summary>
    private void OnDestroy()
    {

    }
    #endregion

    #region ステートマシン関数

    /// <summary>
    /// 初期化後に行う処理.
    /// </summary>
    /// <param name="i_bFirst">If set to <c>true</c> i b first.</param>
    protected void _beforeShowPanel(bool i_bFirst)
    {
        m_PanelManager.HideHeader();
        m_PanelManager.HideFooter();

        // Replaces any back index set by the status panel with the manager's current index at show
        // time.
        m_BackPanelIndex = m_PanelManager.m_CurrentIndex;

        _baseInitialize();
        _setCharaData();

        // Each nested show/start here is paired with the hide/end at the top of the load callback,
        // so the overlay and blocker stay up until the model has loaded.
        MLLoading.ShowForNested(MLLoading.Type.Default, false);
        InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);

        setUp.Init(m_SummaryStatusParam, delegate (GameObject e)
        {
            setUp.ChangeAnimation("");
            MLLoading.HideForNested(MLLoading.Type.Default, false);
            InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);

            // count is not reset on show, so the first animation follows the slot last chosen with
            // OnWeaponOnOff. A slot past the end of the weapon list falls back to the empty
            // animation name.
            if (count < m_SummaryStatusParam.UserCaracterWeapon.Length)
            {
                string name = m_SummaryStatusParam.UserCaracterWeapon[count].character_weapon_id;
                setUp.ChangeAnimation(name);
            }
            else
            {
                setUp.ChangeAnimation("");
            }
        });

        if (null != m_ModelViewUI)
        {
            m_ModelViewUI.BgView(UIBgManager.BgKind.bg00_statusHuman01);
        }

        // Ready is reported without waiting for the model load; the overlay and blocker cover the
        // screen until the load callback runs.
        _endRady();
        m_StateMachine.Goto(_avaterUpdate);
        
    }

    /// <summary>
    /// 終了時に行う処理.
    /// </summary>
    /// <param name="i_bFirst">If set to <c>true</c> i b first.</param>
    protected void _beforeShutPanel(bool i_bFirst)
    {
        // The model view is ended before ready is reported for the shut.
        setUp.ViewFinish();
        _endRady();
        m_StateMachine.Goto(_wait);
    }

    /// <summary>
    /// 非表示直後処理.
    /// </summary>
    public void AfterHide()
    {

    }

    #endregion

    #region イベント関数
    /// <summary>
    /// Panels the start.
    /// </summary>
    public override void StartPanel()
    {
        m_StateMachine.Goto(_beforeShowPanel);

        base.StartPanel();
    }

    /// <summary>
    /// Panels the shut.
    /// </summary>
    public override void ShutPanel()
    {
        m_StateMachine.Goto(_beforeShutPanel);
        base.ShutPanel();
    }
    #endregion


    #region プライベート

    /// <summary>
    /// キャラクターデータのセット.
    /// </summary>
    private void _setCharaData()
    {
        if (m_UserSummary == null)
        {
            return;
        }

        m_TxCharacterName.text = m_UserSummary.character_name;
        m_TxCharacterLevel.text = m_UserSummary.level.ToString();
        if (m_SummaryStatusParam != null)
        {
            m_TxCharacterGender.text = AppUtility.GetCharaGenderName(m_SummaryStatusParam.UserCharacter.gender);
        }

        m_SpClassNameIcon.spriteName = AppUtility.GetCharaClassStringImageName(m_SummaryStatusParam.UserCharacter.character_class);
        m_SpClassIcon.spriteName = AppUtility.GetCharaClassImageName(m_SummaryStatusParam.UserCharacter.character_class);
    }
    #endregion

    public void OnWeaponOnOff()
    {
        // count cycles 0→1→2→0. With two weapons, 0→1 plays weapon 1, and 1→2 is past the list so
        // the empty name is used. 2→3 wraps to 0 and plays weapon 0.
        count++;

        if (count > 2)
        {
            count = 0;
        }

        if (count < m_SummaryStatusParam.UserCaracterWeapon.Length)
        {
            string name = m_SummaryStatusParam.UserCaracterWeapon[count].character_weapon_id;
            setUp.ChangeAnimation(name);
        }
        else
        {
            setUp.ChangeAnimation("");
        }
    }
}
