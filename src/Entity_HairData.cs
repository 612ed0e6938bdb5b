/*
 * Hair rows per named sheet. HairDataIndex.SetEntity copies the id, base model type, name, model
 * name and data path, and keys each row by its model name.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity_HairData : ScriptableObject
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
    public string modelName;
    public string dataPath;
    public string colorType;
  }
  
  // シートリスト
  public List<Sheet> sheets = new List<Sheet>();
}
