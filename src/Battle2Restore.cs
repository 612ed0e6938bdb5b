/*
 * Saves and restores a running battle. RestoreData gathers the Battle2Info statics, the encounter
 * id, the battle time and the fight engine controller. Save writes it under one file name, and
 * Restore copies it back into Battle2Info, leaving the engine controller and round state in static
 * fields for the caller. SaveAsync builds the same snapshot but hands the writing to Battle2Save.
 */
using System;

using Battle2;
using Battle2AI;

using UnityEngine;

public class Battle2Restore : MonoBehaviour
{
	[Serializable]
	public class RestoreData
	{
		public bool isTutorial;

		public long	date;

		public float battleTime;

		public String						map_id;
		public String						enount_id;
        public STAGDATA                     stageData;
		public ENMYDATA						enemyData;
		public PLYRDATA						plyrData;
		public RoundData					roundData;	
		public COMDATA						comData;
		public RandomData					randomData;
		public INPUTCOMMAND					inputCmd;
		public AIFightEngineControl			fightEngineControl;
		public bool							validAautoCommand;
		public bool							validSkipCommand;
	};
		
    ///* レストア時にセットされる 
	public static AIFightEngineControl	m_loadedFightEngineControl;			//* エンジン仕様
	/// <summary>
	/// Copied from roundData.roundstate by Restore.
	/// </summary>
	public static ROUNDCONTROLSTATE 	m_loadedState;

	private static RestoreData 		m_dbg_loaded;
	private static RestoreData 		m_dbg_saved;

	static readonly string NAME = "BATTL2RESTORE";
	
	public static bool Restore ()
	{
		// Local character data and the engine's own file are restored before the main file is
		// read, even when that file turns out to be missing.
		MLLocalCharaData.Restore ();
		AIFightEngine.LoadRestoreFile();

        var ret = LocalFileManager.LoadBF<RestoreData>(NAME);
        m_dbg_loaded = ret;

        if (null != ret)
        {
			Battle2Info.SetBattleTime (ret.battleTime);
            Battle2DB.encount_id = ret.enount_id;
            Battle2Info.stageData = ret.stageData;
			Battle2Info.enemyData = ret.enemyData;
			Battle2Info.plyrData = ret.plyrData;
			Battle2Info.roundData = ret.roundData;
			Battle2Info.comData = ret.comData;
			Battle2Info.randomData = ret.randomData;
			Battle2Info.inputcmd = ret.inputCmd;
			Battle2Info.validSkipCommand = ret.validSkipCommand;

			Battle2Restore.m_loadedFightEngineControl = ret.fightEngineControl;
			// Needs the loaded roundData to be non-null.
			Battle2Restore.m_loadedState = ret.roundData.roundstate;
			
			return true;
		} else {
			// A failed load also deletes the file, so ExistsFile reports false afterwards.
			DeleteRestoreFile ();
			return false;
		}
	}

	public static void Save ()
	{
		// Local character data is updated from the battle before the snapshot is taken.
		MLLocalCharaData.UpdateFromBattle(false);

		var sd = new RestoreData();
		
		sd.isTutorial = MLTutorialManager.IsTutorial();

		sd.date = DateTime.Now.ToBinary ();
		sd.battleTime = Battle2Info.battleTime;

		sd.map_id = string.Empty;
		sd.enount_id = Battle2DB.encount_id;
        sd.stageData = Battle2Info.stageData;
		sd.enemyData = Battle2Info.enemyData;
		// STAGDATA and PLYRDATA are classes, so the snapshot holds the live objects rather than
		// copies.
		sd.plyrData = Battle2Info.plyrData;
		sd.roundData = Battle2Info.roundData;
		sd.comData = Battle2Info.comData;
		sd.randomData = Battle2Info.randomData;
		sd.inputCmd = Battle2Info.inputcmd;
		sd.validSkipCommand = Battle2Info.validSkipCommand;

		sd.fightEngineControl = AIFightEngineControl.GetInstance();
		// A failed write deletes the file, so no earlier snapshot is left to restore.
		if (!LocalFileManager.SaveBF<RestoreData>(NAME, sd))
		{
			DeleteRestoreFile();
		}

		// for DBG
		m_dbg_saved = sd;

		AIFightEngine.SaveRestoreFile();
	}
	
	public static void SaveAsync(System.Action collback = null)
	{
		// With task saving off, this falls back to Save and runs the callback right after it.
		if( !MLDebugPrimary.USE_TASK_SAVE.m_use ) {
			Save();
			if( collback != null ) {
				collback();
			}
			return;
		}
		var save = Battle2Save.m_save;
		if( null == save ) {
			return;
		}
		MLLocalCharaData.UpdateFromBattle(false);

		var sd = new RestoreData();

		sd.isTutorial = MLTutorialManager.IsTutorial();

		sd.date = DateTime.Now.ToBinary ();
		sd.battleTime = Battle2Info.battleTime;

		sd.map_id = string.Empty;
		sd.enount_id = Battle2DB.encount_id;
        sd.stageData = Battle2Info.stageData;
		sd.enemyData = Battle2Info.enemyData;
		sd.plyrData = Battle2Info.plyrData;
		sd.roundData = Battle2Info.roundData;
		sd.comData = Battle2Info.comData;
		sd.randomData = Battle2Info.randomData;
		sd.inputCmd = Battle2Info.inputcmd;
		sd.validSkipCommand = Battle2Info.validSkipCommand;

		// Battle2Save.Save serializes and writes this snapshot together with the engine's data.
		sd.fightEngineControl = AIFightEngineControl.GetInstance();
		//非同期保存を開始
		save.Save(NAME, sd, collback);

		//デバッグ用保存
		m_dbg_saved = sd;
	}
		
	public static void DeleteRestoreFile()
	{
        LocalFileManager.Delete(NAME);
    }

	public static void DeleteRestoreFile_ifTutorialOn()
	{
		// Loads the whole file just to read isTutorial, and deletes it only when it was saved
		// during a tutorial.
		var sd = LocalFileManager.LoadBF<RestoreData>(NAME);

		if( sd != null && sd.isTutorial ) {
			LocalFileManager.Delete(NAME);
		}
	}

	public static bool ExistsFile()
	{
        var sd = LocalFileManager.LoadBF<RestoreData>(NAME);
        return (sd != null);
    }

}
