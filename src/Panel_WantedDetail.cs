/*
 * Shows the detail page of a wanted monster, whose record is set through `mst_wanted` before the
 * panel is shown. On show it fills the labels from master and user enemy data, requests the model,
 * hooks swipe gestures and routes unhandled UI input to this object. `_load` then polls each frame
 * until the loader finishes and builds the model. Drags rotate the model by the last swipe and the
 * slider scales it. Shutting destroys the model and undoes the hook and input routing.
 */
using System;
using UnityEngine;

public class Panel_WantedDetail : ML_UIPanelBase
{
	public HunterOfficeScene m_scene;

	[Space(5f)]
	public UILabel m_tx_no;

	public UILabel m_tx_name;

	public UILabel m_tx_name_2nd;

	public UILabel m_tx_lv;

	public UILabel m_tx_kill;

	public UILabel m_tx_exp;

	public UILabel m_tx_gold;

	public UILabel m_tx_detail;

	public UIButton m_bt_drop;

	public UISlider m_slider;

	[Space(5f)]
	public HunterOfficeModelLoader m_loader;

	public HunterOfficeMonsterModel m_monster_model;

	/// <summary>
	/// Negative factor, so the model turns opposite to the swipe's x direction.
	/// </summary>
	private float rotateSpeed = -0.1f;

	/// <summary>
	/// Last swipe reported by the gesture event. `OnDrag` reuses it, so a drag before any swipe
	/// does nothing.
	/// </summary>
	private SwipeInfo modelSwipe;

	private SimpleStateMachine m_StateMachine;

	public NR_parts_mst_wanted mst_wanted
	{
		private get;
		set;
	}

	private void Awake()
	{
		this.m_StateMachine = new SimpleStateMachine();
		this.m_StateMachine.Goto(new Action<bool>(this._wait));
	}

	private void Start()
	{
		this.m_slider.fillDirection = UIProgressBar.FillDirection.BottomToTop;
	}

	private void Update()
	{
		this.m_StateMachine.Update();
	}

	private void OnDestroy()
	{
	}

	private void OnDrag()
	{
		// Rotation is x direction times speed times `rotateSpeed`; x 1 at speed 50 gives -5.
		bool flag = this.modelSwipe != null && null != this.m_monster_model;
		if (flag)
		{
			this.m_monster_model.RotateY(this.modelSwipe.direction.x * this.modelSwipe.speed * this.rotateSpeed);
		}
	}

	protected void _beforeShowPanel(bool i_bFirst)
	{
		this.m_scene.BgDark();
		this.setMonster();
		// Paired with the removal in `_beforeShutPanel`; each show without a shut adds another
		// handler.
		IT_Gesture.onSwipingE += new IT_Gesture.SwipingHandler(this.OnSwipModel);
		UICamera.fallThrough = base.gameObject;
		base._endRady();
		this.m_StateMachine.Goto(new Action<bool>(this._load));
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		this.m_monster_model.DestroyModel();
		IT_Gesture.onSwipingE -= new IT_Gesture.SwipingHandler(this.OnSwipModel);
		UICamera.fallThrough = null;
		base._endRady();
		this.m_StateMachine.Goto(new Action<bool>(this._wait));
	}

	[HideInInspector]
	public override void StartPanel()
	{
		this.m_StateMachine.Goto(new Action<bool>(this._beforeShowPanel));
		base.StartPanel();
	}

	[HideInInspector]
	public override void ShutPanel()
	{
		this.m_StateMachine.Goto(new Action<bool>(this._beforeShutPanel));
		base.ShutPanel();
	}

	private void _load(bool i_bFirst)
	{
		// Polls every frame until the request made in `setMonster` finishes. The penalty flag
		// follows the drop button, which is disabled when there is no user record.
		bool flag = !this.m_loader.IsLoading();
		if (flag)
		{
			NR_parts_mst_enemy mstEnemyData = Global.param.master.GetMstEnemyData(this.mst_wanted.enemy_id, true);
			GameObject obj = (GameObject)this.m_loader.GetObject(mstEnemyData.model);
			bool i_is_penalty = !this.m_bt_drop.isEnabled;
			this.m_monster_model.CreateModel(obj, mstEnemyData, i_is_penalty);
			this.resetModelTransform();
			this.m_StateMachine.Goto(new Action<bool>(this._wait));
		}
	}

	private void setMonster()
	{
		// Name, level, exp and description appear only after at least one win. A met but unbeaten
		// monster shows placeholders yet still enables drops, while one with no user record
		// disables them.
		NR_parts_user_enemy userEnemyDataByEnemyId = Global.param.user.GetUserEnemyDataByEnemyId(this.mst_wanted.enemy_id, false);
		NR_parts_mst_enemy mstEnemyData = Global.param.master.GetMstEnemyData(this.mst_wanted.enemy_id, true);
		bool flag = userEnemyDataByEnemyId != null;
		if (flag)
		{
			bool flag2 = userEnemyDataByEnemyId.win_count > 0;
			if (flag2)
			{
				this.m_tx_name.text = mstEnemyData.name;
				this.m_tx_name_2nd.text = mstEnemyData.nickname;
				this.m_tx_detail.text = mstEnemyData.description;
				this.m_tx_lv.text = mstEnemyData.level.ToString();
				this.m_tx_exp.text = mstEnemyData.experience.ToString();
			}
			else
			{
				this.m_tx_name.text = "???????";
				this.m_tx_name_2nd.text = "???????";
				this.m_tx_detail.text = "詳細不明";
				this.m_tx_lv.text = "??";
				this.m_tx_exp.text = "??";
			}
			this.m_bt_drop.isEnabled = true;
			this.m_tx_kill.text = userEnemyDataByEnemyId.win_count.ToString() + "回";
		}
		else
		{
			this.m_tx_name.text = "???????";
			this.m_tx_name_2nd.text = "???????";
			this.m_tx_detail.text = "詳細不明";
			this.m_tx_lv.text = "??";
			this.m_tx_exp.text = "??";
			this.m_tx_kill.text = "0回";
			this.m_bt_drop.isEnabled = false;
		}
		this.m_tx_no.text = mstEnemyData.no.ToString();
		// Gold comes from the wanted entry, not the enemy master; 1500 shows as "1500 G".
		this.m_tx_gold.text = this.mst_wanted.gold + " G";
		this.m_loader.Request(mstEnemyData.model);
	}

	private void resetModelTransform()
	{
		// Resets the slider to 0 and pushes that value to the model's scale through `onSlider`.
		this.m_slider.value = 0f;
		this.onSlider();
	}

	private void OnSwipModel(SwipeInfo delta)
	{
		this.modelSwipe = delta;
	}

	public void onClickDrop()
	{
		// The drop button is enabled only when this record existed at show time.
		NR_parts_user_enemy userEnemyDataByEnemyId = Global.param.user.GetUserEnemyDataByEnemyId(this.mst_wanted.enemy_id, false);
		this.m_scene.modalManager.Open<ModalMonsterDrop>(this.m_scene.m_mo_drop).Args(userEnemyDataByEnemyId);
	}

	public void onSlider()
	{
		this.m_monster_model.Scale(this.m_slider.value);
	}
}
