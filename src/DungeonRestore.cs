/*
 * Saves and restores the dungeon session to one local file through a flat serializable snapshot,
 * FORMAT. Save stores character data, then copies DungeonInfo fields and the room AI into a
 * snapshot. Load restores character data first, reads the snapshot back and reports whether one
 * was found. The other helpers delete the file, delete it only when it was saved during a
 * tutorial, or check whether a readable snapshot exists.
 */
using System;

using UnityEngine;

public class DungeonRestore : MonoBehaviour
{
	/// <summary>
	/// Vectors are stored as separate floats. Save fills the position and direction fields from the
	/// encounter position and direction.
	/// </summary>
	[Serializable]
	public class FORMAT
	{
		public bool isTutorial;
		public long date;
		public string detail_id;
		public bool encount_flag;
		public bool charaOrTank;
		public bool dungeonInside;

		public float playerPosX;
		public float playerPosY;
		public float playerPosZ;

		public float playerDirX;
		public float playerDirY;
		public float playerDirZ;

		public Int32 m_duration_val;
		public float m_multi_encount_rate;

		public SysDef.DungeonType dungeonType;

		public DungeonRoomAI ai;

		public string dungeon_id;
		public int room_num;
		public int[] room_pattern;
		public string[] encount_id_list;
		public float encount_rate;
		public int treasure_num;

		public int deposit_num;
		public string[] machine_id_list;

		public string bgm;

		public int now_walk_num;
		public int encount_walk_num;
	}

	static readonly string Name = "DUNGEONRESTORE";

	/// <summary>
	/// 復元する。
	/// 復元した場合はtrueが返り、復元できなかった場合はfalseが返る。
	/// </summary>
	public static bool Load()
	{
		MLLocalCharaData.Restore();
		FORMAT src = LocalFileManager.LoadBF<FORMAT>( Name );
		if ( src != null ) {
			// The detail id must be set first, because its setter reloads database data and clears
			// the AI; the lines below then overwrite those values with the saved ones. Fields not
			// in the snapshot, such as the deposit treasure count and average monster level, keep
			// the values that setter derived.
			DungeonInfo.m_dungeon_detail_id = src.detail_id;
			DungeonInfo.m_encount_flag = src.encount_flag;
			DungeonInfo.m_charaOrTank = src.charaOrTank;
			DungeonInfo.m_bDungeonInside = src.dungeonInside;
			DungeonInfo.m_encountPos = new Vector3( src.playerPosX, src.playerPosY, src.playerPosZ );
			DungeonInfo.m_encountDir = new Vector3( src.playerDirX, src.playerDirY, src.playerDirZ );
			
			// Goes through SetDurationValue, so a negative saved value comes back as 0.
			DungeonInfo.SetDurationValue( src.m_duration_val );
			DungeonInfo.m_multi_encount_rate = src.m_multi_encount_rate;
			
			DungeonInfo.SetDungeonType( src.dungeonType );
			// Set after the detail id, since that setter would otherwise discard the restored AI.
			DungeonInfo.SetAI( src.ai );
			DungeonInfo.m_dungeon_id = src.dungeon_id;
			DungeonInfo.m_room_num = src.room_num;
			DungeonInfo.m_room_pattern = src.room_pattern;
			DungeonInfo.m_encount_id_list = src.encount_id_list;
			DungeonInfo.m_dungeon_encount_rate = src.encount_rate;
			DungeonInfo.m_treasure_num = src.treasure_num;

			DungeonInfo.m_deposit_num = src.deposit_num;
			DungeonInfo.m_machine_id_list = src.machine_id_list;
			DungeonInfo.m_bgm = src.bgm;

			DungeonInfo.m_now_walk_num = src.now_walk_num;
			DungeonInfo.m_decide_encount_walk_num = src.encount_walk_num;

			return true;
		}
		return false;
	}

	/// <summary>
	/// 保存する。
	/// </summary>
	public static void Save()
	{
		MLLocalCharaData.Save();
		FORMAT src = new FORMAT();

		{
			// Recorded so that DeleteRestoreFile_ifTutorialOn can tell tutorial saves apart.
			src.isTutorial = MLTutorialManager.IsTutorial();
			src.date = System.DateTime.Now.ToBinary();
			src.detail_id = DungeonInfo.m_dungeon_detail_id;
			src.encount_flag = DungeonInfo.m_encount_flag;
			src.charaOrTank = DungeonInfo.m_charaOrTank;
			src.dungeonInside = DungeonInfo.m_bDungeonInside;
			src.playerPosX = DungeonInfo.m_encountPos.x;
			src.playerPosY = DungeonInfo.m_encountPos.y;
			src.playerPosZ = DungeonInfo.m_encountPos.z;
			src.playerDirX = DungeonInfo.m_encountDir.x;
			src.playerDirY = DungeonInfo.m_encountDir.y;
			src.playerDirZ = DungeonInfo.m_encountDir.z;

			src.m_duration_val = DungeonInfo.m_iDurationVal;
			src.m_multi_encount_rate = DungeonInfo.m_multi_encount_rate;
			
			src.dungeonType = DungeonInfo.m_dungeonType;
			src.ai = DungeonInfo.m_ai;
			src.dungeon_id = DungeonInfo.m_dungeon_id;
			src.room_num = DungeonInfo.m_room_num;
			src.room_pattern = DungeonInfo.m_room_pattern;
			src.encount_id_list = DungeonInfo.m_encount_id_list;
			src.encount_rate = DungeonInfo.m_dungeon_encount_rate;
			src.treasure_num = DungeonInfo.m_treasure_num;
			src.deposit_num = DungeonInfo.m_deposit_num;
			src.machine_id_list = DungeonInfo.m_machine_id_list;
			src.bgm = DungeonInfo.m_bgm;
			     
			src.now_walk_num = DungeonInfo.m_now_walk_num;
			src.encount_walk_num = DungeonInfo.m_decide_encount_walk_num;
		}

		if (!LocalFileManager.SaveBF<FORMAT>(
			Name,
			src
		)){}
	}

	public static void DeleteRestoreFile()
	{
		LocalFileManager.Delete(
			Name
		);
	}

	public static void DeleteRestoreFile_ifTutorialOn()
	{
		// A file that fails to load is left in place.
		FORMAT src = LocalFileManager.LoadBF<FORMAT>( Name );
		if ( src != null && src.isTutorial ) {
			LocalFileManager.Delete(
				Name
			);
		}
	}

	public static bool ExistsFile()
	{
		// Existence is judged by loading the whole snapshot, so a file that cannot be read counts
		// as absent.
		FORMAT dst = LocalFileManager.LoadBF<FORMAT>( Name );
		return !( dst == null );
	}
}
