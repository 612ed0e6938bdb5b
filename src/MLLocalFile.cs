/*
 * Stores objects as files under Unity's persistent data path, either as XML through XmlSerializer
 * or as MessagePack bytes, depending on one static format setting shared by every instance. Save
 * and Load read that setting each time they are called, so SetFileFormat must run before them. Any
 * value other than XML, including the default UNKNOWN, selects MessagePack.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using UnityEngine;

public class MLLocalFile
{
	public enum FORMAT
	{
		UNKNOWN,
		XML,
		MSGPACK,
	};
	
	private static FORMAT mst_format	= FORMAT.UNKNOWN;


	public MLLocalFile()
	{
	}


	public static void SetFileFormat( FORMAT i_format )
	{
		mst_format = i_format;

		if( mst_format == FORMAT.XML )
		{
		}
	}
	
	public void Save(string fname, System.Object i_data )
	{
		if( mst_format == FORMAT.XML )
		{
			_SaveXml( fname, i_data );
		}
		else
		{
			_SaveMsg( fname, i_data );
		}
		

	}
	
	public T Load<T>(string fname) where T : class
	{
		T rc;
		// XML paths carry an "_xml" suffix, so a file saved in one format is not found after
		// switching to the other, and Load returns null.
		if( mst_format == FORMAT.XML )
		{
			rc = _LoadXml<T>( fname );
		}
		else
		{
			rc = _LoadMsg<T>( fname );
		}

		return rc;
	}
	
	
//////////////////

	private void _SaveXml( string fname, System.Object i_data )
	{
		Type type = i_data.GetType();
		XmlSerializer serializer	= new XmlSerializer( type );
		
		System.Text.UTF8Encoding utfEnc1;
		// The false argument leaves out the UTF-8 byte order mark, and the reader uses the same
		// encoding.
		utfEnc1 = new UTF8Encoding( false );

		string path		= Application.persistentDataPath + "/" + fname + "_xml";
		using( StreamWriter writer = new StreamWriter( path, false, utfEnc1 ) )
		{
			serializer.Serialize( writer, i_data );
			writer.Close();
		}
	}
	
	private T _LoadXml<T>( string fname ) where T : class
	{
		T rc;
		
		try
		{
			Type type 					= typeof(T);
			XmlSerializer serializer	= new XmlSerializer( type );
			System.Text.UTF8Encoding utfEnc1;
			utfEnc1 = new UTF8Encoding( false );
			string path					= Application.persistentDataPath + "/" + fname + "_xml";
			
			using ( StreamReader reader = new StreamReader( path, utfEnc1 ) )
			{
				rc	= (T)serializer.Deserialize(reader);
			}
		}
		catch
		{
			// Any failure, such as a missing file or malformed XML, gives null instead of
			// throwing.
			return null;
		}
		
		return rc;
	}
	
	 
//////////////////

	private void _SaveMsg( string fname, System.Object i_data )
	{
		string path					= Application.persistentDataPath + "/" + fname;
		MsgPack.ObjectPacker packer	= new MsgPack.ObjectPacker();
		byte [] bytes				= packer.Pack( i_data );
		File.WriteAllBytes( path, bytes );
	}

	private T _LoadMsg<T>( string fname ) where T : class
	{
		try
		{
			string path				= Application.persistentDataPath + "/" + fname;
			// A missing file returns null here, and other read or unpack errors reach the catch
			// below.
			if( File.Exists( path ) == false )
			{
				return null;
			}
			byte [] bytes			= File.ReadAllBytes( path );
			
			MsgPack.ObjectPacker packer	= new MsgPack.ObjectPacker();
			return packer.Unpack<T>( bytes );
		}
		catch
		{
			return null;
		}
	}

}
