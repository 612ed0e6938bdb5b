using UnityEngine;

/// <summary>
/// A base class holding a left and a right list; subclasses override Initialize to fill them.
/// </summary>
public class TwoColumnListManager : MonoBehaviour
{
    public MLUIListTool m_LeftSkillList;
    public MLUIListTool m_RightSkillList;

    /// <summary>
    /// ステートマシン.
    /// </summary>
    private SimpleStateMachine m_StateMashine = new SimpleStateMachine();

    /// <summary>
    /// 準備.
    /// </summary>
    private void Start()
    {
        m_StateMashine.Goto(_wait);
    }

    /// <summary>
    /// 更新.
    /// </summary>
    private void Update()
    {
        m_StateMashine.Update();
    }

    /// <summary>
    /// 待機.
    /// </summary>
    public void _wait(bool i_bFirst)
    {
    }

    /// <summary>
    /// リストの初期化.
    /// </summary>
    public virtual void Initialize()
    {
        // By default this only redraws both lists from the data they already hold.
        m_LeftSkillList.UpdateList();
        m_RightSkillList.UpdateList();
    }
}
