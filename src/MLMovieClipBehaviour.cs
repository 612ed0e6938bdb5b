/*
 * Extends MovieClipBehaviour with ways to load a clip either through a custom resource loader or
 * from a static cache of prototype MovieClips keyed by linkage string. Each load method clears the
 * stage, records the swf and symbol name parsed from the linkage, and sets movieClip. The cache is
 * shared by all instances and lasts until ClearMovieClipCacheAll. RegistMovieClipCache can fill it
 * ahead of time, and loadMovieClipCache fills it on first use.
 */
using UnityEngine;
using pumpkin.swf;
using pumpkin.display;
using System.Collections.Generic;

public class MLMovieClipBehaviour : MovieClipBehaviour 
{


	/// <summary>
	/// Unlike the cached variants, this builds a fresh MovieClip on every call and never reads or
	/// writes the cache.
	/// </summary>
	public MovieClip loadMovieClip(ISwfResourceLoader customLoader, string linkage)
	{

		stage.removeAllChildren();
		var uri = new SwfURI (linkage);

		swf = uri.swf;
		symbolName = uri.linkage;
		movieClip = new MovieClip (customLoader, linkage);

		return movieClip;
	}

	public class MLMovieClipInfo
	{
		public string linkage_name;
		public UniSwfCustomShaderResourceLoader custom_shader;

		public MLMovieClipInfo
		(
			string i_linkage_name,
			UniSwfCustomShaderResourceLoader i_custom_shader = null
		)
		{
			linkage_name  = i_linkage_name;
			custom_shader = i_custom_shader;
		}
	}

	/// <summary>
	/// Because the cache is static, prototypes outlive any single behaviour until
	/// ClearMovieClipCacheAll runs. Keys are the full linkage strings.
	/// </summary>
	private static Dictionary<string, MovieClip> m_mc_cache_list = new Dictionary<string, MovieClip>();

	/*
	1度ロードをしたSWFから作成したMcインスタンスをキャッシュする

	*/
	public static void ClearMovieClipCacheAll()
	{
		m_mc_cache_list.Clear();
	}

	public static void RegistMovieClipCache
	(
		List<MLMovieClipInfo> i_cache_mc_list
	)
	{
		foreach( MLMovieClipInfo info in i_cache_mc_list )
		{
			// Existing keys are skipped, so registering a linkage again never replaces its loader,
			// and duplicates within the list don't make Add throw.
			if( m_mc_cache_list.ContainsKey( info.linkage_name ) )
			{
				continue;
			}

			if( info.custom_shader != null )
			{
				m_mc_cache_list.Add
				(
					info.linkage_name,
					new MovieClip( info.custom_shader, info.linkage_name )
				);
			}
			else
			{
				m_mc_cache_list.Add
				(
					info.linkage_name,
					new MovieClip( info.linkage_name )
				);
			}
		}
	}

	public MovieClip loadMovieClipCache( string linkage)
	{
		stage.removeAllChildren();
		var uri = new SwfURI (linkage);

		swf = uri.swf;
		symbolName = uri.linkage;
		// The first call stores the new clip itself as the prototype and returns it. Later calls
		// return newInstance copies of that prototype.
		if (!m_mc_cache_list.ContainsKey (linkage))
		{
			movieClip = new MovieClip(linkage);
			m_mc_cache_list.Add(linkage, movieClip);
		}
		else
		{
			movieClip = m_mc_cache_list[linkage].newInstance();
		}

		return movieClip;
	}

	public MovieClip loadMovieClipCache( UniSwfCustomShaderResourceLoader customLoader, string linkage )
	{
		stage.removeAllChildren();
		var uri = new SwfURI (linkage);

		swf = uri.swf;
		symbolName = uri.linkage;

		// Only the first call for a linkage uses customLoader. After that, calls copy the cached
		// prototype whatever loader is passed.
		if (!m_mc_cache_list.ContainsKey (linkage))
		{
			movieClip = new MovieClip( customLoader, linkage );
			m_mc_cache_list.Add(linkage, movieClip);
		}
		else
		{
			movieClip = m_mc_cache_list[linkage].newInstance();
		}

		return movieClip;
	}

}//class MLMovieClipBehaviour
