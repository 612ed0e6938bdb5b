/*
 * Disables the attached button when the given operator id equals the user's current operator; once
 * Avtive is set false, StateSetting leaves the button untouched.
 */
using UnityEngine;

public class DecideBtnActiveController : MonoBehaviour {
	
	bool m_bActive = true;

	public bool Avtive
	{
		set{ m_bActive = value; }
	}
	
	public void StateSetting( string i_OperatorId )
	{
		var button = GetComponent<UIButton>();
		if( null == button )
			return;	
			
		if( false == m_bActive )
			return;
		
		if( i_OperatorId == Global.param.user.user_detail.operator_id ){
			button.isEnabled = false;
		}
		else{
			button.isEnabled = true;
		}
	}
}
