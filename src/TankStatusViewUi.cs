/*
 * Shows one tank's status screen. A small state machine drives the work, and StartPanel and
 * ShutPanel switch it. On open, the type of m_ExData picks the path. A PartyPanalViewData leads to
 * Init, which builds myParam, fills the labels, LP marks and status numbers, and then loads the 3D
 * model asynchronously. A bool leads to a reload of the model after the color panel. modelLoadEnd
 * either clones the model or borrows it and records which in modelCopyFlg. Every exit path reads
 * that flag to destroy or return the model. Renaming goes to the server, and the cached user tank
 * is updated from the reply.
 */
using UnityEngine;
using System.Collections.Generic;
using static Battle2AI.AIFightEngine;

public class TankStatusViewUi : StatusUiBase 
{
	/// <summary>Party panels this screen opens (MLPartyPanelManager.Panel_Kind).</summary>
	enum PanelType
	{
		/// <summary>
		/// Each value reuses the panel manager's Panel_Kind number, so casting to int addresses the
		/// matching panel in GetPanel, ShowPanel and PanelChangeByIndex.
		/// </summary>
		PTYmodelView = (int)MLPartyPanelManager.Panel_Kind.ModelViewUi,
		PTYcolorChange = (int)MLPartyPanelManager.Panel_Kind.TankColorChangeUi,
		PTYtankEquipSet = (int)MLPartyPanelManager.Panel_Kind.TankEquipChangeUi,
		PTYtankskils = (int)MLPartyPanelManager.Panel_Kind.TankSkillUi,
	}

	// **************************************************
	// シリアライズ宣言
	//
	public GameObject		nameEntryButtonObj;			// 名前変更ボタンオブジェクト
	public GameObject		colorChangeButtonObj;		// チェンジカラーボタンオブジェクト
	public UIModal			lpRexoveryModal;			// LPリカバリーモーダル
	public UIModal			nameEntryModal;				// 名前変更モーダル
	public UILabel			nameLabel;					// タンク名ラベル
	public UILabel			chassiseLabel;				// ボディーラベル
	public GameObject		badStatus;					// BADステータス表示オブジェクト
	/// <summary>
	/// This is not set in the inspector. Init takes it from badStatus, so StatusViewInit needs Init
	/// to have run first.
	/// </summary>
	private UISprite		badStatusIcon;				// BADステータスアイコン
	public GameObject		deadStatus;					// 戦闘不能表示オブジェクト
	public GameObject		noneLpStatus;			// 大破表示オブジェクト
	public EquipParamView	statusView;					// ステータス表示UI
	public UIButton			lpRexoveryButton;			// LPリカバリーボタン
	public UISprite[]		lpSprites;					// LP表示
	// **************************************************
	// メンバー宣言
	//
	private TankDataUtil					util;			// タンク系ユーティリティー
	private TankDataIndex					tankIndex;		// タンクデータインデックス
	private TankModelData					myTank;			// 対象タンクデータ
	/// <summary>
	/// This is a new object filled by copy() from the tank's cached user data. Rider stats and LP
	/// recovery results are applied to this instance, not to the cache object.
	/// </summary>
	private CHARADATA_AI					myParam;       // 編集後の構築データ受け渡し
	private LpRexoveryData					myLpData;		// 編集後のリカバリーデータ受け渡し
	/// <summary>
	/// Init sets this to the length of lpSprites, and LpViewInit loops up to it.
	/// </summary>
	private int								lpSpritesLength;
	private UIModalGeneralPurpose			generalModal;	// ジェネラルモーダル
	private NReq_organizetank_rename_tank	reqRename;		// 名前を編集

	//モデルがコピーされたかどうか
	private bool							modelCopyFlg;

	// **************************************************
	// モノビヘイビア関数
	//
	void Awake()
	{
		// The machine is created only once. It waits in _wait until StartPanel or ShutPanel moves
		// it on.
		if (null == m_StateMachine)
		{
			m_StateMachine = new SimpleStateMachine();
		}
		
		m_StateMachine.Goto(_wait);
	}
	// 更新
	void Update()
	{
		if (null != m_StateMachine)
		{
			// Each frame runs the current state. The show and shut states do their work and then
			// return to _wait.
			m_StateMachine.Update();
		}
	}
	// **************************************************
	// UIパネル共通イベント
	//
	/// <summary>
	/// 表示された瞬間に呼び出される。
	/// </summary>
	[HideInInspector]
	public override void StartPanel()
	{
		m_StateMachine.Goto(_beforeShowPanel);
		base.StartPanel();
	}
	/// <summary>
	/// 非表示する前に呼び出される。
	/// </summary>
	[HideInInspector]
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);
		base.ShutPanel();
	}
	
	// **************************************************
	// ステート処理
	//
	protected void _beforeShowPanel(bool i_bFirst)
	{
		// A PartyPanalViewData means a fresh open. A bool means a return from the color change
		// panel. Anything else, including null, only runs _endRady.
		if (null != m_ExData 
			&& m_ExData is PartyPanalViewData)
		{
			myViewData = (PartyPanalViewData)m_ExData;
			Init();
		}
		//色変限界
		else if (null != m_ExData
			&& m_ExData is bool)
		{
			// CangeColorEnd ignores the bool's value. It only reloads the model that ChangeColor
			// released.
			CangeColorEnd((bool)m_ExData);
			_endRady();
		}
		else
		{
			_endRady();
		}
		
		// The ModelViewUi component is looked up on the first show and reused afterwards.
		if (null == modelViewUi)
		{
			modelViewUi = modelViewersObject.GetComponent<ModelViewUi>();
		}
		modelViewUi.BgView(UIBgManager.BgKind.bg00_statusTank01);
		
		m_StateMachine.Goto(_wait);
	}
	protected void _beforeShutPanel(bool i_bFirst)
	{
		_endRady();
		m_StateMachine.Goto(_wait);
	}
	
	// **************************************************
	// メソッド
	//
	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		//モデルの生成
		string	myId = myViewData.id;
		
		//メンバーデータを初期化
		if (null == util)
		{
			// A null util marks the first Init, so these lookups run once per instance.
			util = TankDataUtil.Instance;
			tankIndex = TankAssemblerAPI.TankDatas;
			badStatusIcon = badStatus.GetComponent<UISprite>();
		}
		
		//モーダルインスタンスの取得
		if (null == myModal)
		{
			myModal = util.ModalInstance;
		};
		
		//パラメータ受け渡し
		if (!string.IsNullOrEmpty(myId)
			&& tankIndex.tanks.ContainsKey(myId))
		{
			// If the id is empty or not in the index, myTank keeps whatever it held before.
			myTank = tankIndex.tanks[myId];
		}
		
		dungionNowFlg = myViewData.dunginNow;
		
		myParam = new CHARADATA_AI();
		myParam.copy(myTank.tankParam.userDataCache);
		
		//ユーザーデータの取得
		NR_parts_user_tank	myUserTank = Global.param.user.GetUserTankData(myParam.id, true);
		
		//ライダーついていたら
		if(!string.IsNullOrEmpty(myViewData.rideId))
		{			
			// With a rider, the rider's stats are added onto myParam and the first weapon is
			// chosen using the rider data. Without one, the weapon is chosen from the tank alone.
			CHARADATA_AI rideData = AvatarAssemblerAPI.GetAvatarData(myViewData.rideId).avatarParam.userDataCache;
			//ステータスのアタッチ
			util.AddStatus(myParam, rideData);
			//ファストウエポンの置き換え
			util.SelectFastweapon(myParam, myUserTank, true, rideData);
		}
		//ついていないなら
		else
		{
			util.SelectFastweapon(myParam, myUserTank, false, null);
		}
		
		//名前をセット
		nameLabel.text = myUserTank.name;
		
		//ボディー名をセット
		NR_parts_user_tank_base	myUserBaseData = Global.param.user.GetUserTankBaseData(
			myUserTank.user_chassis_id, true);
		chassiseLabel.text = myUserBaseData.master_data.name;
		
		//配列長を取得
		lpSpritesLength = lpSprites.Length;
		
		//編集権限の制御
		nameEntryButtonObj.SetActive(!dungionNowFlg 
			&& null != myUserTank 
			&& string.IsNullOrEmpty(myUserTank.rental_tank_id));
		// Rename and color change are only offered outside a dungeon and for a tank with no
		// rental_tank_id. The LP recovery button below checks the rental id alone.
		colorChangeButtonObj.SetActive(!dungionNowFlg 
			&& null != myUserTank 
			&& string.IsNullOrEmpty(myUserTank.rental_tank_id));
		// LP marks and status numbers come from myParam before the model load starts, so they are
		// already shown while the model loads.
		LpViewInit();
		lpRexoveryButton.isEnabled = string.IsNullOrEmpty(myUserTank.rental_tank_id);
		StatusViewInit();
		
		// Input blocking and the loading indicator start here. Both are released only inside the
		// LoadData callback, after modelLoadEnd has shown the model.
		InteractionBlocker.Start();
		MLLoading.Show(false);
		
		PartyLoadAPI.Procession(()=> {
			
			//タンクのモデルデータを取得
			TankAssemblerAPI.LoadData(myId, (GameObject e)=>{
				modelLoadEnd(e);
				
				MLLoading.Hide(false);
				InteractionBlocker.End();
				
				// For a fresh open, _endRady runs only after the model is in place.
				_endRady();
			}, false);
		}, this);
	}
	
	/// <summary>
	/// モデルのロードエンドを受け取る
	/// </summary>
	/// <param name="obj">モデルデータ</param>
	private void modelLoadEnd(GameObject obj)
	{
		//モデルを使用しているパネルがあるかどうか
		if (TankAssemblerAPI.IsUse(obj))
		{
			//使用されているなら複製する
			myModel = (GameObject)Object.Instantiate(obj);
			// A model another panel is using is cloned, so this screen owns the clone and must
			// Destroy it. modelCopyFlg tells the release code which path applies.
			modelCopyFlg = true;
		}
		//使用していないので、そのまま使う
		else
		{
			// An unused model is borrowed as it is, set to the standing frame, and later handed
			// back with ReturnModel.
			myModel = obj;
			//タンクの立ちフレームに変更する
			TankAssemblerAPI.PlayMoveAnimation(myTank.tankParam.l_id, 0);
			modelCopyFlg = false;
		}
		//モデルデータを有効にする
		myModel.SetActive(true);
		
		// Inside a dungeon the camera uses D_TANK_CENTER instead of TANK_CENTER.
		if (myViewData.dunginNow)
		{
			modelViewData = new ModelViewData(myModel.transform,
				false, ModelViewData.VIEW_POINT.D_TANK_CENTER);
		}
		else
		{
			modelViewData = new ModelViewData(myModel.transform,
				false, ModelViewData.VIEW_POINT.TANK_CENTER);
		}
		
		modelViewData.objPointInit = true;
		
		// The view data is put on the model view panel's m_ExData before that panel is shown.
		modelView = m_PanelManager.GetPanel((int)PanelType.PTYmodelView);
		modelView.m_ExData = modelViewData;
		
		m_PanelManager.ShowPanel((int)PanelType.PTYmodelView, false);
	}
	
	// **************************************************
	// ボタンイベント
	//
	/// <summary>
	/// 戻る
	/// </summary>
	public override void Back()
	{
		// The model is released the same way it was obtained: a clone is destroyed and a borrowed
		// one is returned. ChangeColor, ViewEquip and ViewSkils repeat this release.
		if (modelCopyFlg)
		{
			Object.Destroy(myModel);
		}
		else
		{
			TankAssemblerAPI.ReturnModel(myModel);
		}
		
		myModel = null;
		
		HideModel();
		modelViewUi.EndView(true);
		modelViewData = null;
		
		//親クラスの戻る実行
		base.Back();
	}
	/// <summary>
	/// リカバリーへ
	/// </summary>
	public void ClickLpRexovery()
	{
		// The recovery modal receives the current myParam, and LpRexoveryFinish takes the result
		// back.
		myLpData = new LpRexoveryData(myParam, true);
		myModal.Open<UiLpRexoveryModal>(lpRexoveryModal).Args(myLpData).Callback(LpRexoveryFinish);
	}
	private void LpRexoveryFinish(LpRexoveryData value)
	{
		// Only a NomalEnd result replaces myParam and redraws the LP and status. A null value or
		// any other code leaves the screen unchanged.
		if (null != value && LpRexoveryData.LP_RECOVERY_CODE.NomalEnd.Equals(value.returnCode))
		{
			myParam = value.myParam;
			LpViewInit();
			
			StatusViewInit();
		}
	}
	/// <summary>
	/// 名前変更
	/// </summary>
	public void NameChange()
	{
		// The modal starts from the current label text. An empty or null result sends no request.
		myModal.Open<UINameEntryModal>(nameEntryModal).Args(nameLabel.text).Callback((string name)=>{
			if (!string.IsNullOrEmpty(name))
			{
				if (null == reqRename)
				{
					// One request object is created on the first rename and reused afterwards.
					reqRename = new NReq_organizetank_rename_tank();
				}
				
				long tempLong = 0;
				
				// The request needs a numeric id. If myTank.id does not parse as a long, nothing
				// is sent.
				if(long.TryParse(myTank.id, out tempLong))
				{
				reqRename.start(tempLong, name, (NReq_organizetank_rename_tank.ResponseData e)=>{
					// Error code 40 shows the name_entory_failed caution alert, and its button
					// reopens NameChange. Any other error is handed to ErrorCheck, which ends the
					// callback when it reports one.
					if (40 == e.header.error_code)
					{
						if (null == generalModal)
						{
							generalModal = util.GetGeneralModalInstance;
						}
						
						generalModal.Alert(TextGet.GetText(StringTableKeys.KEY.
						                                   name_entory_failed), 
						                   NameChange, UIModalGeneralPurposeFlags.Caution, null);
						return;
					}
					
					if (ErrorCheck.ResponceErrorCheck(e.header, true))
					{
						return;
					}
					
					// On success, the cached user tank entry is replaced by the server's copy. The
					// returned name then goes to the label and to both tank name fields.
					Global.param.user.user_tank_list[e.user_tank.user_tank_id] = e.user_tank;
					
					string tmpName = e.user_tank.name;
					nameLabel.text = tmpName;
					myTank.name = tmpName;
					myTank.modelData.name = tmpName;
					});
				}
			}
		});
	}
	
	/// <summary>
	/// 名前変更実行
	/// </summary>
	private void NameChangeExect(string name)
	{
	}
	
	
	/// <summary>
	/// カラー変更
	/// </summary>
	public void ChangeColor()
	{
		HideModel();
		// The model is released before the panel switches. It is reloaded
		// through CangeColorEnd when this screen is shown again.
		if (modelCopyFlg)
		{
			Object.Destroy(myModel);
		}
		else
		{
			TankAssemblerAPI.ReturnModel(myModel);
		}
		myModel = null;
		
		// The color panel receives the same view data this screen was opened with. On return, the
		// bool path in _beforeShowPanel reloads the model.
		ML_UIPanelBase panel = m_PanelManager.GetPanel((int)PanelType.PTYcolorChange);
		panel.m_ExData = myViewData;
		m_PanelManager.PanelChangeByIndex((int)PanelType.PTYcolorChange, false);
	}
	
	/// <summary>
	/// カラー変更完了
	/// </summary>
	private void CangeColorEnd(bool flg)
	{
		// This passes true as the last argument, where Init passes false. It reuses modelLoadEnd
		// to clone or borrow the model and show it again.
		TankAssemblerAPI.LoadData(myTank.id, modelLoadEnd, true);
	}
	
	/// <summary>
	/// ステータスの初期化
	/// </summary>
	private void StatusViewInit()
	{
		// myHp stays 0 for a dead tank, so the first status value shows 0 in that case.
		int myHp = 0;
		
		if (!myParam.dead)
		{
			//ダウジョン中はSPを表示
			if (dungionNowFlg)
			{
				// Inside a dungeon, the first value is the current SP from the local character
				// data. Outside a dungeon it is hp_max.
				myHp = MLLocalCharaData.Get_byTankId(myParam.id).sp;
				
				//バッドステータスの表示する
				var badStatusID = MLLocalCharaData.Get_byTankId(myTank.tankParam.userDataCache.id).tank_status_continuous;
				// Any positive continuous status id shows the icon, named after that value's
				// BAD_STATUS_ICON enum name. A value of 0 or less hides it.
				if (0 < (int)badStatusID)
				{
					badStatus.SetActive(true);
					badStatusIcon.spriteName = ((AssembleyUtil.BAD_STATUS_ICON)badStatusID).ToString();
				}
				else
				{
					badStatus.SetActive(false);
				}
			}
			//ロビー・パーティー編成中はMaxSPを表示
			else
			{
				myHp = (int)myParam.hp_max;
				badStatus.SetActive(false);
			}
			
			noneLpStatus.SetActive(false);
			deadStatus.SetActive(false);
		}
		else
		{
			//LPが残っていない
			if (0 >= myParam.lp)
			{
				// A dead tank with lp at 0 or below shows the no-LP mark. Otherwise it shows the
				// down mark. The bad status is hidden in both cases.
				noneLpStatus.SetActive(true);
				deadStatus.SetActive(false);
				
			}
			//LPが残っている
			else
			{
				noneLpStatus.SetActive(false);
				deadStatus.SetActive(true);
			}
			badStatus.SetActive(false);
		}
		
		// statusView.View takes the values by position: HP or SP, offense, defense, hit, speed,
		// avoidance.
		List<int>	paramRate = new List<int>();

		paramRate.Add(myHp);
		paramRate.Add(myParam.cparam.offense);
		paramRate.Add(myParam.cparam.defense);
		paramRate.Add(myParam.cparam.hit);
		paramRate.Add(myParam.cparam.speed);
		paramRate.Add(myParam.cparam.avoidance);
		
		statusView.View(paramRate);
	}
	
	/// <summary>
	/// LPの初期化
	/// </summary>
	private void LpViewInit()
	{
		int myLp = myParam.lp;
		
		for (int i=0; i<lpSpritesLength; i++)
		{
			// The first lp sprites are lit. With lp 3 and five sprites, indices 0 to 2 get LP01
			// and 3 to 4 get LP00. An lp above the sprite count lights all of them, and 0 or less
			// lights none.
			if (myLp > i)
			{
				lpSprites[i].spriteName = AssembleyUtil.LP_MARK.LP01.ToString();
			}
			else
			{
				lpSprites[i].spriteName = AssembleyUtil.LP_MARK.LP00.ToString();
			}
		}
	}
	
	public override void ViewModel()
	{
		base.ViewModel();
	}
	public override void HideModel()
	{
		base.HideModel();
	}
	
	/// <summary>
	/// 装備変更画面へ
	/// </summary>
	public override void ViewEquip()
	{
		// The panel switch happens before the model is released. EndView also closes the model
		// view here, which ChangeColor does not do.
		ML_UIPanelBase panel = m_PanelManager.GetPanel((int)PanelType.PTYtankEquipSet);
		panel.m_ExData = myViewData;
		m_PanelManager.PanelChangeByGameObject(panel.gameObject, false);
		
		//モデルを解放
		if (modelCopyFlg)
		{
			Object.Destroy(myModel);
		}
		else
		{
			TankAssemblerAPI.ReturnModel(myModel);
		}
		myModel = null;
		
		HideModel();
		modelViewUi.EndView(true);
		modelViewData = null;
		
		base.ViewEquip();
	}
	
	/// <summary>
	/// 武装変更画面へ
	/// </summary>
	public override void ViewSkils()
	{
		// This follows the same sequence as ViewEquip, but opens the skill panel.
		ML_UIPanelBase panel = m_PanelManager.GetPanel((int)PanelType.PTYtankskils);
		panel.m_ExData = myViewData;
		m_PanelManager.PanelChangeByGameObject(panel.gameObject, false);
		
		//モデルを解放
		if (modelCopyFlg)
		{
			Object.Destroy(myModel);
		}
		else
		{
			TankAssemblerAPI.ReturnModel(myModel);
		}
		myModel = null;
		
		HideModel();
		modelViewUi.EndView(true);
		modelViewData = null;
		
		base.ViewSkils();
	}
}
