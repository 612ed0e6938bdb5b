/*
 * Builds a scrolling list of area buttons from a map response, with one list entry per user map,
 * and turns a button press into a move to the map scene. Initialize fills the list data, rebuilds
 * the materials and calls UpdateList, which binds each material to its entry and hooks the
 * texture-load and click callbacks. Each finished texture load raises a counter, and the
 * load-complete callback fires once the counter reaches the entry count. A click stores the list
 * id. Outside the tutorial it may send a user-check request, then fades out and changes scene.
 * During the tutorial, TutorialAreaBtnPush replays the stored id instead.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class AreaBtnList : MLUIListTool
{
	private SimpleFadeObject m_SimpleFadeObject = null;

	private NReq_map_get_map.ResponseData m_ResGetMap = null;
	private SimpleStateMachine m_StateMachine = new SimpleStateMachine();
	private System.Action m_LoadCompCB = null;
	/// <summary>
	/// Counts _textureLoadEnd calls since the last Initialize and is compared with the entry count
	/// to decide when all textures are loaded.
	/// </summary>
	private int m_TextureLoadCount = 0;
	/// <summary>
	/// Last clicked list id. It is stored even during the tutorial so that TutorialAreaBtnPush can
	/// act on it later.
	/// </summary>
	private int m_ListId = 0;

	// Use this for initialization
	private void Awake()
	{
		m_StateMachine.Goto(_wait);
	}

	// Update is called once per frame
	private void Update()
	{
		if (null != m_StateMachine)
		{
			m_StateMachine.Update();
		}
	}

	private void _wait(bool i_bFirst)
	{
	}

	public void Initialize(NReq_map_get_map.ResponseData i_ResGetMap, Action i_LoadCompCB, SimpleFadeObject i_SimpleFadeObject)
	{
		m_SimpleFadeObject = i_SimpleFadeObject;
		m_LoadCompCB = i_LoadCompCB;
		m_ResGetMap = i_ResGetMap;
		// Reset before UpdateList starts new loads so that completion counting begins from zero
		// for the new entries.
		m_TextureLoadCount = 0;
		// リストデータの作成
		_createListData(i_ResGetMap);
		// マテリアルの削除
		DeleteAllMaterials();
		// マテリアルの生成
		CreateMaterials(m_ListData.Count);
		// リストの更新
		UpdateList();
	}

	/// <summary>
	/// リストの更新
	/// </summary>
	public override void UpdateList()
	{
		if (null == m_Materials)
		{
			return;
		}

		m_Materials.Do((material, index) =>
			{
				// マテリアルはリストの個数分生成するのでList未満の場合のみ処理
				if (index < m_ListData.Count)
				{
					// リストの個数が増えている可能性を考慮してアクティブする
					material.SetActive(true);
					MLUIAreaBtnParts areaBtnParts = material.GetComponent<MLUIAreaBtnParts>();
					if (null != areaBtnParts)
					{	
						areaBtnParts.m_ListId = index;
						// エリアエリアボタン用のリストに置き換え
						AreaBtnListData listData = m_ListData[index] as AreaBtnListData;
						if (null != listData)
						{
							areaBtnParts.Setting(listData.m_UserMap, _textureLoadEnd);
						}
						
						// The delegate is bound by method name as a string, so renaming
						// _onAreaBtnClick silently breaks the click.
						NGUIEventDelegate del = new NGUIEventDelegate(this, "_onAreaBtnClick");
						areaBtnParts.SetDelegate(del);
					}
				}
				else
				{
					material.SetActive(false);
				}
			}
		);

		GetComponent<UIGrid>().Reposition();
		m_ScrollView.ResetPosition();
	}

	/// <summary>
	/// リストデータの作成
	/// </summary>
	private void _createListData(NReq_map_get_map.ResponseData i_ResGetMap)
	{
		m_ListData = new List<MLUIListTool.ListDataBase>();

		i_ResGetMap.user_map.Do((userMap, index) =>
		{
			AreaBtnListData listData = new AreaBtnListData();
			listData.m_UserMap = userMap;
			m_ListData.Add(listData);
		});
	}

	/// <summary>
	/// テクスチャの読み込み終了
	/// </summary>
	private void _textureLoadEnd()
	{
		m_TextureLoadCount++;
		
		// Uses >=, so with 3 entries the callback fires on the third call and again on any later
		// call before the next Initialize.
		if (m_TextureLoadCount >= m_ListData.Count)
		{
			if (null != m_LoadCompCB)
			{
				m_LoadCompCB();
			}
		}
	}

	public class AreaBtnListData : MLUIListTool.ListDataBase
	{
		public NR_parts_user_map m_UserMap = null;

		public override void Destory()
		{
			m_UserMap = null;
			base.Destory();
		}
	}

	private void _onAreaBtnClick(int i_ListID)
	{
		m_ListId = i_ListID;

		if (MLTutorialManager.bTutorial)
			return;

		_onAreaBtnClickProcess(i_ListID);
	}

	private void _gotoMapScene(int i_ListID)
	{
		// Blocks input for the fade. The block ends inside the fade-out callback, just before the
		// loading screen is shown.
		InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);

		m_SimpleFadeObject.FadeOutStart(()=>
		{
			InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);

			MLExLoading.ShowWithTips(false);	// ここからロード画面なので表示しておく。
			AreaBtnListData listData = m_ListData[i_ListID] as AreaBtnListData;

			Global.commParam.m_SelectedUserMap = listData.m_UserMap;
			DungeonInfo.m_MapStartMode = Battle2.STARTMODE.NORMAL;
			MLSceneManager.ChangeScene("MapScene", null);
		});
	}

	private void _onAreaBtnClickProcess(int i_ListID)
	{
		AreaBtnListData listData = m_ListData[i_ListID] as AreaBtnListData;

		// An is_check of zero or less sends a user-check request first, and the scene change waits
		// for a response that passes the error check. Otherwise the map scene opens at once.
		if (0 >= listData.m_UserMap.is_check)
		{
			InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);

			NReq_user_check reqUserCheck = new NReq_user_check();
			reqUserCheck.start(listData.m_UserMap.map_id, null, null, null, null, null, null, null, null,
				(NReq_user_check.ResponseData res) =>
				{
					if (!ErrorCheck.ResponceErrorCheck(res.header, true))
					{
						InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
						_gotoMapScene(i_ListID);
					}
				});
		}
		else
		{
			_gotoMapScene(i_ListID);
		}
	}

	public UIButton GetBtnForTutorial()
	{
		UIButton btn = null;
		
		m_Materials.Do((mat, index) =>
		               {
			AreaBtnListData listData = this.m_ListData[index] as AreaBtnListData;
			// Only the entry whose map id is "MP_0000" supplies the button. If no entry matches,
			// the result is null.
			if ("MP_0000" == listData.m_UserMap.map_id)
			{
				MLUIAreaBtnParts areaBtnParts = mat.GetComponent<MLUIAreaBtnParts>();
				if (null != areaBtnParts)
				{
					btn = areaBtnParts.m_BtnArea;
				}
			}
		});

		return btn;
	}

	public void TutorialAreaBtnPush()
	{
		if (!MLTutorialManager.bTutorial)
			return;

		_onAreaBtnClickProcess(m_ListId);
	}
}
