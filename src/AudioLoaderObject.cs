/*
 * Per-frame driver for two enumerators: Update steps the one set by Check, then the one set by
 * Loader; Coroutine_Stop clears only the Loader one.
 */
using UnityEngine;
using System.Collections;

public class AudioLoaderObject : MonoBehaviour
{
	private IEnumerator CacheCheck;
	private IEnumerator Loading;

	void Update()
	{
		if ( null != Loading )
		{
			Loading.MoveNext();
		}

		if (null != CacheCheck)
		{
			CacheCheck.MoveNext();
		}
	}

	public void Loader(IEnumerator up)
	{
		CacheCheck = up;
	}

	public void Check(IEnumerator ck)
	{
		Loading = ck;
	}

	public void Coroutine_Stop()
	{
		CacheCheck = null;
	}

	public void DestroySelf()
	{
		Destroy(this.gameObject);
	}
}
