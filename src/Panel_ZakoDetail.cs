/*
 * Shows the detail page of an ordinary enemy, whose master record is set through `mst_enemy`
 * before showing, as `Panel_Target.onDetail` does. On show it fills the labels, requests the
 * model, hooks swipe gestures and routes unhandled input here. `_load` builds the model once
 * loading ends. Drags rotate the model and the slider scales it. Shutting destroys the model and
 * removes the hook and routing.
 */
using System;
using UnityEngine;

public class Panel_ZakoDetail : ML_UIPanelBase
{
	public HunterOfficeScene m_scene;

	[Space(5f)]
	public UILabel m_tx_no;

	public UILabel m_tx_name;

	public UILabel m_tx_kill;

	public UILabel m_tx_detail;

	public UIButton m_bt_drop;

	public UISlider m_slider;

	[Space(5f)]
	public HunterOfficeModelLoader m_loader;

	public HunterOfficeMonsterModel m_monster_model;

	private float rotateSpeed = -0.1f;

	private SwipeInfo modelSwipe;

	private SimpleStateMachine m_StateMachine;

	public NR_parts_mst_enemy mst_enemy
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
		// Rotation is x direction times speed times -0.1, using the last swipe; nothing happens
		// before the first swipe.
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
		// Removed again in `_beforeShutPanel`; each show without a shut adds another handler.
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
		// Waits each frame for the request from `setMonster`; the penalty flag is set when the
		// drop button was disabled.
		bool flag = !this.m_loader.IsLoading();
		if (flag)
		{
			GameObject obj = (GameObject)this.m_loader.GetObject(this.mst_enemy.model);
			bool i_is_penalty = !this.m_bt_drop.isEnabled;
			this.m_monster_model.CreateModel(obj, this.mst_enemy, i_is_penalty);
			this.resetModelTransform();
			this.m_StateMachine.Goto(new Action<bool>(this._wait));
		}
	}

	private void setMonster()
	{
		NR_parts_user_enemy userEnemyDataByEnemyId = Global.param.user.GetUserEnemyDataByEnemyId(this.mst_enemy.enemy_id, false);
		bool flag = userEnemyDataByEnemyId != null;
		if (flag)
		{
			// The description waits for a win, while the name and number below always show. No
			// user record disables drops and shows 0 kills.
			if (userEnemyDataByEnemyId.win_count > 0)
			{
				this.m_tx_detail.text = this.mst_enemy.description;
			}
			else
			{
				this.m_tx_detail.text = "詳細不明";
			}
			this.m_bt_drop.isEnabled = true;
			this.m_tx_kill.text = userEnemyDataByEnemyId.win_count.ToString() + "回";
		}
		else
		{
			this.m_tx_detail.text = "詳細不明";
			this.m_bt_drop.isEnabled = false;
			this.m_tx_kill.text = "0回";
		}
		this.m_tx_name.text = this.mst_enemy.name;
		this.m_tx_no.text = this.mst_enemy.no.ToString();
		this.m_loader.Request(this.mst_enemy.model);
	}

	private void resetModelTransform()
	{
		// Resets the slider to 0 and applies that value to the model's scale.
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
		NR_parts_user_enemy userEnemyDataByEnemyId = Global.param.user.GetUserEnemyDataByEnemyId(this.mst_enemy.enemy_id, false);
		this.m_scene.modalManager.Open<ModalMonsterDrop>(this.m_scene.m_mo_drop).Args(userEnemyDataByEnemyId);
	}

	public void onSlider()
	{
		this.m_monster_model.Scale(this.m_slider.value);
	}
}
