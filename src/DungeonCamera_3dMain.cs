/*
 * Publishes the most recently started instance through the static V, assigned in Start, so other
 * code can reach it.
 */
using UnityEngine;


//--------------------------------------------
// カメラ初期化
//--------------------------------------------
public class DungeonCamera_3dMain : MonoBehaviour
{
	//--------------------------------------------
	// カメラ初期化
	//--------------------------------------------
	public static		DungeonCamera_3dMain		V;
	void Start()
	{
		V = this;
	}
}
