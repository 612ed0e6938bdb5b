/*
 * Each frame, places this object at the player's X and Z with Y set to zero, so it follows the
 * player across the ground plane. SetBackCroundColor tints the serialized camera's background when
 * one is assigned.
 */
using UnityEngine;

public class CtrlMiniMapCamera : MonoBehaviour {
    [SerializeField]
    private Camera m_miniMapCamera;

    public RenderTexture m_tex { get; private set; }

    void Start()
    {

    }
	
	void Update()
    {
        if (DungeonInfo.m_Player == null) return;

        // Height is dropped: a player at (3, 2, 5) puts this object at (3, 0, 5).
        transform.position = Vector3.right * DungeonInfo.m_Player.transform.position.x + Vector3.forward * DungeonInfo.m_Player.transform.position.z;
	}

    public void SetBackCroundColor(Color _backGroundColor)
    {
        if (m_miniMapCamera == null) return;
        m_miniMapCamera.backgroundColor = _backGroundColor;
    }
}
