/*
 * Wraps one chosen line of dialogue for the adventure display. Each non-default constructor has a
 * LinesSelecter pick the line from an enum and operator id, a serif id, or talk and guest master
 * rows. _settingData then copies the speaker kind, name, file name and voice file from the
 * selector and builds one AdvLinesParser per string in its SerifStrArray. The default constructor
 * skips all of this and leaves the selector and parser list null.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;

public class AdvLinesData
{
    private LinesSelecter                   m_LinesSelecter;
    private List<AdvLinesParser>            m_LinesParserList;                  // 表示するメッセージのリスト

    /// <summary>
    /// These keep SubCharacter and empty strings only under the default constructor; every other
    /// constructor overwrites them in _settingData.
    /// </summary>
    private MLAdvManager.CharaKind          m_CharaKind = MLAdvManager.CharaKind.SubCharacter;
    private string                          m_CharaName = string.Empty;
    private string                          m_FileName = string.Empty;
    private string                          m_VoiceFileName = string.Empty; // ボイス名


    public                                  AdvLinesData(){}
    public                                  AdvLinesData( MLConstantEnum.SERIF i_Serif,string i_OperatorId = "" )
    {
        m_LinesSelecter = new LinesSelecter();
        m_LinesSelecter.SelectLines(i_Serif,i_OperatorId);
        _settingData();
    }

    public                                  AdvLinesData( string i_SerifId )
    {
        m_LinesSelecter = new LinesSelecter();
        m_LinesSelecter.SelectLines(i_SerifId);
        _settingData();
    }

    public                                  AdvLinesData( NR_parts_mst_talk i_mst_talk , NR_parts_mst_guest i_mst_guest )
    {
        m_LinesSelecter = new LinesSelecter();
        m_LinesSelecter.SelectLines(i_mst_talk,i_mst_guest);
        _settingData();
    }

    public MLAdvManager.CharaKind           CharaKind
    {
        get
        {
            return m_CharaKind;
        }
    }

    public string                           CharaName
    {
        get
        {
            return m_CharaName;
        }
    }

    public string                           FileName
    {
        get
        {
            return m_FileName;
        }
    }

    public string                           VoiceFileName
    {
        get
        {
            return m_VoiceFileName;
        }
    }

    public LinesSelecter                    LinesSelecter
    {
        get
        {
            return m_LinesSelecter;
        }
    }

    public List<AdvLinesParser>             LinesParserList
    {
        get
        {
            return m_LinesParserList;
        }
    }

    /// <summary>
    /// Must run after SelectLines, because every value it stores is read from the selector's
    /// result.
    /// </summary>
    private void                            _settingData()
    {
        m_CharaKind = m_LinesSelecter.CharaKind;
        m_CharaName = m_LinesSelecter.CharaName;
        m_FileName  = m_LinesSelecter.FileName;

        // ボイス名
        if( m_LinesSelecter.MstSerif != null )
        {
            // The voice file stays empty when the selector found no master serif row.
            m_VoiceFileName = m_LinesSelecter.MstSerif.voice_file;
        }
        


        // Parsers keep the order of SerifStrArray, so index n here parses the nth selected string.
        m_LinesParserList = new List<AdvLinesParser>();
        m_LinesSelecter.SerifStrArray.Do((serif) => {
            var parser = new AdvLinesParser(serif);
            m_LinesParserList.Add( parser );
        });
    }
}
