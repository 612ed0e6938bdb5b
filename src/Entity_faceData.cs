/*
 * Face rows per named sheet. FaceDataIndex.SetEntity keys them by id, stores colorType as the
 * texture path and splits colorVariations on commas.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity_faceData : ScriptableObject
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
