/*
 * Shows another user's status and offers friend-request, friend-release and employ buttons, chosen
 * by m_State. _requestGetUser fetches full data for m_UserSummary.user_id, builds
 * m_SummaryStatusParam and moves the state machine to _endRequest, which subclasses override.
 * Button visibility is set by _settingButtons. Enabled flags are first computed into
 * m_BtnStateData by _settingBtnStateData and then copied onto the buttons by
 * _setBtnStateByStateData, so m_UserSummary, m_BtnStateData and m_SummaryStatusParam must be set
 * before those calls. When a click handler's request or modal succeeds, it disables the used
 * button on both the UIButton and in m_BtnStateData, keeping the two in step.
 */
using UnityEngine;


public class ML_UIStatusPanelBase : ML_UIPanelBase
{
    /// <summary>
    /// Selects the button group and flags: Salon uses m_SalonButtons, Release and Request use
    /// m_ComradeButtons, and NoButton hides both groups.
    /// </summary>
    public enum SceneState
    {
        Salon,
        Request,
        Release,
        NoButton
    }

    public UIModalPassingDataForRelease m_ReleaseComrade;
    public UIModalPassingDataForEmployCheck m_EmployCheckModal;
    public UIModalPassingDataForECheckSimple m_EmployCheckSimpleModal;
    public UIModalPassingDataForEmployComp m_EmployCompModal;
    /// <summary>
    /// This class never creates the machine; a subclass must assign it before the _requestGetUser
    /// callback calls Goto on it.
    /// </summary>
    protected SimpleStateMachine m_StateMachine;
    public UIModalManager m_ModalManager;

    public MLReqCompSendFriend m_RequestComrade;

    // 状態の制御用------------------------------------

    public SceneState m_State;

    public GameObject m_SalonButtons;
    public GameObject m_ComradeButtons;

    public UIButton m_BtnEmploy;

    public UIButton m_BtnGotoFriendSalon;
    public UIButton m_BtnReleaseFriendSalon;

    public UIButton m_BtnGotoFriendComrade;
    public UIButton m_BtnReleaseFriendComrade;

    /// <summary>
    /// Holds the helper lookup request started by OnEmployClick; each click replaces it.
    /// </summary>
    private NReq_friend_get_user m_ReqGetUser;


    public NR_parts_user_summary m_UserSummary { get; set; }

    public NR_parts_user_friend m_UserFriend { get; set; }

    /// <summary>
    /// Desired enabled state of the five buttons. It is written by _settingBtnStateData and the
    /// click callbacks, and copied onto the buttons by _setBtnStateByStateData.
    /// </summary>
    public class BtnStateData
    {
        public bool m_bBtnEmploy;
        public bool m_bBtnGotoFriendSalon;
        public bool m_bBtnReleaseFriendSalon;
        public bool m_bBtnGotoFriendComrade;
        public bool m_bBtnReleaseFriendComrade;
    };
    /// <summary>
    /// Not created here; it must be assigned before _settingBtnStateData or any click callback
    /// writes to it.
    /// </summary>
    public BtnStateData m_BtnStateData { get; set; }

    public SummaryStatusParam m_SummaryStatusParam { get; set; }

    /// <summary>
    /// State entered once the user data has arrived and m_SummaryStatusParam is ready; it does
    /// nothing here and is meant to be overridden.
    /// </summary>
    protected virtual void _endRequest(bool i_bFirst)
    {

    }

    protected void _baseInitialize()
    {

    }

    protected void _requestGetUser()
    {
        NReq_friend_get_user Req = new NReq_friend_get_user();

        // The request object is local. On an error header the callback returns early, so
        // m_SummaryStatusParam keeps its old value and the state machine does not advance.
        Req.start(m_UserSummary.user_id,

        (res) =>
        {
            if (ErrorCheck.ResponceErrorCheck(res.header))
            {
                return;
            }

            // パラメータ作っとく
            m_SummaryStatusParam = new SummaryStatusParam(
                    res.user_summary,
                    res.user_character,
                    res.user_character_param,
                    res.user_character_skill,
                    res.user_character_armor,
                    res.user_character_weapon,

                    res.user_tank,
                    res.user_tank_base,
                    res.user_tank_parts,
                    res.user_tank_other,
                    res.user_tank_shell
                );

            // Initialize runs before the state change, so _endRequest finds the parameter set
            // already initialized.
            m_SummaryStatusParam.Initialize();

            m_StateMachine.Goto(_endRequest);
        }
        );
    }

    protected void _createCharaData()
    {

    }

    /// <summary>
    /// Only shows or hides buttons; the employ button is not touched. Example: in Request state for
    /// a user who is already a friend, the comrade group is visible but both of its buttons are
    /// hidden.
    /// </summary>
    protected void _settingButtons()
    {
        if (m_State == SceneState.Salon)
        {
            m_SalonButtons.SetActive(true);
            m_ComradeButtons.SetActive(false);

            // 見知り
            if (AppUtility.IsFriendByUserId(m_UserSummary.user_id))
            {
                m_BtnGotoFriendSalon.gameObject.SetActive(false);
                m_BtnReleaseFriendSalon.gameObject.SetActive(true);
            }
            else
            {
                m_BtnGotoFriendSalon.gameObject.SetActive(true);
                m_BtnReleaseFriendSalon.gameObject.SetActive(false);
            }
        }

        else if (m_State == SceneState.Release)
        {
            m_SalonButtons.SetActive(false);
            m_ComradeButtons.SetActive(true);

            // 見知り
            m_BtnGotoFriendComrade.gameObject.SetActive(false);

            if (AppUtility.IsFriendByUserId(m_UserSummary.user_id))
            {
                m_BtnReleaseFriendComrade.gameObject.SetActive(true);
            }
            else
            {
                m_BtnReleaseFriendComrade.gameObject.SetActive(false);
            }
        }
        else if (m_State == SceneState.Request)
        {
            // 要請
            m_SalonButtons.SetActive(false);
            m_ComradeButtons.SetActive(true);

            if (AppUtility.IsFriendByUserId(m_UserSummary.user_id))
            {
                m_BtnGotoFriendComrade.gameObject.SetActive(false);
            }
            else
            {
                m_BtnGotoFriendComrade.gameObject.SetActive(true);
            }

            m_BtnReleaseFriendComrade.gameObject.SetActive(false);
        }

        else if (m_State == SceneState.NoButton)
        {
            m_SalonButtons.SetActive(false);
            m_ComradeButtons.SetActive(false);
        }

    }

    /// <summary>
    /// Sets only the flags belonging to the current state; all other flags keep their previous
    /// values.
    /// </summary>
    protected void _settingBtnStateData()
    {
        if (m_State == SceneState.Salon)
        {
            // 自動操縦タンクの選択をしている場合、disabled にする。
            if (m_UserSummary.user_id == Global.param.user.user_detail.helper_user_id)
            {
                m_BtnStateData.m_bBtnEmploy = false;
            }
            else
            {
                m_BtnStateData.m_bBtnEmploy = true;
            }


            // 見知り
            if (AppUtility.IsFriendByUserId(m_UserSummary.user_id))
            {
                m_BtnStateData.m_bBtnReleaseFriendSalon = true;
                m_BtnStateData.m_bBtnGotoFriendSalon = false;
            }
            else
            {
                m_BtnStateData.m_bBtnReleaseFriendSalon = false;
                m_BtnStateData.m_bBtnGotoFriendSalon = true;
            }
        }

        else if (m_State == SceneState.Release)
        {

            // 見知り
            if (AppUtility.IsFriendByUserId(m_UserSummary.user_id))
            {
                m_BtnStateData.m_bBtnReleaseFriendComrade = true;
            }
            else
            {
                m_BtnStateData.m_bBtnReleaseFriendComrade = false;
            }
        }
        else if (m_State == SceneState.Request)
        {
            // Besides existing friends, the send flag is also cleared when a friend request is
            // already pending for m_UserFriend.
            if (AppUtility.IsFriendByUserId(m_UserSummary.user_id) || AppUtility.IsFriendRequestByUserId(m_UserFriend))
            {
                m_BtnStateData.m_bBtnGotoFriendComrade = false;
            }
            else
            {
                m_BtnStateData.m_bBtnGotoFriendComrade = true;
            }
        }

        else if (m_State == SceneState.NoButton)
        {
            m_BtnStateData.m_bBtnReleaseFriendComrade = false;
            m_BtnStateData.m_bBtnGotoFriendComrade = false;
        }
    }


    /// <summary>
    /// Reads m_SummaryStatusParam.UserParam, so it must run after _requestGetUser has succeeded.
    /// </summary>
    protected void _setBtnStateByStateData()
    {
        m_BtnEmploy.isEnabled = m_BtnStateData.m_bBtnEmploy;
        m_BtnGotoFriendSalon.isEnabled = m_BtnStateData.m_bBtnGotoFriendSalon;
        m_BtnReleaseFriendSalon.isEnabled = m_BtnStateData.m_bBtnReleaseFriendSalon;

        m_BtnGotoFriendComrade.isEnabled = m_BtnStateData.m_bBtnGotoFriendComrade;
        m_BtnReleaseFriendComrade.isEnabled = m_BtnStateData.m_bBtnReleaseFriendComrade;

        // Overrides the flags for the player's own profile. Example: in Salon with m_bBtnEmploy
        // true, viewing yourself still leaves every button disabled. Only the buttons change here;
        // m_BtnStateData keeps the computed values.
        if (m_SummaryStatusParam.UserParam.user_id == Global.param.user.user.user_id)
        {
            m_BtnEmploy.isEnabled = false;
            m_BtnGotoFriendSalon.isEnabled = false;
            m_BtnReleaseFriendSalon.isEnabled = false;
            m_BtnGotoFriendComrade.isEnabled = false;
            m_BtnReleaseFriendComrade.isEnabled = false;
        }
    }


    /// <summary>
    /// Sends a friend request from the player to the viewed user; the follow-up runs in the
    /// response callback.
    /// </summary>
    public void OnGoFriendClick()
    {
        m_RequestComrade.Request(Global.param.user_id, m_UserSummary.user_id,
        (res) =>
        {
            // Marks m_bApply only when m_ExData is a SearchTakeOverData; any other type is
            // ignored.
            if (m_ExData != null)
            {
                Panel_Search.SearchTakeOverData exdata = m_ExData as Panel_Search.SearchTakeOverData;
                if (exdata != null)
                {
                    exdata.m_bApply = true;
                }
            }

            // 申請したらボタン使用不可にする
            if (m_State == SceneState.Salon)
            {
                m_BtnGotoFriendSalon.isEnabled = false;
                m_BtnStateData.m_bBtnGotoFriendSalon = false;
            }
            else
            {
                m_BtnGotoFriendComrade.isEnabled = false;
                m_BtnStateData.m_bBtnGotoFriendComrade = false;
            }
        }
        );
    }

    /// <summary>
    /// Opens the release modal with the summary and friend data. Nothing changes unless the modal
    /// reports true.
    /// </summary>
    public void OnReleaseFriendClick()
    {
        m_ModalManager.Open<UIModalPassingDataForRelease>(m_ReleaseComrade).
            Args(m_UserSummary, m_UserFriend).
            Callback((b) =>
          {
              if (b)
              {

                  // 解除されたので消えます
                  if (m_ExData != null)
                  {
                      // Marks m_bDelete only when m_ExData is a ListTakeOverData.
                      MLUIListTool.ListTakeOverData exdata = m_ExData
                            as MLUIListTool.ListTakeOverData;
                      if (exdata != null)
                      {
                          exdata.m_bDelete = true;
                      }
                  }

                  if (m_State == SceneState.Salon)
                  {
                      m_BtnReleaseFriendSalon.isEnabled = false;
                      m_BtnStateData.m_bBtnReleaseFriendSalon = false;
                  }
                  else
                  {
                      m_BtnReleaseFriendComrade.isEnabled = false;
                      m_BtnStateData.m_bBtnReleaseFriendComrade = false;
                  }

              }

          }
            );
    }


    /// <summary>
    /// When a helper is already set (id nonzero), the helper's summary is fetched first, and the
    /// check modal gets both the viewed user and the current helper. Otherwise the simple check
    /// modal opens at once. Confirming either modal leads to _doEmploy.
    /// </summary>
    public void OnEmployClick()
    {
        if (AppUtility.GetHelperId() != 0)
        {
            // The blocker and loading indicator are started before the request. They are ended
            // first thing in the callback, ahead of the error check, so each nested start is
            // paired with an end even when the response is an error.
            InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);
            MLLoading.ShowForNested(MLLoading.Type.Default, false);

            m_ReqGetUser = new NReq_friend_get_user();
            m_ReqGetUser.start(
                AppUtility.GetHelperId(),
                (res) =>
                {
                    InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
                    MLLoading.HideForNested(MLLoading.Type.Default, false);

                    if (ErrorCheck.ResponceErrorCheck(res.header))
                    {
                        return;
                    }

                    m_ModalManager.Open<UIModalPassingDataForEmployCheck>(m_EmployCheckModal).
                    Args(m_UserSummary, res.user_summary).
                    Callback((b) =>
                    {
                        if (b)
                        {
                            _doEmploy();
                        }
                    }
                    );
                }
            );
        }
        else
        {
            m_ModalManager.Open<UIModalPassingDataForECheckSimple>(m_EmployCheckSimpleModal).
                    Args(m_UserSummary).
                    Callback((b) =>
                    {
                        if (b)
                        {
                            _doEmploy();
                        }
                    }
                    );
        }



    }

    /// <summary>
    /// Opens the completion modal. A false result jumps to party formation through a scene change;
    /// a true result disables the employ button and its flag.
    /// </summary>
    private void _doEmploy()
    {
        m_ModalManager.Open<UIModalPassingDataForEmployComp>(m_EmployCompModal).
                     Args().
                     Callback((b) =>
                     {
                         if (!b)
                         {
                             // The shortcut order is stored before ChangeScene is called.
                             Global.commParam.ShotCutOrder = ShotCutKind.Party_Formation;
                             MLSceneManager.ChangeScene("Atavar_Tank_Make");

                         }
                         else
                         {
                             m_BtnEmploy.isEnabled = false;
                             m_BtnStateData.m_bBtnEmploy = false;
                         }

                     }
                   );
    }
}
