/*
 * Encrypts byte arrays with AES-128 in CBC mode using a key made from a password, and wraps byte
 * arrays in single-entry zip archives that can also be password protected. Encode writes a 16-byte
 * random IV, then the input length as 4 bytes from BitConverter, then the ciphertext; Decode reads
 * the IV back from the first 16 bytes and decrypts from offset 20. EncodeWithCompress encrypts and
 * then zips, so DecodeWithCompress must unzip first and then decrypt, using the same password for
 * both steps.
 */
using UnityEngine;
using System.Linq;
using System.Security.Cryptography;
using System.IO;
using System;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;


public static class MLCryption
{

	/// <summary>
	/// The salt is appended to every password before key bytes are taken, so changing it makes all
	/// earlier output undecodable.
	/// </summary>
	private static string keySalt = "KEY_SALT_PLACEHOLDER";

	public static byte[] Compress(byte[] data,string password = null)
	{
		MemoryStream outputStream  = new MemoryStream();
		// With a null password the entry is written without zip encryption.
		ZipOutputStream zipStream = new ZipOutputStream(outputStream);
		zipStream.Password = password;
		zipStream.SetLevel(3); // Compressing Level (0 - 9)
		var newEntry = new ZipEntry("hoge");
		newEntry.DateTime = DateTime.Now;
		zipStream.PutNextEntry(newEntry);
		StreamUtils.Copy(new MemoryStream(data), zipStream, new byte[4096]);
		zipStream.CloseEntry();
		// Close writes the archive's closing records; clearing IsStreamOwner leaves outputStream
		// open, and Close must run before ToArray so those records are in the result.
		zipStream.IsStreamOwner = false;
		zipStream.Close();
		return outputStream.ToArray();
	}	

	public static byte[] Decompress(byte[] data,string password = null)
	{
		var zipstream = new ZipInputStream(new MemoryStream(data));
		zipstream.Password = password;
		// Only the first entry is read; an archive with no entries makes GetNextEntry return null
		// and the Name access throw.
		var entry = zipstream.GetNextEntry();		
		var filename = entry.Name;
		MemoryStream outputStream = new MemoryStream();
		StreamUtils.Copy(zipstream, outputStream , new byte[4096]);
		zipstream.IsStreamOwner = false;
		zipstream.Close();
		return outputStream.ToArray();
	}	

	
	/// <summary>
	/// Takes the UTF-8 bytes of password plus salt, truncated or zero-padded to 16: a 10-byte
	/// result leaves bytes 10 to 15 zero, and a 40-byte result keeps only its first 16 bytes.
	/// </summary>
	private static byte[] CreateKey(string password){
		var pass = System.Text.Encoding.UTF8.GetBytes(password + keySalt);
		var io_pass = new byte[16];
		// バイト列をクリアしておく
		Array.Clear(io_pass, 0, 16);
		Array.Copy(pass, io_pass, Math.Min(16, pass.Length));
		return io_pass;
	}
	
	private static byte[] CreateIV(string password,byte[] init){
		return init;
	}
	
	public static byte[] Encode(byte[] data,string ipassword){
		var io_pass = CreateKey(ipassword);
		byte[] io_iv;
		{
			// A fresh nonzero random IV on each call makes equal inputs encrypt differently; the
			// IV is stored in the output so Decode can recover it.
			var random_iv = new byte[16];
			RNGCryptoServiceProvider rnd = new RNGCryptoServiceProvider();
			rnd.GetNonZeroBytes(random_iv);
			io_iv = CreateIV(ipassword,random_iv);
		}
		
		var crypt_rinja = new RijndaelManaged();
		crypt_rinja.BlockSize = 128;
		crypt_rinja.KeySize = 128;
		crypt_rinja.Mode = CipherMode.CBC;
		crypt_rinja.Padding = PaddingMode.PKCS7;
		crypt_rinja.Key = io_pass;
		Console.WriteLine(crypt_rinja.Key);
		crypt_rinja.IV = io_iv;
		// 暗号化情報の取得
		ICryptoTransform crypt_enc = crypt_rinja.CreateEncryptor();
		// PKCS7 always adds padding, so the length rounds up to the next multiple of 16: 20 bytes
		// become 32, and 32 bytes become 48.
		byte[] data_crypted = crypt_enc.TransformFinalBlock(data, 0, data.Length);
		
		// saltIVを先頭に付ける
		// 先頭に元データのサイズを記入
		MemoryStream buffer = new MemoryStream();
		buffer.Write(io_iv,0,16);
		// For a 20-byte input the whole output is 16 + 4 + 32 = 52 bytes.
		var intbinary = BitConverter.GetBytes(data.Length);
		buffer.Write(intbinary,0,intbinary.Length);
		buffer.Write(data_crypted, 0, data_crypted.Length);
		return buffer.ToArray();
	}
	
	public static byte[] Decode(byte[] data,string ipassword){
		var io_pass = CreateKey(ipassword);
		var io_iv = new byte[16];
		// Expects at least 20 header bytes followed by ciphertext whose length is a multiple of
		// 16, made with the same password.
		Array.Copy(data,io_iv,16);
		io_iv = CreateIV(ipassword,io_iv);
		int origSize = System.BitConverter.ToInt32(data, 16);
		
		var __crypt_rinja = new RijndaelManaged();
		__crypt_rinja.BlockSize = 128;
		__crypt_rinja.KeySize = 128;
		__crypt_rinja.Mode = CipherMode.CBC;
		__crypt_rinja.Padding = PaddingMode.PKCS7;
		__crypt_rinja.Key = io_pass;
		__crypt_rinja.IV = io_iv;
		ICryptoTransform __crypt_dec = __crypt_rinja.CreateDecryptor();
		// Decryption starts after the IV and length fields, and removing the PKCS7 padding
		// restores the original length.
		return __crypt_dec.TransformFinalBlock(data,(16+4),data.Length - (16+4));
	}
	
	public static byte[] EncodeWithCompress(byte[] data,string password){
		var io_abData = Encode(data,password);
		return Compress(io_abData,password);
	}
	public static byte[] DecodeWithCompress(byte[] data,string password){
		var io_abDecompData = Decompress(data,password);
		return Decode(io_abDecompData,password);
	}
}
