/*
 * Builds the room list for a dungeon run. SelectRooms picks a layout index for each room and turns
 * it into a room-suffix letter, and ConnectExits then links the rooms into a straight chain.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class DungeonRoomAI_WORK
{
	public static DungeoonRoomProfile[] SelectRooms(int num, SysDef.DungeonType defType, DUNGEONROOMTYPE type)
	{
		DungeoonRoomProfile[] retval = new DungeoonRoomProfile[num];

		int[] rndlist = null;

		// Tutorial sets use the fixed indices 0 and 1, which become suffixes 'a' and 'b'.
		if ( TQ_MainControl.Dungeon_RoomSet_TQ1 || TQ_MainControl.Dungeon_RoomSet_TQ2 ) {
			rndlist = new int[] { 0, 1 };
        } else if (DungeonInfo.dbg_bUseSpecifiedRoom) {
			if ( DungeonSetup2.dbg_StageAppend == "?" ) {
				rndlist = new int[num];
				for (int s = 0; s < num; s++) {
					// Random.Range with int bounds excludes 10, so suffixes run from 'a' to 'j'.
					rndlist[s] = UnityEngine.Random.Range(0, 10);
				}
			} else {
				rndlist = new int[num];
				for (int s = 0; s < num; s++) {
					// The first character of the debug stage string maps back to an index. For
					// example, "c" gives 99 - 97 = 2, which becomes 'c' again below.
					rndlist[s] = ((int)DungeonSetup2.dbg_StageAppend[0]) - 97;
				}
			}
        } else {
            int[] pattern = DungeonInfo.m_room_pattern;
            if (pattern.Length >= num)
            {
                rndlist = RandomUtil.Get(pattern, num);
            }
            else
            {
                List<int> l = new List<int>(pattern);
                // With too few patterns the list is padded with random repeats. For example,
                // pattern {0,3} with 5 rooms adds 3 picks before 5 are chosen.
                int remains = num - pattern.Length;
                for (int i=0; i<remains; i++) {
                    int p = RandomUtil.Get(pattern);
                    l.Add(p);
                }
                rndlist = RandomUtil.Get(l.ToArray(), num);
            }
        }

		for(int i=0; i<num; i++){
			int suffix = rndlist[i];
			DungeoonRoomProfile retRoom = new DungeoonRoomProfile(i, DungeonSetup2.m_roomConfig); 

            retRoom.dungeonType = defType;
            retRoom.type = type;
			retRoom.roomSuffix = (char)(97 + suffix);
			retRoom.exits = null;


			retval[i] = retRoom;

		}
		return retval;
	}
	
	public static void ConnectExits(ref DungeoonRoomProfile[] list, DUNGEONROOMCONNECTBIAS bias)
	{
		for (int i=0; i<list.Length; ++i) {
			DungeoonRoomProfile cur = list[i];
			cur.exits = new DungeoonRoomProfile.EXITDATA[2];
			if (bias == DUNGEONROOMCONNECTBIAS.NORMAL)
			{
				// Exit 0 faces the previous room's exit 1, and exit 1 faces the next room's exit
				// 0. With 3 rooms, room 0's exit 0 gets room -1 and exit -1, and room 2's exit 1
				// gets room 3 and exit -1, so the ends are marked by the -1 exit index.
				cur.exits[0] = new DungeoonRoomProfile.EXITDATA(cur, 0);
				cur.exits[0].exitSuffix = '1';
				cur.exits[0].connectRoomIndex = i-1;
				cur.exits[0].connectRoomExitIndex = (i!=0)?1:-1;
				
				cur.exits[1] = new DungeoonRoomProfile.EXITDATA(cur, 1);
				cur.exits[1].exitSuffix = '2';
				cur.exits[1].connectRoomIndex = i+1;
				cur.exits[1].connectRoomExitIndex = (i!=list.Length-1)?0:-1;
			}
			else
			{
                // Only NORMAL is handled, and any other bias throws.
                throw new System.NotSupportedException();
			}
		}
	}
}
