/*
 * Each frame, makes this shadow follow the model's yaw and position, with height set by Zero_Y
 * plus m_offset rather than the model's own height.
 */
using UnityEngine;

/// <summary>
/// モデルと一緒に動くコンポーネントの影を、動かさないようにして、且つ地面の上に表示させる対応。
/// 
/// モデルと一緒に動くコンポーネントの影をつけた時に、モデルの回転と位置を同じにする。（Yを調整して）
/// </summary>
public class DungeonShadowPosition : MonoBehaviour
{
    public float m_offset;
	public Transform m_model;

    void Update()
    {
		// Finds a sibling named Model only while unassigned; skips the frame if none exists.
		if (m_model == null)
		{
			m_model = this.transform.parent.Find("Model");
			if (m_model == null)
			{
				return;
			}
		}

		var pargent = m_model.eulerAngles;
		// Only the yaw is copied, so pitch and roll never tilt the shadow.
		this.transform.rotation = Quaternion.Euler(0.0f, pargent.y, 0.0f);
		this.transform.position = m_model.position.Zero_Y() + Vector3.up * m_offset;
    }
}
