/**
 *	@file	RaHttpRequestManagerBase.cs
 *	@brief	HTTPリクエスト管理の基底.
 */

using UnityEngine;
using System.Collections.Generic;

/*! HTTPリクエスト管理の基底.
 * Requests are sent as soon as they are added and polled once a frame by a hidden updater
 * object; a failed one is sent again until its retries run out, then _onResult reports it.
 */
public abstract class RaHttpRequestManagerBase
{
	/*! 無効なリクエストID.*/
	public const uint	REQUEST_ID_INVALID	= 0;
	/*! 最大リトライ回数.*/
	public const int	RETRY_COUNT_MAX		= 3;
	/*! タイムアウト(秒).*/
	public const float	TIMEOUT_SEC			= 30.0f;

	/*! リクエストパラメータの基底.*/
	public abstract class RequestParamBase
	{
		/// <summary>
		/// Taken from the static counter in _setupRequestParam, so it is unique across every
		/// manager until the counter wraps, and never REQUEST_ID_INVALID.
		/// </summary>
		public uint			id{ get; set; }
		public string		url{ get; set; }
		public WWWForm		wwwForm{ get; set; }
		public int			retryCount{ get; set; }		//!< 残りリトライ回数.
		public bool			useTimeout{ get; set; }
		/// <summary>
		/// Set from realtimeSinceStartup at each send, so every retry gets a fresh TIMEOUT_SEC
		/// window.
		/// </summary>
		public float		startTime{ get; set; }

		/// <summary>
		/// Called once the request has left m_Requests and was not started again: from
		/// AllRequestCancel, or from _update after the callbacks.
		/// </summary>
		public virtual void destroy()
		{
		}

		public abstract void send();
		public abstract bool isDone();
		public abstract bool isError();
		/// <summary>
		/// Runs before every resend, so send() starts a new transfer rather than reusing the
		/// finished one.
		/// </summary>
		public abstract void resetWWW();
	}

	/*! 毎フレームの監視役.*/
	internal class Updater : MonoBehaviour
	{
		public RaHttpRequestManagerBase	owner;

		void Update()
		{
			if( owner != null )
			{
				owner._update();
			}
		}
	}

	/// <summary>
	/// Static, so it is shared by all subclasses and instances; numbering starts at 1.
	/// </summary>
	private static uint				mst_NextID	= REQUEST_ID_INVALID + 1;
	private List<RequestParamBase>	m_Requests	= new List<RequestParamBase>();
	private Updater					m_Updater;

	//---------------------------------------------------------
	/*! リザルト.*/
	protected abstract void	_onResult( bool i_bSuccess, RequestParamBase i_Param );

	//---------------------------------------------------------
	/*! リクエスト登録.*/
	protected uint _setupRequestParam( RequestParamBase i_Param, string i_Url, WWWForm i_Form, bool i_bUseTimeout, int i_RetryCount )
	{
		i_Param.id			= mst_NextID++;
		// After wrapping past uint.MaxValue the counter reads 0; it is bumped to 1 so no request
		// ever gets the invalid id.
		if( mst_NextID == REQUEST_ID_INVALID )
		{
			mst_NextID++;
		}
		i_Param.url			= i_Url;
		i_Param.wwwForm		= i_Form;
		i_Param.useTimeout	= i_bUseTimeout;
		return this._start( i_Param, i_RetryCount );
	}

	/*! 同じパラメータで再リクエスト(IDはそのまま).*/
	protected uint _retryRequestParam( RequestParamBase i_Param, int i_RetryCount )
	{
		i_Param.resetWWW();
		return this._start( i_Param, i_RetryCount );
	}

	private uint _start( RequestParamBase i_Param, int i_RetryCount )
	{
		this._ensureUpdater();
		i_Param.retryCount	= i_RetryCount;
		i_Param.startTime	= Time.realtimeSinceStartup;
		// A param already listed, for example one handed back for a retry, is not added a second
		// time.
		if( !this.m_Requests.Contains( i_Param ) )
		{
			this.m_Requests.Add( i_Param );
		}
		i_Param.send();
		return i_Param.id;
	}

	/*! 全リクエストの破棄(コールバックなし).*/
	public void AllRequestCancel()
	{
		foreach( RequestParamBase l_Param in this.m_Requests )
		{
			l_Param.destroy();
		}
		this.m_Requests.Clear();
	}

	private void _ensureUpdater()
	{
		if( this.m_Updater != null )
		{
			return;
		}
		GameObject l_go	= new GameObject( this.GetType().Name );
		// Created on the first request and kept across scene loads, so polling continues after a
		// scene change.
		Object.DontDestroyOnLoad( l_go );
		this.m_Updater			= l_go.AddComponent<Updater>();
		this.m_Updater.owner	= this;
	}

	internal void _update()
	{
		// Callbacks may add requests, so the finished ones are collected first.
		List<RequestParamBase>	l_Finished	= null;
		// The loop iterates over a copy, because Remove and the callbacks change m_Requests while
		// it runs.
		foreach( RequestParamBase l_Param in this.m_Requests.ToArray() )
		{
			// For example, a request sent at 10.0 s is timed out at 40.1 s, since 30.1 > 30; it
			// then counts as failed even if it is not done.
			bool	l_bTimeout	= l_Param.useTimeout && ( Time.realtimeSinceStartup - l_Param.startTime ) > TIMEOUT_SEC;
			if( !l_Param.isDone() && !l_bTimeout )
			{
				continue;
			}
			if( l_bTimeout || l_Param.isError() )
			{
				// With retryCount 3, a request is sent up to four times before it is reported as
				// failed.
				if( l_Param.retryCount > 0 )
				{
					l_Param.retryCount--;
					l_Param.resetWWW();
					l_Param.startTime	= Time.realtimeSinceStartup;
					l_Param.send();
					continue;
				}
				// The request is removed before the callback runs, so the callback can add it
				// again.
				this.m_Requests.Remove( l_Param );
				this._onResult( false, l_Param );
			}
			else
			{
				this.m_Requests.Remove( l_Param );
				this._onResult( true, l_Param );
			}
			if( l_Finished == null )
			{
				l_Finished	= new List<RequestParamBase>();
			}
			l_Finished.Add( l_Param );
		}
		if( l_Finished != null )
		{
			foreach( RequestParamBase l_Param in l_Finished )
			{
				// A param handed back through addRequest(object) in its callback is running again.
				if( !this.m_Requests.Contains( l_Param ) )
				{
					l_Param.destroy();
				}
			}
		}
	}
}
