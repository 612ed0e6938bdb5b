/*
 * Loads Unity asset bundles over the network and returns their assets by an integer handle, which
 * is the string hash of each bundle's URL. AssetBundleController is a lazily created singleton
 * whose state machine first fetches an optional CRC table and an optional version list. Once in
 * service, it drains a queue of pending requests in a coroutine, requeues failed downloads, and
 * pauses on a modal after repeated network errors. Each request creates or reuses an
 * AssetBundleCtrData entry in a hashtable and counts references, so DestroyObject unloads a bundle
 * only when its last holder releases it. The two wrapper classes forward the same calls to other
 * managers, which they create on first use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Forwards every call to one AssetBundleManager2 created on first use; both Request overloads pass
/// false as that manager's last argument.
/// </summary>
public class AdvAssetBundle_Compatible {

	private AssetBundleManager2 __abm;

	/// <summary>
	/// Creates the manager on first access, so calling Dispose before any other call still
	/// constructs one and then disposes it.
	/// </summary>
	private AssetBundleManager2 m_abm {
		get {
			if( __abm == null ){
				__abm = new AssetBundleManager2();
			}
			return __abm;
		}
	}

	public AdvAssetBundle_Compatible()
	{
	}
	
	public void Dispose()
	{
		m_abm.Dispose();
	}

	public int Request( SysDef.ModelType model, string file_wo_ext, bool isLIFO )
	{
		return m_abm.Request( model, file_wo_ext, isLIFO, false );
	}
	
	public int Request( string datapath, string file_wo_ext, bool isLIFO )
	{
		return m_abm.Request( datapath, file_wo_ext, isLIFO, false );
    }

	public int RequestSWF( string swfpath, string file_wo_ext )
	{
		return m_abm.RequestSWF( swfpath, file_wo_ext );
	}
    
    public bool IsLoading()
    {
        return m_abm.IsLoading();
    }
    
    public bool IsLoading( int hash )
    {
        return m_abm.IsLoading( hash );
    }
    
    public bool IsError()
    {
        return m_abm.IsError();
    }
    
    public bool IsError( int hash )
    {
        return m_abm.IsError( hash );
    }
    
    public string GetErrorMsg( int hash )
    {
        return m_abm.GetErrorMsg( hash );
    }
    
    public string GetAllErrorMsg()
    {
        return m_abm.GetAllErrorMsg();
    }
    
    public UnityEngine.Object GetObject( SysDef.ModelType model, string file_wo_ext )
    {
        return m_abm.GetObject( model, file_wo_ext );
    }
    
    public UnityEngine.Object GetObject( int hash )
    {
        return m_abm.GetObject( hash );
    }

    public AssetBundle GetAssetBundle(int hash)
    {
        return m_abm.GetAssetBundle(hash);
    }
    
    public float GetProgress( int hash )
    {
        return m_abm.GetProgress( hash );
    }
    
    public AssetBundleDataState GetState( int hash )
    {
        return m_abm.GetState( hash );
    }
    
    public float GetProgressAll()
    {
        return m_abm.GetProgressAll();
    }

	public void DestroyObject( SysDef.ModelType model, string file_wo_ext )
	{
		m_abm.DestroyObject( model, file_wo_ext );
    }
    
    public void DestroyObject( int hash )
    {
        m_abm.DestroyObject( hash );
	}
	
	public void DestroyAllObjects()
	{
		m_abm.DestroyAllObjects();
	}
}
	
/// <summary>
/// Forwards every call to the shared instance from AdvAssetBundleController.GetInstance(), which
/// _init fetches at the start of each method. The overloads without a mark pass a fresh one from
/// ABUtil.NEW_MARK_AS_SCENE().
/// </summary>
public class AdvAssetBundle_Sub {

	/// <summary>
	/// Set only by _init, so it stays null until the first method call.
	/// </summary>
	public AdvAssetBundleController m_ctl;

    private bool bDoneInit = false;

	public AdvAssetBundle_Sub()
	{
	}
	
	public void Dispose()
	{
        _init();
		m_ctl.Dispose();
	}

	public int Request( SysDef.ModelType model, string file_wo_ext, bool isLIFO )
	{
        _init();
		return m_ctl.Request( ABUtil.NEW_MARK_AS_SCENE(), model, file_wo_ext, isLIFO );
	}
	
	public int Request( string datapath, string file_wo_ext, bool isLIFO )
	{
        _init();
		return m_ctl.Request( ABUtil.NEW_MARK_AS_SCENE(), datapath, file_wo_ext, isLIFO );
    }

	public int RequestSWF( string swfpath, string file_wo_ext )
	{
		_init();
		return m_ctl.RequestSWF( ABUtil.NEW_MARK_AS_SCENE(), swfpath, file_wo_ext );
	}

	public int Request( ABUtil.MARK mark, SysDef.ModelType model, string file_wo_ext, bool isLIFO )
	{
        _init();
		return m_ctl.Request( mark, model, file_wo_ext, isLIFO );
	}
	
	public int Request( ABUtil.MARK mark, string datapath, string file_wo_ext, bool isLIFO )
	{
        _init();
		return m_ctl.Request( mark, datapath, file_wo_ext, isLIFO );
    }

	public int RequestSWF( ABUtil.MARK mark, string swfpath, string file_wo_ext )
	{
		_init();
		return m_ctl.RequestSWF( mark, swfpath, file_wo_ext );
	}
    
    public bool IsLoading()
    {
        _init();
        return m_ctl.IsLoading();
    }
    
    public bool IsLoading( int hash )
    {
        _init();
        return m_ctl.IsLoading( hash );
    }
    
    public bool IsError()
    {
        _init();
        return m_ctl.IsError();
    }
    
    public bool IsError( int hash )
    {
        _init();
        return m_ctl.IsError( hash );
    }
    
    public string GetErrorMsg( int hash )
    {
        _init();
        return m_ctl.GetErrorMsg( hash );
    }
    
    public string GetAllErrorMsg()
    {
        _init();
        return m_ctl.GetAllErrorMsg();
    }
    
    public UnityEngine.Object GetObject( SysDef.ModelType model, string file_wo_ext )
    {
        _init();
        return m_ctl.GetObject( model, file_wo_ext );
    }
    
    public UnityEngine.Object GetObject( int hash )
    {
        _init();
        return m_ctl.GetObject( hash );
    }

    public AssetBundle GetAssetBundle( int hash )
    {
        _init();
        return m_ctl.GetAssetBundle( hash );
    }
    public float GetProgress( int hash )
    {
        _init();
        return m_ctl.GetProgress( hash );
    }
    
    public AssetBundleDataState GetState( int hash )
    {
        _init();
        return m_ctl.GetState( hash );
    }
    
    public float GetProgressAll()
    {
        _init();
        return m_ctl.GetProgressAll();
    }

	public void DestroyObject( SysDef.ModelType model, string file_wo_ext )
	{
		_init();
		m_ctl.DestroyObject( model, file_wo_ext );
    }
    
    public void DestroyObject( int hash )
    {
        _init();
        m_ctl.DestroyObject( hash );
	}
	
	public void DestroyAllObjects()
	{
		_init();
		m_ctl.DestroyAllObjects();
	}
    
    private void _init()
    {
        if( bDoneInit ){
            return;
        }
        // The flag is set before the lookup, so GetInstance is asked only once; whatever it
        // returns is kept for every later call.
        bDoneInit = true;
        m_ctl = AdvAssetBundleController.GetInstance();
    }
}
	
/// <summary>
/// One record per distinct bundle URL. It is shared by every request for that URL and stored in the
/// controller's hashtable under hash.
/// </summary>
[System.Serializable]
public class AssetBundleCtrData
{
	public SysDef.ModelType model;
	public string name;
	/// <summary>
	/// Equals uri.GetHashCode() and is the handle that callers pass back.
	/// </summary>
	public int hash;
    public string uri;
    /// <summary>
    /// Tried instead of uri when use_uncomp is set; it is derived from uri by replacing ".unity3d"
    /// with "__UNCOMP.unity3d".
    /// </summary>
    public string uri_uncomp;
    public bool use_uncomp;
	/// <summary>
	/// Null until a download succeeds; it is set only through SetAssetBundle.
	/// </summary>
	public AssetBundle aseetbundle{ get; private set; }
	/// <summary>
	/// Set by a failed download and cleared when the entry is queued again for a retry.
	/// </summary>
	public string errormsg;
	public float progress;
	/// <summary>
	/// Number of requeues after failure; it decides which URL is used and whether the CRC is
	/// checked in _loadAssetBundleSub.
	/// </summary>
	public int retryCount;
	/// <summary>
	/// Count of outstanding Request calls for this URL; DestroyObject releases the entry only when
	/// it reaches zero.
	/// </summary>
	public int refcnt;
	public bool isSwf;

	public AssetBundleDataState state;
	/// <summary>
	/// Position value returned by the queue on the first enqueue; retries go through plain Enqueue
	/// and do not update it.
	/// </summary>
	public int priority;

	public AssetBundleCtrData()
	{
		this.aseetbundle = null;
		this.errormsg = null;
		this.state = AssetBundleDataState.WAIT_FOR_LOADING;
	}

	/// <summary>
	/// Builds a one-line debug summary: "#" when the bundle is loaded and "?" when not, then
	/// model/name, the uri, ":err=" with the message and ",cnt=" with refcnt.
	/// </summary>
	public string ToString()
	{
		string ret =
			(aseetbundle!=null?"#":"?")+
			model.ToString()+"/"+
			name+","+
			uri+
			":err="+errormsg+
			",cnt="+refcnt;
		return ret;
	}

	public void SetAssetBundle(AssetBundle ab)
	{
		this.aseetbundle = ab;
	}
}

/// <summary>
/// Owns the request table, the download queue and the loading coroutine. Requests may arrive before
/// Start has run because _init builds the queue and table on demand, but nothing is downloaded
/// until the state machine reaches S_INSERVICE.
/// </summary>
public class AssetBundleController : MonoBehaviour
{
	private static AssetBundleController s_instance = null;
	
	/// <summary>
	/// Base URL for every bundle; when left empty, _init fills it from the resource host and the
	/// running platform.
	/// </summary>
	public string m_testPath;
	public int m_version;
	/// <summary>
	/// How many times the scan in LoadAssetBundles requeues a failed entry before marking it DONE
	/// without a bundle.
	/// </summary>
	public int m_maxRetryCount = 5;
    private readonly string UNCOMP = "__UNCOMP";
    private readonly string UNCOMPunity3d = "__UNCOMP.unity3d";
	
    /// <summary>
    /// Maps the int hash of a URL to its AssetBundleCtrData; an entry stays here until
    /// DestroyObject removes it.
    /// </summary>
    private System.Collections.Hashtable m_hashTable = null;
	private ComplexedQueue<AssetBundleCtrData> m_queue;
	/// <summary>
	/// True while the LoadAssetBundles coroutine runs, so S_INSERVICE starts only one at a time.
	/// </summary>
	private bool m_loading = false;
	private SimpleStateMachineWaitCnt m_sm;
	private AssetBundleCrcProvider m_crcProvider = null;
	private AssetBundleVersionProvider m_verProvider = null;

	/// <summary>
	/// Names of bundles that reached their first retry; each is added once, when retryCount is 1.
	/// </summary>
	public List<string> dbg_retryFiles = null; // [DebugCode]

	/// <summary>
	/// Creates the GameObject and component on the first call and parents it under
	/// Global.staticObjectRoot; later calls return the same component.
	/// </summary>
	public static AssetBundleController GetInstance(){
		if(s_instance == null){
			GameObject go = new GameObject("AssetBundleController");
			s_instance = go.AddComponent<AssetBundleController>();
			go.transform.parent = Global.staticObjectRoot.transform;
		}
		return s_instance;
	}

	private string m_url{
		get{ return MLDebugHost.RESOURCE_HOST; }
	}

	/// <summary>
	/// Keeps the last non-empty error even after a successful download resets m_latestError.
	/// </summary>
	public static string m_savedLatesError { get; private set; }
	
	private static string _latestError = null;
	public static string m_latestError {
		get {
			return _latestError;
		}
		set {
			if( !string.IsNullOrEmpty( value ) ){
				m_savedLatesError = value;
			}
			_latestError = value;
		}
	}

	/// <summary>
	/// Starts the state machine at S_INIT; Update then drives the current state every frame.
	/// </summary>
	private void Start(){
		dbg_retryFiles = new List<string>();
		
		m_sm = new SimpleStateMachineWaitCnt();
		m_sm.Goto( S_INIT, 1 );
	}

	private void Update(){
		m_sm.Update();
	}
	
	private void S_INIT( bool bFirst ){
		if( bFirst ){
			m_sm.Goto( S_LOADCRC, 0 );
		}
	}

	/// <summary>
	/// On the first call this starts the CRC download; later calls poll it. Once it is done, the
	/// machine goes to S_LOADVER only when the USE_AB_VER flag is on, otherwise straight to
	/// S_INSERVICE, leaving m_verProvider null.
	/// </summary>
	private void S_LOADCRC( bool bFirst ){
		if( bFirst ){
			m_crcProvider = new AssetBundleCrcProvider();
			m_crcProvider.Load( this );
		}
		else {
			if( m_crcProvider.IsDoneLoad() ){
                if( MLDebugPrimary.USE_AB_VER.m_use )
                {
                    m_sm.Goto( S_LOADVER, 0 );
                }
                else
                {
                    m_sm.Goto( S_INSERVICE, 0 );
                }
			}
		}
	}

    /// <summary>
    /// Same pattern as S_LOADCRC for the version list; S_INSERVICE is entered only after it
    /// finishes.
    /// </summary>
    private void S_LOADVER( bool bFirst ){
        if( bFirst ){
            m_verProvider = new AssetBundleVersionProvider();
            m_verProvider.Load( this );
        }
        else {
            if( m_verProvider.IsDoneLoad() )
            {
                m_sm.Goto( S_INSERVICE, 0 );
            }
        }
    }

	/// <summary>
	/// On each later frame, starts LoadAssetBundles when work is queued and no load coroutine is
	/// running. Requests made during a run are picked up by that run's own passes or by a frame
	/// after it ends.
	/// </summary>
	private void S_INSERVICE( bool bFirst ){
		if( bFirst ){
		} else {
			if( m_queue != null ){
				if( m_queue.Count > 0 ){
					if( !m_loading ){
						StartCoroutine( LoadAssetBundles() );
					}
				}
			}
		}
	}

	/// <summary>
	/// LIFO requests go to the front so they load before older ones; the position returned by the
	/// queue is kept on the entry.
	/// </summary>
	private void Enqueue( AssetBundleCtrData data, bool isLIFO )
	{
		int priority = 0;
		if( isLIFO ){
			priority = m_queue.Enqueue_LIFO( data );
		} else {
			priority = m_queue.Enqueue( data );
		}
		data.priority = priority;
	}

	/// <summary>
	/// Registers a download for a model bundle and returns its handle. A URL already in the table
	/// only gains a reference and returns the same hash; nothing is queued again, whatever state
	/// the entry is in.
	/// </summary>
	public int Request( SysDef.ModelType model, string name_wo_ext, bool isLIFO = false, bool useUncomp = false )
	{
		_init();

		string uri = GetUrl( model, name_wo_ext );
		// The handle is the string hash of the full URL, so GetHash gives the same value for the
		// same model and name.
		int hash = uri.GetHashCode();

		if( m_hashTable.ContainsKey( hash ) ){
            MLDebug.Action( ()=>{
            });
			AssetBundleCtrData dupedata = (AssetBundleCtrData)m_hashTable[hash];
			dupedata.refcnt ++;
			return hash;
		}
		
		AssetBundleCtrData data = new AssetBundleCtrData();
		data.model = model;
		data.name = name_wo_ext;
		data.hash = hash;
		data.uri = uri;
        // e.g. ".../foo.unity3d" becomes ".../foo__UNCOMP.unity3d".
        data.uri_uncomp = uri.Replace(".unity3d", UNCOMPunity3d);
		data.progress = 0;
		data.retryCount = 0;
		data.refcnt = 1;
		data.isSwf = false;
        MLDebug.Action( ()=>{
        });
		Enqueue( data, isLIFO );
		m_hashTable[hash] = data;
		return hash;
    }

	/// <summary>
	/// Same as the model overload but with a path relative to m_testPath; model is NONE and
	/// use_uncomp follows the argument.
	/// </summary>
	public int Request( string datapath, string name_wo_ext, bool isLIFO = false, bool useUncomp = false )
	{
		_init();
        
		string uri = GetUrl( datapath, name_wo_ext );
		int hash = uri.GetHashCode();
        
		if( m_hashTable.ContainsKey( hash ) ){
			MLDebug.Action( ()=>{
			});
			AssetBundleCtrData dupedata = (AssetBundleCtrData)m_hashTable[hash];
			dupedata.refcnt ++;
			return hash;
		}
		
		AssetBundleCtrData data = new AssetBundleCtrData();
		data.model = SysDef.ModelType.NONE;
		data.name = name_wo_ext;
		data.hash = hash;
        data.uri = uri;
        data.uri_uncomp = uri.Replace(".unity3d", UNCOMPunity3d);
        data.use_uncomp = useUncomp;
		data.progress = 0;
		data.retryCount = 0;
		data.refcnt = 1;
		data.isSwf = false;
		Enqueue( data, isLIFO );
		m_hashTable[hash] = data;
		return hash;
    }

	/// <summary>
	/// SWF bundles live under "Data/Swf/" + relpath and are always queued FIFO. They are marked so
	/// that loading registers them with the UniSWF resource loader instead of calling LoadAll.
	/// </summary>
	public int RequestSWF( string relpath, string name_wo_ext )
	{
		_init();

		string uri = GetUrl( "Data/Swf/" + relpath, name_wo_ext );
		int hash = uri.GetHashCode();
		
		if( m_hashTable.ContainsKey( hash ) ){
			MLDebug.Action( ()=>{
			});
			AssetBundleCtrData dupedata = (AssetBundleCtrData)m_hashTable[hash];
			dupedata.refcnt ++;
			return hash;
		}
		
		AssetBundleCtrData data = new AssetBundleCtrData();
		data.model = SysDef.ModelType.NONE;
		data.name = name_wo_ext;
		data.hash = hash;
		data.uri = uri;
		data.uri_uncomp = uri.Replace(".unity3d", UNCOMPunity3d);
		data.progress = 0;
		data.retryCount = 0;
		data.refcnt = 1;
		data.isSwf = true;

		Enqueue( data, false );
		m_hashTable[hash] = data;
		return hash;
	}
	
	/// <summary>
	/// Called at the top of every request and lookup, which may come before Start; each part is
	/// built only if it is still missing.
	/// </summary>
	private void _init(){
		if( m_queue == null ){
			m_queue = new ComplexedQueue<AssetBundleCtrData>();
		}

		// e.g. on Android, m_testPath becomes the resource host followed by "resources/Android".
		if( string.IsNullOrEmpty( m_testPath ) ) {
			if (Application.platform == RuntimePlatform.Android) {
				m_testPath = m_url+"resources/Android";
            } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				m_testPath = m_url+"resources/iOS";
			} else {
				m_testPath = m_url+"resources/Editor";
			}
		}
		
		if( m_hashTable == null ){
			m_hashTable = new System.Collections.Hashtable();
		}
	}

    /// <summary>
    /// Runs one pass over the queue, then repeats passes while entries are still queued or have a
    /// failed download left to retry, up to MAXLOOP iterations. m_loading is cleared on every exit.
    /// </summary>
    private IEnumerator LoadAssetBundles()
    {
        m_loading = true;
        yield return StartCoroutine(_loadAssetBundleSub());            // same as below
        
        int MAXLOOP = 100;
        int RETRY_FOR_NETERROR = 3;
        int couny_retry_for_neterror = 0;

        for (int loop = 0; loop < MAXLOOP; loop++)
        {
            // On the last iteration it stops without a final pass, so at most 99 passes follow the
            // first one.
            if (loop == MAXLOOP - 1)
            {
                m_loading = false;
                yield break;
            }

            yield return StartCoroutine(_loadAssetBundleSub());            // same as above
            
            //  ネットワークエラーの場合はここで処理する
            if (m_latestError != null && !WWWUtil.IsFileNotFound(m_latestError))
            {
                // Counts passes that ended on an error other than file-not-found during this run.
                // The first two wait one second before the retry scan; the third shows a modal and
                // resets the count. A file-not-found error is retried only through the entry's
                // retry count.
                couny_retry_for_neterror++;
                if (couny_retry_for_neterror < RETRY_FOR_NETERROR) {        // 内部でリトライレベル２番目の間
                    yield return new WaitForSeconds(1);
                }
                else {
                    couny_retry_for_neterror = 0;

                    //  OKを押すまではポーズ
                    bool bDone = false;
                    // The callback runs when the player presses OK; until then the coroutine
                    // yields every frame and starts no further downloads.
                    ErrorCheck.ResponceConnectErrorCheck("エラー：" + 7001 + "\n通信に失敗しました。\nOKを押すともう一度通信を行います。", () => { bDone = true; } , UIModalGeneralPurposeFlags.Caution );

                    while (!bDone) {
                        yield return null;
                    }

                    // リトライ回数を初期化して再ダウンロードしてみる
                }
            }
            // ネットワークエラーの場合の処理ここまで
            
            bool bNeedLoop = false;
            
            // Anything still queued, such as entries left behind when a failed download ended the
            // pass early, keeps the loop going. A failed entry with retries left is reset and
            // requeued at the back; with m_maxRetryCount 5, a bundle is tried six times. One out
            // of retries is marked DONE with no bundle, which lets DestroyObject remove it later.
            foreach( object k in m_hashTable.Keys ){
                AssetBundleCtrData d = (AssetBundleCtrData)m_hashTable[ k ];
                if( m_queue.Contains(d) ){
                    bNeedLoop = true;
                }
                else if( !string.IsNullOrEmpty( d.errormsg ) ){
                    if( d.retryCount < m_maxRetryCount ){
                        bNeedLoop = true;
                        d.retryCount = d.retryCount + 1;
                        d.errormsg = null;
                        d.progress = 0.0f;
                        d.state = AssetBundleDataState.WAIT_FOR_LOADING;
                        m_queue.Enqueue( d );
                    }
                    else {
                        d.state = AssetBundleDataState.DONE;
                    }
                }
            }

            if( !bNeedLoop ) break;
        }

        m_loading = false;
    }

    /// <summary>
    /// Downloads queued entries one by one through Unity's cache, storing progress and the result
    /// on each entry. It returns as soon as one download fails, leaving the rest of the queue for
    /// the next pass.
    /// </summary>
    private IEnumerator _loadAssetBundleSub()
    {
        // LoadFromCacheOrDownload needs the cache to be ready before it is used.
        while( !Caching.ready ){ yield return null; }

        while ( m_queue.Count > 0 )
        {
            AssetBundleCtrData d = m_queue.Dequeue();
            
            d.state = AssetBundleDataState.LOADING;
            
            // CRCs are looked up by bundle name, and for the uncompressed variant by name plus
            // "__UNCOMP"; a null CRC means the download is made without a CRC check.
            uint? crc           = m_crcProvider.GetCRC( d.name );
            // GetVersion always yields a value, so the fixed fallback applies only when no version
            // provider was created.
            int version         = m_verProvider != null ? m_verProvider.GetVersion( d.uri ) ?? 1234 : 1234;
            
            uint? crc_uc        = m_crcProvider.GetCRC( d.name + UNCOMP );
            int version_uc      = m_verProvider != null ? m_verProvider.GetVersion( d.uri_uncomp ) ?? 1234 : 1234;

            WWW www = null;
            // With use_uncomp: a first attempt with a known CRC uses the uncompressed URL with a
            // CRC check; a first attempt without one, or the first retry, uses the uncompressed
            // URL without a CRC; from retryCount 2 on, the regular URL is used. e.g. attempts with
            // retryCount 0, 1 and 2 go to uncompressed with CRC, uncompressed, then regular.
            if (d.use_uncomp) {
                if (crc_uc.HasValue && d.retryCount == 0) {
                    MLDebug.Action( ()=>{
                    });
                    www = WWW.LoadFromCacheOrDownload( NetErrorTest.URL( d.uri_uncomp ), version_uc, crc_uc.Value );
                }
                else if (d.retryCount <= 1) {
                    MLDebug.Action( ()=>{
                    });
                    www = WWW.LoadFromCacheOrDownload( NetErrorTest.URL( d.uri_uncomp ), version_uc );
                }else {
                    // defaultにfailover
                    MLDebug.Action( ()=>{
                    });
                    www = WWW.LoadFromCacheOrDownload( NetErrorTest.URL( d.uri ), version );
                }
            }
            else {
                // The CRC is checked only on the first attempt; retries download without it.
                if( crc.HasValue && d.retryCount == 0 ){
                    www = WWW.LoadFromCacheOrDownload( NetErrorTest.URL( d.uri ), version, crc.Value );
                }else {
                    www = WWW.LoadFromCacheOrDownload( NetErrorTest.URL( d.uri ), version );
                }
            }
            
            if( d.retryCount == 1 ){
                dbg_retryFiles.Add( d.name );
            }

            // Stops polling as soon as an error appears, even if isDone is still false.
            while ( !www.isDone && string.IsNullOrEmpty( www.error ) ){
                d.progress = www.progress;
                yield return null;
            }
            
            // Also set on success, which clears the previous error.
            m_latestError = www.error;
            if( !string.IsNullOrEmpty( www.error ) ){
                d.errormsg = www.error;
                d.progress = 0f;
                www.Dispose();
                // The entry keeps state LOADING with its error until the scan in LoadAssetBundles
                // requeues it or marks it DONE.
                break;
            } else {
                d.state = AssetBundleDataState.DONE;
                d.progress = 1f;
                // The entry keeps its reference to the bundle after the WWW is disposed.
                d.SetAssetBundle( www.assetBundle );
                
                // [Remark] 20130509 UniSWF対応
                if( d.isSwf ){
                    pumpkin.swf.BuiltinResourceLoader loader = pumpkin.swf.MovieClipPlayer.rootResourceLoader as pumpkin.swf.BuiltinResourceLoader;
                    // The root loader is cast to BuiltinResourceLoader so the bundle's contents
                    // are available to SWF clips.
                    loader.addAssetBundle( d.aseetbundle );
                }
                else{
                    // Loads every asset in the bundle right away.
                    d.aseetbundle.LoadAll();
                }

                www.Dispose();
            }
        }
    }
    
    /// <summary>
    /// True while a load run is active or requests wait in the queue, including the time before
    /// S_INSERVICE starts the first run.
    /// </summary>
    public bool IsLoading()
    {
        return m_loading || m_queue.Count > 0;
    }
    
    /// <summary>
    /// Joins m_testPath, the model's folder and the name plus ".unity3d", then turns backslashes
    /// into slashes, so the URL and its hash match on every platform.
    /// </summary>
    public string GetUrl( SysDef.ModelType model, string file_wo_ext )
    {
		_init();
        string url = Path.Combine(m_testPath, SysDef.GetPath( model ) );
        url = Path.Combine( url, file_wo_ext+".unity3d" );
        url = url.Replace('\\', '/');
        return url;
    }
    
    /// <summary>
    /// e.g. datapath "Data/Swf/ui" and name "menu" give m_testPath + "/Data/Swf/ui/menu.unity3d".
    /// </summary>
    public string GetUrl( string detapath, string file_wo_ext )
    {
		_init();
        string url = Path.Combine( m_testPath, detapath );
        url = Path.Combine( url, file_wo_ext+".unity3d" );
        url = url.Replace('\\', '/');
        return url;
    }
    
    /// <summary>
    /// Gives the handle that a model Request would return, without registering anything.
    /// </summary>
    public int GetHash( SysDef.ModelType model, string file_wo_ext )
    {
		_init();
        return GetUrl(model,file_wo_ext).GetHashCode();
    }
 
    /// <summary>
    /// Returns null for an unknown handle or a bundle not loaded yet; otherwise returns the
    /// bundle's main asset.
    /// </summary>
    public UnityEngine.Object GetObject( int hash )
    {
		_init();
        AssetBundleCtrData d = (AssetBundleCtrData)m_hashTable[hash];
        if( d == null ){
            return null;
        }
        if( d.aseetbundle == null ){
            return null;
        }
        return d.aseetbundle.mainAsset;
    }

    /// <summary>
    /// The result is null while the bundle is still loading or after all retries failed.
    /// </summary>
    public AssetBundle GetAssetBundle( int hash )
    {
        _init();
        AssetBundleCtrData d = (AssetBundleCtrData)m_hashTable[hash];
        return d.aseetbundle;
    }

    /// <summary>
    /// Returns true when any registered entry lacks a bundle, so entries still queued or loading
    /// count as well as failed ones. It returns false at once on a null entry.
    /// </summary>
    public bool IsError()
    {
        foreach( object key in m_hashTable.Keys ){
            AssetBundleCtrData d = (AssetBundleCtrData)m_hashTable[key];
            if( d == null )
            {
                return false;
            }
            if( d.aseetbundle == null )
            {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// True while loading as well as after a final failure; use GetState to tell the two apart.
    /// </summary>
    public bool IsError( int hash )
    {
        AssetBundleCtrData d = (AssetBundleCtrData)m_hashTable[hash];
        return d.aseetbundle == null;

    }
    
    public string GetErrorMsg( int hash )
    {
        AssetBundleCtrData d = (AssetBundleCtrData)m_hashTable[hash];
        return d.errormsg;
    }
    
    /// <summary>
    /// Adds one line per entry without a bundle: "message-uri", or "Unknown Load Error -uri" when
    /// no message is stored, e.g. while still loading. Returns an empty string when all are loaded.
    /// </summary>
    public string GetAllErrorMsg()
    {
        string err = string.Empty;

        foreach( object key in m_hashTable.Keys ){
            AssetBundleCtrData d = (AssetBundleCtrData)m_hashTable[key];
            if( d.aseetbundle == null ){
                if( string.IsNullOrEmpty( d.errormsg ) ){
                    err = err+ "Unknown Load Error -"+d.uri+"\n";
                }else{
                    err += d.errormsg+"-"+d.uri+"\n";
                }
            }
        }
        
        return err;
    }
    
    /// <summary>
    /// Releases one reference. At zero, a loaded bundle is removed from the UniSWF loader if it is
    /// a SWF, unloaded together with the objects loaded from it, and its entry is dropped. An entry
    /// that failed for good is also dropped; an entry still queued or loading stays in the table.
    /// </summary>
    public void DestroyObject( int hash )
    {
        AssetBundleCtrData d = (AssetBundleCtrData)m_hashTable[hash];
        if( d == null ){
            return;
        }
        
        d.refcnt--;
        if( d.refcnt <= 0 )
        {
            if( d.aseetbundle != null ){
                if( d.isSwf ){
                    pumpkin.swf.BuiltinResourceLoader loader = pumpkin.swf.MovieClipPlayer.rootResourceLoader as pumpkin.swf.BuiltinResourceLoader;
                    UniSwfCustomShaderResourceLoaderForAssetBundle.removeAssetBundle( loader, d.aseetbundle );
                }
                
                d.aseetbundle.Unload( true );                
								MLDebug.Action( ()=>{
								});
                m_hashTable.Remove( hash );
            }
            else if( d.state == AssetBundleDataState.DONE ){
                m_hashTable.Remove( hash );
            }
        }
    }
    
    /// <summary>
    /// Progress runs from 0 to 1 and drops back to 0 after a failed attempt.
    /// </summary>
    public float GetProgress( int hash )
    {
        AssetBundleCtrData d = (AssetBundleCtrData)m_hashTable[hash];
        return d.progress;
    }
    
    public AssetBundleDataState GetState( int hash )
    {
        AssetBundleCtrData d = (AssetBundleCtrData)m_hashTable[hash];
        return d.state; 
    }
}

/// <summary>
/// Fetches a per-platform table of bundle CRCs, keyed by bundle name without extension, when the
/// USECRC flag is on.
/// </summary>
public class AssetBundleCrcProvider
{
	private Dictionary<string, uint> crcList;
	private bool m_isLoading = false;

	public AssetBundleCrcProvider(){}

	/// <summary>
	/// With the flag off, nothing is fetched and IsDoneLoad is true at once.
	/// </summary>
	public void Load( MonoBehaviour mono ) {
		if( MLDebugPrimary.USECRC.m_use ){
			m_isLoading = true;
			mono.StartCoroutine( LoadCrcList() );
		}else{
			m_isLoading = false;
		}
	}
	
	public bool IsDoneLoad()
	{
		return !m_isLoading;
	}

	/// <summary>
	/// A download error or a deserialize failure leaves crcList null, which makes every GetCRC
	/// return null. m_isLoading is cleared either way, so the controller can continue.
	/// </summary>
	private IEnumerator LoadCrcList() {
		if( MLDebugPrimary.USECRC.m_use ){
			string platform = "Editor";
			if (Application.platform == RuntimePlatform.Android) {
				platform = "Android";
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				platform = "iOS";
			}
			WWW w = new WWW( MLDebugHost.RESOURCE_HOST + "resources/"+platform+"/Crc/crcAll_"+platform+".bin" );
			yield return w;
			if( string.IsNullOrEmpty( w.error ) ){
				using( MemoryStream ms = new MemoryStream(w.bytes) ){
					try {
						System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
						// The binder chooses the type for each serialized type name while the
						// table is read.
						bf.Binder = new CrcListBinder();
						crcList = (Dictionary<string, uint>)bf.Deserialize(ms);
					}
					catch( SystemException ){
						crcList = null;
					}
				}
			}
		}
        m_isLoading = false;
    }

    /// <summary>
    /// Returns null when the flag is off, the name is empty, the table failed to load, or the table
    /// has no entry for the name.
    /// </summary>
    public uint? GetCRC( string name_wo_ext ) 
    {
		if( !MLDebugPrimary.USECRC.m_use )return null;
		if( string.IsNullOrEmpty( name_wo_ext ) )return null;
        uint? crc = null;

		if( crcList == null )return null;
        if( crcList.ContainsKey( name_wo_ext ) ) {
            crc = crcList[ name_wo_ext ];
        }
        MLDebug.Action( ()=>{
        });
		return crc;
    }
}

/// <summary>
/// Loads a per-platform list of bundle revisions, grouped by directory, which _loadAssetBundleSub
/// uses as the cache version for each download.
/// </summary>
public class AssetBundleVersionProvider
{
    private AssetBundleVersionFileData.SaveData m_saveData = null;
    private bool m_isLoading = false;

    public AssetBundleVersionProvider(){ }

    public void Load( MonoBehaviour mono ) {
        if( !MLDebugPrimary.USE_AB_VER.m_use ){
            m_isLoading = false;
            return;
        }
        
        m_isLoading = true;
        mono.StartCoroutine( LoadVerList() );
    }
	
    public bool IsDoneLoad()
    {
        return !m_isLoading;
    }
    
    /// <summary>
    /// A URL with no known revision gets a random version from 0 up to int.MaxValue - 1, drawn anew
    /// on each call.
    /// </summary>
    public int? GetVersion( string url )
    {
        int? ver = _getVersion(url);
        if( !ver.HasValue ) {
            return UnityEngine.Random.Range(0, int.MaxValue);
        }
        return ver;
    }
    
    //  /Data 以下のファイルのuriを渡すとバージョンを返す
    private int? _getVersion( string uri )
    {
        //  チェック条件
        //  /Data 以下のファイルかどうか確認する。
        int index = uri.IndexOf("/Data/");
        if( index < 0 ) {
            return null;
        }
        
        //  Data以下のパス・ファイル名を抜き出す
        string wk = uri.Substring(index + 1);
        // e.g. ".../resources/Android/Data/Chara/a.unity3d" gives wk "Data/Chara/a.unity3d", path
        // "Data/Chara" and name "a.unity3d"; a URL without "/Data/" gets no version.
        int lchar = wk.LastIndexOf('/');
        if( lchar < 0 ) {
            return null;
        }
        string name = wk.Substring(lchar + 1);          //  ファイル名を抜き出す
        string path = wk.Substring(0, lchar);           //  パス名を抜き出す

        //  .unity3d のみであること確認する
        if( !name.EndsWith(".unity3d") ) {
            return null;
        }
        
        //  ファイルとバージョン一覧が取得していなかったら終了
        if( m_saveData == null ) {
            return null;
        }

        //  該当するディレクトリを抜き出す
        AssetBundleVersionFileData.DirData dir = m_saveData.dirs.Find((AssetBundleVersionFileData.DirData d) => {
            // Stored directory paths may use backslashes, so they are normalized before being
            // compared with the path taken from the URL.
            return d != null && d.path != null && d.path.Replace('\\', '/') == path;
        });
        if( dir == null ) {
            return null;
        }
        if( dir.files == null ) {
            return null;
        }

        // Matches the file name including its ".unity3d" extension.
        AssetBundleVersionFileData.FileData fd = dir.files.Find((AssetBundleVersionFileData.FileData f) => {
            return f != null && f.filename == name;
        });

        if (fd == null) {
            return null;
        }
        
        MLDebug.Action( ()=>{
        });
        
        return fd.revision;
    }

    /// <summary>
    /// Downloads the list, decodes it with MLCryption, reads it as a List&lt;string&gt; and
    /// converts that into the directory and file structure that _getVersion searches. After a
    /// download error m_saveData stays null, and every lookup falls back to a random version.
    /// </summary>
    private IEnumerator LoadVerList() {
        string platform = "Editor";
        if (Application.platform == RuntimePlatform.Android) {
            platform = "Android";
        } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
            platform = "iOS";
        }

        WWW w = new WWW( MLDebugHost.RESOURCE_HOST + "resources/"+platform+"/Crc/version2_"+platform+"_crp.bin" );
        yield return w;
        
        if( string.IsNullOrEmpty( w.error ) ){
            byte[] newbin = MLCryption.DecodeWithCompress(w.bytes, "<VERSION_LIST_KEY>");
            
            using( MemoryStream ms = new MemoryStream(newbin) ){
                            
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                bf.Binder = new StringListBinder();
                List<string> obj = (List<string>)bf.Deserialize(ms); // Serializableで保存したList<>

                m_saveData = AssetBundleVersionFileData.SaveData2WK.Conv(obj);	// 復元したデータに変換
            }
        }
        
        // Cleared after either outcome so S_LOADVER can move on.
        m_isLoading = false;
    }
}
