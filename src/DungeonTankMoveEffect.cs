/*
 * DungeonTankMoveEffect moves named bones of a tank model back and forth each frame. Each bone
 * either slides along an axis or rotates about one, relative to the local pose it had when first
 * found. MoveSet entries hold both the configuration and per-bone runtime state. UpdateDistance
 * measures how far the DgTTankControl moved since the last frame, so entries flagged
 * relatedMovement pause while the tank stands still. DungeonTankMoveEffect2 waits until
 * DungeonPlayerSub returns a model and then enters a play state.
 */
using System;

using UnityEngine;

public class DungeonTankMoveEffect : MonoBehaviour {

    public enum MoveType
    {
        NONE          = 0,
        AXIS_UPDOWN   = 1,
        AXIS_RIGHTLEFT = 2,
    }

    [Serializable]
    public class MoveSet {
        public string bonename;    // Mollプレハブのボーン
        public float amount;       // 動かす量
        public Vector3 axis;       // 座標・回転の軸
        public float time;         // ときめく時間
        public MoveType type;      // 上下運動か左右運動か

        public bool relatedMovement;  // 移動量による影響を受けるかどうか

        [System.NonSerialized]
        public Transform bone;     // 見つけたボーン
        [System.NonSerialized]
        public Vector3 savePosition;     // 元の座標
        [System.NonSerialized]
        public Quaternion saveRotation;  // 元の回転
        [System.NonSerialized]
        public float elapsed;       // 経過時間
    }

    public MoveSet[] m_moveSet;

    DgTTankControl m_ctrl = null;

    Vector3	m_savePosition;
    private float m_distance;

    /// <summary>
    /// Called every frame. A bone not found yet is searched for again on the next frame, and its
    /// saved pose is taken only when it first resolves.
    /// </summary>
    void _init() {
        if ( m_ctrl == null ) m_ctrl = GetComponentInChildren<DgTTankControl>();
        foreach( var s in m_moveSet ) {
            if ( s.bone == null ) {
                var go = HierarchyUtility.FindGameObject( transform, s.bonename );
                if ( go != null ) {
                    s.bone = go.transform;
                }
                if ( s.bone != null ) {
                    s.savePosition = s.bone.localPosition;
                    s.saveRotation = s.bone.localRotation;
                }
            }
        }
    }

    private void UpdateDistance() {
        if ( m_ctrl == null ) return;

        Vector3 cPos = m_ctrl.transform.position;
        // m_savePosition starts at the zero vector, so the first frame's distance is measured from
        // the origin.
        m_distance = ( cPos - m_savePosition ).magnitude;
        m_savePosition = cPos;
    }

    void Update() {
        _init();
        UpdateDistance();
        foreach( var s in m_moveSet ) {
            moveSetUpdate(s);
        }
    }

    void moveSetUpdate( MoveSet s ) {
        if ( s.bone == null ) return;
        // On frames without movement these entries return before elapsed advances, so the motion
        // freezes where it is.
        if ( s.relatedMovement && m_distance == 0f ) return;

        // The fraction of the current cycle. For example, time 2 and elapsed 3 give 0.5, and with
        // amount 1 that is PingPong(2, 2) - 1 = 1, the top of the sweep.
        float rate = ((s.elapsed / s.time) % 1f);
        // PingPong over the range 0..2*amount, shifted by amount. One cycle sweeps pos from
        // -amount up to +amount and back.
        float pos  = Mathf.PingPong( rate * s.amount * 4f, s.amount * 2f ) - s.amount;


        if ( s.type == MoveType.AXIS_UPDOWN ) {
            Vector3 add  = s.axis.normalized * pos; // オリジナルに対する　移動量
            Vector3 newP = s.savePosition + add;
            s.bone.transform.localPosition = newP;
        } else if ( s.type == MoveType.AXIS_RIGHTLEFT ) {
            // The rotation is reset to the saved one before Rotate, so the angle does not build
            // up. pos is used as an angle in degrees about axis.
            s.bone.localRotation = s.saveRotation;
            s.bone.Rotate( s.axis, pos );
        }
        s.elapsed += Time.deltaTime;
    }

}


public class DungeonTankMoveEffect2 : MonoBehaviour {

    SimpleStateMachineWaitTimer m_sm = null;

    GameObject m_model = null;

    void OnEnable() {
        m_sm = new SimpleStateMachineWaitTimer();
        m_model = null;
        // Starts in S_START with a wait value of 1. It moves to S_PLAY only once GetModel returns
        // a model.
        m_sm.Goto( S_START, 1f );
    }
    void OnDisable() {
        // Dropping the machine means that enabling the component again restarts from S_START.
        m_sm = null;
    }
    void Update() {
        if ( m_sm != null ) m_sm.Update();
    }

    void S_START( bool bFirst ) {
        m_model = GetComponent<DungeonPlayerSub>().GetModel();
        if ( m_model != null ) {
            m_sm.Goto( S_PLAY, 0f );
        }
    }

    void S_PLAY( bool bFirst ) {
    }

}

[Serializable]		// この定義が無いとinspector上に表示されない
// utageの方式を真似して、自作アニメーション記録機能を作成する

public class MovementSimpleEffect {

    public struct Data {
        public Vector3 pos;
        public Vector3 dir;
        public Data( Vector3 p, Vector3 d ) {
            pos = p;
            dir = d;
        }
    }

    public MovementSimpleEffect() {
    }

    Data? m_save = null;

    public void Update( Vector3 pos, Vector3 dir ) {
        Data d;

        if ( m_save == null ) {
            d = new Data( pos, dir  );
        }

    }

}
