/*
 * Runs a radar widget built from display-list clips. RaderWrapper.Init binds to a target clip,
 * looks up named child clips, adds a container for signal markers and hooks ENTER_FRAME so that
 * every frame the scan line turns and an arrow points toward the current room's exit from a center
 * GameObject. Each Signal pairs a marker clip with a world position, which is projected onto the
 * radar around that center. CtrlRadar is a Unity component that registers itself as the static V,
 * keeps its map object's visibility in step with the radar, and receives the exit direction that
 * UpdateDirection computes.
 */
using pumpkin.display;
using pumpkin.events;
using System;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class RaderWrapper : IMovieClipWrap
{
    /// <summary>
    /// Marker paired with the world position it stands for; RemoveMC detaches the clip and nulls
    /// it, so a second call does nothing.
    /// </summary>
    public class Signal
    {
        public MovieClip mc;
        public Vector3 position;

        public Signal(MovieClip mc)
        {
            this.mc = mc;
        }

        public void RemoveMC()
        {
            if (mc != null)
            {
                mc.parent.removeChild(mc);
                mc = null;
            }
        }
    }

    private MovieClip m_mc_raderMain;
    private MovieClip m_mc_scanLine;
    private MovieClip m_mc_raderBase;
    private MovieClip m_mc_signals;

    private MovieClip m_mc_nextDirection;
    private MovieClip m_mc_exitDirection;

    private List<Signal> signals;

    private ToggleUIWrap toggleWrap;
    private GameObject center;
    /// <summary>
    /// Captured once in Init; UpdatePosition uses 85% of half of it as the visible radius.
    /// </summary>
    private float m_mc_raderBase_width;
    public MovieClip instance { get; private set; }
    public bool visible
    {
        get
        {
            return toggleWrap.visible;
        }

        set
        {
            toggleWrap.visible = value;
        }
    }

    /// <summary>
    /// Must run before visible, Update or Add, which use the fields set here.
    /// </summary>
    public void Init(MovieClip target)
    {
        instance = target;
        instance.mouseEnabled = instance.mouseChildrenEnabled = false;

        m_mc_raderMain = instance.getChildByName<MovieClip>("m_mc_raderMain");
        m_mc_scanLine = m_mc_raderMain.getChildByName<MovieClip>("m_mc_scanLine");
        m_mc_raderBase = m_mc_raderMain.getChildByName<MovieClip>("m_mc_raderBase");
        this.m_mc_signals = new MovieClip
        {
            name = "m_mc_signals"
        };
        m_mc_raderMain.addChild(m_mc_signals);

        toggleWrap = new ToggleUIWrap(instance);

        signals = new List<Signal>();

        m_mc_raderBase_width = m_mc_raderBase.width;


        m_mc_nextDirection = m_mc_raderMain.getChildByName<MovieClip>("m_mc_nextDirection");
        m_mc_exitDirection = m_mc_raderMain.getChildByName<MovieClip>("m_mc_exitDirection");

        m_mc_raderMain.getChildByName<MovieClip>("m_mc_signal_tank").visible = false;
        m_mc_raderMain.getChildByName<MovieClip>("m_mc_signal_monster").visible = false;

        // Declared as null first so the lambda can unregister itself; once the clip leaves the
        // stage both listeners are dropped and Update stops firing.
        EventDispatcher.EventCallback removeEvent = null;
        removeEvent = e =>
        {
            m_mc_raderMain.removeEventListener(CEvent.ENTER_FRAME, Update);
            m_mc_raderMain.removeEventListener(CEvent.REMOVED_FROM_STAGE, removeEvent);

        };
        m_mc_raderMain.addEventListener(CEvent.ENTER_FRAME, Update);
        m_mc_raderMain.addEventListener(CEvent.REMOVED_FROM_STAGE, removeEvent);
    }

    public void Update(CEvent cEvent)
    {
        if (!m_mc_raderMain.visible)
        {
            return;
        }
        // At 3 degrees per frame a full sweep takes 120 frames.
        m_mc_scanLine.rotation += 3;

        UpdateDirection();
    }

    /// <summary>
    /// Builds a 100-long vector for the angle, then turns it 90 degrees ((x,y) to (-y,x)). A marker
    /// counts as true when its dot product with that vector is positive. Example: rotate 0 gives
    /// (0,100), so a marker at y=5 scores 500 (true) and one at y=-5 is false. The results follow
    /// the order of signals.
    /// </summary>
    private bool[] ScanSignals(float rotate)
    {
        var angle = Mathf.Deg2Rad * rotate;
        var x = Mathf.Cos(angle) * 100;
        var y = Mathf.Sin(angle) * 100;

        var t = x;
        x = -y;
        y = t;

        return signals.Select(e => e.mc).Select(s =>
        {
            var ix = s.x;
            var iy = s.y;

            var ir = x * ix + y * iy;
            return ir > 0;
        }).ToArray();
    }

    private void UpdatePosition()
    {
        if (center == null)
        {
            signals.Do(e => e.mc.visible = false);
            return;
        }

        // Example: a base 200 wide gives a radius of 85 around the container origin.
        Func<MovieClip, bool> b = p =>
        {
            var _x = Mathf.Abs(p.x);
            var _y = Mathf.Abs(p.y);
            var len = Mathf.Sqrt(_x * _x + _y * _y);
            return len < m_mc_raderBase_width / 2 * 0.85f;
        };

        foreach (var signal in signals)
        {
            var pos = center.transform.position;
            var _pos = signal.position - pos;
            // Add starts markers at scale 0, so they pass this check. The world offset is scaled
            // by 0.2 with z negated onto y: an offset of (50,0,100) gives x=10, y=-20.
            if (signal.mc.scaleX <= 0)
            {
                signal.mc.x = _pos.x * 0.2f;
                signal.mc.y = _pos.z * 0.2f * -1;
            }

            signal.mc.visible = b(signal.mc);
        }

        // The base is a child of the main clip, so these opposite rotations cancel and the base
        // stays fixed while everything else turns against the camera yaw.
        var _r = Dungeon2D.instance.mcamera.gameObject.transform.rotation.eulerAngles.y;
        m_mc_raderMain.rotation = -_r;
        m_mc_raderBase.rotation = _r;


    }

    public void Add(Vector3 pos)
    {
        var mc = new Signal(new MovieClip("Data/Swf/05_dungeon/s_mc_raderSignal01.swf", "s_mc_raderSignal01"));
        mc.position = pos;
        mc.mc.scaleY = mc.mc.scaleX = 0;

        signals.Add(mc);
        this.m_mc_signals.addChild(mc.mc);
    }

    public void Delete(Signal signal)
    {
        if (signal != null)
        {
            signals.Remove(signal);
            signal.RemoveMC();
            signal = null;
        }
    }

    /// <summary>
    /// Only the first signal with an equal position is removed; if none matches, Delete gets null
    /// and does nothing.
    /// </summary>
    public void Delete(Vector3 pos)
    {
        Delete(signals.FirstOrDefault(e => e.position == pos));
    }

    public void Center(GameObject obj)
    {
        center = obj;
    }

    /// <summary>
    /// Converts the base clip's stage point to Unity coordinates; CtrlRadar.SetPotition places
    /// itself there.
    /// </summary>
    public Vector3 GetCenterPosition()
    {
        Vector2 _center = UniSwf.GetStagePos(m_mc_raderBase);

        Vector3 unityCenter = UniSwf.ConvertCoordinateUniSwfToUnity( UniSwf.instance.stage, _center);

        return unityCenter;
    }

    private void UpdateSignals()
    {

        // Gathers the current profile's treasures, deposits and machines, in that order, skipping
        // any list that is null.
        var m = new List<DungeoonRoomProfile.TDMData>();
        if (DungeonInfo.m_ai.GetCurProf().treasures != null)
        {
            m.AddRange(DungeonInfo.m_ai.GetCurProf().treasures);
        }
        if (DungeonInfo.m_ai.GetCurProf().deposits != null)
        {
            m.AddRange(DungeonInfo.m_ai.GetCurProf().deposits);
        }
        if (DungeonInfo.m_ai.GetCurProf().machines != null)
        {
            m.AddRange(DungeonInfo.m_ai.GetCurProf().machines);
        }
        if (m.Count == 0)
        {
            signals.Clear();
            return;
        }

        // Entries without a node are dropped, so the j-th remaining position pairs with the j-th
        // signal.
        var matches = m.Select(e => e.node).Where(e => e != null).Select(e => e.transform.position).ToArray();

        // Runs to the longer count: shared indices are updated, extra positions are added, surplus
        // signals are deleted. After a delete, j steps back so the signal that shifts into slot j
        // is checked. Example: with 2 positions and 4 signals, slot 2 is deleted twice and the
        // list ends with 2.
        for (int i = Math.Max(matches.Length, signals.Count), j = 0; j < i; ++j)
        {
            var signal = j < signals.Count ? signals[j] : null;
            var match = j < matches.Length ? (Vector3?)matches[j] : null;

            if (signal != null && match.HasValue)
            {
                signal.position = match.Value;
            }
            else if (signal == null && match.HasValue)
            {
                Add(match.Value);
            }
            else if (signal != null && !match.HasValue)
            {
                Delete(signal);
                --j;
            }
        }
    }

    private void UpdateDirection()
    {
        if (DungeonInfo.m_ai == null)
        {
            return;
        }

        var exits = DungeonInfo.m_ai == null || DungeonInfo.m_ai.GetCurProf() == null ? null : DungeonInfo.m_ai.GetCurProf().exits;
        if (exits == null) return;

        // Only the exit at index 1 is tracked; if it or its object is missing, the arrows keep
        // their last state.
        var exit = exits[1];
        if (exit == null || exit.exitObj == null)
        {

            return;
        }

        // Both arrows are hidden until a CtrlRadar has registered as V.
        if (CtrlRadar.V == null)
        {
            m_mc_nextDirection.visible = false;
            m_mc_exitDirection.visible = false;
            return;
        }

        if (center == null)
        {
            return;
        }

        var pos1 = center.transform.position.Zero_Y();
        var pos2 = exit.exitObj.transform.position.Zero_Y();
        var _diff = pos2 - pos1;
        // Within 50 units of the exit nothing is updated, so the arrow keeps its previous
        // placement.
        if (_diff.magnitude <= 50)
        {
            return;
        }

        _diff.Normalize();
        // The arrow sits 110 units from the center along dir: a normalized _diff of (0.6,0,0.8)
        // gives x=66, y=-88.
        Vector3 dir = new Vector3(_diff.x, _diff.y, -_diff.z);
        float rot = IT_Gesture.VectorToAngle(new Vector2(_diff.x, -_diff.z));
        CtrlRadar.V.m_pos = dir;
        CtrlRadar.V.m_rot = rot;
        m_mc_nextDirection.x = 110 * CtrlRadar.V.m_pos.x;
        m_mc_nextDirection.y = 110 * CtrlRadar.V.m_pos.z;
        m_mc_nextDirection.rotation = CtrlRadar.V.m_rot;
        m_mc_nextDirection.visible = true;
        m_mc_exitDirection.visible = false;
    }
}

public class CtrlRadar : MonoBehaviour
{

    /// <summary>
    /// Set by the first SetPotition call; RaderWrapper.UpdateDirection writes m_pos and m_rot into
    /// it.
    /// </summary>
    public static CtrlRadar V;

    public float m_rot;
    public Vector3 m_pos;

    [SerializeField]
    private GameObject m_go_radar_map;

    public GameObject m_target { get { return m_go_radar_map; } }

    void Start()
    {
    }

    void Update()
    {
        if (Dungeon2D.instance == null)
        {
            return;
        }

        if (Dungeon2D.instance.mainUIMovieClip == null)
        {
            return;
        }

        if (Dungeon2D.instance.mainUIMovieClip.rader == null)
        {
            return;
        }

        // Each frame, once the whole chain exists, the map object follows the radar's visibility.
        m_go_radar_map.SetActive(Dungeon2D.instance.mainUIMovieClip.rader.visible);
    }

    /// <summary>
    /// Claims V if it is unset, then moves to the radar base's center, turned into a local point
    /// through ScreenToNguiLocalPoint.
    /// </summary>
    public void SetPotition()
    {
        if (V == null)
        {
            V = this;
        }

        if (Dungeon2D.instance == null)
        {
            return;
        }

        if (Dungeon2D.instance.mainUIMovieClip == null)
        {
            return;
        }

        if (Dungeon2D.instance.mainUIMovieClip.rader == null)
        {
            return;
        }

        Vector3 _pos = Dungeon2D.instance.mainUIMovieClip.rader.GetCenterPosition();
        Vector3 _localPos = MLTutorialGUI.ScreenToNguiLocalPoint(_pos);
        transform.localPosition = _localPos;
    }
}
