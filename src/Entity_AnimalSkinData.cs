/*
 * Serializable sheets of animal skin rows, one list per named sheet, each row holding an id, base
 * model type, name, part type, color type and color variations string.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity_AnimalSkinData : ScriptableObject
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
