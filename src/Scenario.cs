/*
 * Enums for argument types, how a position is resolved, and what a facing direction aims at.
 */
using UnityEngine;

/// <summary>
/// The values are 0, 1 and 2, in declaration order.
/// </summary>
public enum CT_ARGTYPE
{
    FLOAT,
    INT,
    STRING,
}

public enum CT_POSMODE
{
    ABSOLUTE,         // 絶対位置
    PRECEDING,        // 前コマンドに指定された位置から相対位置
    RELATED_LOOKAT,   // 指定されたタグ位置から視点の相対位置
    RELATED_BASE,     // 指定されたタグ位置からの相対位置
}

public enum CT_LOOKATMODE
{
    NONE,             // 方向指示なし（無回転）
    OBJ,              // 指示されたタグを見る方向
    POSITION,     // 指示された位置（座標）を見る方向
}
