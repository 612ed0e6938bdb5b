/*
 * Shows and hides two marker objects above the player in a dungeon scene, a regular mark and a
 * battle mark. Each is placed by moving its parent to the player's parent x and z at the fixed
 * dispY height. Showing the regular mark sets a tracking flag, and Update then calls
 * DispExclamationMark every frame so the mark follows the player until it is hidden. The battle
 * mark is positioned only at the moment it is shown. The player object is looked up on first use
 * and cached for both marks.
 */
using UnityEngine;

public class CtrlExclamationMark : MonoBehaviour
{
    public const float dispY = 20f;
    // GameObject Ref.
    [SerializeField] private GameObject m_goExclamationMark = null;
    /// <summary>
    /// Cached on the first show of either mark, found through the DungeonSetup2 component on the
    /// object named Setup.
    /// </summary>
    private GameObject m_playerGameObject = null;
    private bool m_isTrackingMark = false;

    [SerializeField] private float m_fTimer = 0f;

    [SerializeField] private GameObject m_goBattleExclamationMark = null;
    public bool m_bDispExclamationMark
    {
        get
        {
            if (m_goExclamationMark == null)
            {
                return false;
            }
            return m_goExclamationMark.activeSelf;
        }
    }

    public void Init(float _fTimer)
    {
        SetTimer(_fTimer);
    }

    public void SetTimer(float _fTimer)
    {
        m_fTimer = _fTimer;
    }
    public float Timer
    {
        get
        {
            return m_fTimer;
        }
    }

    public GameObject goBattleExclamationMark
    {
        get
        {
            return m_goBattleExclamationMark;
        }
    }

    void Start()
    {
    }

    void Update()
    {
        if (m_isTrackingMark) { DispExclamationMark(m_isTrackingMark); }
    }

    public void DispExclamationMark(bool bDisp)
    {
        if (m_goExclamationMark == null) { return; }
        if (bDisp)
        {
            if (m_playerGameObject == null)
            {
                m_playerGameObject = GameObject.Find("Setup").gameObject.GetComponent<DungeonSetup2>().m_player.gameObject;
            }
            Vector3 pos = m_playerGameObject.transform.parent.position;
            m_goExclamationMark.transform.parent.position = new Vector3(pos.x, dispY, pos.z);
        }
        m_goExclamationMark.SetActive(bDisp);

        m_isTrackingMark = bDisp;
    }

    public void DispBattleExclamationMark(bool bDisp)
    {
        if (m_goBattleExclamationMark == null) { return; }
        if (bDisp)
        {
            if (m_playerGameObject == null)
            {
                m_playerGameObject = GameObject.Find("Setup").gameObject.GetComponent<DungeonSetup2>().m_player.gameObject;
            }
            Vector3 pos = m_playerGameObject.transform.parent.position;
            m_goBattleExclamationMark.transform.parent.position = new Vector3(pos.x, dispY, pos.z);
        }
        m_goBattleExclamationMark.SetActive(bDisp);
    }
}
