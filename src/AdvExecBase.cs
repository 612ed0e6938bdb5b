using UnityEngine;

/// <summary>
/// ADV用の外部I/Fベースクラス
/// </summary>
public abstract class AdvExecBase : MonoBehaviour
{
    //-------------------------------------------------------------------------
    // インスタンスメソッド
    //-------------------------------------------------------------------------

    /// <summary>
    /// アプリケーション起動処理
    /// </summary>
    public abstract void Create();

    //-------------------------------------------------------------------------
    // インスタンス変数
    //-------------------------------------------------------------------------

    protected bool m_end = false;
    /// <summary>
    /// Null until SetScript. Every argument and return method below forwards to it and throws
    /// NullReferenceException if called earlier.
    /// </summary>
    private AdvScript cm_script = null;

    //-------------------------------------------------------------------------
    // システム用
    //-------------------------------------------------------------------------

    /// <summary>
    /// 処理対象スクリプト登録(システム用)
    /// </summary>
    /// <param name="script">スクリプト処理クラス</param>
    public void SetScript( AdvScript script ) {
        this.cm_script = script;
    }

    /// <summary>
    /// 処理終了(システム用)
    /// </summary>
    public void End() {
        // Nothing here resets m_end, so an instance stays ended once End is called or a subclass
        // sets the flag.
        this.m_end = true;
    }

    /// <summary>
    /// 処理終了判定(システム用)
    /// </summary>
    /// <returns>終了判定</returns>
    public bool IsEnd() {
        return this.m_end;
    }

    //-------------------------------------------------------------------------
    // スクリプトパラメータ参照用メソッド
    //-------------------------------------------------------------------------
    /// <summary>
    /// 整数型式パラメータの取得(外部I/F)
    /// </summary>
    /// <param name="idx">パラメータ番号</param>
    /// <returns>整数型</returns>
    public int GetIntArg( int idx ) {
        return this.cm_script.GetIntArg( idx );
    }
    /// <summary>
    /// 論理型パラメータの取得(外部I/F)
    /// </summary>
    /// <param name="idx">パラメータ番号</param>
    /// <returns>論理型</returns>
    public bool GetBoolArg( int idx ) {
        return this.cm_script.GetBoolArg( idx );
    }
    /// <summary>
    /// 文字列型式パラメータの取得(外部I/F)
    /// </summary>
    /// <param name="idx">パラメータ番号</param>
    /// <returns>文字列型</returns>
    public string GetStringArg( int idx ) {
        return this.cm_script.GetStringArg( idx );
    }

    //-------------------------------------------------------------------------
    // スクリプト戻り値設定用メソッド
    //-------------------------------------------------------------------------
    /// <summary>
    /// 整数型式戻り値の設定(外部I/F)
    /// </summary>
    /// <param name="ret">整数型式の戻り値</param>
    public void SetIntReturn( int ret ) {
        this.cm_script.SetIntReturn( ret );
    }
    /// <summary>
    /// 論理型式戻り値の設定(外部I/F)
    /// </summary>
    /// <param name="ret">論理型式の戻り値</param>
    public void SetBoolReturn( bool ret ) {
        this.cm_script.SetBoolReturn( ret );
    }
}
