/*
 * Renders one mailbox row from a user mail record: relative send time, title, a fixed sender
 * label, lock and new badges, present icons and an envelope sprite. SetDelegate clears the
 * button's click handlers and adds one whose first parameter is this row's list id.
 */
using UnityEngine;

public class MLUIMailBoxParts : MLUIListPartsBase
{
	public UIButton m_OpenBtn;
	public UISprite m_Icon;
	public UISprite m_Lock;
	public UISprite m_New;
	public UISprite m_PresentOn;
	public UISprite m_PresentOff;
	public UILabel m_Date;
	public UILabel m_TitleInfo;
	public UILabel m_From;

	void Start()
	{

	}

	readonly string m_UnOpenSprite = "iMail01";
	readonly string m_OpenSprite = "iMail02";

	public void Setting(NR_parts_user_mail i_UserMail,bool i_IsNew)
	{
		// send_date must be a string DateTime.Parse accepts, or this throws.
		m_Date.text = AppUtility.GetTimeStringByNowTime(System.DateTime.Parse(i_UserMail.send_date));
		m_TitleInfo.text = i_UserMail.title;

        m_From.text = "運営より";

		
		if (i_UserMail.is_protect == 0)
		{
			m_Lock.enabled = false;	
		}
		else
		{
			m_Lock.enabled = true;
		}

		if (i_IsNew)
		{
			m_New.enabled = true;
		}
		else
		{
			m_New.enabled = false;
		}

		// Without item JSON both present icons are hidden by alpha. Otherwise a status below 2
		// enables PresentOn and a status of 2 or more enables PresentOff.
		if (i_UserMail.item_json == null || string.Empty == i_UserMail.item_json)
		{
			m_PresentOn.alpha = 0.0f;
			m_PresentOff.alpha = 0.0f;
		}
		else
		{
			m_PresentOn.alpha = 1.0f;
			m_PresentOff.alpha = 1.0f;
			
			if (i_UserMail.status < 2)
			{
				m_PresentOn.enabled = true;
				m_PresentOff.enabled = false;
			}
			else
			{
				m_PresentOn.enabled = false;
				m_PresentOff.enabled = true;
			}
		}

		// A status of 1 or more picks the opened sprite, so a status-1 mail with items shows as
		// opened while still showing PresentOn.
		if (i_UserMail.status >= 1)
		{
			m_Icon.spriteName = m_OpenSprite;
		}
		else
		{
			m_Icon.spriteName = m_UnOpenSprite;
		}

	}

	public void SetDelegate( NGUIEventDelegate i_NguiDelegate)
	{
		var param = new NGUIEventDelegate.Parameter(m_ListId);
		i_NguiDelegate.parameters[0] = param;

		m_OpenBtn.onClick.Clear();
		m_OpenBtn.onClick.Add(i_NguiDelegate);
	}
}
