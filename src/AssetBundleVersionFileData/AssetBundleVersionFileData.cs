/*
 * Keeps a record of the .unity3d files in each directory in the static G_SAVEDATA and uses it to
 * tell whether a directory's files have changed. The record holds each directory's relative path
 * and check time, and each file's name, revision and size. Saving flattens it with
 * SaveData2WK.Conv into D and F lines, where each F line belongs to the D line above it, then
 * binary-serializes that list either plain or compressed and encrypted. Loading goes back through
 * SaveData2WK_Parse and Conv, and on any failure it leaves an empty SaveData instead of throwing.
 * G_DATAROOT_FUNC must be set before RelPath, Find or IsNeedUpdate, since paths are stored
 * relative to that root.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace AssetBundleVersionFileData
{
	[System.Serializable]
	public class SaveData
	{
		public List<DirData> dirs = new List<DirData>();
	}
	
	[System.Serializable]
	public class DirData
	{
		/// <summary>
		/// Starts at MinValue, so IsNeedUpdate treats every existing file as newer until a real
		/// check time is stored.
		/// </summary>
		public DateTime checktime = DateTime.MinValue;
		public string path;
		public List<FileData> files = new List<FileData>();
	}
	
	[System.Serializable]
	public class FileData
	{
		public string filename;
		public int revision;
		public int size;
	}
	
	/// <summary>
	/// セーブデータ
	/// </summary>
	public static class SaveData2
	{
		/// <summary>
		/// ロードデータ
		/// </summary>
		public static SaveData G_SAVEDATA = null;
		/// <summary>
		/// ファイルロードされるディレクトリ名
		/// </summary>
		public static System.Func<string> G_DATAROOT_FUNC = null;

		/// <summary>
		/// セーブロード(非圧縮)
		/// </summary>
		public static void Load(string binfile)
		{
			try 
			{
				using (FileStream fs = new FileStream(binfile, FileMode.Open, FileAccess.Read))
				{
					BinaryFormatter bf = new BinaryFormatter ();
					bf.Binder = new StringListBinder();
					List<string> l = (List<string>)bf.Deserialize (fs);
					SaveData2.G_SAVEDATA = SaveData2WK.Conv (l);
				}
			}
			catch
			{
				// Any failure, including a missing file, leaves an empty record rather than null,
				// so Find and IsNeedUpdate can still run.
				SaveData2.G_SAVEDATA = new SaveData ();
			}
		}
	
		/// <summary>
		/// セーブロード(圧縮&暗号化)
		/// </summary>
		public static void LoadWithCript(string bincrpFile)
		{
			try
			{
				byte[] enc_data = File.ReadAllBytes(bincrpFile);
				byte[] data = MLCryption.DecodeWithCompress(enc_data, "VERSIONFILE_KEY_PLACEHOLDER");
				using (MemoryStream st = new MemoryStream(data))
				{
					BinaryFormatter bf = new BinaryFormatter ();
					bf.Binder = new StringListBinder();
					List<string> l = (List<string>)bf.Deserialize (st);
					SaveData2.G_SAVEDATA = SaveData2WK.Conv (l);
				}
			}
			catch
			{
				SaveData2.G_SAVEDATA = new SaveData ();
			}
		}
		
		/// <summary>
		/// セーブ(非圧縮)
		/// </summary>
		public static void Save(string binfile)
		{
			// FileMode.Create overwrites an existing file; the save methods have no catch, so
			// errors reach the caller.
			using (FileStream fs = new FileStream(binfile, FileMode.Create, FileAccess.Write))
			{
				BinaryFormatter bf = new BinaryFormatter ();
				bf.Serialize (fs, SaveData2WK.Conv (SaveData2.G_SAVEDATA));
			}
		}
		
		/// <summary>
		/// セーブ(圧縮&暗号化)
		/// </summary>
		public static void SaveWithCript(string bincrpFile)
		{
			byte[] data;
			using (MemoryStream st = new MemoryStream())
			{
				BinaryFormatter bf = new BinaryFormatter ();
				bf.Serialize (st, SaveData2WK.Conv (SaveData2.G_SAVEDATA));
				data = st.ToArray();
			}

			{
				byte[] enc_data = MLCryption.EncodeWithCompress(data, "VERSIONFILE_KEY_PLACEHOLDER");
				File.WriteAllBytes(bincrpFile, enc_data);
			}
		}
		
		/// <summary>
		/// rootのパスを返す処理
		/// </summary>
		public static string G_DATAROOT { get { return SaveData2.G_DATAROOT_FUNC();} }
		
		/// <summary>
		/// 入力ファイル名をデータルートからのパスに変換して返す処理
		/// </summary>
		public static string RelPath(string fullpath) { return fullpath.Substring (G_DATAROOT.Length+1); }
	
		/// <summary>
		/// 指定したディレクトリのデータを返す処理
		/// </summary>
		public static DirData Find(DirectoryInfo di)
		{
			// RelPath drops the root plus one separator character, so root /data and /data/ui/a
			// give ui/a; directories match by exact string, and the result is null when none
			// matches.
			string relp = RelPath(di.FullName);
			return G_SAVEDATA.dirs.Find(i=>i.path == relp);
		}
		
		/// <summary>
		/// アップデートが必要かどうかを調べる処理
		/// </summary>
		public static bool IsNeedUpdate(DirData d, DirectoryInfo di)
		{
			// Only the count, the names and the write times are compared, not revision or size;
			// for example, three recorded files and the same three on disk, none written after
			// checktime, give false.
			FileInfo[] l = di.GetFiles("*.unity3d");
			// An empty directory with an empty record needs no update.
			if (l.Length == 0 && d.files.Count == 0)
				return false;
			if (l.Length != d.files.Count)
				return true;
			foreach (FileInfo f in l)
			{
				if (d.files.FindIndex(i=>i.filename == f.Name) < 0)
					return true;
				// Any single file written after the directory's check time is enough to require an
				// update.
				if (d.checktime < f.LastWriteTime)
					return true;
			}
			return false;
		}
	}
	
	public class SaveData2WK_Parse
	{
		public bool isDir {get; private set;}
		public string path {get; private set;}
		public DateTime checktime {get; private set;}
		public string file;
		public int version;
		public int size;
		
		public bool Parse(string si)
		{
			if (string.IsNullOrEmpty(si))
				return false;
			// Lines are comma-separated with a leading tag: D,path,time as a DateTime.ToBinary
			// value, or F,name,revision,size; any other tag returns false.
			string xsi = si.Trim();
			string[] sa = xsi.Split(',');
			if (sa[0] == "D")
			{
				isDir = true;
				path = sa[1];
				// FromBinary restores the value written with ToBinary in Conv, including its
				// DateTimeKind.
				checktime = DateTime.FromBinary(long.Parse(sa[2]));
				return true;
			}
			else if (sa[0] == "F")
			{
				isDir = false;
				file = sa[1];
				version = int.Parse(sa[2]);
				size = int.Parse(sa[3]);
				return true;
			}
			return false;
		}
	}

	public static class SaveData2WK
	{
		public static SaveData Conv(List<string> list)
		{
			SaveData ret = new SaveData();
			// A bad number, a short line or an F line before any D line throws inside the loop;
			// the catch keeps the directories parsed so far and drops the rest.
			try
			{
				SaveData2WK_Parse p = new SaveData2WK_Parse();
				DirData currentd = null;
				foreach(string si in list)
				{
					// Blank and unrecognised lines are skipped without ending the parse.
					if (! p.Parse(si))
						continue;
					if (p.isDir)
					{
						currentd = new DirData();
						currentd.checktime = p.checktime;
						currentd.path = p.path;
						ret.dirs.Add(currentd);
					}
					else
					{
						FileData fd = new FileData();
						fd.filename = p.file;
						fd.revision = p.version;
						fd.size = p.size;
						currentd.files.Add(fd);
					}
				}
			}
			catch {}
			return ret;
		}
		
		public static List<string> Conv(SaveData sd)
		{
			List<string> ret = new List<string>();
			foreach(DirData d in sd.dirs)
			{
				// Each directory's D line comes before its F lines, the order Conv(List) relies on
				// to attach files to the current directory.
				string si = string.Format("D,{0},{1}", d.path, d.checktime.ToBinary().ToString());
				ret.Add(si);
				foreach(FileData fd in d.files)
				{
					string si2 = string.Format("F,{0},{1},{2}", fd.filename, fd.revision, fd.size);
					ret.Add(si2);
				}
			}
			return ret;
		}
	}
}
