/*
 * Decides, when the dungeon pre-scene starts, whether to resume an existing room AI or build a new
 * one. It then sends a load message (LoadDungeonRoom, LoadMap or LoadMenu) to the same GameObject,
 * where the scene component acts on it.
 */
using UnityEngine;

public class DungeonInit : MonoBehaviour {
	public int m_numOfRooms;

    public static void ClearAI()
    {
        DungeonInfo.SetAI(null);
    }

    public void Init()
    {
        // With an AI and a known origin, only INSIDE and BATTLE send a message; a MAP origin
        // returns without loading anything.
        if (DungeonInfo.m_ai != null && DungeonInfo.m_returnFrom != DungeonInfo.RETRURNFROM.UNKNOWN)
        {
            switch (DungeonInfo.m_returnFrom) {
            case DungeonInfo.RETRURNFROM.INSIDE:
                if ( DungeonInfo.m_ai.IsValidCurRoom() ) {
                    SendMessage("LoadDungeonRoom");
                } else {
                    if ( DungeonInfo.m_mainFrow_callFromMap ) {
                        SendMessage("LoadMap");
                    } else {
                        SendMessage("LoadMenu");
                    }
                }
                break;
            case DungeonInfo.RETRURNFROM.BATTLE:
                if ( DungeonInfo.m_ai.IsValidCurRoom() ) {
                    SendMessage("LoadDungeonRoom");
                } else {
                    // Returning from battle without a valid current room is treated as
                    // unrecoverable.
                    throw new System.Exception();
                }
                break;
            }
            return;
        }

        if (DungeonInfo.m_ai != null)
        {
            SendMessage("LoadDungeonRoom");
            return;
        }

        DungeonRoomAI ai = new DungeonRoomAI();
        SysDef.DungeonType typ = DungeonSetup2.m_roomConfigItem.type;
        DUNGEONROOMTYPE rtyp = DungeonSetup2.m_roomConfigItem.roomType;
        // Without a detail id there is no room count from the database, so 5 rooms are used.
        int roomNum = (DungeonInfo.m_dungeon_detail_id == null) ? 5 : DungeonInfo.m_room_num;

       	if ( TQ_MainControl.Dungeon_RoomSet_TQ1 || TQ_MainControl.Dungeon_RoomSet_TQ2 || TQ_MainControl.Dungeon_RoomSet_TQ3 ) {
	        // Tutorial room sets override the configured types and force 2 rooms through the
	        // assignment inside the call.
	        ai.Init( SysDef.DungeonType.RM_Gra1, DUNGEONROOMTYPE.Gra1, roomNum=2 );
		} else {
	        ai.Init(typ, rtyp, roomNum);
		}

        DungeonInfo.SetAI(ai);
        SendMessage("LoadDungeonRoom"); 
    }
}
