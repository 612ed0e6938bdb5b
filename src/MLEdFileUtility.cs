/*
 * Path-string helpers for Unity editor asset paths, plus a memoized shader lookup. The path
 * helpers split on '/', so they expect forward-slash paths. FindAllFiles walks a directory tree
 * recursively and collects full paths whose extension matches case-insensitively. MLShaderUtil
 * keeps Shader.Find hits in a static dictionary.
 */
using UnityEngine;
using UnityEditor;
using System;
using System.IO;
using System.Collections.Generic;

public static class MLEdFileUtility
{
	static bool ContainsStringList( string i_check_str , string[] i_search_str_list )
	{
		foreach( string item in i_search_str_list )
		{
			if( i_check_str.Contains( item ) )
			{
				return true;
			}
		}
		return false;
	}
	// アプリケーション上のパスから、アセットフォルダ以下のパスを抜き出す
	public static string GetAssetPathByAppPath( string i_app_path )
	{
		// Keeps everything from the first "Assets" onward, e.g. "/proj/Assets/a.png" gives
		// "Assets/a.png"; without "Assets" IndexOf returns -1 and Substring throws.
		int findIndex = i_app_path.IndexOf( "Assets" );
		return i_app_path.Substring( findIndex );
	}
	//-- 引数のファイルパスから拡張子をとりだす
	public static string[] GetFileNameExtFromAssetsPath( string i_assets_path )
	{
		string[] path_array = i_assets_path.Split('/');
		// Splits the last segment at every dot, so "Assets/x/a.b.png" gives {"a","b","png"}.
		string[] name_array = path_array[ path_array.Length - 1 ].Split('.');
		
		return name_array;
	}
	
	//-- 引数のファイルパスからパスだけを抜き出す
	public static string GetFolderPathFromAssetsPath( string i_assets_path )
	{
		string[] path_array = i_assets_path.Split('/');
		string[] name_array = path_array[ path_array.Length - 1 ].Split('.');
		
		// Keeps the trailing slash: "Assets/x/a.png" gives "Assets/x/".
		int path_length = i_assets_path.Length - path_array[ path_array.Length - 1 ].Length;
		return i_assets_path.Substring( 0 , path_length );
	}
	
	//-- 引数のディレクトリの中にあるファイル取得
	public static List<string> FindAllFiles( string path , string extention )
	{
		List<string> res = new List<string>();
		// Declared null first so the lambda can call itself recursively.
		Action<string> findall = null;
		findall = new Action<string>(( p ) =>
		{
			DirectoryInfo d = new DirectoryInfo( p );
			foreach (var pa in d.GetFiles() )
			{
				// FileInfo.Extension includes the dot, so the argument must too, e.g. ".png".
				if ( pa.Extension.ToLower() == extention.ToLower() )
				{
					res.Add( pa.FullName );
				}
			}
			
			foreach (var pa in d.GetDirectories() )
			{
				findall( pa.FullName );
			}
		});
		
		var ppp = new DirectoryInfo( path );
		findall( ppp.FullName );
		
		return res;
	}
	public static string GetSubPathByAssetPath( string i_asset_path )
	{
		string rootPath = "Assets/";
		// Assumes an "Assets/" prefix: "Assets/x/y/a.png" gives "x/y/".
		string path = i_asset_path.Substring( rootPath.Length );
		
		string[] result = path.Split('/');
		
		return path.Substring( 0 , path.Length - result[ result.Length - 1 ].Length );
	}
}

public class MLShaderUtil
{
    static Dictionary<string , Shader> m_shader_list = new Dictionary<string , Shader>();
    public static Shader Find( string i_shader_name )
    {
        Shader result = null;
        
        if( !m_shader_list.ContainsKey( i_shader_name ) )
        {
            result = Shader.Find( i_shader_name );
            
            // Only found shaders are cached, so a missing name is searched again on every call.
            if( result != null )
                m_shader_list.Add( i_shader_name , result );
        }
        else
        {
            result = m_shader_list[ i_shader_name ];
        }
        
        return result;
    }
}
