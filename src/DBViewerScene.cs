/*
 * Scene for the DB viewer; on awake it sets m_disableUniSWF to true.
 */
using UnityEngine;

public class DBViewerScene : MLSceneBase
{
	protected override void _awake()
	{
		m_disableUniSWF = true;
	}

}
