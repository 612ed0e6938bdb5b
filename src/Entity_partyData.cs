/*
 * Party rows per named sheet: party name and ids, user id, and a leader and two members each
 * paired with a tank id, plus a helper flag that defaults to false and a helper tank id.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity_partyData : ScriptableObject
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
    public string partyId;
    public string partyName;
    public string userId;
    public string leaderId;
    public string leaderTankId;
    public string memberOneId;
    public string memberOneTankId;
    public string memberTwoId;
    public string memberTwoTankId;
    
		public bool helper = false;
    	public string helperTankId;
  }
  
  // シートリスト
  public List<Sheet> sheets = new List<Sheet>();
}
