//----------------------------------------------------------------------
// <summary>
// リソースホストからのファイル取得.
// </summary>
//----------------------------------------------------------------------

using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Fetches one file from the resource host (NRequestBase.GetAppResourceHost() + path) on the
/// given behaviour's coroutine. The callback gets the text only on success; callers that poll
/// use IsEnd/GetError/GetBytes.
/// </summary>
public class WWWGetText2
{
	private WWW				m_www;
	private bool			m_bEnd;
	private string			m_error;
	private byte[]			m_bytes;
	private string			m_text;
	private Action<string>	m_callback;

	public WWWGetText2( MonoBehaviour i_mono, string i_path, Action<string> i_callback = null )
	{
		m_callback	= i_callback;
		i_mono.StartCoroutine( _load( NRequestBase.GetAppResourceHost() + i_path ) );
	}

	private IEnumerator _load( string i_url )
	{
		m_www	= new WWW( NetErrorTest.URL( i_url ) );
		yield return m_www;

		m_error	= m_www.error;
		if( m_error == null )
		{
			m_bytes	= m_www.bytes;
			m_text	= m_www.text;
		}
		else
		{
			Debug.LogError( "WWWGetText2: " + i_url + " : " + m_error );
		}
		m_bEnd	= true;

		if( m_error == null && m_callback != null )
		{
			m_callback( m_text );
		}
	}

	public bool IsEnd()
	{
		return m_bEnd;
	}

	/// <summary>
	/// Null while loading and after a success.
	/// </summary>
	public string GetError()
	{
		return m_error;
	}

	public byte[] GetBytes()
	{
		return m_bytes;
	}
}
