/*
 * Splits one dialogue string into display text and timing data. Square-bracket commands are
 * removed and stored by position, and '~' and '*' are removed with their positions stored as
 * one-second and half-second waits. Every other character is copied to OutPutStr. The constructor
 * runs the parse once, so the dictionary and lists are filled as soon as the object exists. Every
 * stored position is an index into OutPutStr, not into the input.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;

public class AdvLinesParser
{
    /// <summary>
    /// Keys are positions in OutPutStr; values are the bracket contents without the outer brackets.
    /// </summary>
    private Dictionary<int,string>          m_OpeActionDict = new Dictionary<int, string>();    // オペレーターの動きを指定するためのDict
    private List<int>                       m_HalfWaitData = new List<int>();                   // ０．５秒ウェイトを入れるための場所を記憶するための配列
    private List<int>                       m_FullWaitData = new List<int>();                   // １．０秒ウェイトを入れるための場所を記憶するための配列

    private string                          m_InputStr = string.Empty;
    private string                          m_OutPutStr = string.Empty;
    public                                  AdvLinesParser( string i_Message )
    {
        m_InputStr = i_Message;
        
        _parse( m_InputStr );
    }
    public Dictionary<int, string>          OpeActionDict
    {
        get {
            return m_OpeActionDict;
        }
    }

    public List<int>                       HalfWaitData
    {
        get {
            return m_HalfWaitData;
        }
    }

    public List<int>                       FullWaitData
    {
        get {
            return m_FullWaitData;
        }
    }

    public string                          InputStr
    {
        get {
            return m_InputStr;
        }
    }

    public string                          OutPutStr
    {
        get {
            return m_OutPutStr;
        }
    }


    public void                             Parse( string i_Message )
    {
        
    }


    public void                             Parse( string[] i_Message )
    {
        i_Message.Do((message) =>
        {
            
        });
    }

    // '~'は１秒
    //  '*'は0.5秒

    private void                            _parse( string i_Message )
    {
        char[] charArray = i_Message.ToCharArray();

        m_OpeActionDict = new Dictionary<int, string>();
        m_HalfWaitData = new List<int>();
        m_FullWaitData = new List<int>();

        int i = 0;
        int j = 0;
        for (i = 0; i < charArray.Length; i++)
        {
            // コマンドを検出した場合
            if (charArray[i] == '[')
            {
                string outPutStr = string.Empty;
                for (j = i+1; j < charArray.Length; j++)
                {
                    if (charArray[j] == ']')
                    {
                        // [Move][000][sp=100]こんにちはです～\\nあたしのことは〜\nそのうち \n～
                        // 開始位置に戻す
                        int str_count = i;
                        // Converts the input index into an output index: each stored command
                        // removed its text plus two bracket characters, and each wait mark removed
                        // one character. For "a*b[Move]c", '[' at 3 gives 3 - 0 - 1 = 2, which is
                        // the index of 'c' in "abc".
                        m_OpeActionDict.Do((pair) =>
                        {
                            str_count -= (pair.Value.Length + 2);   // [～] の部分を文字数から引く
                        });
                        // 合計ウェイト数を足す
                        str_count -= m_HalfWaitData.Count + m_FullWaitData.Count;   // コマンドの文字数分を差し引いて文章だけにするため
                        // When the closing bracket is the final character, the command is keyed
                        // one position lower; for "ab[x]" the key is 1 rather than 2.
                        if (j >= charArray.Length - 1)
                        {
                            str_count -= 1;
                        }


                        // Two commands at the same output position share one entry, joined as
                        // they appear in the source text.
                        if (m_OpeActionDict.ContainsKey(str_count))
                        {
                            // The joined value includes the inner "][", so its Length + 2 still
                            // equals the characters removed for both commands and later offsets
                            // stay right.
                            m_OpeActionDict[str_count] += "][" + outPutStr;
                        }
                        else
                        {
                            m_OpeActionDict.Add(str_count, outPutStr);
                        }
                        
                        break;
                    }
                    outPutStr += charArray[j];
                }
                // Moves past the ']' to the character after it. If no ']' was found, j equals the
                // length, i passes the end and the loop stops, storing nothing for the
                // unterminated command or the text after it.
                i = j + 1;

                // コマンド直後のウェイト記号は次のループで処理させる
                if (i < charArray.Length)
                {
                    if (charArray[i] == '*' || charArray[i] == '~' || charArray[i] == '[')
                    {
                        // Steps back so the loop increment lands on the wait mark or the next
                        // command and it is handled there.
                        i -= 1;
                    }
                    else
                    {
                        // The character is copied here, and the loop increment then moves past it.
                        m_OutPutStr += charArray[i];
                    }
                }
            }

            // ウェイト秒数を検索し、登録
            else if (charArray[i] == '~')
            {
                // Uses the same output-index conversion as commands. A mark adds nothing to
                // OutPutStr, so consecutive marks share one position; "a~~b" stores 1 twice.
                int str_count = i;
                m_OpeActionDict.Do((pair) =>
                {
                    str_count -= (pair.Value.Length+2);
                });
                str_count -= m_HalfWaitData.Count + m_FullWaitData.Count;
                m_FullWaitData.Add(str_count);
            }
            else if (charArray[i] == '*')
            {
                int str_count = i;
                m_OpeActionDict.Do((pair) =>
                {
                    str_count -= (pair.Value.Length + 2);
                });
                str_count -= m_HalfWaitData.Count + m_FullWaitData.Count;
                m_HalfWaitData.Add(str_count);
            }

            else
            {
                m_OutPutStr += charArray[i];
            }
        }
    }
}
