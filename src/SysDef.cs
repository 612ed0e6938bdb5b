using UnityEngine;
using System;

/// <summary>
/// System-wide definitions: model and dungeon kinds, camera fit modes, language, version and the
/// asset folder of each model kind.
/// </summary>
public static class SysDef
{
	// モデルの種類 (アセットバンドルのフォルダ)
	public enum ModelType
	{
		NONE = 0,
		AVATAR,
		HUMAN_WEAPON,
		TANK_CHASSIS,
		TANK_TURRET,
		TANK_WHEEL,
		TANK_WEAPON,
		TANK_MOTION,
		MONSTER_ZAKO,
		MONSTER_BIG,
		MONSTER_PS2_ZAKO,
		MONSTER_PS2_BOSS,
		MAP,
		DUNGEONROOM,
		BATTLE_BG,
	}

	// ダンジョンの種類. Names are the master data's room_id values (read with Enum.Parse).
	public enum DungeonType
	{
		NONE = 0,
		RM_Gra1,
		RM_Dst2,
		RM_Jgl1,
		RM_Jgl2,
		RM_Wld1,
		RM_Mtn1,
		RM_Jnk1,
		RM_Bld1,
		LANDSHIP,
	}

	// 正射影カメラの合わせ方
	public enum ORTHOCAMERAMODE
	{
		NONE = 0,
		NORMAL,
		OVERWIDTH,
		OVERHEIGHT,
	}

	// 言語
	public enum LANG_KIND
	{
		JP = 0,
		EN,
	}

	// アバター武器の種類: the two letters after the first '_' of a weapon model name (wp_HG_141).
	public enum AVATAR_WEAPON_TYPE
	{
		XX = 0,		// 素手
		HG,
		CF,
	}

	// アバター体型: the master's body numbers, as in MLConstantEnum.AVATAR_BODY_TYPE.
	public enum AVATAR_BODY_TYPE
	{
		AG = 1,
		AL = 2,
		AB = 3,
		AJ = 4,
		AM = 5,
		DG = 100,
		LO = 101,
	}

	// モンスターのサイズ / 生息地: mst_enemy size and place, as in MLConstantEnum.ENEMY_SIZE / ENEMY_PLACE.
	public enum MonsterSize
	{
		s = 1,
		m = 2,
		l = 3,
		h = 4,
	}

	public enum MonsterPlace
	{
		GR = 1,
		SK = 2,
		UN = 3,
	}

	// ステージ (マップ)
	public enum STAGE_ID
	{
		MP_0000 = 0,
	}

	// 表示言語
	public static LANG_KIND LANG_SETTING = LANG_KIND.JP;

	/// <summary>
	/// The application's version string (sent with every request as version / app_version).
	/// </summary>
	public static string GetVersion()
	{
		return Application.version;
	}

	/// <summary>
	/// Folder of a model kind, relative to the asset root, ending in '/'.
	/// </summary>
	public static string GetPath( ModelType i_model )
	{
		if( i_model == ModelType.NONE )
		{
			return "Data/Model/";
		}
		return "Data/Model/" + i_model.ToString() + "/";
	}

	/// <summary>
	/// Running against a developer's own environment (debug build with developer.txt).
	/// </summary>
	public static bool IsLocalMode()
	{
		return Global.isMetalDebug;
	}

	/// <summary>
	/// XX for a code that isn't a known weapon type.
	/// </summary>
	public static AVATAR_WEAPON_TYPE Get_AVATAR_WEAPON_TYPE( string i_code )
	{
		if( !string.IsNullOrEmpty( i_code ) && Enum.IsDefined( typeof(AVATAR_WEAPON_TYPE), i_code ) )
		{
			return (AVATAR_WEAPON_TYPE)Enum.Parse( typeof(AVATAR_WEAPON_TYPE), i_code );
		}
		return AVATAR_WEAPON_TYPE.XX;
	}
}
