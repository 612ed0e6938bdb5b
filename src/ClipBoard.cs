using UnityEngine;


public static class ClipBoard
{
    static string m_clipboardMessage;
	public static string GetClipBoardMessage()
	{
		return m_clipboardMessage;
	}

	/// <summary>
	/// Returns true once the clipboard write has been queued on the Android UI thread, not when it
	/// is done. Errors raised later on that thread are not caught here, so true does not mean the
	/// text arrived.
	/// </summary>
	public static bool InputMemoryMessage(string i_message)
	{
		if (i_message == null)
		{
			return false;
		}

		// クリップボードに入力
		bool ret;
		try
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
			AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");  
			currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(()=>  
			                                                              {  
				//スレッド  
				AndroidJavaObject clb = currentActivity.Call<AndroidJavaObject>("getSystemService", "clipboard");  
				AndroidJavaClass cd = new AndroidJavaClass("android.content.ClipData");  
				AndroidJavaObject cdata = cd.CallStatic<AndroidJavaObject>("newPlainText", "simple text", i_message);  
				clb.Call("setPrimaryClip", cdata);  
				
				//解放  
				currentActivity.Dispose();  
				jc.Dispose();  
			}  

			                                                              ));  
			
			ret = true;
		}
		catch
		{
			ret = false;
		}
		return ret;
	}



  /// <summary>
  /// Reading runs on the UI thread, so the result is only ready when i_callback is called; before
  /// then GetClipBoardMessage still returns the old value. An empty clipboard makes getPrimaryClip
  /// return null and the result an empty string.
  /// </summary>
  public static void OutputMemoryMessage(System.Action i_callback = null)
{

	
	// クリップボードから取得
	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

	string clipText = string.Empty;
	
	currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			AndroidJavaObject clb = currentActivity.Call<AndroidJavaObject>("getSystemService", "clipboard");
			AndroidJavaObject cdata = clb.Call<AndroidJavaObject>("getPrimaryClip");
			if (cdata != null)
			{
				AndroidJavaObject item = cdata.Call<AndroidJavaObject>("getItemAt", 0);
				clipText = item.Call<string>("getText");
			}
			
			currentActivity.Dispose();
			jc.Dispose();
		
			m_clipboardMessage = clipText;
			if(i_callback != null)
			{
				i_callback();
			}

		}));

}
}
