/*
 * Part rows per named sheet, each holding an id, part type, part id, model name, name, and color
 * and join variation strings.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity_PartData : ScriptableObject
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
    public string partType;
    public string partId;
    public string modelName;
    public string name;
    public string colorVariations;
    public string joinVariations;
  }
  
  // シートリスト
  public List<Sheet> sheets = new List<Sheet>();
}
