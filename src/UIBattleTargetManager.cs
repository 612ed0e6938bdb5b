/*
 * Shows one target-info panel copied from a prefab, fills it according to whether the parameter is
 * a skill, tool or shell, and fades it in. Close runs when called directly or when the panel's
 * cancel is clicked. It fades the panel out, then removes the handler, destroys the copy and runs
 * the action that was given to Open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIBattleTargetManager : MLMonoBehaviour
{
	[Header("Prefab")]
	public BattlePartsTargetItem m_prefab_target;

	private GameObject m_obj_copy;
	private Action m_action;

	/// <summary>
	/// This is static, so every manager shares one fade time, in seconds.
	/// </summary>
	public static Single TweenAlphaDuration = 0.15f;

	// ----------------------------------------------------
	// MLMonoBehavior override

	protected override void _Start()
	{
		
	}
	
	protected override void _Update(float i_deltaTime)
	{
		
	}

	public void Open(object param, Action action)
	{
		m_obj_copy = NGUITools.AddChild(gameObject, m_prefab_target.gameObject);
		m_action = action;
		
		BattlePartsTargetItem item = m_obj_copy.GetComponent<BattlePartsTargetItem>();
		NGUIEventDelegate.Add(item.onClickCancel, new NGUIEventDelegate.Callback(Close));
		if (param is BattleSkillParam) {
			item.SetSkill(param as BattleSkillParam);
		}
		else if (param is BattleToolParam) {
			item.SetTool(param as BattleToolParam);
		}
		else if (param is BattleTankShellParam) {
			item.SetShell(param as BattleTankShellParam);
		}
		TweenAlpha.Begin(m_obj_copy, TweenAlphaDuration, 1.0f);
	}

	public void Close()
	{
		// Returns when nothing is open or when an earlier fade has already destroyed the copy.
		if (m_obj_copy == null) {
			return;
		}
		
		UITweener tweener = TweenAlpha.Begin(m_obj_copy, TweenAlphaDuration, 0);
		tweener.AddOnFinished(new NGUIEventDelegate.Callback(delegate() {
			BattlePartsTargetItem item = m_obj_copy.GetComponent<BattlePartsTargetItem>();
			if (NGUIEventDelegate.IsValid(item.onClickCancel)) {
				NGUIEventDelegate.Remove(item.onClickCancel, new NGUIEventDelegate.Callback(Close));
			}
			Destroy(m_obj_copy);
			m_obj_copy = null;
			
			if(m_action != null) {
				m_action.Invoke();
			}
		}));
	}
}
