/*
 * Tank animation test scene. _start instantiates the TA200 model from Resources, finds its chassis
 * and turret children, and adds MLAnimationEvent to the turret. OnGUI shows the scene name and an
 * attack button.
 */
using UnityEngine;

/// <summary>
/// 戦車アニメーションテストのシーン.
/// </summary>
public class TankMotionTestScene : MLSceneBase 
{
	// 各パーツ.
	private GameObject m_tank;				//!< 戦車本体.
	private GameObject m_tank_chassis;		//!< 戦車足回り.
	private GameObject m_tank_turret;		//!< 戦車砲台.															

	// 初期化.
	protected override void _awake()
	{
	}

	// 開始.
	protected override void _start()
	{
		// 戦車モデル読み込み.
		m_tank = (GameObject)ModelUtility.InstantiateObject(Resources.Load("Data/Model/Tank/TA200/TA200") as GameObject);
		// Both parts are looked up under the new instance, so these fields depend on _start having
		// run.
		m_tank_chassis = HierarchyUtility.FindGameObject(m_tank.transform, "Tank_chassis");
		m_tank_turret = HierarchyUtility.FindGameObject(m_tank.transform, "Tank_turret");

		// 砲台にアニメーションイベントコンポーネントを付ける.
		m_tank_turret.AddComponent<MLAnimationEvent>();
    }

	// 更新.
	protected override void _update(float i_DeltaTime)
	{
	}

	// 破棄.
	protected override void _destroy()
	{
	}

	// 描画直後.
	protected override void _post_render()
	{
	}

	// GUI描画.
	private void OnGUI()
	{
		// シーン名表示.
		GUILayout.Label(Application.loadedLevelName);

		// 待機ボタン.
		if (GUI.Button(new Rect(Screen.width - 200, 35, 150, 100), "待機"))
		{
		}

		// 攻撃モーション再生ボタン.
		if (GUI.Button(new Rect(Screen.width - 200, 150, 150, 100), "攻撃"))
		{
			// Chassis and turret play their attack clips together on the same click.
			m_tank_chassis.animation.Play("chassis_attack");
			m_tank_turret.animation.Play("turret_attack");
		}
	}
}
