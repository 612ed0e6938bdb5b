/*
 * Builds one dungeon room from a stage model and fills it with interactive objects. Setup keeps
 * the SetUpRaram in m_p, positions the stage under this object and adds mesh colliders. Place,
 * which depends on m_p, then runs the placers. Each placer collects anchor nodes whose names
 * contain a marker, chooses which anchors to use, re-parents them under this object and attaches
 * prefabs plus a radar signal. The chosen data is written back into the shared room profile
 * m_roomProf, so a later call finds the saved lists non-empty and rebuilds the same layout from
 * them instead of choosing again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Room controller that places the stage and its objects; m_p must be set by Setup before Place or
/// any placer runs.
/// </summary>
public class DungeonStage : MonoBehaviour {
  [Serializable]
  public class SetUpRaram {
    public GameObject    stageObj;
    public GameObject    itemObj;
    public GameObject    slotObj;
    public GameObject    blkObj;
    public GameObject    exitObj;
    public GameObject    nextObj;
    public DungeonModelProfile prof;
    //背景カメラ.
    public Camera              bgCamera;
  }

  // セットアップ時に待避させておくワーク.
  private SetUpRaram   m_p       = null;
  public  DungeonRoomExit m_dungeonRoomExit = null;

  // デバッグ用.
  [SerializeField]
  private DungeoonRoomProfile m_roomProf = null;	// 部屋情報.

  // 設置済みかどうか.
  private bool   bSetup = false;
  /// <summary>
  /// Replaces the shader on chest and machine renderers and on the whole barricade hierarchy.
  /// </summary>
  public Shader m_itemShader = null;

	// マークオブジェSWFロード用.
	public Shader m_swfItemSignShader   = null;
	/// <summary>
	/// Built in Start from m_swfItemSignShader; CreateMovieClip uses it for flat sign parts, while
	/// the marker loader serves the parts it marks as 3D.
	/// </summary>
	private UniSwfCustomShaderResourceLoader m_swfItemSignLoader = null;
	public Shader m_swfItemMarkerShader = null;
	private UniSwfCustomShaderResourceLoader m_swfItemMarkerLoader = null;
	/// <summary>
	/// Set on every instantiated exit or next marker in PlaceExitItems.
	/// </summary>
	public Shader m_exitMarkShader = null;
	
	/// <summary>
	/// Loaders must exist before CreateMovieClip runs. When the dungeon AI exists its current
	/// profile replaces the serialized m_roomProf; otherwise the inspector value stays and all
	/// placers use it.
	/// </summary>
	void Start() {
		// ローダー初期化
		m_swfItemSignLoader = new UniSwfCustomShaderResourceLoader(m_swfItemSignShader);
		m_swfItemMarkerLoader = new UniSwfCustomShaderResourceLoader(m_swfItemMarkerShader);

    if (DungeonInfo.m_ai != null) {
      m_roomProf = DungeonInfo.m_ai.GetCurProf();
    }
  }

  //! @brief セットアップ.
  public void Setup(SetUpRaram p) {
    // Kept for Place and every placer, which read prefabs and the stage object from it.
    m_p = p;
    // ステージ設置.
    p.stageObj.transform.position    = p.prof.position;
    // Multiplies the prefab's existing scale rather than assigning it, so the factor compounds if
    // the same object is set up twice.
    p.stageObj.transform.localScale *= p.prof.scale;
    // World position is set before re-parenting, and Unity's parent setter keeps world position,
    // so the stage stays at prof.position.
    p.stageObj.transform.parent      = base.transform;
    // Left*90 + Up*180 is Euler (-90, 180, 0): the model is tipped -90° about X and turned 180°
    // about Y.
    p.stageObj.transform.eulerAngles = Vector3.left * 90f + Vector3.up * 180f;

    // Matching lowercases only the node name, so each key passed here must itself be lowercase;
    // "floor" also matches a node named "Floor_A".
    AddComponentForMeshByName(p.stageObj, "floor", typeof(MeshCollider));
    AddComponentForMeshByName(p.stageObj, "barricade", typeof(MeshCollider));
    AddComponentForMeshByName(p.stageObj, "outer", typeof(MeshCollider));
    AddComponentForMeshByName(p.stageObj, "wall", typeof(MeshCollider));

    // Collision-only meshes get colliders the same way as visible geometry.
    AddComponentForMeshByName(p.stageObj, "clsn", typeof(MeshCollider));
  }

  //! @brief 配置する.
  public void Place() {
    // Input enabled places treasures, deposits and machines; input disabled places only treasures,
    // and only when the TQ2 flag is set. Barricades and exits are placed in every case.
    if (!TQ_MainControl.Dungeon_DisableAllInput) {
      PlaceTreasureBoxes();
      PlaceDeposits();
      PlaceVenderingMachines();
    } else if (TQ_MainControl.Dungeon_RoomSet_TQ2) {
      PlaceTreasureBoxes();
    }
    PlaceBldBrocks();
    PlaceExitItems();
  }

	/// <summary>
	/// Matches are gathered first, then every MeshFilter in each matched subtree gets the
	/// component. The existing-component check keeps nested matches, such as a "wall" node under a
	/// "floor" node, from receiving a second collider.
	/// </summary>
	private void AddComponentForMeshByName(GameObject o, string lowername, Type type) {
		List<Transform> ls = new List<Transform>();
		HierarchyUtility.TraverseGameObject(o.transform, delegate(Transform t) {
			if (t.name.ToLower().Contains(lowername)) {
				ls.Add(t);
			}
		});
		foreach(var tr in ls)
		{
			var rers = tr.GetComponentsInChildren<MeshFilter>();
			foreach(var rer in rers)
			{
				if(rer.gameObject.GetComponent(type) == null)
					rer.gameObject.AddComponent(type);
			}
		}
	}

  /// 資金.
	private void PlaceDeposits() {
		// Anchor list is cached on the profile so the restore branch can look saved node names up
		// by GetItem.
		GameObject[] cands = HierarchyUtility.CollectGameObjectContains(m_p.stageObj.transform, "trsr_offset");
    m_roomProf.m_helper_deposits = cands;

    // 部屋のプロフィール情報up.
    List<DungeoonRoomProfile.TDMData> datas = m_roomProf.deposits;
    // Mode is decided from the first entry only: empty nodeName means anchors are drawn at random,
    // a set nodeName means anchors are matched by name.
    bool bRandomized_byDevideSpace = datas != null && datas.Count > 0 && string.IsNullOrEmpty(datas[0].nodeName);
    bool bDeterminded = datas != null && datas.Count > 0 && !string.IsNullOrEmpty(datas[0].nodeName);

    // 配置するモノリスト.
    List<GameObject> objs = new List<GameObject>();

    // Deposit用制御処理.
    if(m_roomProf.m_deposits.Count != 0){
			// Restore branch: saved deposits exist, so each one is found by its stored nodeName
			// and rebuilt; the early return skips any new selection. Opened deposits are only
			// re-parented, with no component or signal.
			for (int i1 = 0; i1 < m_roomProf.m_deposits.Count; i1++) {
				// Anchors whose saved name is not found return null and are skipped without error.
				GameObject item = GetItem(m_roomProf.m_helper_deposits,m_roomProf.m_deposits[i1].nodeName);				
				if(item != null){
            item.transform.parent = base.transform;
            if (!m_roomProf.m_deposits[i1].is_open) {
              DungeonDeposit diws = item.AddComponent<DungeonDeposit>();

								// Signal prefab is loaded from Resources; the clone is created at
								// the origin, then parented and snapped to the anchor's position
								// and rotation.
								GameObject signal       = Resources.Load("0610_DungeonRadar/PrefSignal") as GameObject;
								GameObject signalObj    = (GameObject)Instantiate(signal, Vector3.zero, Quaternion.identity);
								signalObj.transform.parent = item.transform;
								signalObj.transform.position = item.transform.position;
								signalObj.transform.rotation = item.transform.rotation;
								CtrlSignal cs = signalObj.GetComponent<CtrlSignal>();

								// Copied to a local because a list element cannot be passed by
								// ref; a reassignment inside Init changes only this local, not
								// m_deposits.
								DungeoonRoomProfile.TDMData tdmData = m_roomProf.m_deposits[i1];
								diws.Init(cs, ref tdmData);
								// GameObject.Find needs an active object at this path, and its
								// receiver gets the deposit position.
								GameObject.Find("DungeonScene/Debug").SendMessage("AddDepotObj", item.transform.position);
            }
          }
      }
        return;
    }

    // Debug mode: every anchor is used, each paired with a fresh DEPOSIT entry carrying the
    // current dungeon detail id; nodeName is filled in during the loop below.
    if (DungeonInfo.m_bDungeonDebungOn && MLDebugDungeon.ShowAllTreasures.m_use) {
      objs.AddRange(cands);
      // デバッグ用情報を0動的に生成.
      datas = new List<DungeoonRoomProfile.TDMData>();
      for (int i1 = 0; i1 < cands.Length; i1++) {
        DungeoonRoomProfile.TDMData data1 = new DungeoonRoomProfile.TDMData();
        data1.type = DungeoonRoomProfile.TDMType.DEPOSIT;
        data1.id   = DungeonInfo.m_dungeon_detail_id;
        datas.Add(data1);
      }
    }else if (bRandomized_byDevideSpace) {
      // Requests as many anchors as there are profile entries; the i-th returned anchor is paired
      // with datas[i] below.
      int loop= m_roomProf.deposits.Count;
      GameObject[] monoObjs = RandomUtil.Get<GameObject>(cands, loop);
      objs.AddRange(monoObjs);
    }else if (bDeterminded) {
      foreach (var data1 in datas) {
        // Each named entry must match an anchor name exactly, or placement stops with an
        // exception.
        GameObject find1 = Array.Find<GameObject>(cands, (GameObject o) => { return o.name == data1.nodeName; });
        if (find1 == null) {
          throw new Exception();
        }
        objs.Add(find1);
      }
    }else{
      // No profile entries and no saved or debug data: nothing is placed and m_deposits is left as
      // it was.
      return;
    }

		// Saved list is rebuilt from scratch by the loop below.
		m_roomProf.m_deposits.Clear();
    // 有効なデータだけ待避する.
    for (int i1 = 0; i1 < objs.Count; i1++) {
      GameObject obj1 = objs[i1];
      // Null anchors are skipped but i1 still advances, so anchor i1 stays paired with datas[i1].
      if (obj1 == null) {
        continue;
      }

      // データ更新.
      DungeoonRoomProfile.TDMData data1 = (datas.Count <= i1) ? null : datas[i1];
      if (data1 != null) {
        data1.node     = obj1;
        data1.nodeName = data1.node.name;
      }

      // アイテム配置.
      obj1.transform.parent = base.transform;
      // Only unopened deposits get a DungeonDeposit and a signal, and only those are saved back
      // into m_deposits.
      if (!data1.is_open) {
				GameObject signal       = Resources.Load("0610_DungeonRadar/PrefSignal") as GameObject;
				GameObject signalObj    = (GameObject)Instantiate(signal, Vector3.zero, Quaternion.identity);
				signalObj.transform.parent = obj1.transform;
				signalObj.transform.position = obj1.transform.position;
				signalObj.transform.rotation = obj1.transform.rotation;
        DungeonDeposit diws = obj1.AddComponent<DungeonDeposit>();
				CtrlSignal cs = signalObj.GetComponent<CtrlSignal>();

				diws.Init(cs, ref data1);
				
				GameObject.Find("DungeonScene/Debug").SendMessage("AddDepotObj", obj1.transform.position);
				
				// Whatever Init leaves in TDMData is saved; a null there keeps the deposit out of
				// the saved list.
				if(diws.TDMData != null){
					m_roomProf.m_deposits.Add(diws.TDMData);
				}
      }
    }
  }

	//! @brief 並び順に配置する.
	private void PlaceTreasureBoxes() {
		// Chest anchors are those whose names contain "item_offset"; they are cached for lookup by
		// saved name.
		GameObject[] cands = HierarchyUtility.CollectGameObjectContains(m_p.stageObj.transform, "item_offset");
		//宝箱設置場所リストをキャッシュ
		m_roomProf.m_helper_treasureBox = cands;

    List<DungeoonRoomProfile.TDMData> datas = m_roomProf.treasures;
    bool bRandomized_byDevideSpace = datas != null && datas.Count > 0 && string.IsNullOrEmpty(datas[0].nodeName);
    bool bDeterminded = datas != null && datas.Count > 0 && !string.IsNullOrEmpty(datas[0].nodeName);

		// 配置するモノリスト.
		List<GameObject> objs = new List<GameObject>();

		// TQ2 mode takes the first two anchors with two fresh TREASURE entries and ignores saved
		// and profile data; it needs at least two anchors.
		if (TQ_MainControl.Dungeon_RoomSet_TQ2) {
      objs.Add(cands[0]);
      objs.Add(cands[1]);
      datas = new List<DungeoonRoomProfile.TDMData>();
      for (int i1 = 0; i1 < 2; i1++) {
        DungeoonRoomProfile.TDMData data1 = new DungeoonRoomProfile.TDMData();
        data1.type = DungeoonRoomProfile.TDMType.TREASURE;
        data1.id   = DungeonInfo.m_dungeon_detail_id;
        datas.Add(data1);
      }
		//■保存されたデータが見つかればそれを配置する・・・
		}else if(m_roomProf.m_treasures.Count != 0){
			// Restore branch: unlike deposits, the debug object is told about every restored
			// anchor, opened or not. Only unopened chests are rebuilt.
			for (int i1 = 0; i1 < m_roomProf.m_treasures.Count; i1++) {
				GameObject item = GetItem(m_roomProf.m_helper_treasureBox,m_roomProf.m_treasures[i1].nodeName);				
				if(item != null){
					item.transform.parent = base.transform;
					GameObject.Find("DungeonScene/Debug").SendMessage("AddItemObj", item.transform.position);
					if (! m_roomProf.m_treasures[i1].is_open) {
						GameObject signal				= Resources.Load("0610_DungeonRadar/PrefSignal") as GameObject;
						GameObject signalObj		= (GameObject)Instantiate(signal, Vector3.zero, Quaternion.identity);
						signalObj.transform.parent = item.transform;
						signalObj.transform.position = item.transform.position;
						signalObj.transform.rotation = item.transform.rotation;
						
						// Chest clone is parented to the anchor and given the anchor's pose.
						GameObject chest        = (GameObject)Instantiate(m_p.itemObj);
						chest.transform.parent  = item.transform;
						chest.transform.position= item.transform.position;
						chest.transform.rotation= item.transform.rotation;
						if (chest.renderer != null) {
							chest.renderer.material.shader = m_itemShader;
						}
						// Box collider on the chest and the item_Floor trigger child are both
						// handed to DungeonRoomItem.Init.
						BoxCollider bc = chest.AddComponent<BoxCollider>();
						DungeonRoomItem dri = chest.AddComponent<DungeonRoomItem>();
						CtrlSignal cs = signalObj.GetComponent<CtrlSignal>();

						chest.layer = LayerMask.NameToLayer("ITEM");
						// Chest renderer is turned off here; the chest keeps its collider and sits
						// in the ITEM layer.
						chest.renderer.enabled = false;

						GameObject floor = new GameObject();
						floor.name = "item_Floor";
						floor.transform.parent	= dri.transform;
						floor.transform.position= dri.transform.position;
						floor.transform.rotation= dri.transform.rotation;
						BoxCollider fbc = floor.AddComponent<BoxCollider>();
						// Trigger box is 70 by 70 by 10 in the child's local units, so the scale
						// inherited from its parents also applies.
						fbc.size = new Vector3(70f, 70f, 10f);
						fbc.isTrigger = true;

						floor.tag = "item";
						DungeoonRoomProfile.TDMData td1 = m_roomProf.m_treasures[i1];
						dri.Init(floor, bc, fbc, cs, ref td1);
						if (TQ_MainControl.Dungeon_RoomSet_TQ2) {
							dri.TDMData.is_deposit = 1;
						}
					}
				}
			}
      // Skips all new selection, so restored chests keep their saved anchors.
      return;
    }else if (DungeonInfo.m_bDungeonDebungOn && MLDebugDungeon.ShowAllTreasures.m_use) {
      // デバッグ機能:配置ポイント全てに宝箱を置く.
      objs.AddRange(cands);
      // デバッグ用情報を0動的に生成.
      datas = new List<DungeoonRoomProfile.TDMData>();
      // Debug mode: one TREASURE entry per anchor, each with the current dungeon detail id.
      for (int i1 = 0; i1 < cands.Length; i1++) {
        DungeoonRoomProfile.TDMData data1 = new DungeoonRoomProfile.TDMData();
        data1.type = DungeoonRoomProfile.TDMType.TREASURE;
        data1.id   = DungeonInfo.m_dungeon_detail_id;
        datas.Add(data1);
      }
    }else if (bRandomized_byDevideSpace) {
      int loop= m_roomProf.treasures.Count;
      GameObject[] clsObjs = RandomUtil.Get<GameObject>(cands, loop);
      objs.AddRange(clsObjs);
    }else if (bDeterminded) {
      foreach (var data1 in datas) {
        GameObject find1 = Array.Find<GameObject>(cands, (GameObject o) => { return o.name == data1.nodeName; });
        if (find1 == null) {
          throw new Exception();
        }
        objs.Add(find1);
      }
    }else{
      return;
    }

		// Saved chest list is rebuilt from the current selection.
		m_roomProf.m_treasures.Clear();
    for (int i1 = 0; i1 < objs.Count; i1++) {
      GameObject obj1 = objs[i1];
      if (obj1 == null) {
        continue;
      }

      DungeoonRoomProfile.TDMData data1 = (datas.Count <= i1) ? null : datas[i1];
      if (data1 != null) {
        data1.node     = obj1;
        data1.nodeName = data1.node.name;
      }

      obj1.transform.parent = base.transform;

			
			// Debug object is notified of every placed anchor, including opened ones.
			GameObject.Find("DungeonScene/Debug").SendMessage("AddItemObj", obj1.transform.position);
      if (! data1.is_open) {
				GameObject signal				= Resources.Load("0610_DungeonRadar/PrefSignal") as GameObject;
        GameObject signalObj    = (GameObject)Instantiate(signal, Vector3.zero, Quaternion.identity);
				signalObj.transform.parent = obj1.transform;
				signalObj.transform.position = obj1.transform.position;
				signalObj.transform.rotation = obj1.transform.rotation;

        GameObject chest        = (GameObject)Instantiate(m_p.itemObj);
        chest.transform.parent  = obj1.transform;
        chest.transform.position= obj1.transform.position;
        chest.transform.rotation= obj1.transform.rotation;
        if (chest.renderer != null) {
          chest.renderer.material.shader = m_itemShader;
        }
        BoxCollider bc = chest.AddComponent<BoxCollider>();
        DungeonRoomItem dri = chest.AddComponent<DungeonRoomItem>();
				CtrlSignal cs = signalObj.GetComponent<CtrlSignal>();
        chest.layer = LayerMask.NameToLayer("ITEM");
        chest.renderer.enabled = false;
				GameObject floor = new GameObject();
        floor.name = "item_Floor";
        floor.transform.parent  =dri.transform;
        floor.transform.position=dri.transform.position;
        floor.transform.rotation=dri.transform.rotation;

				BoxCollider fbc = floor.AddComponent<BoxCollider>();
				fbc.size = new Vector3(70f, 70f, 10f);
				fbc.isTrigger = true;

        floor.tag = "item";
        // data1 is passed by ref, and the saved entry is read back from dri.TDMData rather than
        // from data1.
        dri.Init(floor, bc, fbc, cs, ref data1);
        if (dri.TDMData != null) {
          m_roomProf.m_treasures.Add(dri.TDMData);
        }

				if( TQ_MainControl.Dungeon_RoomSet_TQ2 )
				{
					// NAME属性をわかりやすく変更しておきます
					UnityEngine.Object go = dri.gameObject;
					// Appends the loop index padded to three digits, for example "_001" for i1 =
					// 1.
					go.name = go.name + "_" + i1.ToString("000");
					
					// Both TQ2 anchors are moved to fixed world positions on each pass, and the
					// chests parented to them follow.
					objs[0].transform.position	= new Vector3( -241.1f , 0.1f , 107.6f );
					objs[1].transform.position	= new Vector3( -291.6f , 1.0f , 178.6f );
				}
				
      }
    }
  }

	//////////////////////////////////////////////////////////////////////////////////
	/// @brief アイテムを取得する.
	///
	/// @param[in]		_goList			コレクションリスト.
	/// @param[in]		nodeName		取得対象アイテム名.
	/// @return         アイテム.
	//////////////////////////////////////////////////////////////////////////////////
	private GameObject GetItem(GameObject[] _goList,string nodeName){
		GameObject returnObj = null;
		foreach(GameObject obj in _goList){
			if(obj.name == nodeName){
				returnObj = obj;
			}
		}
		return returnObj;
	}

  //! @brief 自販機配置.
  private void PlaceVenderingMachines() {
    // Machine anchors are those whose names contain "slot_offset"; they are cached for restore
    // lookup.
    GameObject[] cands = HierarchyUtility.CollectGameObjectContains(m_p.stageObj.transform, "slot_offset");
		//自販機設置位置リストをキャッシュ
		m_roomProf.m_helper_machines = cands;

    List<DungeoonRoomProfile.TDMData> datas = m_roomProf.machines;
    bool bRandomized_byDevideSpace = datas != null && datas.Count > 0 && string.IsNullOrEmpty(datas[0].nodeName);
    bool bDeterminded = datas != null && datas.Count > 0 && !string.IsNullOrEmpty(datas[0].nodeName);

    // 配置するモノリスト.
    List<GameObject> objs = new List<GameObject>();

		//■保存されていればそれを使ってみましょう
		if(m_roomProf.m_machines.Count != 0){
			// Restore branch: there is no open check, so every saved machine whose anchor is found
			// is rebuilt.
			foreach(var tdmData in m_roomProf.m_machines){
				GameObject item = GetItem(m_roomProf.m_helper_machines,tdmData.nodeName);
				
				if(item != null){
          item.transform.parent = base.transform;
								
					GameObject signal				= Resources.Load("0610_DungeonRadar/PrefSignal") as GameObject;
					GameObject signalObj    = (GameObject)Instantiate(signal, Vector3.zero, Quaternion.identity);
					signalObj.transform.parent = item.transform;
					signalObj.transform.position = item.transform.position;
					signalObj.transform.rotation = item.transform.rotation;
					
					GameObject slot         = (GameObject)Instantiate(m_p.slotObj);
					slot.transform.parent   = item.transform;
					slot.transform.position = item.transform.position;
					slot.transform.rotation = item.transform.rotation;
					if (slot.renderer != null) {
						slot.renderer.material.shader = m_itemShader;
					}
					slot.AddComponent<BoxCollider>();
					DungeonRoomSlot drs = slot.AddComponent<DungeonRoomSlot>();
					CtrlSignal cs = signalObj.GetComponent<CtrlSignal>();

					// DungeonRoomSlot.Init gets the saved entry by value, not by ref.
					drs.Init(cs, tdmData);

					slot.layer = LayerMask.NameToLayer("ITEM");
				}
			}
      return;
    }else if (DungeonInfo.m_bDungeonDebungOn && MLDebugDungeon.ShowAllMachines.m_use) {
      // デバッグ機能:配置ポイント全てに自販機を置く.
      objs.AddRange(cands);
      // デバッグ用情報を0動的に生成.
      datas = new List<DungeoonRoomProfile.TDMData>();
      // Debug IDs: the literal "vm_00000" when no ID list exists, otherwise a random element per
      // anchor.
      string machineID = string.Empty;
      for (int i1 = 0; i1 < cands.Length; i1++) {
        // 自販機のID選択ルール.
        // 0)DungeonInfo.m_machine_id_list == null の場合は vm_00000 を格納.
        // 1)DungeonInfo.m_machine_id_list != null の場合はランダム.
        if (DungeonInfo.m_machine_id_list == null) {
          machineID = "vm_00000";
        }else{
          machineID = RandomUtil.Get<string>(DungeonInfo.m_machine_id_list);
        }
        DungeoonRoomProfile.TDMData data1 = new DungeoonRoomProfile.TDMData();
        data1.type = DungeoonRoomProfile.TDMType.MACHINE;
        data1.id   = machineID;
        datas.Add(data1);
      }
    }else if (bRandomized_byDevideSpace) {
      int loop= m_roomProf.machines.Count;
      GameObject[] clsObjs = RandomUtil.Get<GameObject>(cands, loop);
      objs.AddRange(clsObjs);
    }else if (bDeterminded) {
      foreach (var data1 in datas) {
        GameObject find1 = Array.Find<GameObject>(cands, (GameObject o) => { return o.name == data1.nodeName; });
        if (find1 == null) {
          throw new Exception();
        }
        objs.Add(find1);
      }
    }else{
      return;
    }

		// Saved machine list is rebuilt from drs.m_data after each Init.
		m_roomProf.m_machines.Clear();						
    for (int i1 = 0; i1 < objs.Count; i1++) {
      GameObject obj1 = objs[i1];

      // 部屋を管理するclassに自販機の位置情報を登録する.
      DungeoonRoomProfile.TDMData data1 = (datas.Count <= i1) ? null : datas[i1];
      if (data1 != null) {
        data1.node     = obj1;
        data1.nodeName = data1.node.name;
      }

      obj1.transform.parent = base.transform;

			GameObject signal				= Resources.Load("0610_DungeonRadar/PrefSignal") as GameObject;
      GameObject signalObj    = (GameObject)Instantiate(signal, Vector3.zero, Quaternion.identity);
			signalObj.transform.parent = obj1.transform;
			signalObj.transform.position = obj1.transform.position;
			signalObj.transform.rotation = obj1.transform.rotation;

			GameObject slot         = (GameObject)Instantiate(m_p.slotObj);
      slot.transform.parent   = obj1.transform;
      slot.transform.position = obj1.transform.position;
      slot.transform.rotation = obj1.transform.rotation;
      if (slot.renderer != null) {
				slot.renderer.material.shader = m_itemShader;
      }
      slot.AddComponent<BoxCollider>();
      DungeonRoomSlot drs = slot.AddComponent<DungeonRoomSlot>();
			CtrlSignal cs = signalObj.GetComponent<CtrlSignal>();

			drs.Init(cs, data1);
			slot.layer = LayerMask.NameToLayer("ITEM");
			
			// Machines whose slot ends up with no data are left out of the saved list.
			if(drs.m_data != null){
				m_roomProf.m_machines.Add(drs.m_data);
			}
    }
  }

  //! @brief バリケードを配置する.
  private void PlaceBldBrocks() {
    // With no barricade prefab, barricades are skipped entirely and no barricade data is built.
    if (m_p.blkObj == null) {
      return;
    }
    // Null is passed as the search root rather than the stage object, unlike the other placers.
    GameObject[] cands = HierarchyUtility.CollectGameObjectContains(null, "Brcd_offset");
    if (cands == null || cands.Length == 0) {
      return;
    }

    // データがない場合、自動構築.
    if (cands.Length > 1) {
      if (m_roomProf.barricades == null) {
        // データ構築.
        m_roomProf.barricades = new List<DungeoonRoomProfile.BRCData>();
        // Range on ints excludes the maximum, so with 4 anchors loopS is 0 to 3, and only that one
        // anchor gets bOn.
        int loopS = UnityEngine.Random.Range(0, cands.Length);
        for (int i1 = 0; i1 < cands.Length; i1++) {
          DungeoonRoomProfile.BRCData d1 = new DungeoonRoomProfile.BRCData();
          d1.node     = cands[i1];
          d1.nodeName = d1.node.name;
          d1.bOn      = (i1 == loopS);
          m_roomProf.barricades.Add(d1);
        }
      }else{
        // 天然データにオブジェクトをバインド.
        // GameObject.NameでStage.platのオブジェクト番号をバインドしている点が微妙な処理である.
        for (int i1 = 0; i1 < m_roomProf.barricades.Count; i1++) {
          // Existing data is bound back to anchors by name; an unmatched name leaves node null.
          DungeoonRoomProfile.BRCData d1 = m_roomProf.barricades[i1];
          d1.node = Array.Find<GameObject>(cands, (GameObject o) => { return o.name == d1.nodeName; });
        }
      }
    }else{
      // Reached only when exactly one anchor exists, which is treated as an error.
      throw new Exception();
    }

    // 配置構築.
    foreach (var d1 in m_roomProf.barricades) {
      // Active barricades get a blocker clone with the item shader and a MeshCollider per
      // renderer; inactive anchors are hidden with SetActive(false).
      GameObject c1 = d1.node;
      if (d1.bOn) {
        c1.transform.parent = base.transform;

        // 子供を設置.
        GameObject obj = (GameObject)Instantiate(m_p.blkObj);
        obj.transform.parent   = c1.transform;
        
        obj.transform.position = c1.transform.position;
        obj.transform.rotation = c1.transform.rotation;
        
        HierarchyUtility.TraverseSetShader(obj.transform, m_itemShader);
        HierarchyUtility.TraverseRenderer(obj.transform, delegate(Renderer r) {
          r.gameObject.AddComponent<MeshCollider>();
        });
        // Only the clone's root is moved to the ITEM layer; its children keep their own layers.
        obj.layer = LayerMask.NameToLayer("ITEM");
        c1.SetActive(true);
      }else{
        c1.SetActive(false);
      }
    }
  }

  /// <summary>
  /// Selects a SWF clip in CreateMovieClip; TREASURETROVECIRCLE has no case there and throws.
  /// </summary>
  private enum PARTS {
    EXITSIGN,
    DOORMATCIRCLE,
    NEXTSIGN,
    DETECTORRIPPLE,
    TRAPMARK,
    TREASURETROVECIRCLE,
    TREASURETWINKLE
  }

  //==============================================================
  //! @brief SWF系処理.
  //! @bref  フルSWF化が予測されるが、改修容易を優先した移行とした.
  private void PlaceSwfItems() {
    // For each exit, a floor circle is drawn at sort order 4000 and a sign at 4001. The sign is
    // EXIT when the connected room index is not valid and NEXT otherwise, and it is turned about Y
    // by the background camera's yaw.
    if (m_roomProf != null) {
			for (int i1 = 0; i1 < m_roomProf.exits.Length; i1++) {
				DungeoonRoomProfile.EXITDATA exit = m_roomProf.exits [i1];
					GameObject exitPosObj = CreateMovieClip(exit.warpObj, PARTS.DOORMATCIRCLE, 4000, 0.2f);
					PARTS p = (!DungeonInfo.m_ai.IsValidRoom(exit.connectRoomIndex) ? PARTS.EXITSIGN : PARTS.NEXTSIGN);
					GameObject exitSignObj = CreateMovieClip(exit.warpObj, p, 4001);
					exitSignObj.transform.Rotate(Vector3.up * m_p.bgCamera.transform.eulerAngles.y);
			}
    }
  }

  //=============================================================
  //! @brief 出口系処理.
  private void PlaceExitItems() {
    // Nothing is placed without a profile. The marker prefab follows the same rule as the SWF
    // signs: exitObj when the connected room is not valid, nextObj otherwise.
    if (m_roomProf != null) {
			for (int i1 = 0; i1 < m_roomProf.exits.Length; i1++) {
				DungeoonRoomProfile.EXITDATA exit = m_roomProf.exits [i1];
					PARTS p = (!DungeonInfo.m_ai.IsValidRoom(exit.connectRoomIndex) ? PARTS.EXITSIGN : PARTS.NEXTSIGN);
					GameObject obj = (p == PARTS.EXITSIGN) ? m_p.exitObj : m_p.nextObj;
					GameObject ex = (GameObject)Instantiate(obj);
					ex.transform.parent = exit.exitObj.transform;
					// Zeroed local pose puts the marker exactly on the exit node's origin and
					// orientation.
					ex.transform.localEulerAngles = Vector3.zero;
					ex.transform.localPosition = Vector3.zero;
					
					//シェーダー
					ex.renderer.material.shader = m_exitMarkShader;
        }
    }
  }

	private string getSwfPath(string i){
		// "s_mc_circle01" gives "Data/Swf/05_dungeon/parts/s_mc_circle01.swf:s_mc_circle01", a
		// file path and a clip name joined by a colon.
		return string.Format("Data/Swf/05_dungeon/parts/{0}.swf:{0}",i);
	}

	/// <summary>
	/// Maps a part to its clip name and a 3D flag. 3D parts load through the marker loader and are
	/// laid flat 1 unit above the parent; the others load through the sign loader and sit at the
	/// parent's origin.
	/// </summary>
	private GameObject CreateMovieClip(GameObject parent, PARTS parts, int sortintOrder, float scale = 0.2f) {
		string name = null;
		bool buse3D = false;
		switch (parts) {
			case PARTS.EXITSIGN: name = "s_mc_exitSignboard"; break;
			case PARTS.DOORMATCIRCLE: name = "s_mc_circle01"; buse3D = true; break;
			case PARTS.NEXTSIGN: name = "s_mc_nextSignboard"; break;
			case PARTS.DETECTORRIPPLE: name = "s_mc_detectorRipple"; buse3D = true; break;
			case PARTS.TRAPMARK: name = "s_mc_trapMark"; buse3D = true; break;
			case PARTS.TREASURETWINKLE: name = "s_mc_kirakira01"; break;
			default: throw new Exception();
		}

		string path = getSwfPath(name);
		GameObject obj = new GameObject(parts.ToString());
		MLMovieClipBehaviour mlmc = obj.AddComponent<MLMovieClipBehaviour>();
		mlmc.loadMovieClip(buse3D ? this.m_swfItemMarkerLoader : this.m_swfItemSignLoader , path);
		mlmc.drawScale = Vector2.one * scale;
		// Awake is called by hand right after the clip is loaded and scaled, before the object is
		// parented.
		mlmc.Awake();
		obj.transform.parent = parent.transform;

		if(buse3D)
		{
			// World rotation of 90° about X lays the clip flat, whatever the parent's rotation is.
			obj.transform.rotation = Quaternion.Euler( Vector3.right * 90 );
			obj.transform.localPosition = Vector3.up * 1f;
		}
		else
		{
			obj.transform.localPosition = Vector3.zero;
		}
		// Sorting order is applied to this stage's own GameObject, not to the new clip object.
		RenderUtil.SetSortingOrder(base.gameObject,sortintOrder);
		return obj;
	}
}
