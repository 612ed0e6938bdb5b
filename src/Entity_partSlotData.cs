/*
 * Flat list of part slot rows, each with an id, part type, join path, slot data and slot number.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity_partSlotData : ScriptableObject
{
  [System.Serializable]
  public class Param
  {
    public string id;
    public string partType;
    public string joinPath;
    public string slotData;
    public string slotNo;
  }
  
  public List<Param> param = new List<Param>();
}
