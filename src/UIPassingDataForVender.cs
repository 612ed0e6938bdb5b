/*
 * Passing data for the vending modal. Args sets the machine id whose items DungeonVender loads,
 * defaults to the same id as the field, and returns this for chaining.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.swf;

public class UIPassingDataForVender : UIModalPassingData
{
    /* public member フィールド*/
    //defaultは下記
    public string m_MachineId = "vm_00000";
    //自販機モーダルの参照
    public DungeonVender m_Vender;

    public UIPassingDataForVender Args(string i_MachineId = "vm_00000")
    {
        m_MachineId = i_MachineId;

        return this;
    }
}
