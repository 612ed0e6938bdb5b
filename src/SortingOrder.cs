/*
 * Copies m_order into the renderer's sortingOrder every frame, so later changes to the field apply
 * on the next Update.
 */
using UnityEngine;
using System;

/// <summary>
/// 作成時にx座標がマイナスだと、描画が裏返ってしまうのだが、
/// レンダラーのソートオーダーを描くフレーム毎に取得して、描画を表裏を正常方向にする
/// </summary>
public class SortingOrder : MonoBehaviour {

	[NonSerialized]
	public int m_order;
	void Update () {
		renderer.sortingOrder = m_order;
	}

}
