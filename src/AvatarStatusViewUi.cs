/*
 * Shows a party member's detailed status: name, class icons, level, an experience bar, life marks,
 * ten status values and a 3D model that cycles through the character's three weapon slots.
 * StartPanel moves the state machine to _beforeShowPanel, which takes PartyPanalViewData from
 * m_ExData and calls Init. Init fills the labels, then loads the model asynchronously behind an
 * interaction blocker, equips the first usable weapon and hands a view point to the model viewer.
 * StatusViewInit rebuilds the shown values whenever the weapon or life changes. Back, ViewEquip,
 * ViewSkils and TutrialBack release the model, destroying it when it is an instantiated copy and
 * otherwise returning it to the assembler.
 */
using System.Collections.Generic;
using UnityEngine;


// ====================================================================================================
/// <summary>
/// 詳細ステータス表示
/// </summary>
public class AvatarStatusViewUi : StatusUiBase
{
	/// <summary>
	/// Modal prefab that ClickLpRexovery passes to myModal.Open.
	/// </summary>
	public UIModal lpRexoveryModal;
	/// <summary>
	/// 名前
	/// </summary>
	public UILabel nameLabel;
	/// <summary>
	/// クラスアイコン
	/// </summary>
	public UISprite classSprite;
	/// <summary>
	/// クラス名アイコン
	/// </summary>
	public UISprite classNameSprite;
	/// <summary>
	/// レベル
	/// </summary>
	public UILabel levelLabel;
	/// <summary>
	/// 性別
	/// </summary>
	public UILabel genderLabel;
	/// <summary>
	/// 次の成長まで
	/// </summary>
	public UILabel expLabel;
	/// <summary>
	/// 次の成長までの経験値
	/// </summary>
	public UISlider expSlider;
	/// <summary>
	/// 状態異常
	/// </summary>
	public GameObject badStatus;
	/// <summary>
	/// Sprite on badStatus, fetched once in Init; StatusViewInit sets its sprite name from the
	/// dungeon-local continuous status.
	/// </summary>
	private UISprite badStatusIcon;
	/// <summary>
	/// 死亡
	/// </summary>
	public GameObject deadStatus;
	/// <summary>
	/// ライフゼロ
	/// </summary>
	public GameObject noneLpStatus;
	/// <summary>
	/// ステータス表示
	/// </summary>
	public EquipParamView statusView;
	/// <summary>
	/// ライフ回復
	/// </summary>
	public UIButton lpRexoveryButton;
	/// <summary>
	/// ライフ
	/// </summary>
	public UISprite[] lpSprites;
	/// <summary>
	/// ステータス項目
	/// </summary>
	public UISprite[] statusSprites;
	/// <summary>
	/// Its normal and hover sprites are switched by character class in Init.
	/// </summary>
	public UIButton equipButton;
	public UISprite statusButtonSprite;


	private AvatarDataUtil util;
	private WeaponDataIndex weaponDataIndex;
	private MakesBundleLoader myLoder;
	private AvatarDataIndex avatarIndex;
	private AvatarModelData myAvatar;
	/// <summary>
	/// Working parameter object: StatusViewInit re-copies the cached avatar values into it and then
	/// applies the selected weapon.
	/// </summary>
	private Battle2AI.AIFightEngine.CHARADATA_AI myParam;
	private NR_parts_user_character myCharacterData;
	/// <summary>
	/// Entries come from the character's three weapon ids and may be null for an empty slot, which
	/// ChangeWeapon and StatusViewInit check.
	/// </summary>
	private NR_parts_user_character_weapon[] weapons = new NR_parts_user_character_weapon[3];
	private LpRexoveryData myLpData;
	private Transform weaponJoint;
	private GameObject nowWeapon;
	private int lpSpritesLength;
	/// <summary>
	/// -1 until the first ChangeWeapon after the panel opens, then 0 to 2.
	/// </summary>
	private int nowSelectWeapon;
	private bool statusUpdateFlg;
	/// <summary>
	/// Maps a position to the key at that position in the master level list, in the list's key
	/// order; built once and reused.
	/// </summary>
	Dictionary<int, string> levelTableCache;
	/// <summary>
	/// True when myModel is an instantiated copy, so leaving destroys it; false means the loaded
	/// object is returned with ReturnModel.
	/// </summary>
	private bool modelCopyFlg;

	#region Unity methods

	/// <summary>
	/// Parks the state machine in _wait so Update has a state to run before the panel is started.
	/// </summary>
	private void Awake()
	{
		if (m_StateMachine == null)
		{
			m_StateMachine = new SimpleStateMachine();
		}
		m_StateMachine.Goto(_wait);
	}

	private void Update()
	{
		if (m_StateMachine != null)
		{
			m_StateMachine.Update();
		}
	}

	#endregion

	#region implement methods

	[HideInInspector]
	/// <summary>開始処理</summary>
	public override void StartPanel()
	{
		// The real setup runs in _beforeShowPanel through the state machine, not inside this call.
		m_StateMachine.Goto(_beforeShowPanel);
		base.StartPanel();
	}

	[HideInInspector]
	/// <summary>終了処理</summary>
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);
		base.ShutPanel();
	}

	#endregion

	#region State methods

	protected void _beforeShowPanel(bool i_bFirst)
	{
		// Reset so the ChangeWeapon call in the load callback increments to slot 0 for the new
		// model.
		nowSelectWeapon = -1;
		// Init runs only for PartyPanalViewData; any other m_ExData leaves the previous state on
		// screen.
		if (m_ExData != null && m_ExData is PartyPanalViewData)
		{
			myViewData = (PartyPanalViewData)m_ExData;
			Init();
		}
		if (null == modelViewUi)
		{
			modelViewUi = modelViewersObject.GetComponent<ModelViewUi>();
		}
		modelViewUi.BgView(UIBgManager.BgKind.bg00_statusHuman01);
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	#endregion

	#region original methodes

	/// <summary>
	/// ページ初期化
	/// </summary>
	public void Init()
	{
		string myId = myViewData.id;
		// Singletons and the bad status sprite are cached on the first Init only.
		if( util == null )
		{
			util = AvatarDataUtil.Instance;
			weaponDataIndex = util.weaponDataIndex;
			myLoder = util.LoderInstance;
			avatarIndex = AvatarAssemblerAPI.AvatarsDatas;
			badStatusIcon = badStatus.GetComponent<UISprite>();
		}
		if (null == myModal)
		{
			//パーティシステムのモーダル
			myModal = util.ModalInstance;
		}
		// With an empty or unknown id the previously held avatar stays in use.
		if (!string.IsNullOrEmpty(myId) && avatarIndex.avatars.ContainsKey(myId))
		{
			//キャラクターデータ
			myAvatar = avatarIndex.avatars[myId];
		}
		dungionNowFlg = myViewData.dunginNow;
		myParam = new Battle2AI.AIFightEngine.CHARADATA_AI();
		myParam.copy(myAvatar.avatarParam.userDataCache);
		myCharacterData = Global.param.user.GetUserCharacterData(myParam.id);

		// Lookups for the three slot ids; a slot with no weapon yields null here.
		weapons[0] = Global.param.user.GetUserCharacterWeaponData(myCharacterData.user_weapon_id_1);
		weapons[1] = Global.param.user.GetUserCharacterWeaponData(myCharacterData.user_weapon_id_2);
		weapons[2] = Global.param.user.GetUserCharacterWeaponData(myCharacterData.user_weapon_id_3);

		//状態セット
		nameLabel.text = myCharacterData.name;
		levelLabel.text = myParam.level.ToString();
		// The numeric class is cast to icon enums whose names are used as sprite names.
		classSprite.spriteName = ((AvatarDataUtil.CLASS_MARK_ICONS)myCharacterData.character_class).ToString();
		classNameSprite.spriteName = ((AvatarDataUtil.CLASS_NAME_ICONS)myCharacterData.character_class).ToString();
		expLabel.text = myParam.exp.ToString();
		if (levelTableCache == null)
		{
			levelTableCache = new Dictionary<int, string>();
			var e = Global.param.master.mst_character_level_list;
			var ekeys = new List<string>(e.Keys);
			var ecount = ekeys.Count;
			for (var i = 0; i < ecount; i++)
			{
				levelTableCache[i] = ekeys[i];
			}
		}
		// Past the last table entry the bar is shown full; with 50 entries, level 49 gives 50 >=
		// 50.
		if (myParam.level + 1 >= levelTableCache.Count)
		{
			//最大レベル
			expSlider.value = 1;
		}
		else
		{
			int mystack = 0;
			NR_parts_mst_character_level levelData = Global.param.master.GetMstCharacterLevelData(levelTableCache[myParam.level]);
			int nowstack = levelData.exp;
			// At level 1 the lower bound stays 0, so the fill is exp divided by the level 1
			// threshold.
			if (1 < myParam.level)
			{
				NR_parts_mst_character_level backLvData = Global.param.master.GetMstCharacterLevelData(levelTableCache[myParam.level - 1]);
				mystack = backLvData.exp;
			}

			// Fill is exp gained since the previous level's threshold divided by the span between
			// the previous and this level's thresholds; e.g. thresholds 100 and 160 with exp 130
			// give 30 / 60 = 0.5.
			expSlider.value = (float)(myParam.exp - mystack) / (float)(nowstack - mystack);
		}
		// Class values below 210 show a gender and the Ih button sprites; 210 and above blank the
		// gender and use the Ia set.
		if (myCharacterData.character_class < 210)
		{
			genderLabel.text = ((AvatarDataUtil.GENDER)myCharacterData.gender).ToString();
			statusButtonSprite.spriteName = "btnIhStatusOn";
			equipButton.normalSprite = "btnIhEquip";
			equipButton.hoverSprite = "btnIhEquipOn";
		}
		else
		{
			genderLabel.text = string.Empty;
			statusButtonSprite.spriteName = "btnIaStatusOn";
			equipButton.normalSprite = "btnIaEquip";
			equipButton.hoverSprite = "btnIaEquipOn";
		}

		// LpViewInit loops over this cached count, so it must be set first.
		lpSpritesLength = lpSprites.Length;

		// nowSelectWeapon is still -1 here, so this first status pass applies no weapon.
		LpViewInit();
		StatusViewInit();

		//モーダル開始
		InteractionBlocker.Start();
		//本番ロード
		MLLoading.Show(false);
		// The blocker and loading indicator started above are ended only at the end of the load
		// callback.
		PartyLoadAPI.Procession(() =>
		{
			AvatarAssemblerAPI.LoadData(myId, delegate(GameObject obj)
			{
				// When the loaded object is already in use a copy is instantiated and flagged;
				// otherwise the object itself is shown and later returned.
				if (AvatarAssemblerAPI.IsUse(obj))
				{
					myModel = (GameObject)Instantiate(obj);
					myModal.transform.localScale = new Vector3(1f, 1f, 1f);
					modelCopyFlg = true;
				}
				else
				{
					myModel = obj;
					modelCopyFlg = false;
				}
				//ステータス用解決が無いので、ウェイトモーションで誤魔化し
				AvatarAssemblerAPI.PlayAnimation(myModel, AvatarAssemblerAPI.AnimationType._mapwait, "XX");
				//無手
				ChangeWeapon();
				//再表示
				if (MLPartyPanelManager.Panel_Kind.AvatarStatusViewUi.Equals((MLPartyPanelManager.Panel_Kind)m_PanelManager.m_NextIndex))
				{
					// Body 1 and 3 use the CHILD points, 2, 4 and 5 the ADULT points and any other
					// value the ANIMAL points, with D_ variants while in a dungeon; ViewModel and
					// HideModel use the same grouping.
					switch (myCharacterData.body)
					{
						case 1:
						case 3:
							if (myViewData.dunginNow)
							{
								modelViewData = new ModelViewData(myModel.transform, false, ModelViewData.VIEW_POINT.D_CHILD_RIGHT);
							}
							else
							{
								modelViewData = new ModelViewData(myModel.transform, false, ModelViewData.VIEW_POINT.CHILD_RIGHT);
							}
							break;
						case 2:
						case 4:
						case 5:
							if (myViewData.dunginNow)
							{
								modelViewData = new ModelViewData(myModel.transform, false, ModelViewData.VIEW_POINT.D_ADULT_RIGHT);
							}
							else
							{
								modelViewData = new ModelViewData(myModel.transform, false, ModelViewData.VIEW_POINT.ADULT_RIGHT);
							}
							break;
						default:
							if (myViewData.dunginNow)
							{
								modelViewData = new ModelViewData(myModel.transform, false, ModelViewData.VIEW_POINT.D_ANIMAL_RIGHT);
							}
							else
							{
								modelViewData = new ModelViewData(myModel.transform, false, ModelViewData.VIEW_POINT.ANIMAL_RIGHT);
							}
							break;
					}
					modelViewData.objPointInit = true;
					modelView = m_PanelManager.ShowPanel(modelViewersObject, false);
					modelView.m_ExData = modelViewData;
				}
				//モーダル終了
				MLLoading.Hide(false);
				InteractionBlocker.End();
			}, true);
		}, this);
	}

	/// <summary>
	/// Releases the model, moves the viewer back, clears modelViewData and then leaves through
	/// CheckPhoto.
	/// </summary>
	public void Back()
	{
		//3Dモデルを破棄する
		if (modelCopyFlg)
		{
			Destroy(myModel);
		}
		else
		{
			AvatarAssemblerAPI.ReturnModel(myModel);
		}
		//GUIを破棄する
		HideModel();
		//所属モデルビュワーに3Dモデルを戻す
		modelViewUi.EndView(true);
		//管理クラスから3Dモデルを削除する
		modelViewData = null;
		CheckPhoto(() => base.Back());
	}

	/// <summary>
	/// ライフ回復のModalウィンドウ開始処理
	/// </summary>
	public void ClickLpRexovery()
	{
		// Wraps the current parameters; the modal's result comes back through LpRexoveryFinish.
		myLpData = new LpRexoveryData(myParam, false);
		myModal.Open<UiLpRexoveryModal>(lpRexoveryModal)
			.Args(myLpData)
			.Callback(LpRexoveryFinish);
	}

	private void LpRexoveryFinish(LpRexoveryData value)
	{
		// Only a NomalEnd result is applied; null or any other code leaves the display unchanged.
		if (value != null && LpRexoveryData.LP_RECOVERY_CODE.NomalEnd.Equals(value.returnCode))
		{
			myParam = value.myParam;
			// LpViewInit reads lp from the returned parameters before StatusViewInit re-copies the
			// cached avatar data into the same object.
			LpViewInit();
			StatusViewInit();
			statusUpdateFlg = true;
		}
	}

	/// <summary>
	/// ステータス初期化処理
	/// </summary>
	private void StatusViewInit()
	{
		//実行時パラメータ取得
		NR_parts_user_character _helperData = PartyDataUtil.Instance.GetHelperData();

		// Copying first means every call starts from the cached avatar values before the selected
		// weapon is applied.
		myParam.copy(myAvatar.avatarParam.userDataCache);

		// No weapon is applied while the index is -1 or the chosen slot is empty.
		if (weapons != null && -1 < nowSelectWeapon && 3 > nowSelectWeapon && weapons[nowSelectWeapon] != null)
		{
			util.SelectWeapon(myParam, weapons[nowSelectWeapon].master_data, weapons[nowSelectWeapon].enhance_num, false);
		}

		//表示するステータスよみとり
		int _hp = 0;
		if (!myParam.dead)
		{//生存	
			if (dungionNowFlg)
			{//ダンジョン
				_hp = MLLocalCharaData.Get(myParam.id).hp;
				int _state = (int)MLLocalCharaData.Get(myAvatar.avatarParam.userDataCache.id).chara_status_continuous;
				// A positive continuous status shows the icon named by that value; 0 or less hides
				// it.
				if (0 < _state)
				{
					badStatus.SetActive(true);
					badStatusIcon.spriteName = ((AssembleyUtil.BAD_STATUS_ICON)_state).ToString();
				}
				else
				{
					badStatus.SetActive(false);
				}
			}
			else
			{
				_hp = (int)myParam.hp_max;
				badStatus.SetActive(false);
			}
			noneLpStatus.SetActive(false);
			deadStatus.SetActive(false);
		}
		else
		{//死亡
			// A dead character with lp 0 or less shows noneLpStatus; one with lp left shows
			// deadStatus.
			if (0 >= myParam.lp)
			{//致命傷
				noneLpStatus.SetActive(true);
				deadStatus.SetActive(false);
			}
			else
			{
				noneLpStatus.SetActive(false);
				deadStatus.SetActive(true);
			}
			badStatus.SetActive(false);
		}

		//ステータス配列に格納
		List<int> value = new List<int>();
		value.Add(_hp);
		value.Add(myParam.cparam.offense);
		value.Add(myParam.cparam.defense);
		value.Add(myParam.cparam.hit);
		value.Add(myParam.cparam.speed);
		value.Add(myParam.cparam.avoidance);
		value.Add(myParam.cparam.combat);
		if (myCharacterData.character_class < 210)
		{
			value.Add(myParam.cparam.operation);
			value.Add(myParam.cparam.perception);
			value.Add(myParam.cparam.lucky);

			statusSprites[0].spriteName = "fDrive";
			statusSprites[1].spriteName = "fDetect";
			statusSprites[2].spriteName = "fLuck";
		}
		else
		{
			value.Add(myParam.cparam.perception);
			value.Add(myParam.cparam.lucky);
			value.Add(myParam.cparam.gloss);
			statusSprites[0].spriteName = "fDetect";
			statusSprites[1].spriteName = "fLuck";
			statusSprites[2].spriteName = "fGloss";
		}
		statusView.View(value);
	}

	/// <summary>
	/// ライフ表示処理
	/// </summary>
	private void LpViewInit()
	{
		int _lp = myParam.lp;
		// The first lp marks are lit: lp 2 with five sprites gives LP01 at 0 and 1 and LP00 at 2
		// to 4; zero or negative lp lights none.
		for (int i = 0; i < lpSpritesLength; i++)
		{
			if (_lp > i)
			{
				lpSprites[i].spriteName = AssembleyUtil.LP_MARK.LP01.ToString();
			}
			else
			{
				lpSprites[i].spriteName = AssembleyUtil.LP_MARK.LP00.ToString();
			}
		}

		//派兵中は無効
		lpRexoveryButton.isEnabled = myCharacterData.helper_user_id.Equals(0L);
	}

	/// <summary>
	/// 武器変更処理
	/// </summary>
	public void ChangeWeapon()
	{
		// Cycles 0, 1, 2, 0; the first call after opening moves from -1 to 0.
		nowSelectWeapon++;
		if (2 < nowSelectWeapon)
		{
			nowSelectWeapon = 0;
		}

		string id = string.Empty;
		string model = string.Empty;
		if (weapons[nowSelectWeapon] != null)
		{
			id = weapons[nowSelectWeapon].master_data.character_weapon_id;
			model = weapons[nowSelectWeapon].master_data.model;
		}

		// When the new slot has no weapon id, the other two slots are tried in cycle order; with
		// slots [null, W, null] and slot 1 selected, the step to 2 falls back to 1 and stays on W.
		// If no slot has a weapon, id stays empty and the model goes bare-handed.
		if (string.IsNullOrEmpty(id))
		{
			NR_parts_user_character_weapon _weapon = null;
			switch (nowSelectWeapon)
			{
				case 0:
					if (weapons[1] != null)
					{
						_weapon = weapons[1];
						nowSelectWeapon = 1;
					}
					else if (weapons[2] != null)
					{
						_weapon = weapons[2];
						nowSelectWeapon = 2;
					}
					break;
				case 1:
					if (weapons[2] != null)
					{
						_weapon = weapons[2];
						nowSelectWeapon = 2;
					}
					else if (weapons[0] != null)
					{
						_weapon = weapons[0];
						nowSelectWeapon = 0;
					}
					break;
				case 2:
					if (weapons[0] != null)
					{
						_weapon = weapons[0];
						nowSelectWeapon = 0;
					}
					else if (weapons[1] != null)
					{
						_weapon = weapons[1];
						nowSelectWeapon = 1;
					}
					break;
			}
			if (_weapon != null)
			{
				id = weapons[nowSelectWeapon].master_data.character_weapon_id;
				model = weapons[nowSelectWeapon].master_data.model;
			}
			_changeWeapon(id, model);
		}
		else
		{
			_changeWeapon(id, model);
		}
	}

	private void _changeWeapon(string weaponID, string modelName)
	{
		// Stats are refreshed before the weapon is attached so they match the new nowSelectWeapon.
		StatusViewInit();

		AvatarAssemblerAPI.GetWeapon(myModel, weaponID, AvatarAssemblerAPI.GetWeaponType.Master, delegate()
		{
			// An empty id plays the plain wait motion; a weapon plays the weapon wait motion for
			// its model name.
			if (string.IsNullOrEmpty(weaponID))
			{
				AvatarAssemblerAPI.PlayAnimation(myModel, AvatarAssemblerAPI.AnimationType._wait, "XX");
			}
			else
			{
				AvatarAssemblerAPI.PlayAnimation(myModel, AvatarAssemblerAPI.AnimationType._weaponwait, modelName);
			}
		});
	}

	/// <summary>
	/// Moves to the CENTER view point for the body group, through ChangeViewPoint in a dungeon and
	/// ChangeCameraPoint elsewhere, and lowers the zoom slider.
	/// </summary>
	public override void ViewModel()
	{
		if (modelViewUi == null)
		{
			modelViewUi = modelViewersObject.GetComponent<ModelViewUi>();
		}
		switch (myCharacterData.body)
		{
			case 1:
			case 3:
				if (myViewData.dunginNow)
				{
					modelViewUi.ChangeViewPoint(ModelViewData.VIEW_POINT.D_CHILD_CENTER);
				}
				else
				{
					modelViewUi.ChangeCameraPoint(ModelViewData.VIEW_POINT.CHILD_CENTER);
				}
				break;
			case 2:
			case 4:
			case 5:
				if (myViewData.dunginNow)
				{
					modelViewUi.ChangeViewPoint(ModelViewData.VIEW_POINT.D_ADULT_CENTER);
				}
				else
				{
					modelViewUi.ChangeCameraPoint(ModelViewData.VIEW_POINT.ADULT_CENTER);
				}
				break;
			default:
				if (myViewData.dunginNow)
				{
					modelViewUi.ChangeViewPoint(ModelViewData.VIEW_POINT.D_ANIMAL_CENTER);
				}
				else
				{
					modelViewUi.ChangeCameraPoint(ModelViewData.VIEW_POINT.ANIMAL_CENTER);
				}
				break;
		}
		modelViewUi.ZoomSilderPointDown();
		base.ViewModel();
	}

	/// <summary>
	/// Returns to the RIGHT view point for the body group and resets the zoom slider to its
	/// default.
	/// </summary>
	public override void HideModel()
	{
		if (modelViewUi == null)
		{
			modelViewUi = modelViewersObject.GetComponent<ModelViewUi>();
		}
		switch (myCharacterData.body)
		{
			case 1:
			case 3:
				if (myViewData.dunginNow)
				{
					modelViewUi.ChangeViewPoint(ModelViewData.VIEW_POINT.D_CHILD_RIGHT);
				}
				else
				{
					modelViewUi.ChangeCameraPoint(ModelViewData.VIEW_POINT.CHILD_RIGHT);
				}
				break;
			case 2:
			case 4:
			case 5:
				if (myViewData.dunginNow)
				{
					modelViewUi.ChangeViewPoint(ModelViewData.VIEW_POINT.D_ADULT_RIGHT);
				}
				else
				{
					modelViewUi.ChangeCameraPoint(ModelViewData.VIEW_POINT.ADULT_RIGHT);
				}
				break;
			default:
				if (myViewData.dunginNow)
				{
					modelViewUi.ChangeViewPoint(ModelViewData.VIEW_POINT.D_ANIMAL_RIGHT);
				}
				else
				{
					modelViewUi.ChangeCameraPoint(ModelViewData.VIEW_POINT.ANIMAL_RIGHT);
				}
				break;
		}
		modelViewUi.ZoomSilderPointDefault();
		base.HideModel();
	}

	public override void ViewEquip()
	{
		// Class 210 and above opens the Anima equipment panel, others the Human one, both given
		// the same view data.
		if (myParam.character_class >= 210)
		{
			var panel = m_PanelManager.GetPanel((int)MLPartyPanelManager.Panel_Kind.AnimaEquipmentViewUi);
			panel.m_ExData = myViewData;
			m_PanelManager.PanelChangeByIndex((int)MLPartyPanelManager.Panel_Kind.AnimaEquipmentViewUi);
		}
		else
		{
			var panel = m_PanelManager.GetPanel((int)MLPartyPanelManager.Panel_Kind.HumanEquipmentViewUi);
			panel.m_ExData = myViewData;
			m_PanelManager.PanelChangeByIndex((int)MLPartyPanelManager.Panel_Kind.HumanEquipmentViewUi);
		}
		//3Dモデルを破棄する
		HideModel();
		//所属モデルビュワーに3Dモデルを戻す
		modelViewUi.EndView(true);
		//管理クラスから3Dモデルを削除する
		modelViewData = null;
		// Unlike Back, the returned model is checked for null before ReturnModel.
		if (modelCopyFlg)
		{
			Destroy(myModel);
		}
		else if (null != myModel)
		{
			AvatarAssemblerAPI.ReturnModel(myModel);
		}
		CheckPhoto(() => base.ViewEquip());
	}

	public override void ViewSkils()
	{
		var panel = m_PanelManager.GetPanel((int)MLPartyPanelManager.Panel_Kind.SkilsViewUi);
		panel.m_ExData = myViewData;
		m_PanelManager.PanelChangeByIndex((int)MLPartyPanelManager.Panel_Kind.SkilsViewUi);
		//3Dモデルを破棄する
		HideModel();
		//所属モデルビュワーに3Dモデルを戻す
		modelViewUi.EndView(true);
		//管理クラスから3Dモデルを削除する
		modelViewData = null;
		if (modelCopyFlg)
		{
			Destroy(myModel);
		}
		else if (null != myModel)
		{
			AvatarAssemblerAPI.ReturnModel(myModel);
		}
		CheckPhoto(() => base.ViewSkils());
	}

	/// <summary>
	/// A copied model calls back at once; otherwise, when the avatar data exists but has no photo
	/// yet, the photo is loaded first and the callback runs after it.
	/// </summary>
	private void CheckPhoto(System.Action collback)
	{
		if (modelCopyFlg)
		{
			collback();
		}
		else
		{
			string myId = myCharacterData.user_character_id.ToString();
			AvatarModelData tempData = AvatarAssemblerAPI.GetAvatarData(myId);
			if (tempData != null && null == tempData.photo)
			{
				//写真ロード
				AvatarDataUtil.Instance.GetPhoto(myId, () => collback());
			}
			else
			{
				collback();
			}
		}
	}

	/// <summary>
	/// Same model release as Back but without CheckPhoto or the base navigation.
	/// </summary>
	public void TutrialBack()
	{
		//3Dモデルを破棄する
		if (modelCopyFlg)
		{
			Destroy(myModel);
		}
		else
		{
			AvatarAssemblerAPI.ReturnModel(myModel);
		}
		//GUIを破棄する
		HideModel();
		//所属モデルビュワーに3Dモデルを戻す
		modelViewUi.EndView(true);
		//管理クラスから3Dモデルを削除する
		modelViewData = null;
	}

	#endregion
}
