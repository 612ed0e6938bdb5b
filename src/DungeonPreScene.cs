/*
 * Entry scene for the dungeon. On start it either goes straight back to the map, or it works out
 * which scene it came from, stores that in DungeonInfo and hands control to DungeonInit, whose
 * messages land on the three loader methods here. LoadMap tells the server the dungeon ended first
 * when a non-debug run is still inside one.
 */
using UnityEngine;
using System;


public class DungeonPreScene : MLSceneBase
{
    protected override void _awake()
    {
        m_disableUniSWF = true;
    }
    
    protected override void _start()
    {
        // The one-shot flag is cleared before leaving, so the next start runs normally.
        if ( DungeonInfo.m_returnToMapImmidate ) {
            DungeonInfo.m_returnToMapImmidate = false;
            LoadMap();
            return;
        }

        DungeonInfo.m_returnFrom = DungeonInfo.RETRURNFROM.UNKNOWN;

        if ( DungeonInfo.m_returnFrom == DungeonInfo.RETRURNFROM.UNKNOWN ) {
            string prev = GetPreviousScene();
            if ( prev != null )
            {
                // Order matters: a name containing both "Map" and "Dungeon" counts as MAP. A name
                // matching none of the three leaves the origin UNKNOWN and callFromMap unchanged.
                if ( prev.Contains("Map") )
                {
                    DungeonInfo.m_mainFrow_callFromMap = true;
                    DungeonInfo.m_returnFrom = DungeonInfo.RETRURNFROM.MAP;
                }
                else if ( prev.Contains("Dungeon") )
                {
                    DungeonInfo.m_returnFrom = DungeonInfo.RETRURNFROM.INSIDE;
                }
                else if ( prev.Contains("Battle") )
                {
                    DungeonInfo.m_returnFrom = DungeonInfo.RETRURNFROM.BATTLE;
                }
            }
            else
            {
                DungeonInfo.m_mainFrow_callFromMap = false;
            }
        }

        GetComponent<DungeonInit>().Init();
    }

    void LoadDungeonRoom()
    {
        MLSceneManager.ChangeScene("DungeonScene", null);
    }

    void LoadMenu()
    {
        MLSceneManager.ChangeScene("BootScene", null);
    }

    void LoadMap()
	{
		if ( DungeonInfo.m_bDungeonDebungOn == false ) {
			if ( DungeonInfo.m_bDungeonInside ) {
				( new NReq_dungeon_end_dungeon() ).start(
					DungeonInfo.m_mapId,
					DungeonInfo.m_dungeon_detail_id,
					delegate(NReq_dungeon_end_dungeon.ResponseData res)
					{
						{ // error check
							// The inside flag is cleared only when the end request reports no
							// error, and the map scene loads in either case.
							if (!ErrorCheck.ResponceErrorCheck(res.header, true))
							{
									DungeonInfo.m_bDungeonInside = false;
							}
						}
						MLSceneManager.ChangeScene("MapScene", null);
					}
				);
			} else {
				MLSceneManager.ChangeScene("MapScene", null);
			}
			return;
		} else {
			MLSceneManager.ChangeScene("MapScene", null);
		}
    }
}
