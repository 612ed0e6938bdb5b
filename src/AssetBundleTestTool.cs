/*
 * Drives a single SWF asset bundle load through a SimpleStateMachine ticked from Update. Start
 * parks the machine in _wait, and LoaedAssetBundle stores the folder and symbol names and switches
 * to _requestSwf. The first frame of _requestSwf creates an AssetBundleManager2, issues the
 * request and moves to _loadWait. _loadWait polls IsLoading each frame and, once it is false,
 * hands over to _loadComp, which builds m_path and returns to _wait while m_Label reports
 * progress.
 */
using System;
using UnityEngine;


public class AssetBundleTestTool : MonoBehaviour
{
    //　ロード終了のフラグ
    public bool                 m_IsLoad;

    //　アセットバンドルマネージャー
    public AssetBundleManager2  m_abm;

    //　上映機
    private SimpleStateMachine  m_StateMachine;

    //　表示用のテキストコンポーネント
    public UILabel              m_Label;
    
    //　フォルダ名
    public string               m_FolderName    = String.Empty;
    //　ファイル名
    public string               m_SymbolName    = String.Empty;
    //　ファイルパス
    public string               m_path          = String.Empty;

    //　初期化
    private void Start()
    {
        //　テキストオブジェクトが参照されているかチェック
        if (null != m_Label)
        {
            //　テキストの変更
            m_Label.text = "待機中";
        }

        //　上限機の初期化
        m_StateMachine = new SimpleStateMachine();

        //　待機状態にセット
        m_StateMachine.Goto(_wait);
    }
    
    //　更新処理
    private void Update()
    {
        //　上映機の更新
        m_StateMachine.Update();
    }

    //　待機
    private void _wait(bool i_bFirst)
    {

    }

    //　SWFAセットのリクエスト
    private void _requestSwf(bool i_IsFirst)
    {
        //　最初の1フレームのみ実行
        if (i_IsFirst)
        {
            //　アセットバンドルマネージャーの作成
            m_abm = new AssetBundleManager2();
            //　SWFのリクエスト
            m_abm.RequestSWF(m_FolderName, m_SymbolName);

            //　待機状態にセット
            m_StateMachine.Goto(_loadWait);
        }
    }

    //　ロード待機
    private void _loadWait(bool i_IsFirst)
    {
        //　ロード中かチェック
        if (!m_abm.IsLoading())
        {
            //　表示用テキストの参照がかけているいかチェック
            if (null != m_Label)
            {
                //　テキスト変更
                m_Label.text = "ロード完了";
            }

            //　ロード完了状態にセットする
            m_StateMachine.Goto(_loadComp);
        }
    }

    //　ロード完了
    private void _loadComp(bool i_IsFirst)
    {
        //　最初の1フレームのみ実行
        if (i_IsFirst)
        {
            //　表示用テキストの参照がかけているいかチェック
            if (null != m_Label)
            {
                //　テキスト変更
                m_Label.text = "完了";
            }
            
            //　SWFAファイルのパスを生成
            m_path = "Resources/" + m_SymbolName + ".swf:" + m_SymbolName;

            //　待機状態へ移行
            m_StateMachine.Goto(_wait);
        }
    }

    //　SWFア七勝トのロード
    public void LoaedAssetBundle(string i_FolderName, string i_SymbolName)
    {
        //　表示用テキストの参照がかけていないかチェック
        if (null != m_Label)
        {
            //　テキスト変更
            m_Label.text = "待機中";
        }

        // These must be set before the state switch because _requestSwf reads them on its first
        // frame, and _loadComp builds m_path from m_SymbolName: for "s_mc_barTop" it yields
        // "Resources/s_mc_barTop.swf:s_mc_barTop". Start has to have run first, since
        // m_StateMachine is created there.
        m_FolderName    = i_FolderName;
        m_SymbolName    = i_SymbolName;
        

        //　リクエスト状態へ移行
        m_StateMachine.Goto(_requestSwf);
    }

}
