/*
 * Weapon rows per named sheet, each holding an id, weapon type, name and model name.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity_WeaponData : ScriptableObject
{
  [System.Serializable]
  public class Sheet
  {
    public string name = string.Empty;
    public List<Param> list = new List<Param>();
  }
  
  [System.Serializable]
  public class Param
  {
    public string id;
    public string weaponType;
    public string name;
    public string modelName;
  }
  
  // シートリスト
  public List<Sheet> sheets = new List<Sheet>();
}
