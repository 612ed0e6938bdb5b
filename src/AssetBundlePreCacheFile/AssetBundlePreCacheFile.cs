/*
 * Holds directory lists sorted into high, normal and low groups in the static G_PreCacheDirs, and
 * moves them to and from a file. Saving flattens the groups into one string list with [HIGH],
 * [NORMAL] and [LOW] marker lines, binary-serializes it, then compresses and encrypts it with
 * MLCryption. Loading reverses those steps, and StringListBinder limits which types
 * deserialization may bind. The marker order matters, because the parser closes each group when it
 * meets the next marker.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace AssetBundlePreCacheFile
{
	[System.Serializable]
	public class PreCacheDirs
	{
		public	string[]	dirs_high;
		public	string[]	dirs_normal;
		public	string[]	dirs_low;
	}

	public class PreCache
	{
		public static PreCacheDirs G_PreCacheDirs;

		public static void LoadPreCacheData(string bincrpFile)
		{
			byte[] enc_data = File.ReadAllBytes(bincrpFile);
			byte[] data = MLCryption.DecodeWithCompress(enc_data, "PRECACHE_KEY_PLACEHOLDER");
			using (MemoryStream st = new MemoryStream(data))
			{
				BinaryFormatter bf = new BinaryFormatter ();
				bf.Binder = new StringListBinder();
				List<string> l = (List<string>)bf.Deserialize (st);
				// Replaces G_PreCacheDirs outright; errors from reading, decoding or parsing reach
				// the caller, since nothing here catches them.
				G_PreCacheDirs = Conv(l);
			}
		}
		
		public static void SavePreCacheData(string bincrpFile)
		{
			byte[] data;
			using (MemoryStream st = new MemoryStream())
			{
				BinaryFormatter bf = new BinaryFormatter ();
				bf.Serialize (st, Conv(G_PreCacheDirs));
				data = st.ToArray();
			}
			
			{
				byte[] enc_data = MLCryption.EncodeWithCompress(data, "PRECACHE_KEY_PLACEHOLDER");
				File.WriteAllBytes(bincrpFile, enc_data);
			}
		}
		
		private static List<string> Conv(PreCacheDirs dirs)
		{
			List<string> l = new List<string>();
			
			l.Add("[HIGH]");
			// Array.ForEach throws on a null array, so all three groups must be set before saving.
			System.Array.ForEach(dirs.dirs_high, i=>l.Add(i));
			
			l.Add("[NORMAL]");
			System.Array.ForEach(dirs.dirs_normal, i=>l.Add(i));
			
			l.Add("[LOW]");
			System.Array.ForEach(dirs.dirs_low, i=>l.Add(i));

			return l;
		}
		
		private static PreCacheDirs Conv(List<string> l)
		{
			PreCacheDirs ret = new PreCacheDirs();
			
			List<string> curlist = null;
			foreach(string si in l)
			{
				// Lines are trimmed and blank ones skipped; entries before [HIGH] are dropped
				// because curlist is still null.
				string xsi = si.Trim();
				if (string.IsNullOrEmpty(xsi))
					continue;
				
				if (xsi == "[HIGH]")
				{
					curlist = new List<string>();
				}
				else if (xsi == "[NORMAL]")
				{
					// Each marker stores the group collected so far; for example, [HIGH], a,
					// [NORMAL], b, [LOW] gives high {a}, normal {b} and an empty low group.
					ret.dirs_high = curlist.ToArray();
					curlist = new List<string>();
				}
				else if (xsi == "[LOW]")
				{
					ret.dirs_normal = curlist.ToArray();
					curlist = new List<string>();
				}
				else if (curlist != null)
				{
					curlist.Add(xsi);
				}
			}
			// The last group is closed after the loop, so the list must contain [HIGH]; without it
			// curlist is null here and at the other markers, and ToArray throws.
			ret.dirs_low = curlist.ToArray();
			
			return ret;
		}
	}
}
