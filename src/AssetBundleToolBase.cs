/*
 * Loads one object from an asset bundle through a state machine stepped in Update. LoadAssetBundle
 * stores the path and name and moves to _request, which replaces any earlier AssetBundleManager2
 * and issues the request. _loadWait then polls IsLoading each frame, and _loadComp fetches the
 * object by its request id, runs the _getObject hook for subclasses and parks in the idle _wait
 * state. m_IsLoad is true from the call until the object is fetched.
 */
using UnityEngine;

public class AssetBundleToolBase : MonoBehaviour 
{

	public bool					m_SettingOnStart = false;
	
	public string				m_Path 			= "Data/";
	public string				m_FileName		= string.Empty;
	
	protected AssetBundleManager2 m_abm			= null;
	protected int				m_id;
	
	public Object				m_Obj			{ get; protected set; }
	
	public bool					m_IsLoad		{ get; protected set; }

	protected SimpleStateMachine m_StateMachine = new SimpleStateMachine();
	
	// Use this for initialization
	protected virtual void Start () 
	{
		m_IsLoad = false;
		
		// Loading on Start needs a non-empty path and file name and m_SettingOnStart set;
		// otherwise a caller must invoke LoadAssetBundle.
		if( string.Empty != m_Path && string.Empty != m_FileName && m_SettingOnStart )
		{
			LoadAssetBundle( m_Path, m_FileName );
		}
	
	}
	
	void Update()
	{
		m_StateMachine.Update();
	}

	
	void OnDestroy()
	{
		_disposeAssetbundleManager2();
	}
	
	
	///======================================================
	/// Member
	///======================================================
	public virtual void LoadAssetBundle( string i_Path, string i_FileName )
	{
		m_IsLoad			= true;
		
		m_Path				= i_Path;
		m_FileName			= i_FileName;

		m_StateMachine.Goto( _request );
		
	}
	

	virtual protected	void _getObject()
	{}
	
	
	///======================================================
	/// ステートマシン
	///======================================================
	private void _wait( bool i_bFirst )
	{
		
	}
	
	private void _request( bool i_IsFirst )
	{
		if( i_IsFirst )
		{
			// 存在していたら破棄
			_disposeAssetbundleManager2();
			
			m_abm 		= new AssetBundleManager2();	
			// The returned id is what _loadComp later passes to GetObject, so it must come from
			// the same manager instance.
			m_id		= m_abm.Request( m_Path, m_FileName, false, false  );
			
			// 後は待つだけ
			m_StateMachine.Goto( _loadWait );			
		}

	}
	
	private void _loadWait( bool i_IsFirst )
	{
		if( !m_abm.IsLoading() )
		{
			m_StateMachine.Goto( _loadComp );
		}
	}

	
	private void _loadComp( bool i_IsFirst )
	{
		if( i_IsFirst )
		{
			m_Obj = m_abm.GetObject( m_id );
			
			_getObject();
			
			m_StateMachine.Goto( _wait );
			
			// m_IsLoad is cleared only after _getObject returns, so a subclass hook still sees the
			// load as in progress.
			m_IsLoad 	= false;
		}
	}
	
	///======================================================
	/// Member
	///======================================================
	private void _disposeAssetbundleManager2()
	{
		if( m_abm != null )
		{
			m_abm.Dispose();
			m_abm 	= null;
		}	
	}
}
