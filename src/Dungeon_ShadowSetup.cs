using UnityEngine;

/// <summary>
/// ダンジョン用　影
/// </summary>
public class Dungeon_ShadowSetup : MonoBehaviour
{
	/// <summary>
	/// Empty lifecycle methods; the component holds no state.
	/// </summary>
	void Start()
	{
	}

	void Update()
	{
	}
}
