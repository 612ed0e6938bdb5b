/*
 * Numbers prefab kinds from zero, so MAX equals the count of entries before it.
 */
using UnityEngine;


public enum PREFAB_TYPE
{
    HP_GAUGE = 0,
    DAMAGE = 1,
    MISS = 2,
    CRITICAL = 3,
    CRITICAL_LINE = 4,
    SCN_MASK = 5,
    MAX = 6,
}
