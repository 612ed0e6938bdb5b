/*
 * Keeps one static list of camera entries (a CT_FILEDATA holding CT_CameraRawData items) for the
 * whole cut tool, and writes every edit to a temporary XML file under the project's data folder.
 * Init must run first. It loads that file, and if loading fails it starts from an empty
 * CT_FILEDATA. Edit methods copy a CT_FreeCam's state into entries and then save. View methods
 * apply an entry back onto a CT_FreeCam. The lookups at the end walk the list by entry, guid or
 * group to choose what plays next.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Xml.Serialization;

public static class CT_DataManager
{
    // ==============================
    //    system
    // ==============================

    public static void Init()
    {
        LoadTempData();
        if (m_fileData == null)
        {
            m_fileData = new CT_FILEDATA();
        }
    }

    // ==============================
    //    member
    // ==============================

    public static string SaveTempFileName
    {
        get { return Path.Combine(Application.dataPath, @"Scenes\0700_Battle\CTD\Temp\TempCameraRaowData.xml"); }
    }

    static CT_FILEDATA __fileData;

    /// <summary>
    /// Every other member reads through this object. Replacing it swaps the whole list, and the
    /// next save writes the new object to the temp file.
    /// </summary>
    public static CT_FILEDATA m_fileData
    {
        get { return __fileData; }
        set { __fileData = value; }
    }

    public static List<CT_CameraRawData> m_list
    {
        // While m_fileData is null, reads return null and writes are dropped.
        get { return m_fileData == null ? null : m_fileData.list; }
        set { if (m_fileData != null) m_fileData.list = value; }
    }

    public static string m_fileComment
    {
        // This accessor has no null check, so m_fileData must be set (for example by Init) before
        // it is used.
        get { return m_fileData.discription; }
        set { m_fileData.discription = value; }
    }

    public static string m_fileName
    {
        get { return m_fileData == null ? null : m_fileData.filename; }
        set { if (m_fileData != null) m_fileData.filename = value; }
    }
    // ==============================
    //    List (Item Control)
    // ==============================
    public static int Add(CT_FreeCam freecam)
    {
        // Creates the list if the file had none, appends an entry filled from freecam, saves, and
        // returns the new index. With 3 entries already, the new one gets index 3 (Count 4 minus
        // 1).
        if (m_list == null)
        {
            m_list = new List<CT_CameraRawData>();
        }

        CT_CameraRawData Rd = new CT_CameraRawData();
        _modify(freecam, Rd);

        m_list.Add(Rd);
        SaveTempData();
        return m_list.Count - 1;
    }

    public static void Change(CT_FreeCam freecam, int index)
    {
        // An index that is out of range is ignored, and nothing is saved.
        if (!IsValid(index))
        {
            return;
        }
        CT_CameraRawData val = m_list[index];
        _modify(freecam, val);
        m_list[index] = val;
        SaveTempData();
    }

    public static void Delete(int index)
    {
        if (!IsValid(index))
        {
            return;
        }
        m_list.RemoveAt(index);
        SaveTempData();
    }

    public static int ListUpItem(int index)
    {
        // Moves the entry one place up and returns its new index. At index 0, Swap(0, -1) fails
        // and 0 is returned unchanged.
        return Swap(index, index - 1);
    }

    public static int ListDownItem(int index)
    {
        // Moves the entry one place down. At the last index the target is out of range, so the
        // same index comes back.
        return Swap(index, index + 1);
    }

    public static int ListCopy(int index)
    {
        // The copy is inserted right after its source and its index is returned. It gets a new
        // guid so guid lookups can tell the two apart, it drops its sequence data, and its name
        // gains a "$" suffix. An invalid index returns the same index and changes nothing.
        if (IsValid(index))
        {
            CT_CameraRawData rd = XmlUtil.Clone<CT_CameraRawData>( m_list[index] );
            rd.m_seqData = null;
            rd.guid = System.Guid.NewGuid().ToString();
            rd.name = rd.name + "$";
            m_list.Insert(index + 1, rd);
            SaveTempData();
            return index + 1;
        }
        return index;
    }

    static int Swap(int src, int dst)
    {
        // Both indices must be valid. Returning dst on success and src otherwise lets callers keep
        // the selection on the moved entry.
        if (IsValid(src) && IsValid(dst))
        {
            CT_CameraRawData tmp = m_list[src];
            m_list[src] = m_list[dst];
            m_list[dst] = tmp;
            SaveTempData();
            return dst;
        }
        return src;
    }

    static void _modify(CT_FreeCam freecam, CT_CameraRawData rd)
    {
        CT_SequeceData seq = rd.m_seqData;
        // While the entry's sequence plays an animation, the stored pos and rotation are kept,
        // because the animation supplies them. Otherwise both come from the camera's transform.
        if (!(seq != null && seq.IsAnimationPlay()))
        {
            rd.pos = freecam.transform.position;
            rd.rotation = freecam.transform.rotation;
        }

        rd.lookMode = freecam.m_modeLookAt;
        rd.lookAtTarget = CT_Targets.FindTargetName(freecam.m_lookAtObj);
        rd.lookAtPosition = freecam.m_posLookat;
        rd.fieldOfView = freecam.camera.fieldOfView;

        // The look-at object's world-to-local matrix is stored only when the object resolves to a
        // target name. UseRelatedTargetPos later uses it to re-express pos relative to that
        // object.
        if (rd.lookAtTarget != null)
        {
            rd.relTargetMtx = freecam.m_lookAtObj.worldToLocalMatrix;
        }

        rd.baseObj = CT_Targets.FindTargetName(freecam.m_baseObj);
        // The same rule applies to the base object; UseRelatedBase reads this matrix.
        if (rd.baseObj != null)
        {
            rd.relBaseMtx = freecam.m_baseObj.worldToLocalMatrix;
        }
    }

    public static bool IsValid(int index)
    {
        // Valid indices run from 0 to Count - 1. A null list makes every index invalid.
        if (m_list == null || index < 0 || index >= m_list.Count)
        {
            return false;
        }
        return true;
    }

    public static bool IsValid(string guid)
    {
        // Returns false for a null guid, a null list, or a guid that no entry has.
        if (guid == null)
        {
            return false;
        }
        if (m_list == null)
        {
            return false;
        }
        int index = m_list.FindIndex(d => d.guid == guid);
        return index >= 0;
    }

    public static bool IsValid()
    {
        // True only when at least one entry exists.
        return m_list != null && m_list.Count > 0;
    }

    // ==============================
    //    Camera (View Util)
    // ==============================

    public static void SetPosition(CT_CameraRawData rd)
    {
        // Only entries whose sequence plays an animation are changed. Their pos becomes the first
        // position CT_Util.GetFirstPosition finds in the sequence string, and stays as it is when
        // none is found.
        if (rd.m_seqData == null || !(rd.m_seqData.IsAnimationPlay()))
        {
            return;
        }

        Vector3? v = CT_Util.GetFirstPosition(rd.m_seqData.GetString());
        if (v != null)
        {
            rd.pos = v.Value;
        }
    }

    public static bool SetCameraByData(CT_FreeCam freecam, int index)
    {
        // For a bad index it returns false and leaves the camera untouched. Otherwise pos is
        // refreshed through SetPosition, then every stored field is applied, with the look-at and
        // base objects looked up again by their stored names.
        if (!IsValid(index))
        {
            return false;
        }

        CT_CameraRawData rd = m_list[index];
        SetPosition(rd);

        freecam.transform.position = rd.pos;
        freecam.transform.rotation = rd.rotation;
        freecam.m_modeLookAt = rd.lookMode;
        freecam.m_lookAtObj = CT_Targets.GetTarget(rd.lookAtTarget);
        freecam.m_posLookat = rd.lookAtPosition;
        freecam.camera.fieldOfView = rd.fieldOfView;
        freecam.m_baseObj = CT_Targets.GetTarget(rd.baseObj);
        return true;
    }

    public static void UseRelatedTargetPos(CT_FreeCam freeCam, int index)
    {
        if (!IsValid(index))
        {
            return;
        }

        CT_CameraRawData rd = m_list[index];
        if (freeCam.m_lookAtObj != null)
        {
            // Keeps the camera at its captured offset from the current look-at object. Example,
            // with no rotation or scale: the target sat at (10,0,0) when the camera at (12,0,0)
            // was stored, giving local (2,0,0). If the target now sits at (0,0,5), the camera
            // moves to (2,0,5). The object used is the camera's current m_lookAtObj, not the
            // stored name.
            Vector3 pos = rd.relTargetMtx.MultiplyPoint3x4(rd.pos);
            Vector3 posF = freeCam.m_lookAtObj.TransformPoint(pos);
            freeCam.transform.position = posF;
        }
    }

    public static void UseRelatedBase(CT_FreeCam freeCam, int index)
    {
        if (!IsValid(index))
        {
            return;
        }

        CT_CameraRawData rd = m_list[index];
        if (freeCam.m_baseObj != null)
        {
            // This is the same offset replay as above, measured against the base object and
            // relBaseMtx.
            Vector3 pos = rd.relBaseMtx.MultiplyPoint3x4(rd.pos);
            Vector3 posF = freeCam.m_baseObj.TransformPoint(pos);
            freeCam.transform.position = posF;
        }
    }

    // ==============================
    //    I/O (File Apply)
    // ==============================

    public static void SaveTempData()
    {
        // Every list edit calls this, so the file follows the list in memory.
        XmlUtil.Save<CT_FILEDATA>(SaveTempFileName, __fileData);
    }

    static void LoadTempData()
    {
        // Any load failure, such as a missing or unreadable file, leaves null, so Init creates an
        // empty CT_FILEDATA.
        try
        {
            __fileData = XmlUtil.Load<CT_FILEDATA>(SaveTempFileName);
        }
        catch
        {
            __fileData = null;
        }
    }

    public static CT_CameraRawData LoadTempDataByGuid(string guid)
    {
        CT_FILEDATA file = null;
        try
        {
            // Reads the file again instead of the list in memory, so the result reflects the last
            // save. It returns null on a read failure, a missing list, or an unknown guid.
            file = XmlUtil.Load<CT_FILEDATA>(SaveTempFileName);
        }
        catch
        {
            file = null;
        }
        if (file == null) 
        {
            return null;
        }
        if (file.list == null)
        {
            return null;
        }
        return file.list.Find(d => d.guid == guid);
    }

    public static void DeleteTempData()
    {
        // Removes only the file. The list in memory stays, and the next edit writes the file
        // again.
        if (File.Exists(SaveTempFileName))
        {
            File.Delete(SaveTempFileName);
        }
    }

    // ==============================
    //    Get Something (Player Support)
    // ==============================
    public static CT_CameraRawData GetNextDataWithNull( CT_CameraRawData cur )
    {
        // A null cur gives the first entry, and the last entry gives null to mark the end. Entries
        // are matched by reference. A cur not in the list yields index -1, which steps to 0, so
        // the first entry is returned.
        if( m_list == null || m_list.Count == 0 ){
            return null;
        }
        if(cur == null){
            return m_list[0];
        }

        int index = m_list.FindIndex(d => d == cur);
        if(index == m_list.Count - 1){
            return null;
        }
        index++;
        return m_list[index];
    }

    public static string GetNextDataWithNull( string curguid )
    {
        // This is the guid version of the walk above. An unknown guid likewise leads to the first
        // entry's guid.
        if( m_list == null || m_list.Count == 0 ){
            return null;
        }
        if( curguid == null ){
            return m_list[0].guid;
        }

        int index = m_list.FindIndex(d => d.guid == curguid);
        if(index == m_list.Count - 1){
            return null;
        }
        index++;
        return m_list[index].guid;
    }

    public static string GetName(string rawdata_guid)
    {
        // m_list must be set. A guid with no entry returns null.
        CT_CameraRawData rd = m_list.Find(i => i.guid == rawdata_guid);
        if (rd != null)
        {
            return rd.name;
        }
        return null;
    }
    public static string GetNextCamGroup(string curGroup)
    {
        if (m_list == null || m_list.Count == 0)
        {
            return null;
        }
        if (curGroup == null)
        {
            return m_list[0].group;
        }

        // Searches from the last member of the current group, so the next group is the one after
        // that run. With groups A,A,B,B: "A" gives last index 1, so the result is "B". "B" gives
        // index 3, which equals Count - 1, so the result is null. A group not in the list gives
        // -1, which steps to 0, the first entry's group.
        int findex = m_list.FindLastIndex(d => d.group == curGroup);
        if (findex == m_list.Count - 1)
        {
            return null;
        }
        findex++;
        return m_list[findex].group;
    }

    public static List<int> GetListAtGroup(string m_camGroup)
    {
        // A null or empty group selects every index. Otherwise indices are kept on exact group
        // match: groups A,B,A with "A" give [0,2]. m_list must be non-null in both cases.
        if (String.IsNullOrEmpty(m_camGroup))
        {
            List<int> list = new List<int>();
            for (int i = 0; i < m_list.Count; i++)
            {
                list.Add(i);
            }
            return list;
        }

        List<int> ret = new List<int>();

        for (int i = 0; i < m_list.Count; i++)
        {
            CT_CameraRawData rd = m_list[i];
            if (rd.group == m_camGroup)
            {
                ret.Add(i);
            }
        }
        return ret;
    }
}
