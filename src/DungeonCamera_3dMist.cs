/*
 * Component whose Start and Update bodies are empty, so it does nothing.
 */
using UnityEngine;


//--------------------------------------------
// カメラ初期化
//--------------------------------------------
public class DungeonCamera_3dMist : MonoBehaviour
{
	void Start()
	{
	}
	void Update()
	{
	}
}
