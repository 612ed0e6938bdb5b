/*
 * Handles one room exit. Its trigger fires when the object named PlayerCharaCtrl enters: it
 * records the connected room and entry exit in DungeonInfo.m_ai, clears or sets first-base
 * progress flags, asks the Setup object to load the next scene and plays a sound. On start it
 * finds the first guide sign listed in its table, and Update scrolls that sign's texture sideways.
 * OnEnable turns an existing collider into a trigger.
 */
using UnityEngine;

public class TExitParam
{
    public string strExitNode;
    public string strRenderNode;
    public TExitParam(string _strExitNode,string _strRenderNode)
    {
        strExitNode = _strExitNode;
        strRenderNode = _strRenderNode;
    }
    public TExitParam() { }
}

public class DungeonRoomExitTriger : MonoBehaviour
{
    /// <summary>
    /// 参照データ
    /// </summary>
    public DungeoonRoomProfile.EXITDATA m_ed;
    private Renderer m_csRenderer;
    private GameObject m_goRenderer;
    /// <summary>
    /// Order sets priority: Start takes the first entry whose render node exists under this object.
    /// </summary>
    public TExitParam[] EXIT_PARM_TABLE = new TExitParam[]
    {
        new TExitParam("exit1","cmn_guide_ex"),
        new TExitParam("exit2","cmn_guide_nx"),
    };
    private float m_fScrollSpeed = 0.6f;

    /// <summary>
    /// ダンジョン内把握のオブジェクトに何かが入ったら呼ばれるイベント
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter(Collider other)
    {
        // Matches by object name only, so any collider named PlayerCharaCtrl starts the
        // transition.
        if (other.name == "PlayerCharaCtrl")
        {

            DungeonInfo.m_ai.SetRoomIndex(m_ed.connectRoomIndex);
            DungeonInfo.m_ai.SetEnterExit(m_ed.connectRoomExitIndex);

            //TQをまたぐとき（第1拠点）
            if (TQ_MainControl.Dungeon_RoomSet_TQ1)
            {
                TQ_MainControl.Dungeon_2_2_CanTouchUP_Only = false;
                TQ_MainControl.Dungeon_2_4_Done = true;
            }

            var setup = HierarchyUtility.FindGameObject(null, "Setup", false);
            // The room change runs through a message to the object named Setup; the destination
            // must be stored beforehand, which the two lines above do.
            setup.SendMessage("LOADPRESCENE");

            AudioManager.PlaySE("se_008");
        }
    }
    void OnTriggerExit(Collider other)
    {
    }
    void OnTriggerStay(Collider other)
    {
    }


    /// <summary>
    /// Colliderをトリガーにする
    /// </summary>
    void OnEnable()
    {
        // Makes an already attached non-trigger collider a trigger when the component is enabled.
        if (this.collider != null && !this.collider.isTrigger)
        {
            this.collider.isTrigger = true;
        }
    }


    public void SetScrollSpeed(float _fScrollSpeed)
    {
        m_fScrollSpeed = _fScrollSpeed;
    }


    void Start()
    {
        // 看板設定
        foreach (TExitParam exitParam in EXIT_PARM_TABLE)
        {
            m_goRenderer = HierarchyUtility.FindGameObject(this.gameObject.transform, exitParam.strRenderNode, false);
            if (m_goRenderer != null)
            {
                m_csRenderer = m_goRenderer.renderer;
                break;
            }
        }
    }

    void Update()
    {
        if (m_csRenderer != null)
        {
            // Shifts the texture left by the scroll speed per second, e.g. 0.6 per second at the
            // default; accessing material gives this renderer its own material instance.
            m_csRenderer.material.mainTextureOffset = new Vector2(m_csRenderer.material.mainTextureOffset.x - Time.deltaTime * m_fScrollSpeed, 0);
        }
    }
}
