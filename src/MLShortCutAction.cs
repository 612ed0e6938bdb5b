/*
 * Turns shortcut-tray selections into navigation. The full-service entry opens a modal through
 * m_ModalManager and runs the caller's action once that modal finishes closing. Every other entry
 * writes a ShotCutKind into the shared Global.commParam and then changes scene, so the kind is set
 * before the next scene loads. Initialize must run before OnFullClick because it builds the
 * close-callback list that the modal receives.
 */
using UnityEngine;
using System.Collections.Generic;


public class MLShortCutAction : MonoBehaviour 
{
    #region メンバ変数
    public UIModalManager m_ModalManager;
    public UIModal m_ModalFullService;

    /// <summary>
    /// Action to run after the full-service modal has closed. Each OnFullClick overwrites it, and
    /// null means nothing runs.
    /// </summary>
    private System.Action m_Action;
    private bool m_bInit = false;
    private List<NGUIEventDelegate> m_CallBackList;
    #endregion


    /// <summary>
    /// Builds a one-entry callback list that points at _callBackAction. m_bInit makes later calls
    /// return early, so every modal opening reuses the same list instance.
    /// </summary>
    public void Initialize()
    {
        if (m_bInit) { return; }
        this.m_CallBackList = new List<NGUIEventDelegate>();
        NGUIEventDelegate del = new NGUIEventDelegate(this, "_callBackAction");
        this.m_CallBackList.Add(del);
        this.m_bInit = true;
    }

    public void OnFullClick(System.Action i_Actuon = null) 
    {
        this.m_Action = i_Actuon;
        var modal = m_ModalManager.Open(m_ModalFullService);
        modal.onCloseFinished.Clear();
        // The modal's close list is replaced by this shared list. Before Initialize has run, the
        // modal would receive null here.
        modal.onCloseFinished = this.m_CallBackList;
    }

    private void _callBackAction() {

        if (null != m_Action) 
        {
            m_Action();
        }
    }

    public void OnRewardClick() 
    {
        Global.commParam.ShotCutOrder = ShotCutKind.HunterOffice_Reward;       
        MLSceneManager.ChangeScene("HunterOfficeScene");
    }
    public void OnQuestClick() 
    {
        Global.commParam.ShotCutOrder = ShotCutKind.HunterOffice_Quest;       
        MLSceneManager.ChangeScene("HunterOfficeScene");
    }
    public void OnEmployClick() 
    {
        Global.commParam.ShotCutOrder = ShotCutKind.Salon_Employ;       
        MLSceneManager.ChangeScene("SalonScene");
    }   
    public void OnDevelopmentClick() 
    {
        Global.commParam.ShotCutOrder = ShotCutKind.Garage_Development;       
        MLSceneManager.ChangeScene("GarageScene");
    }
    public void OnStrengthenClick() 
    {
        Global.commParam.ShotCutOrder = ShotCutKind.Garage_Strengthening;       
        MLSceneManager.ChangeScene("GarageScene");
    }
    public void OnResurrectClick() 
    {
        Global.commParam.ShotCutOrder = ShotCutKind.Labo_Resuscitation;       
        MLSceneManager.ChangeScene("LaboScene");

    }
    public void OnRepairClick() 
    {
        Global.commParam.ShotCutOrder = ShotCutKind.Labo_Repair;       
        MLSceneManager.ChangeScene("LaboScene");
    }
}
