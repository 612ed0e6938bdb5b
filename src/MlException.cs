/*
 * Exception that carries an integer error code. Every constructor stores the code and writes the
 * instance to Global.exception, so merely constructing one, even without throwing it, replaces
 * whatever Global.exception held; the later of this and MLSceneBase.ErrorProcess(Exception)
 * decides the final value.
 */
using System;
//============================================================================
// Meteor Link - 独自例外
//============================================================================
public class MLException : Exception {
    //=======================================================================
    // Field
    //=======================================================================

    // エラー内容
    public int         m_ErrorCode;

    //=======================================================================
    // Method
    //=======================================================================
    public MLException(int i_ErrorCode) {
        _keepException(i_ErrorCode);
    }

    /// <summary>
    /// Message and inner exception go to the base Exception; only the code is kept here.
    /// </summary>
    public MLException(int i_ErrorCode,string i_Message) : base(i_Message){
        _keepException(i_ErrorCode);
    }

    public MLException(int i_ErrorCode,string i_Message, Exception i_Inner) : base(i_Message,i_Inner){
        _keepException(i_ErrorCode);
    }

    //-----------------------------------------------------------------------
    // 例外保存
    //-----------------------------------------------------------------------
    private void _keepException(int i_ErrorCode) {
        m_ErrorCode = i_ErrorCode;
        Global.exception = this;
    }
}
