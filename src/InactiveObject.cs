using UnityEngine;

/// <summary>
/// 最初から非表示で始めたいオブジェクトに付けること (すぐにSetActive(false)する)
/// </summary>
public class InactiveObject : MonoBehaviour
{
	void Awake()
	{
		// Awake runs the first time the object is active, so the object is hidden before any Start
		// runs.
		this.gameObject.SetActive(false);
	}
}
