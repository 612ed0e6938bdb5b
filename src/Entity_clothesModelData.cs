/*
 * Clothes model rows per named sheet. ClothesModelIndex.SetEntity reads the type, model id, model
 * name and data path, keys rows by clothesModelId and does not read slotData.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Entity_clothesModelData
/// </summary>
public class Entity_clothesModelData : ScriptableObject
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
    public string clothesType; //!< 服種類.
    public string clothesModelId; //!< 服品番ID.
    public string modelName; //!< モデル名.
    public string dataPath; //!< データパス.
    public string slotData;
  }
  
  // シートリスト
  public List<Sheet> sheets = new List<Sheet>();
}
