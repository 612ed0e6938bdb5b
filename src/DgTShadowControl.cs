/*
 * Keeps a flat shadow under a model: Setup sizes it from the model's BoxCollider, and Update
 * follows the model's yaw and position, raised by offset.
 */
using UnityEngine;
/// <summary>
/// 迷宮戦車移動時に影を移さえる機能
/// 影衣装のルートをセットする
/// モデルインスペクタのOffsetはシャドウのY座標を上下するためのパラメータ
/// スケールはシャドウのスケール、　いづれも instansior も同じ設定でやる
/// </summary>
public class DgTShadowControl : MonoBehaviour
{

	float m_offset;
	Transform m_model;

	public void Setup(GameObject tank_model, float offset = 1.0f, float scale = 1.0f)
	{
		if (tank_model == null) return;

		m_model = tank_model.transform;
		BoxCollider box = m_model.GetComponent<BoxCollider>();
		// Y scale 0 flattens it; the model must have a BoxCollider or box.size throws.
		transform.localScale = new Vector3(box.size.x * scale, 0.0f, box.size.z * scale);
		m_offset = offset;
	}

	void Update()
	{
		if (m_model == null) {
			if (transform.renderer != null) {
				transform.renderer.enabled = false;
			}
			return;
		}

		Vector3 angles = m_model.eulerAngles;
		transform.rotation = Quaternion.Euler(0, angles.y, 0);
		transform.position = VectorUtil.Zero_Y(m_model.position) + (Vector3.up * m_offset);
	}
}
