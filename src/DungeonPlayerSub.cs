/*
 * Holds the player's visual parts, including the model, tank and character models, the tank
 * template, shadow and motion clips, next to the movement controller. ShowUp rebuilds the shown
 * tank from those parts and aligns it to the controller. Each frame it copies its own speed, turn
 * rate and human/tank flag into that controller and the shown tank. The setters have to be called
 * before ShowUp, SetMotionPrefab or GetPosition use their values.
 */
using UnityEngine;

public class DungeonPlayerSub : MonoBehaviour {

	public float m_speed;
	public float m_angleSpeed;
	public bool m_bHumanOrTank;

	private DungeonPlayerCharaCtrl m_pcc;
	DgTTankControlSimple m_ctrl;
	DungeonModelProfile m_prof;

	void _init()
	{
	}

	public void SetCharaCtrl(DungeonPlayerCharaCtrl pcc)
	{
		m_pcc = pcc;
	}

	public void SetCtrl(DgTTankControlSimple ctrl)
	{
		m_ctrl = ctrl;
	}
	public void SetModel(GameObject modelObj)
	{
		m_model = modelObj;
	}
    public void SetTankModel(GameObject _tank_model) { m_tank_model = _tank_model; }
    public void SetCharaModel(GameObject _chara_model) { m_chara_model = _chara_model; }
    

	public GameObject m_model { get; private set; }
	public GameObject m_chara_model { get; private set; }
	public GameObject m_tank_model { get; private set; }

	public GameObject GetModel()
	{
		return m_model;
	}

	public void SetProfile(DungeonModelProfile prof)
	{
		m_prof = prof;
	}

	public DungeonModelProfile GetProfile()
	{
		return m_prof;
	}

	/// <summary>
	/// Needs ShowUp to have created m_ctrl first, since the position is read from the shown tank.
	/// </summary>
	public Vector3 GetPosition()
	{
		_init();

		return m_ctrl.transform.position;
	}

    public DgTTankControlSimple m_prefab { get; private set; }

	public void SetTankTemplate(DgTTankControlSimple tankTempl)
	{
        m_prefab = tankTempl;
	}

    public GameObject m_addShadow;

	public void SetAddShadow(GameObject obj)
	{
        m_addShadow = obj;
	}


    GameObject m_motionPrefab;
    Animation m_anim;
	/// <summary>
	/// Needs SetModel first, because it searches the model for the Tank_chassis node; clips from
	/// the prefab's Animation are copied onto that node under their own names.
	/// </summary>
	public void SetMotionPrefab(GameObject prefab)
	{
        if (prefab == null)
            return;

			m_motionPrefab = prefab;
            var tran = HierarchyUtility.FindGameObject(m_model.transform, "Tank_chassis", false);
            if (tran != null)
            {
                    m_anim = tran.animation;

			//アニメーションを突っ込む
			foreach (var atarg in prefab.animation) {
				var atory = atarg as AnimationState;
				if (atory == null)
								continue;
				
				if(atory.clip != null)
				if(tran.animation != null)
					tran.animation.AddClip(atory.clip, atory.clip.name);
			}
		}
	}

	public void PlayAnim(string aname)
	{
			// Nothing plays until SetMotionPrefab has found a chassis animation.
			if (m_anim != null) {
					m_anim.Play(aname);


			}
	}

    /// <summary>
    /// Any earlier shown tank is destroyed before a new one is built, so only one instance is kept
    /// under this object.
    /// </summary>
    public void ShowUp(Vector3? newPos = null, float scale = 1.0f)
    {
        _init();
        if (m_ctrl != null)
        {
            Destroy(m_ctrl.gameObject);
            m_ctrl = null;
        }

        m_ctrl = Dungeon_ShowPlayerModels.ShowUpModelSimple(m_prefab.gameObject, m_prof, m_model, m_tank_model, newPos, m_addShadow);
        if (m_ctrl == null)
            return;

        m_ctrl.transform.position = m_pcc.transform.position;
        // Zero_XZ is applied to the controller's euler angles, so only its yaw carries over to the
        // shown tank.
        m_ctrl.transform.eulerAngles = m_pcc.transform.eulerAngles.Zero_XZ();
        m_ctrl.transform.parent = this.gameObject.transform;

        var cols = m_ctrl.GetComponentsInChildren<Collider>(true);
        foreach (var col in cols) {
            // Every child collider, including inactive ones, moves to the MLCharacter layer.
            col.gameObject.layer = LayerMask.NameToLayer("MLCharacter");
        }

        var tctrl = m_ctrl.GetComponentInChildren<DgTShadowControl>();
        if (tctrl != null)
            tctrl.Setup(m_tank_model, 1.0f, scale);

    }

	/// <summary>
	/// Runs every frame once both references are set, so values set directly on the controller are
	/// overwritten by this component's inspector fields.
	/// </summary>
	void Update()
	{
        if (m_ctrl == null || m_pcc == null)
            return;

		//ダンジョン側の最高速度
		m_pcc.m_speed = m_speed;
		//旋回速度
		m_pcc.m_angleSpeed = m_angleSpeed;

		m_pcc.m_bHumanOrTank = m_bHumanOrTank;

		m_ctrl.m_isHumanModel = m_bHumanOrTank;
	}


	public void ChangeCC_Visible()
	{
		// Flips the controller's own renderer on or off; each call reverses the previous state.
		m_pcc.renderer.enabled = !m_pcc.renderer.enabled;
	}
}
