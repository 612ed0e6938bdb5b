/*
 * Plays a voice clip through AudioManager and fires the end callback once playback stops on its
 * own or a touch or left click cuts it short.
 */
using UnityEngine;

public class CharaVoicePlayer : MonoBehaviour
{
	public enum CallBackType
	{
		Once,
		Save,
	}

	System.Action m_EndCallBack = null;
	bool m_bPlay = false;
	CallBackType m_CallBackType = CallBackType.Once;

	public System.Action EndCallBack
	{
		set{ m_EndCallBack = value; }
	}
	
	public void Initialize( CallBackType i_CallBackTyep, System.Action i_EndCallBack )
	{
		m_EndCallBack	 = i_EndCallBack;
		m_CallBackType = i_CallBackTyep;
	}

	private void Update()
	{
		if( false == m_bPlay ){
			return;
		}
		

		if( 0 < Input.touchCount || true == Input.GetMouseButton( 0 ) )
		{
			// Cleared before the callback so a callback that calls PlayVoice again keeps the
			// player running.
			m_bPlay = false;
			AudioManager.StopVoice();
			
			if( null != m_EndCallBack )
				m_EndCallBack();
			return;
		}

		if( false == AudioManager.IsPlayVoice() )
		{
			m_bPlay = false;

			if( null != m_EndCallBack )
				m_EndCallBack();
		}

	}

	public void PlayVoice( string i_Id )
	{
		m_bPlay  = true;
		AudioManager.PlayVoice( i_Id, true );
	}
}
