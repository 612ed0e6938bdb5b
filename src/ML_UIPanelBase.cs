/*
 * Minimal panel lifecycle: StartPanel and ShutPanel set m_bBusy, and a subclass calls _endRady
 * when ready, which clears it and invokes m_compAction once with this GameObject before dropping
 * it. ShutPanel also clears m_ExData.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(ML_UIPanelControler))]
public class ML_UIPanelBase : MonoBehaviour {

    public bool m_bBusy { get; private set; }
    
    public Action<GameObject> m_compAction { private get; set; }

    public System.Object m_ExData { get; set; }

    protected void _wait(bool i_bFirst) {
    }

    protected void _endRady() {
        this.m_bBusy = false;
        if (null != this.m_compAction) {
            this.m_compAction(this.gameObject);
            this.m_compAction = null;
        }
    }

    public virtual void StartPanel() {
        this.m_bBusy = true;
    }
    
    public virtual void ShutPanel() {
        this.m_ExData = null;
        this.m_bBusy = true;
    }

}//ML_UIPanelBase

public class ML_UIPanelBaseEmpty : PanelManagerConnector {
}
//EOF
