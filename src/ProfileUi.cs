/*
 * Shows the player's name, title, rank, ID and comment, plus the current team leader's level,
 * class mark and portrait, and lets the player change name, comment and title. Init reads
 * everything from Global.param each time the panel is shown. Each change opens an entry modal
 * through myModal and sends the value with a request object, blocking input and showing loading
 * during the call. On success the response is stored back into Global.param before the label is
 * updated. A title change first runs a check request and then opens the title modal either way.
 */
using UnityEngine;

/// <summary>
/// プロフィールUIクラス.
/// </summary>
public class ProfileUi : ML_UIPanelBase
{
    public ML_PanelManager     m_PanelManager;
    public UIModalManager      myModal;
    public UIModalGeneralPurpose generalModal;
    public UIModal commentEntryModal;
    public UIModal nameEntryModal;
    public UIModal titleEntryModal;
    public UILabel nameLabel;
    public UILabel titleLabel;
    public UILabel rankLabel;
    public UILabel levelLabel;
    public UILabel idLabel;
    public UILabel commentLabel;

    public UITexture texTexture;
    public UISprite  classMarkSprite;

    /// <summary>
    /// ステートマシン.
    /// </summary>
    protected SimpleStateMachine m_StateMachine;

    //APIでサーバーに送る情報
    private NReq_user_set_user_name nReq_user_set_user_name;
    /// <summary>
    /// Each request field stays null until its first use and is then reused for later calls.
    /// </summary>
    private NReq_title_set_title nReq_title_set_title;
    private NReq_user_set_comment nReq_user_set_comment;
    
    /// <summary>
    /// References taken from Global.param in Init. IdCopy reads userData, so it relies on Init
    /// having run; leader and leaderParam are set only when the team is found.
    /// </summary>
    private NR_parts_user userData;
    private NR_parts_user_detail userDeteil;
    private NR_parts_user_param userParam;
    private NR_parts_user_character leader;
    private NR_parts_user_character_param leaderParam;
    private NReq_title_check_title titleCheck;
	
	private void Awake()
	{
		if( m_StateMachine == null )
		{
			m_StateMachine	= new SimpleStateMachine();
		}
		m_StateMachine.Goto(_wait);
	}
	
	private void Update()
	{
		if( m_StateMachine != null )
		{
			m_StateMachine.Update();
		}
	}

	/// <summary>
	/// 画面を表示する時に呼ばれます.
	/// </summary>
	[HideInInspector]
	public override void StartPanel()
	{
		m_StateMachine.Goto(_beforeShowPanel);
		
		base.StartPanel();
	}

	/// <summary>
	/// 画面を非表示にする時に呼ばれます.
	/// </summary>
	[HideInInspector]
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);

        base.ShutPanel();
    }

    protected void _beforeShowPanel(bool i_bFirst)
    {
        Init();
        _endRady();
        m_StateMachine.Goto(_wait);
    }

    protected void _beforeShutPanel(bool i_bFirst)
    {
        _endRady();
        m_StateMachine.Goto(_wait);
    }

    public void Init()
    {
        //データを取得する
        userData = Global.param.user.user;//ユーザー情報
        userDeteil = Global.param.user.user_detail;//ユーザーステータス
        userParam = Global.param.user.user_param;//ユーザーパラメータ
        long team_id = userDeteil.user_team_id;
        NR_parts_user_team team = Global.param.user.GetUserTeamData(team_id);
        // Leader data is filled in only when the team found by user_team_id exists. Otherwise the
        // level, class mark and portrait keep whatever they showed before.
        if (team != null)
        {
            leader = Global.param.user.GetUserCharacterData(team.leader_user_character_id);//リーダーのデータを取得
            leaderParam = Global.param.user.GetUserCharacterParamData(leader.user_character_id);//リーダーの情報
            levelLabel.text = leaderParam.level.ToString();

            // クラス画像.
            classMarkSprite.spriteName = AppUtility.GetCharaClassImageName((MLConstantEnum.CHARACTER_CLASS)leader.character_class);

            // ユーザーキャラ画像.
            AvatarModelData _avatarData = AvatarAssemblerAPI.GetAvatarData(leader.user_character_id);
            // When no assembled avatar exists yet, the leader's data is loaded through
            // AvatarDataUtil and the lookup repeated. The photo from that second result becomes
            // the portrait.
            if (_avatarData == null)
            {
                AvatarDataUtil.Instance.LoadUserData(leader);
                _avatarData = AvatarAssemblerAPI.GetAvatarData(leader.user_character_id);
            }
            texTexture.mainTexture = _avatarData.photo;
        }

        nameLabel.text = userData.name;
        rankLabel.text = userParam.hr.ToString();
        idLabel.text = userData.player_id.ToString();
        commentLabel.text = userDeteil.comment;

        // The title text comes from the master title list keyed by title_id. A missing list or an
        // unknown ID leaves the label empty.
        if (Global.param.master.mst_title_list != null && 
            Global.param.master.mst_title_list.ContainsKey(userDeteil.title_id))
        {
            titleLabel.text = Global.param.master.mst_title_list[userDeteil.title_id].name;
        }
        else
        {
            titleLabel.text = string.Empty;
        }
    }

    public void IdCopy()
    {
        // The alert appears only when the clipboard call reports success; otherwise nothing is
        // shown.
        if (ClipBoard.InputMemoryMessage(userData.player_id.ToString()))
        {
            generalModal.Alert("IDをクリップボードにコピーしました。");
        }
    }

    public void CommentChange()
    {
        myModal.Open<UICommentModal>(commentEntryModal).Args(commentLabel.text).Callback( e => {
            // A null or empty result from the modal sends nothing.
            if (!string.IsNullOrEmpty(e))
            {
                string comment = e;
                //コメントをサーバーに送る
                if (nReq_user_set_comment == null)
                {
                    nReq_user_set_comment = new NReq_user_set_comment();
                }
                InteractionBlocker.Start();
                MLLoading.Show();
                nReq_user_set_comment.start(comment, string.Empty, ( res ) =>
                {
                    MLLoading.Hide();
                    InteractionBlocker.End();
                    // Error code 40 is checked before the general error check. It shows the
                    // change-failed alert and reopens the comment modal when the alert closes, so
                    // the player can try again. Other errors stop at ResponceErrorCheck and leave
                    // the label unchanged.
                    if( res.header.error_code == 40 )
                    {
                        // NGワードエラー処理
                        generalModal.Alert(TextGet.GetText(StringTableKeys.KEY.change_player_comment_modal_failed), () => CommentChange(), UIModalGeneralPurposeFlags.CautionBig);
                        return;
                    }
                    if (ErrorCheck.ResponceErrorCheck(res.header))
                    { return; }
                    // After user_detail is stored, the label is set from the text that was sent,
                    // not from the response.
                    Global.param.user.SetUserDetail(res.user_detail);
                    commentLabel.text = comment;
                });
            }
        });
    }

    public void NameChange()
    {
        myModal.Open<UINameEntryModal>(nameEntryModal).Args(nameLabel.text).Callback( e => {
            if (!string.IsNullOrEmpty(e))
            {
                string playerName = e;
                //ネームをサーバーに送る
                if( nReq_user_set_user_name == null )
                {
                    nReq_user_set_user_name = new NReq_user_set_user_name();
                }
                InteractionBlocker.Start();
                MLLoading.Show();
                nReq_user_set_user_name.start(playerName, ( res ) =>
                {
                    MLLoading.Hide();
                    InteractionBlocker.End();
                    // Same handling as for comments: code 40 reopens the name modal, and on
                    // success the user record in Global.param is replaced from res.user.
                    if( res.header.error_code == 40 )
                    {
                        // NGワードエラー処理
                        generalModal.Alert(TextGet.GetText(StringTableKeys.KEY.change_player_name_modal_failed), () => NameChange(), UIModalGeneralPurposeFlags.CautionBig);
                        return;
                    }
                    if (ErrorCheck.ResponceErrorCheck(res.header))
                    { return; }
                    Global.param.user.SetUser(res.user);
                    nameLabel.text = playerName;
                });
            }
        });
    }

    public void TitleChange()
    {
        //ボタンが押せないようにブロックする
        if( titleCheck == null )
        {
            titleCheck = new NReq_title_check_title();
        }
        InteractionBlocker.Start();
        MLLoading.Show();
        titleCheck.start( ( res ) =>
        {
            MLLoading.Hide();
            InteractionBlocker.End();
            // Any nonzero result shows an alert first and opens the title modal once it closes. A
            // zero result opens the modal at once, so both paths reach OpenTitleChange.
            if( res.result != 0 )
            {
                //期限内ではないと表示
				generalModal.Alert(TextGet.GetText(StringTableKeys.KEY.get_nickname_modal), () =>
					{
						OpenTitleChange();
					});
            }
            else
            {
                //ここに来る場合は期限も大丈夫!!
                OpenTitleChange();
            }
        } );
    }

    private void OpenTitleChange()
    {
        // The modal starts from the title_id stored in Global.param, not from the label text.
        string titleId = Global.param.user.user_detail.title_id;
        myModal.Open<UIUserTitleModal>(titleEntryModal).Args(titleId).Callback( e => {

            if (!string.IsNullOrEmpty(e))
            {
                titleId = e;
                //サーバーに送る
                if (nReq_title_set_title == null)
                {
                    nReq_title_set_title = new NReq_title_set_title();
                }
                InteractionBlocker.Start();
                MLLoading.Show();
                nReq_title_set_title.start(titleId, ( res ) =>
                {
                    MLLoading.Hide();
                    InteractionBlocker.End();
                    if (ErrorCheck.ResponceErrorCheck(res.header))
                    { return; }
                    Global.param.user.SetUserDetail(res.user_detail);
                    // The new label text is taken from the first entry in mst_title_condition_list
                    // whose title_id matches. When none matches, the label keeps its old text.
                    foreach( NR_parts_mst_title_condition title in Global.param.master.mst_title_condition_list.Values)
                    {
                        if( title.title_id.Equals( titleId ))
                        {
                            titleLabel.text = title.name;
                            break;
                        }
                    }
                });
            }
        });
    }

    public void Back()
    {
        m_PanelManager.PanelChangeByIndex((int)MLMenuPanelManager.Panel_Kind.MenuTopUi, false);
    }
}
