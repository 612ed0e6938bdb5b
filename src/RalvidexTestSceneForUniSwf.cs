using UnityEngine;

/// <summary>
/// UniSWF関連テストのシーン.
/// </summary>
public class RalvidexTestSceneForUniSwf : MLSceneBase
{
}
