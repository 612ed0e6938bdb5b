/*
 * Scene skeleton driven by a SimpleStateMachine that is created in _start and updated each frame
 * from _update. The shown transitions run _sceneinitWait to _sceneBegin to _sceneUpdate, and
 * _sceneEndBefore to _sceneChange to _wait. Each state method receives a flag named i_IsFirst.
 */
using UnityEngine;

public class UI_SceneTemplate : MLSceneBase
{
    public ML_PanelManager m_PanelManger;

    SimpleStateMachine m_StateMachine;

    protected override void _awake()
    {

    }

    protected override void _start()
    {
        // Created here rather than in _awake; _update dereferences it.
        m_StateMachine = new SimpleStateMachine();
        m_StateMachine.Goto(_sceneInit);
    }

    protected override void _update(float i_DeltaTime)
    {
        m_StateMachine.Update();
    }

    protected override void _destroy()
    {

    }

    protected override void _post_render()
    {

    }

    void OnGUI()
    {
    }


    
    // Waitはここからスタート
    void _wait(bool i_IsFirst)
    {
    }

    // シーンを初期化
    void _sceneInit(bool i_IsFirst)
    {
        if (i_IsFirst)
        {
                    }

    }

    // 初期化ウェイト
    void _sceneinitWait(bool i_IsFirst)
    {
        m_StateMachine.Goto(_sceneBegin);
    }



    // シーン開始
    void _sceneBegin(bool i_IsFirst)
    {
        m_StateMachine.Goto(_sceneUpdate);
    }

    // シーン中
    void _sceneUpdate(bool i_IsFirst)
    {

    }

    // シーンイン
    void _sceneEndBefore(bool i_IsFirst)
    {
        m_StateMachine.Goto(_sceneChange);
    }

    // シーン切り替え
    void _sceneChange(bool i_IsFirst)
    {
        // 切り替え終了！
        m_StateMachine.Goto(_wait);
    }
}
