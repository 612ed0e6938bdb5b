using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;

/// <summary>
/// DBViewerUtil.
/// </summary>
public static class DBViewerUtil
{
	/// <summary>
	/// Gets the key list.
	/// </summary>
	/// <returns>The key list.</returns>
	/// <param name="obj">DBの辞書型.</param>
	public static List<string> GetDicKeys( object obj ) {
		// Callers pass a table that must implement IDictionary; any other object leaves dic null
		// and the loop below throws.
		IDictionary dic = obj as IDictionary;

		List<string> keys = new List<string>();
		// Keys are kept as strings so the grid can index rows by position and each key can be
		// passed back into GetDicValue.
		foreach( object key in dic.Keys ) {
			keys.Add( key.ToString() );
		}
		return keys;
	}

	/// <summary>
	/// Gets the dic value.
	/// </summary>
	/// <returns>The dic value.</returns>
	/// <param name="obj">DBの辞書型.</param>
	/// <param name="key">キー.</param>
	/// <param name="isMaster">If set to <c>true</c> is master.</param>
	public static object GetDicValue( object obj, string key, bool isMaster=true  ) {
		IDictionary dic = obj as IDictionary;
		// Master tables are looked up with the string key directly. User tables store long keys,
		// so the string is parsed back to long before the lookup.
		if( isMaster == true ) {
			// Some master tables have int keys: the key goes in the table's own key type.
			return dic[ Convert.ChangeType( key, obj.GetType().GetGenericArguments()[0] ) ];
		} else {
			long uniqID;
			if( long.TryParse( key, out uniqID ) == true ) {
				return dic[ uniqID ];
			}
		}
		// Reached only for a user table whose key string does not parse as long. Callers get a
		// bare Exception with no message.
		throw new Exception();
	}
}


/// <summary>
/// DBビューア本体.
/// </summary>
public class DBViewerViewTable : MonoBehaviour {

	//	ステートマシン本体.
	private SimpleStateMachineWaitCnt m_sm;

	private bool m_bMasterOrUser;

	private bool m_isDicType;			//	DTのタイプ判別用.

	private Action m_guiFunc;			//	OnGUIの処理.

	private Vector2 m_scpos;


	private Dictionary<string, float> m_tblItemWidth;	//	各テーブルアイテムの最大項目幅.
	private float m_tblItemHeight;		//	テーブルの各列の項目の行数
	private float m_tblItemHeaderHeight;//	テーブルの各行のヘッダー名、基本 m_tblItemHeightと同じかな.
	private PropertyInfo[] m_itemProps;		//	テーブルアイテム(フィールド)
	private object m_tbl;




	//	参照するテーブルの情報.
	private Type m_tblType;			//	参照しているテーブルの型

	private Action m_callBack;		//	戻ってきた時のコールバック.

	private Type m_itemType;		//	参照しているテーブルの子供の型

	private List<string> m_tblIndex;		//	KEYの並び順は Templateによってことなるため.
											//	DS型だけ使用する

	public GUISkin m_skin;

	private int m_procIdx;			//	ItemPropsのIndex

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start() {
		m_sm = new SimpleStateMachineWaitCnt();
		m_guiFunc = null;
	}


	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update() {
		m_sm.Update();
	}

	/// <summary>
	/// Raises the GUI event.
	/// </summary>
	private void OnGUI() {
		GUI.skin = m_skin;
		if( m_guiFunc != null ) {
			m_guiFunc();
		}
	}



	/// <summary>
	/// Views the table.
	/// Viewer側から呼ばれる.
	/// </summary>
	/// <returns><c>true</c> if this instance view table the specified tbl; otherwise, <c>false</c>.</returns>
	/// <param name="bMasterOrUser">If set to <c>true</c> b master or user.</param>
	/// <param name="tbl">Tbl.</param>
	public bool ViewTable( bool bMasterOrUser, object tbl, Action callBack =null ) {

		m_bMasterOrUser = bMasterOrUser;

		m_tbl = tbl;
		// This is the runtime type of the table instance, not its variable name. For a generic
		// dictionary it reads like "Dictionary`2[KeyType,ValueType]".
		m_tblType = tbl.GetType();		//	オブジェクト名ではない.
										//	たとえばDS_MstEnemyLevelの場合は"Dictionary`2[System.UInt16,NrTmpMasterEnemyLevel]"

		m_callBack = callBack;

		// Any type whose name does not start with "NR_parts_" is treated as a dictionary table,
		// whatever its real shape.
		m_isDicType = m_tblType.ToString().StartsWith( "NR_parts_") == false;


		if( m_isDicType) {
			// The generic type name is split on brackets and commas, and the first argument named
			// "NR_parts_..." becomes the row type. If no argument matches, m_itemType stays unset.
			string[] sp = m_tblType.ToString().Split( new char[]{ '[', ']', ',' } );

			m_itemType = null;

			foreach( string s in sp ) {
				string wk = s.Trim();
				if( wk.StartsWith( "NR_parts_" ) == true ) {
					// Type.GetType with a bare name only resolves types in the calling assembly or
					// mscorlib. Otherwise it returns null and ViewTable returns false.
					m_itemType = Type.GetType( wk );
					break;
				}
			}

			// ViewTable returns false without changing state, so the viewer stays where it was and
			// the callback is not called.
			if( m_itemType == null ) {
				return false;
			}
			
			//	テーブルアイテムのフィールドの数
			//	これは横列になる、TipsやTabelの
			m_itemProps = m_itemType.GetProperties();

			//	KeyのListを収得. GUI表示の時はListの前後を扱うので必要.
			m_tblIndex = DBViewerUtil.GetDicKeys( tbl );

			//	最大文字列を計算するのとスクロール方向を見る.
			m_sm.Goto( S_STARTVIEW_DICTYPE );
		} else {
			// A parts-type table is one object, so its own properties are listed as rows of name
			// and value.
			m_itemType = m_tblType;

			//	テーブルアイテムのフィールドの数
			//	これは横列になる、TipsやTabelの
			m_itemProps = m_itemType.GetProperties();
		
			//	表示関係の準備抜きで.
			m_sm.Goto( S_STARTVIEW_PARTSTYPE );
		}

		return true;
	}


	/// <summary>
	/// S_IDLE.
	/// </summary>
	/// <param name="bFirst">If set to <c>true</c> b first.</param>
	private void S_IDLE( bool bFirst ) {
		if( bFirst ) {
			m_guiFunc = null;
		}
	}

	/// <summary>
	/// S_STARTVIEW_DICTYPE.
	/// DICTYPE：複数バージョン所有する、いわゆるDSという名前のテーブルで使用.
	/// </summary>
	/// <param name="bFirst">If set to <c>true</c> b first.</param>
	private void S_STARTVIEW_DICTYPE( bool bFirst ) {
		if( bFirst ) {

			//	幅初期化
			m_tblItemWidth = new Dictionary<string, float>();
			foreach( PropertyInfo pi in m_itemProps ) {
				m_tblItemWidth.Add( pi.Name, 0 );
			}

			// Starts at -2 so the first non-first Update moves it to -1, which the GUI delegate
			// skips. Measuring begins at index 0 on the following frame.
			m_procIdx = -2;	//	ItemPropsのIndex
		} else {
			m_guiFunc = delegate() {
				// The delegate measures one property per OnGUI call. Out-of-range indices are
				// ignored while the state machine advances.
				if( m_procIdx < 0 || m_procIdx >= m_itemProps.Length ) {
					return;
				}

				PropertyInfo pi = m_itemProps[ m_procIdx ];
				for( int i=0; i<m_tblIndex.Count; i++ ) {
					string index = m_tblIndex[ i ];

					//	ヘッダーの分の幅を計算
					if( i == 0 ) {
						// The header text seeds the column width. GetRect is used only for the
						// size it reserves inside the layout.
						m_tblItemWidth[ pi.Name ] = GUILayoutUtility.GetRect( new GUIContent( pi.Name), GUI.skin.label ).width;
					}

					//	その他の幅計算
					object value = pi.GetValue( DBViewerUtil.GetDicValue( m_tbl, index, m_bMasterOrUser ), null );
					if( value != null ) {
						float width = GUILayoutUtility.GetRect( new GUIContent( value.ToString() ), GUI.skin.label ).width;			
						// The column width is the widest of the header and every row's value text.
						// Null values do not widen the column.
						m_tblItemWidth[ pi.Name ] = Mathf.Max( m_tblItemWidth[ pi.Name ], width  );
					}
				}
			};

			// One property per Update. With three properties the width pass ends after the fifth
			// non-first Update and moves to S_VIEW_DICTYPE.
			m_procIdx++;
			if( m_procIdx >= m_itemProps.Length ) {
				m_sm.Goto( S_VIEW_DICTYPE );
			}
		}
	}

	/// <summary>
	/// S_VIEW_DICTYPE.
	/// </summary>
	/// <param name="bFirst">If set to <c>true</c> b first.</param>
	private void S_VIEW_DICTYPE( bool bFirst ) {
		if( bFirst ) {
			// The scroll position resets only when a new table view starts.
			m_scpos = Vector2.zero;
			m_guiFunc = delegate() {
				// The area starts 20px down and is 20px narrower than the screen. This leaves the
				// top strip for the BACK button drawn at the top-right.
				int WIDTH = Screen.width - 20;
				int HEIGHT = Screen.height - 40;

				GUILayout.BeginArea( new Rect( 0, 20, WIDTH, HEIGHT ));
				m_scpos = GUILayout.BeginScrollView( m_scpos, GUILayout.Width( WIDTH ), GUILayout.Height( HEIGHT ) );
				
				//	テーブルアイテムのフィールド名
				GUILayout.BeginHorizontal();
				foreach( PropertyInfo pi in m_itemProps ) {
					// Each header label uses the width measured earlier, so headers line up with
					// their value columns.
					GUILayout.Label( pi.Name, GUILayout.Width( m_tblItemWidth[ pi.Name ] ) );
				}
				GUILayout.EndHorizontal();

				//	各行ごとのテーブルのアイテム内容.
				foreach( string indexStr in m_tblIndex ) {

					// Every row is looked up again on every OnGUI call, so the table is not
					// copied.
					object tblItem = DBViewerUtil.GetDicValue( m_tbl, indexStr, m_bMasterOrUser );

					GUILayout.BeginHorizontal();
					foreach( PropertyInfo pi in m_itemProps ) {
						object valueObj = pi.GetValue( tblItem, null );

						//	標準で出せる型以外が来た場合のどうするか.
						//	たとえば　[1, 2, -1, -1]という IList型.
						string valueStr = valueObj != null? valueObj.ToString() : "-";
						GUILayout.Label( valueStr, GUILayout.Width( m_tblItemWidth[ pi.Name ] ) );
					}

					GUILayout.EndHorizontal();
				}

				GUILayout.EndScrollView();
				GUILayout.EndArea();

				//	BACKボタン
				if( GUI.Button( new Rect( Screen.width - 80, 0, 80, 20), "BACK" ) ) {
					if( m_callBack != null ) {
						m_callBack();
					}
					// The callback runs before the state change. The caller can react while this
					// view is still the active one.
					m_sm.Goto( S_IDLE );
				}	
			};
		}
	}

	/// <summary>
	/// S_STARTVIEW_PARTSTYPE.
	/// ただ単に中身を表示するのだから準備不要.
	/// </summary>
	/// <param name="bFirst">If set to <c>true</c> b first.</param>
	private void S_STARTVIEW_PARTSTYPE( bool bFirst ) {
		if( bFirst ) {
			// No measuring pass is needed because each property gets its own line with automatic
			// width.
			m_sm.Goto( S_VIEW_PARTSTYPE );
		}
	}

	/// <summary>
	/// S_VIEW_PARTSTYPE.
	/// </summary>
	/// <param name="bFirst">If set to <c>true</c> b first.</param>
	private void S_VIEW_PARTSTYPE( bool bFirst ) {
		if( bFirst ) {
			//	OnGUI
			m_guiFunc = delegate() {

				int WIDTH = Screen.width - 20;
				int HEIGHT = Screen.height - 40;

				GUILayout.BeginArea( new Rect( 0, 20, WIDTH, HEIGHT ));
				m_scpos = GUILayout.BeginScrollView( m_scpos, GUILayout.Width( WIDTH ), GUILayout.Height( HEIGHT ) );

				//	Fieldごとのテーブルのアイテム内容
				foreach( PropertyInfo pi in m_itemProps ) {
					GUILayout.BeginHorizontal();

					GUILayout.Label( pi.Name );
					// Property getters run on every OnGUI call.
					object value = pi.GetValue( m_tbl, null );

					GUILayout.Label( value != null? value.ToString() : "-" );
					GUILayout.EndHorizontal();
				}



				GUILayout.EndScrollView();
				GUILayout.EndArea();

				//	BACKボタン
				if( GUI.Button( new Rect( Screen.width - 80, 0, 80, 20), "BACK" ) ) {
					if( m_callBack != null ) {
						m_callBack();
					}
					m_sm.Goto( S_IDLE );
				}

			};
		}
	}
}
