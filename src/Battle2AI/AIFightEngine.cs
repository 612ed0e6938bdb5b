/*
 * Holds static enemy area and group lists and an integer counter, shared by every AIFightEngine
 * instance.
 */
namespace Battle2AI
{
    using System.Collections.Generic;
    using UnityEngine;

    public partial class AIFightEngine
    {
        public static List<AREA> enemyArea;
        public static List<GROUP> enemyGroup;
        public static int enemyCountId;

        public AIFightEngine()
        {
        }
    }
}
