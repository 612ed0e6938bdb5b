/*
 * Switches hunter office panels without animation. The shared header and footer are shown only on
 * the Top and MonstarTop panels and hidden on every other panel. The previous-panel and top
 * shortcuts go through the same switch, so the header and footer follow them too.
 */
using UnityEngine;

public class MLHOfficePanelManager : ML_PanelManager
{
	// 定数値
	public enum Panel_Kind
	{
		Top,
		Quest,		// ｸｴｽﾄ
		Target,		// 討伐指令
		MonstarTop,
		MonstarWanted,	// 指名手配
		MonstarZako,
		DetailZako,	// ｻｸ詳細
		DetailWanted,	// 指名手配詳細
		RewardOk,		// 報酬
		RewardNone,		// 報酬なし
	}

	// パブリック変数.
	public Panel_Header	m_Header;
	public Panel_Footer	m_Footer;

	/// <summary>
	/// パネル.
	/// </summary>
	public ML_UIPanelBase PanelChangeByIndex(int i_NextPanelIndex)
	{
		// アニメーションはしない.

		// ヘッダーフッターの制御.
		if( i_NextPanelIndex == (int)Panel_Kind.Top || i_NextPanelIndex == (int)Panel_Kind.MonstarTop)
		{
			ShowHeaderFooder();
		}
		else
		{
			// 一覧では表示出ない
			HideHeaderFooder();
		}

		// Passes false to the base overload; per the comment above, this switch does not animate.
		return PanelChangeByIndex(i_NextPanelIndex, false);
	}

	public void PanelChangePrev()
	{
		// Going through this overload with the stored previous index reapplies the header and
		// footer rule on the way back.
		PanelChangeByIndex(m_PreviousIndex);
	}

	public void PanelChangeTop()
	{
		PanelChangeByIndex((int)Panel_Kind.Top);
	}


	////
	//  ヘッダーフッター
	////
	public	void	ShowHeaderFooder()
	{
		// The completion action is assigned before StartPanel so it is already in place when the
		// panel runs.
		m_Header.m_compAction = _showOderComp;
		m_Header.StartPanel();

		m_Footer.m_compAction = _showOderComp;
		m_Footer.StartPanel();
	}

	public	void	HideHeaderFooder()
	{
		m_Header.m_compAction = _hideOderComp;
		m_Header.ShutPanel();

		m_Footer.m_compAction = _hideOderComp;
		m_Footer.ShutPanel();
	}

	//////
	// フッター
	//////
	[HideInInspector]
	public	void		SetFotterSceneState( Panel_Footer.SCENE i_SceneState )
	{
		m_Footer.SetSceneState( i_SceneState );
	}
}
