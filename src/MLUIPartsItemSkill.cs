//----------------------------------------------
// スキルポイントに項目
//----------------------------------------------
using System;
using UnityEngine;


//スキルステータスの一行分クラス
public class MLUIPartsItemSkill : MLMonoBehaviour 
{
	public UISprite			m_sp_icon;		//アイコンスプライト
	public UILabel			m_tx_name;		//名前ラベル
	public UILabel			m_tx_lv;		//レベルラベル
	public UISprite			m_sp_lvmax;		//MAX表示用スプライト
	public UIButton			m_btn;			//ボタン
	private Action<string> 	m_action;		//ボタンコールバック

	//解説
	public string description { get; protected set; }
	
	/// <summary>
	/// Copies the icon, name and level display from the skill param and stores its description.
	/// onClick later hands that description to the callback, so before SetParam runs the callback
	/// receives null.
	/// </summary>
	public void SetParam(BattleSkillParam param)
	{
		m_sp_icon.spriteName = MLIcon.GetSkillIcon(param.category.category);
		m_tx_name.text = param.master.name;
		AppUtility.SetMaxSkill(m_tx_lv,m_sp_lvmax, param.master.skill_id,param.master.level);

		//解説セット
		description = param.master.description;
	}

	[HideInInspector] 
	public void SetAction(Action<string> action)
	{
		// Replaces any earlier callback. A null action makes onClick do nothing.
		m_action = action;
	}
	
	//ボタンイベント
	public void onClick()
	{
		if(m_action != null)
		{
			m_action(description);	
		}
	}
}
