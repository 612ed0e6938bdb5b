/*
 * Enumerates map marker kinds as fixed integers, with UNKNOWN as the zero default.
 */
using UnityEngine;
using System.Xml.Serialization;

using SaveData.MemoryTable;



public enum MapMarkerType 
{
    UNKNOWN = 0,
    DRAFTPOINT = 1,
    POINT =2,
    POINT_ALT= 3,
    UNIQUEPOINT = 4,
}
