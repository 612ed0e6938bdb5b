/*
 * Wraps a child CriManaPlayer. Init sets the movie's local path through MovieDownloader and stores
 * the end callback. Update polls for PlayEnd. A natural end and Finish both invoke the callback,
 * clear MoviePlayerController's static reference and destroy this object. A click goes to the
 * click callback if one is set; otherwise it finishes the movie only when ClickFnish is true.
 */
using UnityEngine;
using System;

public class MLMoviePlayer : MonoBehaviour
{
	public enum MovieName : int
	{
		MetalSagaPv
	}

	private CriManaPlayer mp;
	private System.Action collback;

	void Start () {}

	void Update ()
	{
		// Polling is used here, so the end is detected one frame after the status changes.
		if(null != mp && mp.status.Equals( CriManaPlayer.Status.PlayEnd ) )
		{
			if(null != collback) collback();
			MoviePlayerController.Destroy();
			Destroy(gameObject);
		}

		if (Input.GetMouseButtonDown(0))
		{
			OnClick();
		}
	}

	public void OnClick()
	{
		if ( null != clickCallBack ) {
			clickCallBack();
			return;
		}

		if ( ClickFnish ) {
			Finish();
		}
	}

	public void Init(int movieCode, System.Action in_collback, float volume, System.Action i_clickCallBack = null )
	{
		clickCallBack = i_clickCallBack;

		mp = GetComponentInChildren<CriManaPlayer>();
		// The code is cast to MovieName and its name is used: for example, 0 gives "MetalSagaPv",
		// which becomes the local path ending in ".usm".
		mp.moviePath = MovieDownloader.Instance.GetMoviewPath( ((MovieName)movieCode).ToString(), true );
		mp.volume = volume;
		collback = in_collback;
	}

	public void Horizontal()
	{
		Transform ope = transform.GetChild(0);
		ope.localRotation = new Quaternion(0.5f, 0.5f, 0.5f, 0.5f);
		ope.localScale *= 1.5f;
	}

	private System.Action clickCallBack;
	/// <summary>
	/// When this is false and there is no click callback, clicks do nothing.
	/// </summary>
	private bool ClickFnish = true;
	public void SetClickFinish( bool flg = true )
	{
		ClickFnish = flg;
	}

	public void Finish()
	{
		if (null != mp)
		{
			mp.Stop();
		}

		if(null != collback) collback();
		MoviePlayerController.Destroy();
		Destroy(gameObject);
	}

	public void Pause( bool i_Bool )
	{
		mp.Pause( i_Bool );
	}

	public bool IsPause() {
		return mp.IsPaused();
	}
}
