/*
 * Clothes rows per named sheet. ClothesDataIndex.SetEntity reads them, keys each row by clothesId,
 * maps slotData through CLOTHES_TYPE_CODE and splits parts on commas.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Entity_clothesData
/// </summary>
public class Entity_clothesData : ScriptableObject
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
    // Modelデータ.
    public string id;
    public string baseModelType;
    public string slotData;
    public string setData;
    
    public string clothesSetNo;
    public string clothesId;
    public string modelName;
    
    // 外観品番データ. 
    public string name;
    public string parts;
    public string color;
	
  }
  
  // シートリスト
  public List<Sheet> sheets = new List<Sheet>();
}
