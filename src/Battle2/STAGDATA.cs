/*
 * Keeps the battle's stage type and its scene object. Init sets the type and bReady, while
 * InitAfterLoad only sets bReady, since stageType comes back from the save and gobj is not
 * serialized.
 */
using System;


namespace Battle2
{
    [Serializable]
    public class STAGDATA
    {
        public bool bReady { get; private set; }

        public SysDef.DungeonType				stageType;

        [NonSerialized]
        public UnityEngine.GameObject	gobj;

        public STAGDATA()
        {
            this.bReady = false;
        }

        public void Init(SysDef.DungeonType istageType)
        {
			stageType = istageType;
            this.bReady = true;
        }

        public void InitAfterLoad()
        {
            this.bReady = true;
        }
		
    }
}
