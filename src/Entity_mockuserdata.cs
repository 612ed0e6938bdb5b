/*
 * Flat list of rows holding only an id string.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity_mockuserdata : ScriptableObject
{
  [System.Serializable]
  public class Param
  {
    public string id;
  }

  public List<Param> param = new List<Param>();
}
