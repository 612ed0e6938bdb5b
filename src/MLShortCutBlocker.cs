/*
 * Shows or hides the UIPanel on its own GameObject by setting its alpha to 1 or 0, which keeps the
 * object active. The panel is fetched in Awake, and without one Show and Hide do nothing.
 */
using UnityEngine;

public class MLShortCutBlocker : MonoBehaviour 
{
    #region メンバ変数
    private UIPanel m_Pnael = null;
    #endregion

    #region 標準関数
    private void Awake()
    {
        if (null == m_Pnael)
        {
            m_Pnael = this.GetComponent<UIPanel>();
        }
    }
    #endregion

    #region メソッド
    /// <summary>
    /// ブロックの表示
    /// </summary>
    public void Show() 
    {
        if (null == m_Pnael)
        { return ; }
        m_Pnael.alpha = 1.0f;
    }

    /// <summary>
    /// ブロックの非表示
    /// </summary>
    public void Hide() 
    {

        if (null == m_Pnael)
        { return; }
        m_Pnael.alpha = 0.0f;
    }

    #endregion
}
