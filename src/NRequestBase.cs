//----------------------------------------------------------------------
// <summary>
// リクエストの基底.
// </summary>
//----------------------------------------------------------------------

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;



/// <summary>
/// リクエストの基底.
/// </summary>
public abstract class NRequestBase
{
	
	public bool backKeyControl = true;
	public bool visibleLoading = true;

	protected REQUEST_KIND		m_ReqKind	= REQUEST_KIND.NORMAL;
	// リクエストをシリアライズする方法
	public enum SERIALIZE_TYPE
	{
		/// <summary>
		/// With JSON the request goes out as plain form fields and the response is decoded as JSON
		/// text; with BINARY the parameters are packed into one Base64 "param" field and the
		/// response is unpacked the same way.
		/// </summary>
		JSON,
		BINARY,	// zlib + msgPack
	}
	
	/// <summary>
	/// Request and response formats are chosen separately, and initializeStaticMember is the only
	/// code here that sets them; until it runs, both are JSON.
	/// </summary>
	private static SERIALIZE_TYPE			mst_RequestSerializeType	= SERIALIZE_TYPE.JSON;
	private static SERIALIZE_TYPE			mst_ResponseSerializeType	= SERIALIZE_TYPE.JSON;
	
	/// <summary>
	/// Host, resource host and version are null until initializeStaticMember runs; the version goes
	/// out with every request and the host is prefixed to every URL.
	/// </summary>
	private static string                  mst_Host;
	private static string                  mst_Host_Resource;
    private static string mst_Version;	
	
	protected static bool					mst_bRunModeRelease	= false;

	/// <summary>
	/// Id from GetRequestId for the most recent send; it is also sent to the server as request_id.
	/// </summary>
	private int								m_request_id;
	
	/// <summary>
	/// Created once in the constructor, so every send from this instance reports back to
	/// _callbackLoaded.
	/// </summary>
	private AppHttpRequestManagerUniWeb.callbackLoaded			m_cbHttpReqFunc;
	
	/// <summary>
	/// m_bDone becomes true only through _requestDone(true), and isDone returns it.
	/// </summary>
	protected	bool					m_bDone	= false;
	protected	bool					m_bLogin	= false;
	
	protected	bool					m_bEnableRetryRequest	= false;


	//--------------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------------
	protected enum REQUEST_KIND
	{
		// Amazon
		GET_TEMPORARY_CREDENTIAL,	// 一時クレデンシャル取得
		UPDATE_TOKEN_CREDENTIAL,	// クレデンシャルのリフレッシュ
		CREATE_PAYMENT_TRANSACTION,	// 購入トランザクション
		
		// 一般のリクエスト
		NORMAL,
	}

	/// <summary>
	/// Header of the latest response, or a locally built fatal header on failure; null until the
	/// first callback.
	/// </summary>
	private NR_parts_header m_headers;
	

	public NR_parts_header headers
	{
		get
		{
			return this.m_headers;
		}
	}
	
	/// <summary>
	/// Id returned by the HTTP manager for the current send; starts as REQUEST_ID_INVALID.
	/// </summary>
	protected uint						m_RaHttpRequestID	= AppHttpRequestManagerUniWeb.REQUEST_ID_INVALID;


	/// <summary>
	/// Shared by all requests; when not null it is added as "token" to each one.
	/// </summary>
	private static string				mst_token;



	public NRequestBase()
	{
		this.m_cbHttpReqFunc	= new AppHttpRequestManagerUniWeb.callbackLoaded( this._callbackLoaded );
	}
	
	public static string GetAppHost()
	{
		return mst_Host;
	}

	public static string GetAppResourceHost()
	{
		return mst_Host_Resource;
	}



	static int mst_request_id = 1;
	public static int GetRequestId()
	{
		// Post-increment: the first call returns 1, the next 2, and so on for the life of the
		// process.
		return mst_request_id++;
	}

	public static void SetToken( string i_token )
	{
		mst_token	= i_token;
	}

	public static void ClearToken()
	{
		mst_token	= null;
	}
	
	//--------------------------------------------------------------------------------------
	/*!
	 * @note	リクエストが圧縮ありかどうか
	*/
	//--------------------------------------------------------------------------------------
	public static bool isRequestBinaryCompress()
	{
		return mst_RequestSerializeType == SERIALIZE_TYPE.BINARY;
	}
	
	//--------------------------------------------------------------------------------------
	/*!
	 * @note	レスポンスが圧縮ありかどうか.
	*/
	//--------------------------------------------------------------------------------------
	public static bool isResponseBinaryCompress()
	{		
		return mst_ResponseSerializeType == SERIALIZE_TYPE.BINARY;
	}
	
	
	// パラメータ
	private class RequestMainParam
	{
		public string				url		{ get; set; }
		public Hashtable			hashData{ get; set; }
		public WWWForm				wwwForm	{ get; set; }
	}

	private void _requestMain( string i_Url, Hashtable io_Param, WWWForm io_BaseForm )
	{
		// A fresh id is taken on every send, including repeated sends from the same instance.
		var l_request_id = NRequestBase.GetRequestId();
		this.m_request_id = l_request_id;		

		try
		{
			WWWForm l_WWWForm	= null;

			l_WWWForm	= new WWWForm();

			// os_type is 1 when the OS string contains "Android", 2 when it contains "iPhone", and
			// 3 otherwise.
			int	l_os_type	= 3;
			if( SystemInfo.operatingSystem.Contains( "Android" ) )
			{
				l_os_type	= 1;
			}
			else if( SystemInfo.operatingSystem.Contains( "iPhone" ) )
			{
				l_os_type	= 2;
			}

			// Binary path: the common fields are written into the caller's io_Param, replacing any
			// value the caller set under the same key, so the table stays changed after the call.
			// The whole table is then serialized into a single "param" form field.
			if( isRequestBinaryCompress() )
			{
				if(io_Param.ContainsKey("version"))
				{
					io_Param["version"]	= mst_Version;
				}
				else
				{
					io_Param.Add("version",mst_Version);
				}
				
				// バージョンアップ用に追加
				if(io_Param.ContainsKey("app_version"))
				{
					io_Param["app_version"]	= mst_Version;
				}
				else
				{
					io_Param.Add("app_version",mst_Version);
				}
				
				if(io_Param.ContainsKey("device"))
				{
					io_Param["device"]	= SystemInfo.deviceModel;
				}
				else
				{
					io_Param.Add("device",SystemInfo.deviceModel);
				}
				
				// バージョンアップ用に追加
				if(io_Param.ContainsKey("device_model"))
				{
					io_Param["device_model"]	= SystemInfo.deviceModel;
				}
				else
				{
					io_Param.Add("device_model",SystemInfo.deviceModel);
				}
				
				// バージョンアップ用に追加
				if(io_Param.ContainsKey("device_name"))
				{
					io_Param["device_name"]	= SystemInfo.deviceName;
				}
				else
				{
					io_Param.Add("device_name",SystemInfo.deviceName);
				}
				
				// バージョンアップ用に追加
				if(io_Param.ContainsKey("os"))
				{
					io_Param["os"]	= SystemInfo.operatingSystem;
				}
				else
				{
					io_Param.Add("os",SystemInfo.operatingSystem);
				}
				
				// バージョンアップ用に追加
				if(io_Param.ContainsKey("os_type"))
				{
					io_Param["os_type"]	= l_os_type;
				}
				else
				{
					io_Param.Add("os_type",l_os_type);
				}
				
				// NOTE:master_version
				if(io_Param.ContainsKey("master_version"))
				{
					io_Param["master_version"]	= 1;
				}
				else
				{
					io_Param.Add("master_version",1);
				}

				// バージョンアップ用に追加
				if(io_Param.ContainsKey("request_id"))
				{
					io_Param["request_id"]	= l_request_id;
				}
				else
				{
					io_Param.Add("request_id",l_request_id);
				}

				// エディットモード
				if(io_Param.ContainsKey("debug_mode"))
				{
					io_Param["debug_mode"]	= ( MLDebugPrimary.USE_DEBUG_REQUEST.m_use == true ) ? 1 : 0;
				}
				else
				{
					io_Param.Add("debug_mode",( MLDebugPrimary.USE_DEBUG_REQUEST.m_use == true ) ? 1 : 0);
				}
				// TOKEN登録
				if( mst_token != null )
				{
					if(io_Param.ContainsKey("token"))
					{
						io_Param["token"]	= mst_token;
					}
					else
					{
						io_Param.Add("token",mst_token);
					}
				}
				// A null result aborts with an exception, which the catch below turns into a
				// generic failure.
				string	l_serialized	= this._serialize( io_Param );
				if( l_serialized == null )
					throw new Exception( this.GetType().Name + "::_request() パラメータエラー" );
				
				MLDebug.Action( delegate { } );
				
				l_WWWForm.AddField( "param", l_serialized );
			}
			else
			{
				// Non-binary path: the common fields go straight into the form and io_Param is
				// left unchanged.
				l_WWWForm.AddField( "version", mst_Version );
				
				l_WWWForm.AddField( "app_version", mst_Version );

				l_WWWForm.AddField( "device", SystemInfo.deviceModel );
				l_WWWForm.AddField( "device_model", SystemInfo.deviceModel );
				l_WWWForm.AddField( "device_name", SystemInfo.deviceName );
				l_WWWForm.AddField( "os", SystemInfo.operatingSystem );
				l_WWWForm.AddField( "os_type", l_os_type );

				l_WWWForm.AddField( "device", SystemInfo.deviceModel );
				l_WWWForm.AddField( "master_version", 1 );
				l_WWWForm.AddField( "request_id", l_request_id );
				
				l_WWWForm.AddField( "debug_mode", (MLDebugPrimary.USE_DEBUG_REQUEST.m_use == true) ? 1 : 0 );

				// TOKEN登録
				if( mst_token != null )
				{
					l_WWWForm.AddField( "token", mst_token );
				}
				{
					// Each caller entry is sent as its ToString text, and entries whose value is
					// null are left out. Keys are cast to string, so a non-string key throws and
					// ends in the catch below.
					foreach( string l_key in io_Param.Keys )
					{
						MLDebug.Action( delegate { } );
						
						if( io_Param[l_key] != null )
						{
							l_WWWForm.AddField( l_key, io_Param[l_key].ToString() );
						}
						
					}
				}
			}
			


			// Sends to host + i_Url with the timeout disabled; the reply arrives later in
			// _callbackLoaded through m_cbHttpReqFunc. A null host leaves just i_Url, since string
			// concatenation treats null as empty.
			this.m_RaHttpRequestID	=
				AppHttpRequestManagerUniWeb.getInstance().addRequest(
			                                                     this.m_cbHttpReqFunc,
			                                                     false, /* useTimeout */
			                                                     NRequestBase.GetAppHost() + i_Url,
			                                                     l_WWWForm
			                                                     );


			// The loading indicator is keyed by the manager's id, and _callbackLoaded later hides
			// it with i_RequestID.
			MLConnecting.RequestCard		l_RequestCard	= new MLConnecting.RequestCard();
			l_RequestCard.m_ReqestId						= this.m_RaHttpRequestID;
			MLConnecting.OderShow(l_RequestCard);

		}
		catch( Exception )
		{
			// Any failure while building or sending is replaced by a new exception, so the caller
			// does not see the original message or type.
			MLConnecting.OderHide( (uint)l_request_id );
			throw new Exception("リトライ失敗");
		}
	}
	
	protected void _error( string i_message )
	{
		throw new Exception( i_message );
	}
	
	private bool _isConnectErrorCode( int i_code )
	{
		return true;
	}

	private void _dumpDictionary( Dictionary<object,object> i_Data )
	{
		MLDebug.Action( delegate { foreach( KeyValuePair<object,object> p in i_Data ) { } } );
	}
	
	protected void _callbackLoaded( bool i_bSuccess, uint i_RequestID, HTTP.Response i_Response, object i_RequestParam )
	{
		string	l_clsname	= this.GetType().Name;

		
		// NOTE:ネットワーク切断
		if( i_bSuccess == false || i_Response == null )
		{
			// A failed transfer or a missing response gets a fatal header built here, -2003 by
			// default or -2002 when the response object is null, so later code can read headers as
			// it would after a real reply.
			int l_err_code = -2003;
			string l_err_msg ="通信失敗しました。";
			
			if(i_Response == null )
			{
				l_err_code = -2002;
				l_err_msg ="タイムアウトしました。";
			}
			Dictionary<object,object> l_header = new Dictionary<object, object> ();
			l_header["time"] = 0;
			l_header["status"] = "fatal";
			l_header["error_code"] = l_err_code.ToString ();
			l_header["error_message"] = l_err_msg;
			this.m_headers = new NR_parts_header ();
			this.m_headers.initialize (l_header);
			// The retry delegate shows the indicator again and resubmits the same request
			// parameter, so a retry ends in this callback once more.
			ErrorCheck.ResponceConnectErrorCheck (this.m_headers, string.Empty, 
			                                      delegate {
				MLConnecting.RequestCard		l_RequestCard	= new MLConnecting.RequestCard();
				l_RequestCard.m_ReqestId						= i_RequestID;
				MLConnecting.OderShow(l_RequestCard);
				AppHttpRequestManagerUniWeb.getInstance().addRequest (i_RequestParam);
			});
			MLConnecting.OderHide(i_RequestID);
			// Returns without _requestDone, so isDone stays false and the server time is not
			// updated.
			return;
		}

		string l_responseTemp	= i_Response.Text;

		bool l_bEnableDump	= true;

		if( l_responseTemp.Length < 60000 )
		{
			l_bEnableDump	= true;
		}

		if( l_bEnableDump	== true )
		{
			MLDebug.Action( delegate { } );
		}
		
		
		
		Dictionary<object,object>	responseHashDict	= null;
		// Deserializing and reading the header share one try block. A thrown parse error, a null
		// dictionary or a missing header each reach the catch and produce the same fatal header
		// with -2003.
		try
		{
		responseHashDict	= this._deserialize( l_responseTemp );

		if( responseHashDict == null )
			this._error( l_clsname + "::_callbackLoaded() [" + i_RequestID + "] デシリアライズエラー" );

		


		NRequestUtil<NR_parts_header>.createAndInitParts( out this.m_headers, responseHashDict, "header" , false );
		// The header part is created a second time into MLForceTitleReturn.m_save_header before
		// CheckMasterVersion is called below.
		NRequestUtil<NR_parts_header>.createAndInitParts( out MLForceTitleReturn.m_save_header, responseHashDict, "header" , false );
		if( this.m_headers == null )
			this._error( l_clsname + "::_callbackLoaded() [" + i_RequestID + "] ヘッダーエラー" );
		}
		catch( Exception )
		{
			Dictionary<object,object> l_header = new Dictionary<object, object> ();
			l_header["time"] = 0;
			l_header["status"] = "fatal";
			l_header["error_code"] = "-2003";
			l_header["error_message"] = "通信失敗しました。";
			this.m_headers = new NR_parts_header ();
			this.m_headers.initialize (l_header);
			// The header here is built with time 0; _requestDone(false) passes that time on but
			// does not mark the request done.
			this._requestDone(false);
			MLSceneBase.ErrorProcess(this.m_headers);
			MLConnecting.OderHide(i_RequestID);
			return;
		}
		
		MLForceTitleReturn.CheckMasterVersion();

		//通信はこの時点で制御を戻しておく
		if( this.m_headers.status == "ok" )
		{
			// "ok": the subclass parses the body, then _requestDone(true) sets m_bDone and calls
			// _isDoneFunction.
			this._parseResponse( i_RequestID, responseHashDict );
			this._requestDone(true);
		}else if(this.m_headers.status == "ng"){
			// NOTE:NORMALエラー.
			this._parseResponseHeader( i_RequestID, responseHashDict );
			ErrorCheck.DumpResponceError( this.m_headers );			
			// システムエラー等はリクエストを終了して画面遷移、それ以外はコールバック
			if(this.m_headers.error_code < 0 || 
			   this.m_headers.error_code == 401 || this.m_headers.error_code == 402 || this.m_headers.error_code == 406 || this.m_headers.error_code == MLErrorCode.ERROR_CODE_EMERGENCY_MAINTENANCE_DB || this.m_headers.error_code == MLErrorCode.ERROR_CODE_SCHEDULED_MAINTENANCE || this.m_headers.error_code == MLErrorCode.ERROR_CODE_EMERGENCY_MAINTENANCE_MT ||
			   this.m_headers.error_code == MLErrorCode.ERROR_CODE_DEVICE_ID_OLD){
			
				// Codes below zero, 401, 402, 406, the maintenance codes and
				// ERROR_CODE_DEVICE_ID_OLD go to ErrorProcess without completing. Any other "ng"
				// code completes normally; for example, error_code 500 leads to
				// _requestDone(true), so _isDoneFunction has to check headers itself.
				this._requestDone(false);
				MLSceneBase.ErrorProcess(this.m_headers);
			}else{
				this._requestDone(true);
			}
		}else{
			// Any status other than "ok" or "ng" is handled like a blocking error: the header is
			// parsed, the request does not complete, and ErrorProcess is called.
			this._parseResponseHeader( i_RequestID, responseHashDict );
			ErrorCheck.DumpResponceError( this.m_headers );
			this._requestDone(false);
			MLSceneBase.ErrorProcess(this.m_headers);
		}

		// Reached on every path that did not return early, and hides the indicator shown for this
		// id.
		MLConnecting.OderHide(i_RequestID);
	}

	//コールばっくを返す	
	private void _requestDone( bool is_callback )
	{
		//まずはタイム同期する.
		NRequestTimeUtil.setServerTime( this.m_headers.time );
		//呼び出し元にコールバック
		if( is_callback ==true ){
			// Only a true argument marks the request done and notifies the subclass; the server
			// time sync above runs for both outcomes.
			this.m_bDone = true;
			this._isDoneFunction();
		}
	}
	

	/// <summary>
	/// Serializes the data.
	/// </summary>
	protected string _serialize( Hashtable i_Data )
	{
		string l_data = null;
		if( isRequestBinaryCompress() )
		{
			// MessagePack bytes are zlib-compressed and Base64-encoded, then '+' becomes '-' and
			// '/' becomes '_' so the text uses the URL-safe alphabet; '=' padding is kept.
			// _deserialize_binary undoes these steps in reverse order.
			MsgPack.BoxingPacker l_unpack	= new MsgPack.BoxingPacker();
			byte[] l_bytes = l_unpack.Pack(i_Data);
			byte[] l_compress = RaZlib.compress(l_bytes);
			l_data	= System.Convert.ToBase64String(l_compress);
			System.Text.StringBuilder sb = new System.Text.StringBuilder(l_data);
			// + → 　- に変換
			sb.Replace("+", "-");
			// / → 　_ に変換
			sb.Replace("/", "_");
			l_data = sb.ToString();
		}else{
			// json
			l_data = RaJsonUtil.encode(i_Data);
		}
		return l_data;
	}

	/// <summary>
	/// Deserializes the binary.
	/// </summary>
	/// <returns>The deserialized dictionary.</returns>
	private Dictionary<object,object> _deserialize_binary( string i_Text )
	{
		Dictionary<object,object>	l_deserialized	= null;
		string l_data = i_Text;
		// Reverses _serialize by mapping '-' and '_' back before Base64 decoding. A malformed
		// string, or a top level that is not a map, throws here and is caught in _callbackLoaded.
		System.Text.StringBuilder sb = new System.Text.StringBuilder(l_data);
		// - → 　+ に変換
		sb.Replace("-", "+");
		// _ → 　/ に変換
		sb.Replace("_", "/");
		l_data = sb.ToString();
		byte[] l_compress = System.Convert.FromBase64String(l_data);
		byte[] l_bytes = RaZlib.decompress(l_compress);
		MsgPack.BoxingPacker l_unpack	= new MsgPack.BoxingPacker();
		l_deserialized	= (Dictionary<object,object>)l_unpack.Unpack(l_bytes);
		return l_deserialized;
	}
	
	/// <summary>
	/// Deserializes the json.
	/// </summary>
	/// <returns>The deserialized dictionary.</returns>
	private Dictionary<object,object> _deserialize_json( string i_Text )
	{
		Dictionary<object,object>	l_deserialized	= null;
		
		// The JSON text is decoded to a Hashtable and converted into the Dictionary form that the
		// parts classes read.
		Hashtable					l_hash	= (Hashtable)RaJsonUtil.decode( i_Text, false );
		Dictionary<object,object>	l_dict	= RaObjectUtil.hashtableToDictionary( l_hash, false );
		l_deserialized	= l_dict;
		return l_deserialized;
	}
	
	protected Dictionary<object,object> _deserialize( string i_Text )
	{
		// Chooses the format from the response setting alone, apart from the request format.
		if( isResponseBinaryCompress() )
		{
			return this._deserialize_binary( i_Text );
		}else{
		
			return this._deserialize_json( i_Text );
		}
	}
	
	
	
	
	protected void _request( string i_Url, Hashtable io_Param )
	{
		// Every overload ends in _requestMain with the given URL and parameter table.
		this._request( i_Url, io_Param, null, true );
	}
	
	
	
	protected void _request( string i_Url, Hashtable io_Param, WWWForm io_BaseForm )
	{
		this._request( i_Url, io_Param, io_BaseForm, true );
	}

	protected void _request( string i_Url, Hashtable io_Param, WWWForm io_BaseForm, bool i_bCheckTOC )
	{
		this._requestMain( i_Url, io_Param, io_BaseForm );
	}
	
	protected void _requestLogin( string i_Url, Hashtable io_Param )
	{
		// Marks this instance as a login request before sending.
		this.m_bLogin	= true;
		this._request( i_Url, io_Param, null, true );
	}
	
	public void request_debug( string i_Url, Hashtable io_Param )
	{
		// Public entry that sends the same way as the two-argument _request.
		this._request( i_Url, io_Param );
	}

	/// <summary>
	/// Called only for an "ok" status, before _requestDone(true).
	/// </summary>
	protected abstract void _parseResponse( uint i_RequestID, Dictionary<object,object> i_Data );
	
	//--------------------------------------------------------------------------------------
	/*!
	 * @note	paramにパースをかける
	*/
	//--------------------------------------------------------------------------------------
	protected abstract void _parseResponseHeader( uint i_RequestID, Dictionary<object,object> i_Data );
	
	/// <summary>
	/// Called each time _requestDone(true) runs, after m_bDone is set.
	/// </summary>
	protected abstract void _isDoneFunction();
	
	public static void initializeStaticMember( bool i_bRunModeRelease, SERIALIZE_TYPE i_RequestSerializeType, SERIALIZE_TYPE i_ResponseSerializeType, string i_Host, string i_Host_Data, string i_Version, bool i_isRunMapEditor = false )
	{
		// Has to run before any request, because it sets the formats, both hosts and the version
		// that every send reads.
		mst_bRunModeRelease			= i_bRunModeRelease;
		mst_RequestSerializeType	= i_RequestSerializeType;
		mst_ResponseSerializeType	= i_ResponseSerializeType;
		
		mst_Host					= i_Host;
		mst_Host_Resource			= i_Host_Data;

        mst_Version                 = i_Version;
	}
	
	public virtual bool isDone()
	{
		// True only after a response ended in _requestDone(true); error and disconnect paths leave
		// it false.
		return this.m_bDone;
	}

	/// <summary>
	/// Starts the parameter hashtable.
	/// </summary>
	public virtual void start_ParamHashtable( Hashtable i_post_data_list )
	{
		//何もしない
	}

	public virtual NR_Base_parts getResponseBaseParts(){
		// The default has no response part; subclasses may override it.
		return null;
	}
}
