/*
 * Packs an object with MsgPack, Base64-encodes the bytes and encrypts that text with RaRijndael.
 * Deserialize reverses each step in the opposite order, using the same key and IV strings.
 */
using UnityEngine;
using System;
using System.Text;
using MsgPack;

/// <summary>
/// MsgPackを使ったシリアライザ
/// </summary>
public static class ReceiptSerializeUtil {
	
	public static string Serialize<T> (T obj)
	{
		ObjectPacker op = new ObjectPacker ();
		byte[] bin = op.Pack (obj);
		return RaRijndael.Encrypt ("REPLACE_WITH_32_CHAR_KEY_0000000", "REPLACE_WITH_32_CHAR_IV_00000000",System.Convert.ToBase64String(bin));
	}
	
	public static T Deserialize<T> (string str)
	{
		ObjectPacker op = new ObjectPacker ();
		str = RaRijndael.Decrypt ("REPLACE_WITH_32_CHAR_KEY_0000000", "REPLACE_WITH_32_CHAR_IV_00000000",str);
		// Trim removes '\0' characters from both ends, which Base64 decoding would reject.
		str = str.Trim('\0');
		T obj = op.Unpack<T>(System.Convert.FromBase64String(str));
		return obj;
	}
	public static string DecodingBase64ToUTF8String (string i_str)
	{
		byte[] btByte = Convert.FromBase64String (i_str);
		return Encoding.UTF8.GetString(btByte, 0, btByte.Length);
	}
}
