/*
 * Scene class deriving from MLSceneBase, with empty Start and Update.
 */
using UnityEngine;


public class MonsterTestScene : MLSceneBase
{
	void Start()
	{
	}
	
	void Update()
	{
	}
}
