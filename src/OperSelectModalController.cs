/*
 * Opens the operator selection modal and, when the player confirms, plays a character line before
 * reporting true to the caller; cancelling reports false at once. With a tool id other than -1 it
 * first plays the outgoing operator's line, then chains the incoming operator's line by replacing
 * CharaVoicePlayer's end callback from inside that callback. Input is blocked for the whole voice
 * sequence and released only in the final callback.
 */
using UnityEngine;

// オペレーター選択結果を通知するクラス
public class OperSelectModalController : MonoBehaviour
{
	string m_OperId = string.Empty;
	long m_UserToolId = -1;
	System.Action<bool> m_CallBack = null;
	public UIModalManager m_ModalManager;
	public CharaVoicePlayer m_CharaVoicePlayer;
	public UIModalPassingDataForSelectOper		m_ModalSelectOper;
	private string m_BufferOperId = string.Empty;

	public void Open( string i_OperId, System.Action<bool> i_CallBack, long i_UserToolId = -1 )
	{
		if( null == m_ModalManager )
		{
			m_ModalManager = UIModalManager.FindObjectOfType<UIModalManager>();
		}
		
		m_OperId	 = i_OperId;
		m_UserToolId = i_UserToolId;
		m_CallBack	 = i_CallBack;

		if( -1 != m_UserToolId ){
			// Captured before the modal opens so the outgoing line uses the operator that was
			// current at that moment.
			m_BufferOperId = Global.param.user.user_detail.operator_id;
		}

		// モーダルオープン
		m_ModalManager.Open<UIModalPassingDataForSelectOper>( m_ModalSelectOper ).Args( m_OperId, m_UserToolId ).Callback(
			( ModalSelectOperator.SelectResult res ) =>
			{
				if( res == ModalSelectOperator.SelectResult.Select )
				{
					if( -1 != m_UserToolId )
					{
						// キャラ一言ボイス
						m_CharaVoicePlayer.EndCallBack = () => {
							// Swapped in before PlayVoice so the second voice's end runs this
							// final step rather than this outer callback again.
							m_CharaVoicePlayer.EndCallBack = () => {
								InteractionBlocker.EndForNested( InteractionBlocker.Type.Default );
								
								m_CallBack( true );
							};

							// 一言
							LinesSelecter getliensIn = new LinesSelecter();
							getliensIn.SelectLines( MLConstantEnum.SERIF.CHANGE_OPR_IN, m_OperId );
							m_CharaVoicePlayer.PlayVoice( null == getliensIn.MstSerif ? null : getliensIn.MstSerif.voice_file );
							
						};

						// 一言
						LinesSelecter getliens = new LinesSelecter();
						getliens.SelectLines( MLConstantEnum.SERIF.CHANGE_OPR_OUT, m_BufferOperId );
						
						InteractionBlocker.StartForNested( InteractionBlocker.Type.Default );
						m_CharaVoicePlayer.PlayVoice( null == getliens.MstSerif ? null : getliens.MstSerif.voice_file );
					}
					else
					{
						// キャラ一言ボイス
						m_CharaVoicePlayer.EndCallBack = () => {
							InteractionBlocker.EndForNested( InteractionBlocker.Type.Default );
							
							m_CallBack( true );
						};
						// 一言
						LinesSelecter getliens = new LinesSelecter();
						getliens.SelectLines( MLConstantEnum.SERIF.CHANGE_OPR_IN, m_OperId );
						
						InteractionBlocker.StartForNested( InteractionBlocker.Type.Default );
						m_CharaVoicePlayer.PlayVoice( null == getliens.MstSerif ? null : getliens.MstSerif.voice_file );
					}
				}
				else
				{
					m_CallBack( false );
				}
			}
		);
	}
}
