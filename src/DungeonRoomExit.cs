/*
 * Wires up a room's exits from its profile. For each exit entry it finds the named object in the
 * room, moves it under this object, hides it and adds a box collider with a DungeonRoomExitTriger
 * that carries the exit data. It then pairs each exit with the nearest app_offset object as its
 * emergence point. Finally it writes both back into the profile's exit table. GetEnterPosDir later
 * reads those paired lists to place a player arriving through an exit.
 */
using UnityEngine;
using System.Collections.Generic;

public class DungeonRoomExit : MonoBehaviour
{
    /// <summary>
    /// 部屋情報
    /// </summary>
    [System.NonSerialized]
    public DungeoonRoomProfile m_prof;

    private GameObject m_roomObj;

    private SimpleStateMachineWaitCnt m_sm;

    /// <summary>
    /// 出口の情報
    /// </summary>
    [System.NonSerialized]
    public List<GameObject> m_exitObjs;

    /// <summary>
    /// 出口から出てきたときの座標
    /// </summary>
    [System.NonSerialized]
    public List<GameObject> m_exitEnterObjs;
    /// <summary>
    /// 出口からは出てこないエリア
    /// </summary>
    [System.NonSerialized]
    public List<GameObject> m_warpObjs;


    /// <summary>
    /// The three passes keep m_exitObjs, m_exitEnterObjs and prof.exits aligned by index, which
    /// GetEnterPosDir relies on through listIndex.
    /// </summary>
    public void Setup(GameObject roomObj, DungeoonRoomProfile prof)
    {
        m_roomObj = roomObj;
        m_prof = prof;

        m_exitObjs = new List<GameObject>();
        m_exitEnterObjs = new List<GameObject>();
        m_warpObjs = new List<GameObject>();

        //大エリア(出口が存在する)のGameObjectを連結するように処理する
        for (int i = 0; i < prof.exits.Length; ++i)
        {
            var dest = prof.GetExitNameByIndex(i);

            // 部屋から該当するものを探し(無名対応)、
            var exitObj = HierarchyUtility.FindGameObject(roomObj.transform, dest, true);
            exitObj.transform.parent = this.transform;

            // If the object is active, adding the trigger component runs its OnEnable, which makes
            // this new collider a trigger; the isTrigger=false lines below come after that and so
            // hold afterward.
            var col = exitObj.AddComponent<BoxCollider>();
            var tg = exitObj.AddComponent<DungeonRoomExitTriger>();
            tg.m_ed = prof.exits[i];
            m_exitObjs.Add(exitObj);

            if (exitObj.renderer != null)
            {
                exitObj.renderer.enabled = false;//表示物のレンダラー削除
            }	
            // With the first base flag only exit 0 gets a solid collider; with the second or third
            // base flag every exit does.
            if (TQ_MainControl.Dungeon_RoomSet_TQ1 && i == 0)//Triggerかどうかで分岐する処理の変更（第1拠点）
            {
                col.isTrigger = false;
            }
            else if (TQ_MainControl.Dungeon_RoomSet_TQ2)//Triggerかどうかで分岐する処理の変更（第2拠点）
            {
                col.isTrigger = false;
            }
            else if (TQ_MainControl.Dungeon_RoomSet_TQ3)//Triggerかどうかで分岐する処理の変更（第3拠点）
            {
                col.isTrigger = false;
            }
        }
        for (int i = 0; i < prof.exits.Length; ++i)//これだけ値を取得する方法わからないので、とりあえずloop文を2回走らせる
        {
            var exit = m_exitObjs[i];
            //対象から名前にapp_offsetが含まれるもっとも近いGameObjectを探してリストに加える           
            var exitEnter = HierarchyUtility.FindNearestGameObjectContains(m_roomObj.transform, exit.transform.position, "app_offset");
            exitEnter.transform.parent = this.transform;
            m_exitEnterObjs.Add(exitEnter);
        }
        for (int i = 0; i < prof.exits.Length; ++i)//exittableの値をExExitindexとExRoomIndex以外の項目を適用する
        {
            var exitTbl = prof.exits[i];
            exitTbl.exitObj = m_exitObjs[i];
            // The position is copied once, so moving the app_offset object later does not update
            // the table.
            exitTbl.emergeingPoint = m_exitEnterObjs[i].transform.position;
        }
    }

    /// <summary>
    /// 座標を取得
    /// </summary>
    /// <param name="ed"></param>
    /// <param name="pos"></param>
    /// <returns></returns>
    public bool GetEnterPosDir(DungeoonRoomProfile.EXITDATA ed, out Vector3 pos, out Vector3 dir)
    {
        // listIndex must index the lists filled in Setup; dir runs from the exit toward the
        // emergence point and is not normalized.
        var enter = m_exitEnterObjs[ed.listIndex];
        var exit  = m_exitObjs[ed.listIndex];

        pos = enter.transform.position;        
        dir = pos - exit.transform.position;
        return true;
    }
}
