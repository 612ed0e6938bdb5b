/*
 * Base for panels opened on top of another panel. It holds the user summary, friend and status
 * data plus a copy of m_ExData, and OnBackClick hands these to the panel at m_BackPanelIndex
 * before switching to it through m_PanelManager. _baseInitialize takes that copy into
 * m_ExDataBuffer, which survives the base class's ShutPanel clearing m_ExData, and subscribes
 * _swipeHundler to the static IT_Gesture.onSwipeE event.
 */
using UnityEngine;

public class ML_UIModelPanelBase : ML_UIPanelBase {

    //--------------------------------------------------
    //	フィールド
    //--------------------------------------------------

    /// <summary>
    /// パネルマネージャー
    /// </summary>
    public MLPanelManagerWithHF m_PanelManager;

    /// <summary>
    /// マスクマネージャー
    /// </summary>
    public UIModalManager m_ModalManager;

    /// <summary>
    /// 戻るパネルのインデックス
    /// </summary>
    public int m_BackPanelIndex { private get; set; }
    
    /// <summary>
    /// ステートマシン
    /// </summary>
    protected SimpleStateMachine m_StateMachine;

    /// <summary>
    /// スワイプトゥルーポインター
    /// </summary>
    public IT_Gesture m_GesTrue;

    /// <summary>
    /// 入力バックアップ用
    /// </summary>
    public UISlider m_UISlider;

    /// <summary>
    /// Last slider value seen by _avaterUpdate.
    /// </summary>
    private float m_SliderValue = 0f;

    private System.Object m_ExDataBuffer;
    
    //--------------------------------------------------
    
    //--------------------------------------------------
    //	プロパティ
    //--------------------------------------------------

    /// <summary>
    /// サマリーデータ
    /// </summary>
    public NR_parts_user_summary m_UserSummary {
        get; set;
    }

    /// <summary>
    /// フレンドサマリーデータ
    /// </summary>
    public NR_parts_user_friend m_UserFriend {
        get; set;
    }

    /// <summary>
    /// サマリステータスパラメーター
    /// </summary>
    public SummaryStatusParam m_SummaryStatusParam {
        get; set;
    }

    //--------------------------------------------------

    //--------------------------------------------------
    //	公開メソッド
    //--------------------------------------------------

    /// <summary>
    /// 初期化
    /// </summary>
    protected void _baseInitialize() {
        // A null m_ExData keeps any earlier buffered value instead of clearing it.
        if (this.m_ExData != null) {
            m_ExDataBuffer = this.m_ExData;
        }
        IT_Gesture.SwipeHandler swipeHandler = new IT_Gesture.SwipeHandler(this._swipeHundler);
        // onSwipeE is static, so each call adds one more subscription bound to this instance.
        IT_Gesture.onSwipeE += swipeHandler;
    }

    /// <summary>
    /// スクロール表示
    /// </summary>
    /// <param name="i_bFirst"></param>
    protected void _avaterUpdate(bool i_bFirst) {
        // Only records the slider position; i_bFirst is not read.
        if (this.m_SliderValue != this.m_UISlider.value) {
            this.m_SliderValue = this.m_UISlider.value;
        }
    }

    /// <summary>
    /// スワイプイベント
    /// </summary>
    /// <param name="i_SwipeInfo"></param>
    protected void _swipeHundler(SwipeInfo i_SwipeInfo) {

        // Builds one line per swipe field into a local string.
        string swipeInfo = string.Empty;
        swipeInfo += "isMouse:" + i_SwipeInfo.isMouse + "\n";
        swipeInfo += "speed:" + i_SwipeInfo.speed + "\n";
        swipeInfo += "index:" + i_SwipeInfo.index + "\n";
        swipeInfo += "startPoint:" + i_SwipeInfo.startPoint + "\n";
        swipeInfo += "endPoint:" + i_SwipeInfo.endPoint + "\n";
        swipeInfo += "angle:" + i_SwipeInfo.angle + "\n";
        swipeInfo += "duration:" + i_SwipeInfo.duration + "\n";
    }

    /// <summary>
    /// 戻るボタン押した
    /// </summary>
    public void OnBackClick() {
        // The back panel may be a plain ML_UIPanelBase. Only an ML_UIStatusPanelBase receives the
        // summary, friend and status data, while any non-null panel gets the buffered extra data.
        ML_UIPanelBase statusPanel = this.m_PanelManager.GetPanel(this.m_BackPanelIndex);
        ML_UIStatusPanelBase component = statusPanel as ML_UIStatusPanelBase;
        if (null != component) {
            component.m_UserSummary = this.m_UserSummary;
            component.m_UserFriend = this.m_UserFriend;
            component.m_SummaryStatusParam = this.m_SummaryStatusParam;
        }

        // A null result from GetPanel skips the hand-over, but the index is still passed to
        // PanelChangeByIndex.
        if (null != statusPanel) {
            statusPanel.m_ExData = m_ExDataBuffer;
        }

        // HF対応のためにPanelManagerを使用して戻る
        this.m_PanelManager.PanelChangeByIndex(this.m_BackPanelIndex, false);
    }

}//ML_UIModelPanelBase

//EOF
