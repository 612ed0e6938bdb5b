/*
 * Fills one row of the topic-item sell list from a NataSellListData entry and passes taps to the
 * owning NetaSellList. Setting copies the name, held count, rarity sprite and icon into the
 * widgets. SetDelegate gives the button a single live click handler that carries this row's
 * m_ListId. OnPartsClick either only refreshes the sell button, or mirrors the toggle onto m_Chack
 * and reports the row.
 */
using UnityEngine;
using UniLinq;

public class MLUINetaParts : MLUIListPartsBase
{
	public UIButton		m_Btn;
	public UIToggle		m_Tgl;
	public UILabel		m_TxNetaName;//TXT_Prince_name
	public UILabel		m_TxHaveNum;//TXT_Prince_number
	public UISprite		m_New;
	public UISprite		m_Icon;
	public UISprite		m_Rarity;
	public UISprite		m_Chack;
	public UISprite		m_SPSlected;

	NetaSellList.NataSellListData m_ListData;


	void Start()
	{
	}

	public void Setting(NetaSellList.NataSellListData i_ListData)
	{
		m_ListData = i_ListData;

		if(null != m_Chack)
		{
			m_Chack.enabled = m_ListData.m_bChack;
		}

		m_TxNetaName.text			= i_ListData.m_UserTool.GetNameForDisplay();
		m_TxHaveNum.text			= i_ListData.m_UserTool.num.ToString();
		m_Rarity.spriteName			= AppUtility.GetRarityImageName((CommonTool.STRENGTH_TYPE)i_ListData.m_MstTool.rarity);
		m_Icon.spriteName			= i_ListData.m_MstTool.icon;
		m_New.enabled				= false;

	}

	public void SetDelegate(NGUIEventDelegate i_NguiDelegate)
	{
		NGUIEventDelegate.Parameter para = new NGUIEventDelegate.Parameter((object)m_ListId);
		i_NguiDelegate.parameters[0] = para;

		m_Btn.onClick.Do((act,index)=>{
			m_Btn.onClick[index]=null;
		});

		m_Btn.onClick.Add(i_NguiDelegate);
	}

	public void OnPartsClick()
	{
		// A nonzero group means single-select radio mode, set by _SetToggleBtn. That mode keeps no
		// m_Chack state, so only the sell button is re-evaluated.
		if(0 != m_Tgl.group)
		{
			m_ListData.m_ListTool.UpdateSellBtn();
			return;
		}

		if(m_Tgl.value)
		{
			m_Chack.enabled = true;
		}
		else
		{
			m_Chack.enabled = false;
		}
		m_ListData.m_ListTool.OnClickElement(m_Tgl , m_Chack , m_ListId);
	}
}
