/*
 * Serializable model settings; DungeonPlayer uses dir as a facing direction.
 */
using UnityEngine;

[System.Serializable]
public class DungeonModelProfile {

  public string name;

  public Vector3  position;
  public Vector3  dir;
  public float    scale;

  public float    tireSize;
}
