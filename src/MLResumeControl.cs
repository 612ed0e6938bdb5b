/*
 * Keeps a newest-first history of the kinds of scene visited, saves it through LocalFileManager on
 * each change, and on a later start uses the history loaded from the previous run to jump back
 * into the scene that was active. The first RecordScene call loads the saved list into
 * m_loadedScenes before anything new is saved, so it still holds the last run's history.
 * CheckAndChangeSceneIfNecessary reads that loaded list, sets resume start modes on DungeonInfo
 * and Battle2Info, and for map, dungeon and battle adopts it as the current history before
 * changing scene. DeleteAllRestoreFiles clears the restore data kept by other classes.
 */
using System;
using System.Collections.Generic;

//=============================================================================
//! 遷移したシーンの履歴を直列化してローカルに
//! 保存する,サスペンド/レジュームのための
//! クラスです.
/*! 
    LocalFileManagerの仕組みを使って
    直列化して保存するクラスです.
 */
//=============================================================================
public static class MLResumeControl {

    public enum RECORDSCENE {
        UNKNOWN = 0,
        MAP     = 1,
        DUNGEON = 2,
        BATTLE  = 3,
        MYPAGE  = 4,
        ETC = 5
    }
    
    /// <summary>
    /// Upper bound on the history length; AddRecordScene drops the oldest entry once it is passed.
    /// </summary>
    private const int MAX_RECORD = 10;
    /// <summary>
    /// Index 0 is the newest scene kind.
    /// </summary>
    public static List<RECORDSCENE> m_recordScenes = new List<RECORDSCENE>();
    
    public static RECORDSCENE m_latestRecordScene { get
    {
        return GetRecordScene( 0 );
    } }
    
    /// <summary>
    /// n is 0 for the latest entry, -1 for the one before, -2 for the one before that; any other n,
    /// or an index past the list end, gives UNKNOWN. With [BATTLE, DUNGEON], n=-1 gives DUNGEON and
    /// n=-2 gives UNKNOWN.
    /// </summary>
    public static RECORDSCENE GetRecordScene( int n ) 
    {
        if( n == 0 ) {
            return m_recordScenes.Count <= 0 ? RECORDSCENE.UNKNOWN : m_recordScenes[0];
        } else if( n == -1 ) {
            return m_recordScenes.Count <= 1 ? RECORDSCENE.UNKNOWN : m_recordScenes[1];
        } else if( n == -2 ) {
            return m_recordScenes.Count <= 2 ? RECORDSCENE.UNKNOWN : m_recordScenes[2];
        } else {
            return RECORDSCENE.UNKNOWN;
        }
    }
    
    /// <summary>
    /// Null until LoadRecordScene runs; if it is null, GetLoadedRecordScene returns UNKNOWN for
    /// every n.
    /// </summary>
    public static List<RECORDSCENE> m_loadedScenes;
    private static bool m_first = true;
    
    private static readonly string RECORDSCENESFILE = "RECORSCENES";
    
    /// <summary>
    /// Same lookup as GetRecordScene, but on the history read from the file.
    /// </summary>
    public static RECORDSCENE GetLoadedRecordScene( int n ) 
    {
        if( m_loadedScenes == null ) {
            return RECORDSCENE.UNKNOWN;
        }
        if( n == 0 ) {
            return m_loadedScenes.Count <= 0 ? RECORDSCENE.UNKNOWN : m_loadedScenes[0];
        } else if( n == -1 ) {
            return m_loadedScenes.Count <= 1 ? RECORDSCENE.UNKNOWN : m_loadedScenes[1];
        } else if( n == -2 ) {
            return m_loadedScenes.Count <= 2 ? RECORDSCENE.UNKNOWN : m_loadedScenes[2];
        } else {
            return RECORDSCENE.UNKNOWN;
        }
    }
    
    private static void AddRecordScene( RECORDSCENE rs )
    {
        // Consecutive repeats collapse: recording MAP twice in a row keeps one entry and skips the
        // save.
        if( m_latestRecordScene == rs ) {
            return;
        }
        m_recordScenes.Insert( 0, rs );
        
        // Only one item is inserted per call, so removing a single oldest entry keeps the list at
        // MAX_RECORD.
        if( m_recordScenes.Count > MAX_RECORD ) {
            m_recordScenes.RemoveAt( m_recordScenes.Count-1 );
        }
        // The whole list is rewritten to the file after each change.
        if( !LocalFileManager.SaveBF<List<RECORDSCENE>>( RECORDSCENESFILE, m_recordScenes ) ) {

        }
    }
    public static void RecordScene( string sceneName )
    {
        // Loading before the first save keeps the file's previous-run history in m_loadedScenes.
        if( m_first ) {
            m_first = false;
            LoadRecordScene();
        }
        
        // Prefixes are tested in this order; a name such as "BattleX" fails the "Battle2" test and
        // falls through to ETC.
        if( sceneName.StartsWith( "Map" ) ) {
            AddRecordScene( RECORDSCENE.MAP );
        } else if( sceneName.StartsWith( "Dungeon" ) ) {
            AddRecordScene( RECORDSCENE.DUNGEON );
        } else if( sceneName.StartsWith( "Battle2" ) ) {
            AddRecordScene( RECORDSCENE.BATTLE );
        } else if( sceneName.StartsWith( "MyPageScene" ) ) {
            AddRecordScene( RECORDSCENE.MYPAGE );
        } else {
            // Names containing "Boot" or "Test" anywhere are not recorded.
            if( sceneName.Contains( "Boot" ) || sceneName.Contains( "Test" ) ) {
                // ブートからの遷移か,デバッグのとき
                // なにもしない
            } else {
                AddRecordScene( RECORDSCENE.ETC );
            }
        }
    }
    
    public static void LoadRecordScene() 
    {
        m_loadedScenes = LocalFileManager.LoadBF<List<RECORDSCENE>>( RECORDSCENESFILE );
    }
    
    // 状態を読みなおし,前回のゲームを構築なおしたいときに呼び出す
    public static bool CheckAndChangeSceneIfNecessary()
    {
        // r0 is the last scene saved in the previous run, r1 the one before it.
        RECORDSCENE r0 = GetLoadedRecordScene( 0 );
        RECORDSCENE r1 = GetLoadedRecordScene( -1 );

        switch( r0 ) {
        case RECORDSCENE.BATTLE:
            // A battle entered from a dungeon resumes both dungeon and map; otherwise only the
            // map.
            if( r1 == RECORDSCENE.DUNGEON ) {
                DungeonInfo.m_DungeonStartMode = Battle2.STARTMODE.RESUME;
                DungeonInfo.m_MapStartMode     = Battle2.STARTMODE.RESUME;
            } else {
                DungeonInfo.m_MapStartMode     = Battle2.STARTMODE.RESUME;    
            }
            
            // Adopting the loaded history lets new recordings continue on from it.
            m_recordScenes = m_loadedScenes;
            Battle2Info.m_startMode = Battle2.STARTMODE.RESUME;
            MLSceneManager.ChangeScene( "Battle2Scene", null );
            return true;
        case RECORDSCENE.DUNGEON:
            m_recordScenes = m_loadedScenes;
            DungeonInfo.m_DungeonStartMode = Battle2.STARTMODE.RESUME;
            DungeonInfo.m_MapStartMode     = Battle2.STARTMODE.RESUME;
            MLSceneManager.ChangeScene( "DungeonPreScene", null );
            return true;
        case RECORDSCENE.MAP:
            m_recordScenes = m_loadedScenes;
            DungeonInfo.m_MapStartMode     = Battle2.STARTMODE.RESUME;
            MLSceneManager.ChangeScene( "MapScene", null );
            return true;
        // No scene change here; the map start mode is set to normal and m_recordScenes is left as
        // it was.
        case RECORDSCENE.MYPAGE:
            DungeonInfo.m_MapStartMode     = Battle2.STARTMODE.NORMAL;
            return true;
        // Reached for UNKNOWN, ETC, or when no history was loaded.
        default:
            // だめだったら,
            // 強制終了コードへ.
            return false;
        }        
    }
    
    public static void DeleteAllRestoreFiles()
    {
        MLLocalCharaData.DeleteRestoreFile();
        MLSceneLogger.DeleteLogFile();
        MapRestore.DeleteRestoreFile();
        DungeonRestore.DeleteRestoreFile();
        Battle2Restore.DeleteRestoreFile();
        Battle2AI.AIFightEngine.DeleteRestoreFile();
    }
}
