/*
 * Serializable record of one camera setup: position, rotation, a look-at mode with a target name
 * or point, field of view, relative matrices and optional sequence data. The default constructor
 * makes a new guid and a name from it. The copy constructor copies every field except disc, using
 * new strings and a new sequence object. Info and Info2 build short text summaries for display.
 */
using System;
using UnityEngine;


/// <summary>
/// カメラ・オブジェクトの配置データ
/// </summary>
[System.Serializable]
public class CT_CameraRawData
{
    public string name;
    public string guid;
    public string disc;
    public Vector3 pos;			// ワールド座標位置
    public Quaternion rotation; // ワールド回転

    public CT_LOOKATMODE lookMode;
    public string lookAtTarget;
    public Vector3 lookAtPosition;
    public float fieldOfView;

    public Matrix4x4 relTargetMtx; // LookAtのローカル座標。値がない場合は、カメラからの旋回相対Transformが適用されないので注意

    public string baseObj;
    public Matrix4x4 relBaseMtx; // ベースのローカル座標。値がない場合は、カメラからの旋回相対Transformが適用されないので注意
    public CT_SequeceData m_seqData; // シーケンスデータがない場合はnullが入る

    public CT_CameraRawData()
    {
        guid = Guid.NewGuid().ToString();
        // The name is "CM" plus the first four characters of the guid, so a guid starting "3f2a"
        // gives "CM3f2a".
        name = "CM" + guid.Substring(0, 4);
        relTargetMtx = Matrix4x4.zero;
        relBaseMtx = Matrix4x4.zero;
    }

    public CT_CameraRawData(CT_CameraRawData d)
    {

        // Throws if name or guid is null.
        name = new string(d.name.ToCharArray());
        guid = new string(d.guid.ToCharArray());
        pos = d.pos;
        rotation = d.rotation;
        lookMode = d.lookMode;
        // Optional strings stay null when the source is null; name and guid have no such check.
        lookAtTarget = d.lookAtTarget == null ? null : new string(d.lookAtTarget.ToCharArray());
        lookAtPosition = d.lookAtPosition;
        fieldOfView = d.fieldOfView;
        relTargetMtx = d.relTargetMtx;
        baseObj = d.baseObj == null ? null : new string(d.baseObj.ToCharArray());
        relBaseMtx = d.relBaseMtx;
        // A copy is made only when the source m_seqData is not null, so the copy keeps
        // null.
        m_seqData = d.m_seqData == null ? null : new CT_SequeceData(d.m_seqData);
    }

    public string group
    {
        get
        {
            // A null or empty name falls into the "(no name)" group.
            if (String.IsNullOrEmpty(name)) return "(no name)";
            // The group is the text before the first underscore, so "CMa_01" gives "CMa"; a name
            // with no underscore is its own group.
            var s = name.Split('_');
            return s[0];
        }
    }

    public string Info()
    {
        return pos.ToString() + "," + lookMode;
    }

    public string Info2()
    {
        if (m_seqData == null)
        {
            return Info();
        }

        var d = m_seqData;
        // str starts as null, and C# concatenation treats null as empty, so without animation the
        // text begins at the position-mode part with its leading comma.
        string str = null;

        if (d.IsAnimationPlay())
        {
            str = "anim(" + d.GetString() + ")";
        }
        switch (d.m_posMode)
        {
            case CT_POSMODE.RELATED_BASE:
                str += ",Base Related:" + baseObj;
                break;
            case CT_POSMODE.RELATED_LOOKAT:
                // RELATED_LOOKAT reuses the "Base Related:" label but shows the look-at target's
                // name.
                str += ",Base Related:" + lookAtTarget;
                break;
            default:
                // For other modes the enum name is appended directly, with no comma before it.
                str += d.m_posMode;//絶対
                break;
        }

        str += ",LookAt:" + lookMode;

        return str;
    }
}
