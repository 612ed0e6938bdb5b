/*
 * Builds a hidden debug compass: a cylinder hovering m_height above m_target, with child markers
 * pointing toward the current room's exits and toward registered item or depot positions. Start
 * creates the cylinder and one sphere per exit of the profile from DungeonInfo.m_ai. Update moves
 * the cylinder and places each marker m_radius from its center in the direction of its target.
 * Item and depot markers share m_itemObj and m_itemPos by index, so the two lists must stay
 * aligned. DEBUGDIROBJFLIP toggles every renderer under this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class DungeonDebugDirObj : MonoBehaviour {

	public GameObject	m_target;		// 対象
	private GameObject	m_centerObj;	// 中心
	private List<GameObject>	m_exitObj;		// 出口ビジュアル
    private List<GameObject> m_itemObj;     // アイテムビジュアル
	private List<Vector3>	m_itemPos;
	public Shader	m_shader;
	public	float			m_scale;
	public	float			m_height;
	public float			m_radius;

	private DungeoonRoomProfile	m_prof;

    //-------------------------------
    // 初期化
    //-------------------------------
	private bool	m_onOff;
	void Start()
	{
		// Everything starts hidden, and markers created later copy m_onOff when they are made.
		m_onOff = false;
		m_centerObj = GameObject.CreatePrimitive( PrimitiveType.Cylinder );
		m_centerObj.renderer.material.shader = m_shader;
		m_centerObj.renderer.enabled = m_onOff;
		m_centerObj.transform.parent = transform;
		m_exitObj = new List<GameObject>();
        m_itemObj = new List<GameObject>();
		m_itemPos = new List<Vector3>();
		if (DungeonInfo.m_ai != null) {
			m_prof = DungeonInfo.m_ai.GetCurProf();
			int	cnt = m_prof.exits.Length;
			for (int i = 0; i < cnt; i++) {
				GameObject	go = GameObject.CreatePrimitive (PrimitiveType.Sphere);
				go.collider.enabled = false;
				go.transform.parent = m_centerObj.transform;
				go.transform.localScale = Vector3.one * m_scale;
				go.renderer.material.shader = m_shader;
				// The first exit's marker is red and the rest are green.
				go.renderer.material.SetColor("_Color", (i == 0) ? Color.red : Color.green);
				go.renderer.enabled = m_onOff;
				m_exitObj.Add(go);
			}
		}
	}

    // 毎フレーム実行される処理------------
    //-------------------------------
    // ターゲット移動
    //-------------------------------
    void Update() {        // デバッグ用


		// 中心移動
		GameObject	go = m_target;
		m_centerObj.transform.position = go.transform.position + Vector3.up * m_height;

		// 出口移動
		if (m_prof != null) {
			// Markers are chosen by each exit's listIndex, not by loop position; an out-of-range
			// index throws inside the try, and that exit is skipped for the frame.
			foreach (DungeoonRoomProfile.EXITDATA d in m_prof.exits) {
				if (d.exitObj != null) {
					try {
						Vector3	randPos = d.exitObj.transform.position;
						GameObject	pos = m_exitObj[d.listIndex];
						Vector3	dir = randPos - m_target.transform.position;
						dir = VectorUtil.Zero_Y(dir);
						// With m_radius 2, an exit 10 units due east at the target's height puts
						// its marker 2 units east of the cylinder; a zero direction normalizes to
						// zero and leaves the marker at the center.
						Vector3	v = dir.normalized * m_radius + m_centerObj.transform.position;
						pos.transform.position = v;
					} catch {
					}
				}
			}
		}
        for (int i = 0; i < m_itemPos.Count; i++)
        {
            Vector3 randpos = m_itemPos[i];
            GameObject pos = m_itemObj[i];
            Vector3 dir = randpos - m_target.transform.position;
            dir = VectorUtil.Zero_Y(dir);
            Vector3 v = dir.normalized * m_radius + m_centerObj.transform.position;
            pos.transform.position = v;
			
        }
    }

	//アイテム目標表示を追加
	private void AddItemObj( Vector3 pos )
    {
		GameObject	go = GameObject.CreatePrimitive( PrimitiveType.Quad );
		go.collider.enabled = false;
        go.transform.parent = m_centerObj.transform;
        go.renderer.enabled = m_onOff;
        m_itemObj.Add(go);
		m_itemPos.Add( pos );
	}

    //退避場所目標表示を追加
    private void AddDepotObj( Vector3 pos )
    {
        GameObject go = GameObject.CreatePrimitive( PrimitiveType.Sphere );
        go.collider.enabled = false;
        go.transform.parent = m_centerObj.transform;
        go.renderer.enabled = m_onOff;
        m_itemObj.Add(go);
        m_itemPos.Add(pos);
    }

	/// <summary>
	/// 渡された座標の目標表示を黒色に変更
	/// </summary>
	private void	DeleteItemObj( Vector3 pos )
	{
		// Vector3 == compares approximately in Unity; only the first matching position is
		// recolored, and the marker stays in both lists.
		int	index = m_itemPos.FindIndex( i => i == pos );
		if( index >= 0 )
		{
        	m_itemObj[index].renderer.material.SetColor("_Color",Color.black);
		}
	}
    private void DeleteDepotObj(Vector3 pos)
    {
        int index = m_itemPos.FindIndex( i => i == pos );
        if( index >= 0 )
        {
            m_itemObj[index].renderer.material.SetColor("_Color",Color.black);
        }
    }
	//目標オブジェクトの表示切替
	private void	DEBUGDIROBJFLIP()
	{
		m_onOff = !m_onOff;
		// Includes any renderer on this object itself as well as every marker under the cylinder.
		Renderer[]	array = GetComponentsInChildren<Renderer>();
		foreach (Renderer	r in array) {
			r.enabled = m_onOff;
		}
	}

}
