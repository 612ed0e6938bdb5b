/*
 * Runs a confirmation dialog for cancelling a quest. Args shows the quest's progress against its
 * target count. OK sends the cancel request and returns the updated quest, or null on error;
 * Cancel returns null. A second class passes quest detail data back and clears its quest id on
 * cancel.
 */
using UnityEngine;


public class ModalThrowQuestCheck : UIModalPassingData<NR_parts_user_quest>
{
	public UILabel m_tx_title;
	public UILabel m_tx_num;
	public UILabel m_tx_msg;
	private NR_parts_user_quest m_user_quest;

	//----------------------------------------------------------------
	//----------------------------------------------------------------

	public ModalThrowQuestCheck Args( NR_parts_user_quest user_quest)
	{
		m_user_quest = user_quest;

		NR_parts_mst_quest quest	= user_quest.master_data;
		m_tx_title.text				= quest.progress_description;
		// For example, progress 3 on a quest needing 10 shows "3/10".
		m_tx_num.text				= user_quest.progress + "/" + quest.num;
		
		m_tx_msg.text = TextGet.GetText( StringTableKeys.KEY.office_quest_modal_cancel_confirm );

		return this;
	}

	public void CloseOk()
	{
		NReq_hunteroffice_cancel_quest req = new NReq_hunteroffice_cancel_quest();
		req.start( m_user_quest.user_quest_id, (NReq_hunteroffice_cancel_quest.ResponseData res) => 
		{
			InteractionBlocker.End();
			// A false result from ResponceErrorCheck is the success branch; the returned quest is
			// then written into the user's quest list.
			if( !ErrorCheck.ResponceErrorCheck(res.header, true) ) // エラーチェック
			{
				// 成功時
				NR_parts_user_quest[] user_quest ={ res.user_quest };
				Global.param.user.SetUserQuestList( user_quest );
				returnValue = res.user_quest; // 戻り値をセット
			}
			else
			{
				// 失敗時
				returnValue = null; // 戻り値をセット
			}
			// Closes on both branches, so the caller gets either the updated quest or null.
			modal.Close(); // ﾓｰﾀﾞﾙを閉じてｺｰﾙﾊﾞｯｸを呼ぶ
		});
		// Input is blocked while the request runs and released at the top of the response
		// callback.
		InteractionBlocker.Start();
	}

	public void CloseCancel()
	{
		returnValue = null; // 戻り値をセット
		modal.Close();
	}
}

public class UIModalPassingDataForQuestDetail : UIModalPassingData<ModalQuestDetail.PassingData>
{ 
	public ModalQuestDetail modalQuestDetail;

	/// <summary> 送られてきたﾃﾞｰﾀを置き換え </summary>
	public ModalQuestDetail.PassingData ret{ set{ returnValue = value; } }

	public void CloseOk()
	{ 
		modal.Close();
	}

	public void CloseCancel()
	{
		// Cancel keeps the returned data object but sets its quest id to 0.
		returnValue.m_user_quset_id = 0;
		modal.Close();
	}
}
