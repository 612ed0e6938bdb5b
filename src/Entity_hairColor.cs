/*
 * Flat list of hair color rows: color name, base model and mesh type, part and color type, color
 * code and material path.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity_hairColor : ScriptableObject
{
  [System.Serializable]
  public class Param
  {
    public string colorName;
    public string baseModelType;
    public string meshType;
    public string partType;
    public string colorType;
    public string colorCode;
    public string materialPath;
  }
  
  public List<Param> param = new List<Param>();
}
