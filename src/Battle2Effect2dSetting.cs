/*
 * Holds inspector-set values for 2D damage effects: display and hide times, a maximum time for
 * multiple effects, a wait between multiple damage numbers, and popup position offsets for damage
 * and misses on each side.
 */
using UnityEngine;

public class Battle2Effect2dSetting : MonoBehaviour
{
    public float m_damageDisplayTime;
    public float m_damageHideTime;

    public float m_multiple2dEffectMaxTime;     // 複数2Dエフェクト表示させる際の最大時間

    public float m_multipleDamageWaitTime;      // 複数ダメージ表示させる待ち時間

    public Vector2[] m_multiplePlayerDamage_diff;       // プレイヤー側のダメージポップアップ表示位置座標ズレ

    public Vector2[] m_multipleMonsterDamage_diff;      // モンスター側のダメージポップアップ表示位置座標ズレ

    public Vector2[] m_multiplePlayerMiss_diff;     // プレイヤー側のミスポップアップ表示位置座標ズレ

    public Vector2[] m_multipleMonsterMiss_diff;    // モンスター側のミスポップアップ表示位置座標ズレ
}
