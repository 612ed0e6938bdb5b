/*
 * A confirmation modal for reviving one character, built the same way as the repair modal. Args
 * fills the name, level, class sprite, face image and an empty HP bar. CloseOk sends the revive
 * request and closes with true only when the response passes the error check. Args must be called
 * first, because it sets user_character_id.
 */
using UnityEngine;

public class LaboModalReviveCheck : UIModalPassingData<bool>
{
	public UILabel m_tx_name;
	public UILabel m_tx_hp;
	public UISlider m_sli_hp;
	public UILabel m_tx_lv;
	public UITexture m_tex_icon;
	public UISprite m_sp_job;
	[Space(5f)]
	public UILabel m_tx_confirm;		// 「ほんとに復活していい？」
	public UILabel m_tx_warning;		// 「一度復活するともう元の状態には戻せません」
	
	private long user_character_id;		// 復活させるキャラのuser_character_id
	
	public LaboModalReviveCheck Args(NR_parts_user_character chara)
	{
		user_character_id = chara.user_character_id;
		m_tx_confirm.text = TextGet.GetText( StringTableKeys.KEY.resurrect_modal_confirm01);
		m_tx_warning.text = TextGet.GetText( StringTableKeys.KEY.resurrect_modal_confirm02);
		// Level and max HP come from AvatarDataUtil's work status for this id, not from fields of
		// chara.
		Battle2AI.AIFightEngine.CHARADATA_AI work = AvatarDataUtil.Instance.GetWorkStatus(chara.user_character_id);
		
		m_tx_name.text = chara.name;
		// HP is shown as 0 out of max, with the slider at 0.
		m_tx_hp.text = "0"+"/"+work.hp_max;
		m_sli_hp.value = 0f;
		m_tx_lv.text = work.level.ToString();
		m_sp_job.spriteName = AppUtility.GetCharaClassImageName(chara.character_class);
		
		// アバターの顔画像設定
		AvatarModelData model_data = null;
		// The face image is looked up by the character id as a string. Without an entry or a
		// photo, the icon is hidden.
		if(AvatarAssemblerAPI.AvatarsDatas.avatars.ContainsKey(chara.user_character_id.ToString()))
		{
			model_data = AvatarAssemblerAPI.AvatarsDatas.avatars[chara.user_character_id.ToString()];
		}
		
		if( model_data != null && model_data.photo != null )
		{
			m_tex_icon.mainTexture = model_data.photo;
			m_tex_icon.enabled = true;
		}else{
			m_tex_icon.enabled = false;
		}
		
		return this;
	}
	
	//OKボタン
	public void CloseOk()
	{
		NReq_labo_revive_character req = new NReq_labo_revive_character();
		req.start(user_character_id, (res) => {
			// Ends the input blocker before the error check, so input is released whatever the
			// response.
			InteractionBlocker.End();
			if(!ErrorCheck.ResponceErrorCheck(res.header, true))
			{
				// ローカルデータ更新
				Global.param.user.SetUserCharacterParam( res.user_character_param);
				returnValue = true;
			}else {
				returnValue = false;
			}
			modal.Close(); 
		});
		InteractionBlocker.Start();
	}
	
	//Cancelボタン
	public void CloseCancel()
	{
		// Cancel closes with false and sends nothing.
		returnValue = false;
		modal.Close();
	}
}
