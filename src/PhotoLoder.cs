/*
 * Downloads player character thumbnails one at a time through a lazily created singleton.
 * RequestPhoto queues an option, and the first request creates a PhotoLoderObject whose Update
 * steps the _RequestPhoto coroutine. flg tells that coroutine to dequeue the next entry and send
 * its HTTP request. Each response becomes a texture, or the blank icon on failure or empty text,
 * and is handed to that entry's callback. When the queue is empty after a response, the helper
 * object is destroyed and the next request creates a new one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PhotoLoder
{
	static PhotoLoder instace;

	public static Texture2D dummuy;
	static public Texture2D Dummuy {
		get {
			if (null == dummuy) {
				// Blank icon, loaded on first use and then cached.
				dummuy = Resources.Load<Texture2D>("Data/Image/TankImage/iconBlank");
			}
			return dummuy;
		}
	}

	PhotoLoderObject	loderObj;
	PhotoLoder() {}

	public static PhotoLoder Instance {
		get {
			if (instace == null) {
				instace = new PhotoLoder();
			}
			return instace;
		}
	}

	AppHttpRequestManagerUniWeb manager = AppHttpRequestManagerUniWeb.getInstance();
	Dictionary<string, int> retryCodes = new Dictionary<string,int>();
	string basePath = string.Empty;
	string SERVAR_PATH = "thumbnail/";
	int RETRY_RIMIT = 3;
	WWWForm _WWWForm = null;

	System.Action<Texture2D> loadCollback = null;
	Dictionary<string, string> errorCodeList = null;
	int	s_count = 0;

	bool flg = false;
	Queue<PhotoLoaderOption> queue;
	PhotoLoaderOption	nowQ;
	bool				nowLoading;
	public void RequestPhoto(long playerId, long charactarId, System.Action<Texture2D> collback) 
	{
		_RequestPhoto(new PhotoLoaderOption(playerId, charactarId, collback));
	}

	void _RequestPhoto(PhotoLoaderOption loadData) 
	{
		if (string.IsNullOrEmpty(basePath)) {
			basePath = MLDebugHost.APP_HOST + SERVAR_PATH;
		}

		if (null == queue) {
			queue = new Queue<PhotoLoaderOption>();
		}
		// flg starts the next download only when the queue was empty and nothing is loading;
		// otherwise the running chain picks up the new entry.
		if (0 >= queue.Count && !nowLoading) {
			flg = true;
		}
		queue.Enqueue(loadData);

		// loderObj is cleared when a chain ends, so a later request builds a new helper and a new
		// coroutine.
		if (null == loderObj) {
			GameObject res = Resources.Load<GameObject>("Prefabs/0300_Party/PhotoLoderObject");
			GameObject o = (GameObject)GameObject.Instantiate(res);
			loderObj = o.GetComponent<PhotoLoderObject>();
			loderObj.SetEnumer(_RequestPhoto());
		}
	}
	
	IEnumerator _RequestPhoto () 
	{
		while (true) {
			if (flg) {
				// Only one request is in flight at a time: flg is cleared before sending and is
				// set again only from the response callback.
				nowQ	= queue.Dequeue();
				flg		= false;
				nowLoading = true;
				string url = GetImagePath(nowQ.userId, nowQ.charactarId);
				HttpRequest(url, (i_bSuccess, i_RequestID, i_Response, i_RequestParam) => {
					string label = this.GetType().Name;
					// On failure nowQ's callback receives the blank icon and the chain continues.
					if (!i_bSuccess || i_Response == null)
					{
						if (null == errorCodeList)
						{
							errorCodeList = new Dictionary<string, string>();
						}
					}
					Texture2D image = null;
					string imageData = (!i_bSuccess || i_Response == null) ? null : i_Response.Text;
					if (string.IsNullOrEmpty(imageData)) {
						image = PhotoLoder.Dummuy;
					}else {
						// Non-empty response text is converted to a texture by StringToTexture.
						image = AvatarDataUtil.Instance.StringToTexture(imageData);
					}

					nowQ.collback(image);
					nowLoading = false;
					// With the queue empty the helper is destroyed, so the coroutine is no longer
					// stepped.
					if (0 >= queue.Count) {
						if (loderObj != null) {
							loderObj.Destroy();
							loderObj = null;
						}
						flg = false;
					}else {
						flg = true;
					}
				});
			}
			yield return null;
		}
	}

	string GetImagePath(long url, long fileName)
	{
		// The URL is host, thumbnail folder, user id, then character id, as in host +
		// "thumbnail/12/34" for user 12 and character 34.
		return MLDebugHost.APP_HOST + SERVAR_PATH + url +"/"+ fileName;
	}

	void HttpRequest(string url, AppHttpRequestManagerUniWeb.callbackLoaded collback)
	{
		if (_WWWForm == null)
		{
			_WWWForm = new WWWForm();
		}
		// One empty form object is reused for every request.
		manager.addRequest(collback, false, url, _WWWForm, 3, false);
	}
}

public class PhotoLoaderOption
{
	public long userId;
	public long charactarId;
	public System.Action<Texture2D> collback;

	public PhotoLoaderOption (long inUserId, long inCharactarId, System.Action<Texture2D> inCollback)
	{
		userId		=inUserId		;
		charactarId	=inCharactarId	;
		collback	=inCollback		;
	}
}
