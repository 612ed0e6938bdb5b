using UnityEngine;

/// <summary>
/// インスペクター上で編集可否の属性を付けるためのクラス
/// </summary>
public class DisableAttribute : PropertyAttribute
{
}
