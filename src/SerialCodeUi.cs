/*
 * Serial code panel. Init clears the label each time the panel is shown, and SendCode sends a code
 * to the server and reports the outcome with an alert. The code first passes through
 * AppUtility.GetRemoveBBCodeText. An empty input does nothing, while input that comes back empty
 * from that call shows the enter-code prompt. The response's error code picks the message, and any
 * other code counts as success and reloads MenuScene after the alert.
 */
using UnityEngine;

/// <summary>
/// シリアルコードUIクラス.
/// </summary>
public class SerialCodeUi : ML_UIPanelBase
{
    public ML_PanelManager      m_PanelManager;
    public UIModalManager myModal;
    public UIModalGeneralPurpose generalModal;
    public UILabel label;
    /// <summary>
    /// ステートマシン.
    /// </summary>
    protected SimpleStateMachine m_StateMachine;
    
    // サーバー通信
    private NReq_serialcode_input_serial_code nReq_serialcode_input_serial_code;
	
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
        label.text = string.Empty;
    }

    /// <summary>
    /// 決定ボタンが押されている.
    /// </summary>
    public void SendCode(string code)
    {
        if (string.IsNullOrEmpty(code)) { return; }

        code = AppUtility.GetRemoveBBCodeText(code);
		if (!string.IsNullOrEmpty(code))
		{
			InteractionBlocker.Start();
			MLLoading.Show();
			//問い合わせて正しいか判断する
			if (nReq_serialcode_input_serial_code == null)
			{
				// Created on the first send and reused for later codes.
				nReq_serialcode_input_serial_code = new NReq_serialcode_input_serial_code();
			}
			// Codes 401, 403, 404 and 405 share the wrong-code message, and 402 has its own. Code
			// 406 has messages for Android and iPhone only, so on any other platform it shows no
			// alert.
			nReq_serialcode_input_serial_code.start(code, (NReq_serialcode_input_serial_code.ResponseData res) =>
				{
					// Input blocking and the loading indicator end before the response is
					// examined, on every path.
					InteractionBlocker.End();
					MLLoading.Hide();

					// シリアルコードが使えない
					if (res.header.error_code == 401 ||
						res.header.error_code == 403 ||
						res.header.error_code == 404 ||
						res.header.error_code == 405)
					{
						generalModal.Alert(TextGet.GetText(StringTableKeys.KEY.enter_serial_code_modal_error_wrong));
					}
					else if (res.header.error_code == 402)
					{
						generalModal.Alert(TextGet.GetText(StringTableKeys.KEY.enter_serial_code_modal_error_used));
					}
					else if (res.header.error_code == 406)
					{
						if (Application.platform == RuntimePlatform.Android)
						{
							generalModal.Alert(TextGet.GetText(StringTableKeys.KEY.serialcode_modal_error_android));
						}
						else if (Application.platform == RuntimePlatform.IPhonePlayer)
						{
							generalModal.Alert(TextGet.GetText(StringTableKeys.KEY.serialcode_modal_error_ios));
						}
					}
					else
					{
						// Every error code not matched above lands here, so the success alert
						// shows and MenuScene is loaded when it closes.
						generalModal.Alert(TextGet.GetText(StringTableKeys.KEY.enter_serial_code_modal_done), () => {
							MLSceneManager.ChangeScene("MenuScene");
						});
					}
				}
			);
		}
		else
		{
			generalModal.Alert(TextGet.GetText(StringTableKeys.KEY.enter_serial_code));
		}
    }

	/// <summary>
	/// メニュー画面に戻るボタンが押されている.
	/// </summary>
	public void Back()
	{
		m_PanelManager.PanelChangeByIndex((int)MLMenuPanelManager.Panel_Kind.MenuTopUi, false);
	}
}
