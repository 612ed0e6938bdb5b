/*
 * Handles the back button: returns to the previous scene or panel, passing along optional extra
 * data and running a one-shot action first. Awake finds the panel manager and scene base in the
 * scene. Each back method hands m_ExData to the destination, runs and clears m_Action, then
 * switches.
 */
using UnityEngine;

/// <summary>
/// 現在アクティブになっているScene or Panelを消して、1つ戻る
/// </summary>
public class MLUIActiveBack : MonoBehaviour
{
	public object m_ExData
	{
		get;
		set;
	}

	public System.Action m_Action { private get; set; }

	private MLPanelManagerWithHF m_PanelMnager;
	private MLSceneBase m_SceneBase;

	// Use this for initialization
	void Awake () 
	{
		m_ExData = null;
		m_PanelMnager = FindObjectOfType<MLPanelManagerWithHF>();
		m_SceneBase = FindObjectOfType<MLSceneBase>();
	}
	void Start () 
	{
	}
	
	/// <summary>
	/// 一つ前のシーンに戻る
	/// </summary>
	public void BackLastScene()
	{
		if (m_ExData != null)
		{
			// For scene changes, the data travels through a global because the current objects are
			// replaced.
			Global.commParam.activeBackBtnExData = m_ExData;
			m_ExData = null;
		}

		if (m_Action != null)
		{
			m_Action();
			// Both the data and the action are cleared after use, so they apply to a single back
			// press.
			m_Action = null;
		}

		MLSceneManager.ChangeScene(m_SceneBase.GetPreviousScene());
	}

	/// <summary>
	/// 一つ前のパネルに戻る
	/// </summary>
	public void BackLastPanel()
	{
		if (m_ExData != null)
		{
			// Gives the data to the panel at m_PreviousIndex, the same panel that
			// PanelChangeByIndex switches to below.
			m_PanelMnager.GetPanel(m_PanelMnager.m_PreviousIndex).m_ExData = m_ExData;
			m_ExData = null;
		}

		if (m_Action != null)
		{
			m_Action();
			m_Action = null;
		}

		m_PanelMnager.PanelChangeByIndex(m_PanelMnager.m_PreviousIndex, false);
	}


	void OnDestroy()
	{
		m_ExData = null;
		m_Action = null;
		m_PanelMnager = null;
		m_SceneBase = null;
	}



}
