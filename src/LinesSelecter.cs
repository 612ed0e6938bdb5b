/*
 * Picks dialogue lines from master data and turns them into the message array, speaker name, image
 * file name and character kind used by the window. A line is picked at random among a timing's
 * lines that match a character id and the current hour and date, or by its serif id, or a whole
 * talk is taken for a guest. Picked lines are sorted by their no field into SerifStrArray, and
 * MstSerif ends as the lowest-numbered one. Each selecting call overwrites only the fields it
 * sets, so values from an earlier call can remain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;


public class LinesSelecter
{
	
	// 台詞の選択データ
	private NR_parts_mst_serif					m_MstSerif						= null;
	/// <summary>
	/// Lines of the last timing looked up; _createSerialLines draws an operator's whole talk from
	/// it.
	/// </summary>
	private List<NR_parts_mst_serif>			m_TimingSerifList				= null;

	// プロパティ.
	public	NR_parts_mst_serif	MstSerif	{ get { return m_MstSerif; } }
	public	string[]			SerifStrArray	{ get { return m_SerifStrArray; } }
	public	string				CharaName	{ get { return m_CharaName; } }
	public	string				FileName	{ get { return m_FileName; } }
	public	string				DefaultFace	{ get { return m_DefaultFace; } }
	public	MLAdvManager.CharaKind			CharaKind { get { return m_CharaKind; } }
	
//	台詞その物.
	private string[]			m_SerifStrArray					= null;
	private	string				m_CharaName						= string.Empty;
	private	string				m_FileName						= string.Empty;
	private	string				m_DefaultFace					= string.Empty;
	private	MLAdvManager.CharaKind		m_CharaKind										= MLAdvManager.CharaKind.SubCharacter;

	//! 台詞選択.
	public	void	SelectLines( MLConstantEnum.SERIF i_Selef, string i_CharacterId = "" )
	{
		// An empty id leaves the kind as an earlier call set it, and the filter then accepts every
		// character. "oprid_" is matched anywhere in the id and is tested before "TC_".
		if( string.Empty != i_CharacterId )
		{
			if( 0 <= i_CharacterId.IndexOf( "oprid_" ) )
			{
				m_CharaKind = MLAdvManager.CharaKind.Operator;
			}
			else
			if( 0 <= i_CharacterId.IndexOf( "TC_" ) )
			{
				m_CharaKind = MLAdvManager.CharaKind.SubCharacter;
			}
		}
		
		//	指定のタイミングの台詞リストを取得.
		m_TimingSerifList		= Global.param.master.GetMstSerifListByTimingId( i_Selef.ToString(), true );

		
		//	台詞を時刻等からランダムに抽出.
		List<NR_parts_mst_serif> selectedList	= _selectData(i_CharacterId);
		// With no match the message array becomes empty while MstSerif, name and file keep their
		// earlier values.
		if( 0 == selectedList.Count )
		{
			m_SerifStrArray = new string[0];
			return;
		}
		NR_parts_mst_serif SelectedSerif	= _randomSelect( selectedList );
		
		//	台詞決定
		_setSerifData( SelectedSerif );
	}

	//! 台詞選択.
	public	void	SelectLines( string i_SerifId )
	{
		NR_parts_mst_serif SelectedSerif		= Global.param.master.GetMstSerifList( i_SerifId, true );
		
		_setSerifData( SelectedSerif );
	}
	
	//!< ARバトルの中から呼び出される.
	public	void	SelectLines( NR_parts_mst_talk i_mst_talk, NR_parts_mst_guest i_mst_guest )
	{
		// キャラシルエットを使用.
		m_CharaKind = MLAdvManager.CharaKind.Silhouette;

		List<NR_parts_mst_serif> selectSerifList = Global.param.master.GetMstSerifListByReleteId( i_mst_talk.talk_id, false );
		
		if(selectSerifList == null)
		{
			// A null list leaves the name and messages from any earlier call.
			return;
		}
		
		m_CharaName			= i_mst_guest.name;
		// _createSerifData also sets MstSerif to the talk's first line; FileName is not changed
		// here.
		m_SerifStrArray		= _createSerifData( selectSerifList );
	}
	
	private void _setSerifData( NR_parts_mst_serif i_SelectedSerif )
	{
		//	台詞決定.
		m_MstSerif				= i_SelectedSerif;
		
		//	キャラクタ名.
		m_CharaName				= i_SelectedSerif.name;
		
		//	ボイスファイル.
		m_FileName				= _getFileNmae( i_SelectedSerif );
		
		//　デフォルトの顔画像を設定しておく.
		if( null != i_SelectedSerif.face )
		{
			// A null face keeps the earlier default face.
			m_DefaultFace	= i_SelectedSerif.face;
		}
		
		// マスターのデータから文字列切り出す処理
		m_SerifStrArray		= _createSerifData( _createSerialLines( i_SelectedSerif ) );
	}

	private	List<NR_parts_mst_serif>	_selectData( string i_CharacterId )
	{
		// 日時指定データ（リレーションIDからキャラを特定）
		List<NR_parts_mst_serif> selectSerifList = new List<NR_parts_mst_serif>();
		// Keeps a line only if it matches the given character id, is the first of its series (no
		// of 1 or less), and lies in its hour and date windows. Hours are half-open and checked
		// only when start_hour is set: start 9 and end 17 accept 9:00 to 16:59.
		m_TimingSerifList.Do(serif => 
			{
				// キャラクタIDが一致
				if( string.Empty != i_CharacterId && serif.relate_id != i_CharacterId )
					return;
				
				// 複数行が出てきた場合は最初の行だけ表示して後はスルー.
				if( 1 < serif.no ) return;
				
				// 日時データ
				if( serif.start_hour != null && (serif.start_hour > DateTime.Now.Hour || serif.end_hour <= DateTime.Now.Hour) )
					return;

				if( serif.start_date != null )
				{
					var start_date= DateTime.Parse( serif.start_date );
					// end_date is parsed whenever start_date is set.
					var end_date	= DateTime.Parse( serif.end_date );
					
					// Year 1 is taken to mean the date had no year. Month and day are then checked
					// together as one half-open range, so 3/1 to 4/10 matches March 1 to April 9.
					if( start_date.Year == 1 )
					{
						// 年度がなかった場合は月/日付.
						int nowMonthDay = DateTime.Now.Month * 100 + DateTime.Now.Day;
						if( start_date.Month * 100 + start_date.Day > nowMonthDay || end_date.Month * 100 + end_date.Day <= nowMonthDay )
							return;
					}
					else
					{
						// Full dates are compared with the current local time, with the end
						// excluded.
						if( start_date > DateTime.Now || end_date <= DateTime.Now )
							return;
					}
				}
				
				selectSerifList.Add(serif);
			});
		
		return	selectSerifList;
	}
	
	private	NR_parts_mst_serif	_randomSelect( List<NR_parts_mst_serif> i_List )
	{
		// The int overload of Random.Range excludes the upper bound, so the index runs from 0 to
		// Count - 1; the caller ensures Count is above 0.
		int nIndex = UnityEngine.Random.Range( 0, i_List.Count );
		return	i_List[ nIndex ];
	}
	
	private	List<NR_parts_mst_serif>	_createSerialLines( NR_parts_mst_serif i_selectedSerif )
	{
		// The kind here is the one _getFileNmae just set from the picked line's relate_id, or the
		// earlier kind when that id has none of its prefixes; only operator lines can give more
		// than one line.
		if( m_CharaKind == MLAdvManager.CharaKind.Silhouette || m_CharaKind == MLAdvManager.CharaKind.SubCharacter )
		{
			List<NR_parts_mst_serif> SerialLinesList = new List<NR_parts_mst_serif>();
			SerialLinesList.Add( i_selectedSerif );
			return	SerialLinesList;
		}
		
		// The talk is the picked line's speaker's lines among those the pick chose from (its timing's); a line picked by id is a talk of its own.
		List<NR_parts_mst_serif> SerifList =  null == m_TimingSerifList ? null : m_TimingSerifList.FindAll( serif => serif.relate_id == i_selectedSerif.relate_id );
		if( null == SerifList )
		{
			SerifList = new List<NR_parts_mst_serif>();
			SerifList.Add( i_selectedSerif );
		}
		return SerifList;
	}
	
	/**
	/brief	得られた台詞を文字列の配列にして格納 
	*/
	private	string[]	_createSerifData( List<NR_parts_mst_serif> i_SerifList )
	{
		// 台詞の文字列を取得してArrayに格納.
		List<string> result = new List<string>();
		
		// nの順番で並び変える
		i_SerifList.Sort(_sortSerifListByNo);
		
		// 選ばれた台詞リストをもとにクリック回数分の動作を用意する
		i_SerifList.Do(serif => 
			{
				result.Add(serif.message);
			});
		
		// The sort above works in place on the given list, so its first entry has the lowest no
		// and becomes MstSerif.
		if( 0 < i_SerifList.Count )
		{
			m_MstSerif		= i_SerifList[0];
		}
		return	result.ToArray();
	}
	
	/**
	/brief	no の順番で並び変える 
	*/
	private int _sortSerifListByNo( NR_parts_mst_serif i_A, NR_parts_mst_serif i_B )
	{
		// Ascending by no: 2 against 1 gives 1, so the line numbered 1 comes first.
		return i_A.no - i_B.no;
	}
	
	private	string	_getFileNmae( NR_parts_mst_serif i_Serif )
	{
		string	FileName	=	string.Empty;
		// Prefixes are tested in the order stfid_, TC_, oprid_ and matched anywhere in the id;
		// this also sets m_CharaKind. An id with none of them returns an empty string and leaves
		// the kind as it was.
		if( 0 <= i_Serif.relate_id.IndexOf( "stfid_" ) )
		{
			m_CharaKind		= MLAdvManager.CharaKind.SubCharacter;
			FileName		= Global.param.master.GetMstStaffList( i_Serif.relate_id, false ).standing_file;
		}
		else
		if( 0 <= i_Serif.relate_id.IndexOf( "TC_" ) )
		{
			m_CharaKind		= MLAdvManager.CharaKind.SubCharacter;
			FileName		= Global.param.master.GetMstCampData( i_Serif.relate_id, true ).stainding_file;
		}
		else
		if( 0 <= i_Serif.relate_id.IndexOf( "oprid_" ) )
		{
			m_CharaKind		= MLAdvManager.CharaKind.Operator;
			FileName		= Global.param.master.GetMstOperatorData( i_Serif.relate_id, true ).file_name;
		}
		return	FileName;
	}
	
	//  static.
	static public string GetFileName( NR_parts_mst_serif i_Serif )
	{
		// Same lookup as _getFileNmae, but this instance's kind is left alone.
		string	FileName	=	string.Empty;
		if( 0 <= i_Serif.relate_id.IndexOf( "stfid_" ) )
		{
			FileName		= Global.param.master.GetMstStaffList( i_Serif.relate_id, false ).standing_file;
		}
		else
		if( 0 <= i_Serif.relate_id.IndexOf( "TC_" ) )
		{
			FileName		= Global.param.master.GetMstCampData( i_Serif.relate_id, true ).stainding_file;
		}
		else
		if( 0 <= i_Serif.relate_id.IndexOf( "oprid_" ) )
		{
			FileName		= Global.param.master.GetMstOperatorData( i_Serif.relate_id, true ).file_name;
		}
		return	FileName;
	}
	
	//  static.
	static public MLAdvManager.CharaKind GetCharaKind( NR_parts_mst_serif i_Serif )
	{
		// Anything that is not matched as an operator id, after the stfid_ and TC_ checks, is
		// SubCharacter.
		MLAdvManager.CharaKind	CharaKind		= MLAdvManager.CharaKind.SubCharacter;
		if( 0 <= i_Serif.relate_id.IndexOf( "stfid_" ) )
		{
			CharaKind = MLAdvManager.CharaKind.SubCharacter;
		}
		else
		if( 0 <= i_Serif.relate_id.IndexOf( "TC_" ) )
		{
			CharaKind = MLAdvManager.CharaKind.SubCharacter;
		}
		else
		if( 0 <= i_Serif.relate_id.IndexOf( "oprid_" ) )
		{
			CharaKind = MLAdvManager.CharaKind.Operator;
		}
		return	CharaKind;
	}
}
