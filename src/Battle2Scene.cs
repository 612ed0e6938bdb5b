/*
 * Hosts the battle scene. Awake collects garbage, clears Battle2Info and resets the action
 * semaphore; every frame ticks Battle2Info.Framework_update; destroy clears Battle2Info again. The
 * three BACKTO methods share m_bChanged, so only the first one starts the return coroutine. That
 * coroutine returns character and tank models, saves battle results locally, deletes the restore
 * file and switches scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Battle2Scene : MLSceneBase
{
	private bool m_bChanged;

public enum BACKTO { PREVIOUSSCENE,LABO,LANDSHIP }

protected override void _awake()
{
	MLDebug.Action(()=>{ });
	System.GC.Collect();
	MLDebug.Action(()=>{ });

	m_disableUniSWF = true;
	Battle2Info.Destroy(); 
	Battle2.UnitActionSemaphore.INIT();
}
protected override void _start()
{
	MLLoading.Show(false);
	FadeObject.FadeInReset();
	TQ_MainControl.CreateIfTutorial_OR_DestroyIfNot();
	Battle2SkipShutter.Create();
}
void OnEnable()
{
}
void OnDisable()
{
}
protected override void _update(float i_DeltaTime)
{
	Battle2Info.Framework_update();
}

public override bool CallbackPreDestroy(bool bFirst) { return true; }

protected override void _destroy()
{
	Battle2Info.Destroy();
}
protected override void _post_render()
{
}

void BACKTOPREVIOUSSCENE()
{
	// Later calls are ignored once a scene change has begun.
	if ( m_bChanged != false ) return;
	m_bChanged = true;
	StartCoroutine( _backtopreviousscene(BACKTO.PREVIOUSSCENE) );
}
void BACKTOLABO()
{
	if ( m_bChanged != false ) return;
	m_bChanged = true;
	StartCoroutine( _backtopreviousscene(BACKTO.LABO) );
}
void BACKTOLANDSHIP()
{
	if ( m_bChanged != false ) return;
	m_bChanged = true;
	StartCoroutine( _backtopreviousscene(BACKTO.LANDSHIP) );
}
System.Collections.IEnumerator _backtopreviousscene( BACKTO backto )
{
	Battle2Info.plyrData.charas.ForEach(( i ) =>
	{
		if ( i.gobj != null )
		{
			// Models are told to return and are detached from the battle hierarchy before the
			// assembler APIs take them back a frame later.
			i.gobj.BroadcastMessage("ReturnModel", SendMessageOptions.DontRequireReceiver );
			i.gobj.transform.parent = null;
		}

		if ( i.tankData != null && i.tankData.gobj != null )
		{
			i.tankData.gobj.BroadcastMessage("ReturnModel", SendMessageOptions.DontRequireReceiver );
			i.tankData.gobj.transform.parent = null;
		}
	});

	// Waiting one frame lets the broadcast handlers run before the ReturnModel APIs are called.
	yield return null;

	Battle2Info.plyrData.charas.ForEach((i) =>
	{
		// An id of 0 means that slot had no model.
		if ( i.character_id != 0 ) AvatarAssemblerAPI.ReturnModel( i.character_id.ToString() );
		if ( i.tank_id != 0 ) TankAssemblerAPI.ReturnModel( i.tank_id.ToString() );
	});


	MLLocalCharaData.UpdateFromBattle(true); // in sceneInitilaize -- this->BACKTOLABOのような場合でもここのことはするべき

	Battle2Restore.DeleteRestoreFile();

	if ( backto == BACKTO.PREVIOUSSCENE )
	{
		DungeonInfo.m_returnFrom = DungeonInfo.RETRURNFROM.BATTLE;

		// With the debug resume flag set, existing restore files decide the target first.
		if ( MLDebugBattle.Resume.m_use )
		{
			if ( DungeonRestore.ExistsFile() ) { MLSceneManager.ChangeScene("DungeonPreScene"); yield break; }
			if ( MapRestore.ExistsFile() ) { MLSceneManager.ChangeScene("MapScene"); yield break; }
		}

		// Otherwise the recorded scene decides, and the previous scene is the fallback.
		switch( MLResumeControl.GetRecordScene(-1) )
		{
		case MLResumeControl.RECORDSCENE.DUNGEON: MLSceneManager.ChangeScene("DungeonPreScene"); yield break;
		case MLResumeControl.RECORDSCENE.MAP: MLSceneManager.ChangeScene("MapScene"); yield break;
		default: MLSceneManager.ChangeScene(GetPreviousScene()); yield break;
		}
	}
	else if ( backto == BACKTO.LABO )
	{
		// Labo and landship both discard every restore file and the dungeon state before leaving.
		Battle2Restore.DeleteRestoreFile();
		MapRestore.DeleteRestoreFile();
		DungeonRestore.DeleteRestoreFile();
		DungeonInfo.Clear();
		MLSceneManager.ChangeScene("LaboScene");
		yield break;
	}
	else if ( backto == BACKTO.LANDSHIP )
	{
		Battle2Restore.DeleteRestoreFile();
		MapRestore.DeleteRestoreFile();
		DungeonRestore.DeleteRestoreFile();
		DungeonInfo.Clear();
		MLSceneManager.ChangeScene("MyPageScene");
		yield break;
	}
	// Reached only for a BACKTO value outside the three handled.
	throw new SystemException();
}
}
