/*
 * Gathers application, device, graphics, screen and user details into nested Hashtables, adds the
 * caller's report text and previous scene name, and sends the result to the server. The table is
 * first encoded to JSON and converted to UTF-8 bytes. The bytes are passed through
 * MLCryption.Encode with a key from AppUtility.Sha1Sum of a fixed string, then Base64-encoded. The
 * result is handed to NReq_system_cr.start with a null second argument.
 */
using System.Collections;
using System.Text;

public class CrashReport
{
	public static void send(string i_report, string i_previous_scene)
	{
		// data is the top-level table. data_sub holds one group at a time and is replaced with a
		// new Hashtable after each group is added. This is needed because data keeps a reference
		// to the group, so reusing data_sub would merge the groups into one table.
		Hashtable data		= new Hashtable();
		Hashtable data_sub	= new Hashtable();

		// Hashtable.Add throws on a duplicate key, so each key within a group must stay unique;
		// values may be null.
		data_sub.Add( "unityVersion", UnityEngine.Application.unityVersion );
		data_sub.Add( "systemLanguage",	UnityEngine.Application.systemLanguage.ToString() );
		data_sub.Add( "targetFrameRate", UnityEngine.Application.targetFrameRate );
		data_sub.Add( "dataPath", UnityEngine.Application.dataPath );
		data_sub.Add( "persistentDataPath", UnityEngine.Application.persistentDataPath );
		data_sub.Add( "temporaryCachePath", UnityEngine.Application.temporaryCachePath );
		data_sub.Add( "streamingAssetsPath", UnityEngine.Application.streamingAssetsPath );
		data_sub.Add( "levelCount", UnityEngine.Application.levelCount );
		data_sub.Add( "loadedLevel", UnityEngine.Application.loadedLevel );
		data_sub.Add( "loadedLevelName", UnityEngine.Application.loadedLevelName );
		data_sub.Add( "srcValue", UnityEngine.Application.srcValue );
		data_sub.Add( "appVersion", SysDef.GetVersion() );
		data.Add( "Application", data_sub );

		data_sub = new Hashtable();
		data_sub.Add( "deviceName", UnityEngine.SystemInfo.deviceName );
		data_sub.Add( "deviceModel", UnityEngine.SystemInfo.deviceModel );
		data_sub.Add( "deviceUniqueIdentifier", UnityEngine.SystemInfo.deviceUniqueIdentifier );
		data_sub.Add( "operatingSystem", UnityEngine.SystemInfo.operatingSystem );
		data_sub.Add( "systemMemorySize", UnityEngine.SystemInfo.systemMemorySize );
		data_sub.Add( "processorCount", UnityEngine.SystemInfo.processorCount );
		data_sub.Add( "processorType", UnityEngine.SystemInfo.processorType );
		data.Add( "SystemInfo", data_sub );
		
		data_sub = new Hashtable();
		data_sub.Add( "graphicsDeviceID", UnityEngine.SystemInfo.graphicsDeviceID );
		data_sub.Add( "graphicsDeviceName", UnityEngine.SystemInfo.graphicsDeviceName );
		data_sub.Add( "graphicsDeviceVendor", UnityEngine.SystemInfo.graphicsDeviceVendor );
		data_sub.Add( "graphicsDeviceVendorID", UnityEngine.SystemInfo.graphicsDeviceVendorID );
		data_sub.Add( "graphicsDeviceVersion", UnityEngine.SystemInfo.graphicsDeviceVersion );
		data_sub.Add( "graphicsMemorySize", UnityEngine.SystemInfo.graphicsMemorySize );
		data_sub.Add( "graphicsPixelFillrate", UnityEngine.SystemInfo.graphicsPixelFillrate );
		data_sub.Add( "graphicsShaderLevel", UnityEngine.SystemInfo.graphicsShaderLevel );
		data_sub.Add( "maxTextureSize", UnityEngine.SystemInfo.maxTextureSize );
		data_sub.Add( "supportedRenderTargetCount", UnityEngine.SystemInfo.supportedRenderTargetCount );
		data_sub.Add( "supports3DTextures", UnityEngine.SystemInfo.supports3DTextures );
		data_sub.Add( "supportsAccelerometer", UnityEngine.SystemInfo.supportsAccelerometer );
		data_sub.Add( "supportsComputeShaders", UnityEngine.SystemInfo.supportsComputeShaders );
		data_sub.Add( "supportsGyroscope", UnityEngine.SystemInfo.supportsGyroscope );
		data_sub.Add( "supportsImageEffects", UnityEngine.SystemInfo.supportsImageEffects );
		data_sub.Add( "supportsInstancing", UnityEngine.SystemInfo.supportsInstancing );
		data_sub.Add( "supportsLocationService", UnityEngine.SystemInfo.supportsLocationService );
		data_sub.Add( "supportsRenderTextures", UnityEngine.SystemInfo.supportsRenderTextures );
		data_sub.Add( "supportsRenderToCubemap", UnityEngine.SystemInfo.supportsRenderToCubemap );
		data_sub.Add( "supportsShadows", UnityEngine.SystemInfo.supportsShadows );
		data_sub.Add( "supportsSparseTextures", UnityEngine.SystemInfo.supportsSparseTextures );
		data_sub.Add( "supportsStencil", UnityEngine.SystemInfo.supportsStencil );
		data_sub.Add( "supportsVertexPrograms", UnityEngine.SystemInfo.supportsVertexPrograms );
		data_sub.Add( "supportsVibration", UnityEngine.SystemInfo.supportsVibration );
		data.Add( "GraphicsInfo", data_sub );
		
		data_sub = new Hashtable();
		data_sub.Add( "width", UnityEngine.Screen.width );
		data_sub.Add( "height", UnityEngine.Screen.height );
		// The float dpi is truncated, so 326.7 becomes 326.
		data_sub.Add( "dpi", (int)UnityEngine.Screen.dpi );		// AndroidでINT型へキャストして問題ないか
		data.Add( "Screen", data_sub);
		
		data_sub = new Hashtable();
		// The player and device IDs come from TitleScene and Global.param, so Global.param must
		// already be set, as Global.Initialize does.
		data_sub.Add( "playerID", TitleScene.GetPlayerId() );
		data_sub.Add( "deviceID", Global.param.GetDeviceId() );
		data.Add( "UserData", data_sub );

		// The report text and the previous scene name are added as given at the top level, beside
		// the five groups.
		data.Add( "Report", i_report );
		data.Add( "PreviousScene", i_previous_scene );
		
		string data_json	= RaJsonUtil.encode( data );
		// The key is recomputed on each call. This Base64 string is the whole payload passed to
		// the request.
		string send_key		= System.Convert.ToBase64String( MLCryption.Encode( Encoding.UTF8.GetBytes( data_json ), AppUtility.Sha1Sum("REPORT_PASSWORD_PLACEHOLDER") ) );
		
		NReq_system_cr request	= new NReq_system_cr();
		request.start(send_key, null);
	}
}
