/*
 * Skin rows per named sheet, each holding an id, base model type, name, part type, color type and
 * color variations string.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity_SkinData : ScriptableObject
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
    public string baseModelType;
    public string name;
    public string partType;
    public string colorType;
    public string colorVariations;
  }
  
  // シートリスト
  public List<Sheet> sheets = new List<Sheet>();
}
