/*
 * Keeps one list of prototype MovieClips, each tied to a swf path and linkage, and hands out new
 * instances of them. Create places the factory under Global.staticObjectRoot with a fixed name,
 * and GetInstance finds it again by that name. Create must therefore run first, or GetInstance
 * returns null.
 */
using UnityEngine;
using pumpkin.display;
using System.Collections.Generic;

public class MovieClipFactory : MonoBehaviour 
{
	private class MovieClipInfo 
	{
		public string path;
		public string linkage;
		public MovieClip mc;

		public MovieClipInfo( string i_path, string i_linkage, MovieClip i_mc )
		{
			path = i_path;
			linkage  = i_linkage;
			mc       = i_mc;
		}

	}//MovieClipInfo

	/// <summary>
	/// Entries are matched by swf path. Only GetMovieClipNewInstance also compares the linkage.
	/// </summary>
	private List< MovieClipInfo > m_mc_list = new List< MovieClipInfo >();

	/// <summary>
	/// Calling Create twice adds a second object with the same name, and GetInstance finds only one
	/// of them.
	/// </summary>
	public static void Create()
	{
		GameObject go = new GameObject("MovieClipFactory");
		go.transform.parent = Global.staticObjectRoot.transform;
		go.AddComponent<MovieClipFactory>();
	}

	public static MovieClipFactory GetInstance()
	{
		Transform tr = Global.staticObjectRoot.transform.FindChild("MovieClipFactory");
		if (tr == null)
		{
			return null;
		}

		return tr.gameObject.GetComponent<MovieClipFactory>();
	}

	/// <summary>
	/// Entries are matched by both swf path and linkage, so each linkage gets its own clip.
	/// </summary>
	public MovieClip GetMovieClipNewInstance(string i_swf_path, string i_linkage)
	{
		MovieClip mc = null;
		int index = m_mc_list.FindIndex
		(
			delegate( MovieClipInfo d ) { return ( d.path == i_swf_path && d.linkage == i_linkage ); }
		);
		// A miss builds and stores the prototype. Callers always receive newInstance copies, never
		// the stored clip.
		if( index < 0 )
		{
			mc = new MovieClip (i_swf_path, i_linkage);
			m_mc_list.Add( new MovieClipInfo( i_swf_path, i_linkage, mc ) );
		}
		else
		{
			mc = m_mc_list[ index ].mc;
		}

		return mc.newInstance();
	}

	public void Regist( string i_swf_path, string i_linkage )
	{
		MovieClip mc = null;
		// Matching on path alone means a second linkage from an already registered swf is ignored,
		// e.g. Regist("a", "x") then Regist("a", "y") keeps only x.
		int index = m_mc_list.FindIndex
		(
			delegate( MovieClipInfo d ) { return ( d.path == i_swf_path ); }
		);
		if( index < 0 )
		{
			mc = new MovieClip (i_swf_path, i_linkage);
			m_mc_list.Add( new MovieClipInfo( i_swf_path, i_linkage, mc ) );
		}		
	}

	public void Delete( MovieClip i_mc )
	{
		// Removes only the first entry whose path equals the clip's swf, even if
		// GetMovieClipNewInstance stored several linkages from that swf.
		int index = m_mc_list.FindIndex
		(
			delegate( MovieClipInfo d ) { return ( d.path == i_mc.swfUri.swf ); }
		);
		if( index  >= 0 )
		{
			m_mc_list.RemoveAt( index );
		}
	}

	public void Delete( string i_swf_path )
	{
		// Like the MovieClip overload, this removes at most one entry per call.
		int index = m_mc_list.FindIndex
		(
			delegate( MovieClipInfo d ) { return ( d.path == i_swf_path ); }
		);
		if( index  >= 0 )
		{
			m_mc_list.RemoveAt( index );
		}
	}

	public void DeleteAll()
	{
		m_mc_list.Clear();
	}

}//MovieClipFactory 
