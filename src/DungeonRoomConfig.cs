/*
 * Holds a per-dungeon-type table of room look settings: background and edge colors, optional color
 * overrides, fog and tank smoke. DungeonRoomConfig keeps the table on a MonoBehaviour and looks up
 * entries by type. The static helpers either step to the next entry flagged release or fetch an
 * entry, loading the config from Resources when none is passed.
 */
using UnityEngine;

[System.Serializable()]
public class DungoenRC_ITEM
{
    public string typename;

    /// <summary>
    /// デバッグ用フラグ
    /// falseのものは探索されない
    /// </summary>
    public bool release;

    public SysDef.DungeonType type;    
    public DUNGEONROOMTYPE roomType;
    public string comment;
    public Color backgroundColor;
    public Color edgeColor;

    public DungeonRC_ColorOverwrite groundColor;
    public DungeonRC_ColorOverwrite alphaTexColor;
    public DungeonRC_ColorOverwrite waterColor;
    public DungeonRC_FOG fog;
    public Color tankSmoke;
}

[System.Serializable()]
public class DungeonRC_ColorOverwrite
{
    /// <summary>
    /// The color is applied only when this is true; the constructor starts it false.
    /// </summary>
    public bool overwrite;
    public Color color;

    public DungeonRC_ColorOverwrite()
    {
        this.overwrite = false;

    }
}

[System.Serializable()]
public class DungeonRC_FOG
{
    /// <summary>
    /// Fog is off unless this is set; the constructor starts it false.
    /// </summary>
    public bool use;
    public bool roomRandom;
    public Color color;
    public float density;
    public float startDistant;
    public float endDistant;
    public FogMode mode;

    public DungeonRC_FOG()
    {
        this.use = false;
    }
}

public class DungeonRoomConfig : MonoBehaviour {

	public DungoenRC_ITEM[] roomItems;

	/// <summary>
	/// Linear scan that returns the first entry with a matching type, or null.
	/// </summary>
	public DungoenRC_ITEM Get(SysDef.DungeonType typ) {
		foreach (var it in roomItems)
						if (it.type == typ)
								return it;

		return null;
	}
}

public static class DungeonRoomConfigWork
{
    /// <summary>
    /// デバッグ用の挙動変更
    /// </summary>
    public static SysDef.DungeonType GetNextReleasedType(DungeonRoomConfig rc, SysDef.DungeonType cur)
    {
        // A type missing from the table gives -1, so the search below starts from index 0.
        var idx = System.Array.FindIndex(rc.roomItems, d => d.type == cur);
        if (idx < 0) {
            idx = -1;
        }

        // 現在の類語配列から１つ後を探す
        for (int i = 1; i < rc.roomItems.Length; ++i)
        {
            var nrt = rc.roomItems[(idx+i)%rc.roomItems.Length];
            if (nrt.release)
            {
                return nrt.type;
            }
        }

        // Release済が存在しない場合例外
        throw new System.Exception();
    }

    public static DungoenRC_ITEM GetItem(DungeonRoomConfig rc, SysDef.DungeonType t)
    {
        if (rc == null) {
            // With no config passed, the DungeonRoomConfig prefab is loaded from Resources on each
            // call.
            rc = (Resources.Load("DungeonRoomConfig") as GameObject).GetComponent<DungeonRoomConfig>();
        }

        return System.Array.Find(rc.roomItems, i => i.type == t);
    }
}
