/*
 * Publishes the most recently started instance through the static V, assigned in Start, so other
 * code can reach it.
 */
using UnityEngine;


//--------------------------------------------
// カメラ初期化
//--------------------------------------------
public class DungeonCamera_3dUG : MonoBehaviour
{
	//--------------------------------------------
	// カメラ初期化
	//--------------------------------------------
	public static		DungeonCamera_3dUG		V;
	void Start()
	{
		V = this;
	}
}
