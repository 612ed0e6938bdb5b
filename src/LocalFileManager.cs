/*
 * Stores and restores game save files under Unity's persistent data folder. SaveBF, SaveJSON and
 * SaveAsync frame their payload, either BinaryFormatter output or UTF-16 JSON, behind a 64-byte
 * prefix holding the payload's MD5 hex digest in UTF-16. They then scramble the whole buffer in
 * place with _encodeBytes, which reseeds UnityEngine.Random. Loads run _decodeBytes, split off the
 * prefix and compare digests, returning default or null on a mismatch or error, and the caller's
 * Random seed is restored around each encode and decode. SaveBF, SaveAsync and non-durable
 * SaveBytes record their relative name in a list file that registers itself, which the list-based
 * bulk deletes read. The async variants hand coroutines to StartAsync and keep the pending load's
 * path and callback in static fields.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using LitJson;
using UniLinq;
using CielaSpike;

/// <summary>
/// セーブデータをローカルに保存するための機能を提供するクラス.
/// </summary>
public class LocalFileManager
{
    /// <summary>
    /// Relative name of the list file that records saved names; it is itself written through
    /// SaveBF, so it has the same hash prefix and scrambling and ends up listing its own name.
    /// </summary>
    private static readonly string SAVED_FILENAME_LIST = "saved_filename_list";
    /// <summary>
    /// Cached copy of that list; each registration reloads it from disk first, so it only mirrors
    /// the file as last read or written, and nested SaveBF calls replace it.
    /// </summary>
    private static Dictionary<string, string> m_filenameList;

    /// <summary>
    /// m_Path and m_LoadEndCallBack hold the latest LoadAsync arguments for the parameterless
    /// LoadBF; m_LoadObject holds a load result only from just before its callback until just
    /// after.
    /// </summary>
    private static string m_Path = string.Empty;
    private static Action<object> m_LoadEndCallBack;
    private static object m_LoadObject;

    public static string getPath()
    {
        // Every name passed to this class is appended to this folder, trailing slash included, so
        // names are relative and should not start with a separator; the folder/file overloads
        // strip one.
        return Application.persistentDataPath + "/";
    }

    /// <summary>
    /// セーブデータ管理モジュールの初期化を行う.
    /// </summary>
    public static void Initialize()
    {
        // Floats are written to JSON as doubles and read back from doubles, and JSON integers can
        // fill long fields; this must run before SaveJSON or LoadJSON handle such types.
        JsonMapper.RegisterExporter<float>((obj, writer) => writer.Write(Convert.ToDouble(obj)));
        JsonMapper.RegisterImporter<double, float>((input) => Convert.ToSingle(input));
        JsonMapper.RegisterImporter<int, long>((input) => Convert.ToInt64(input));

        // Set in the process environment before any BinaryFormatter work here, so Initialize is
        // expected to be called early.
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
    }

    public static bool IsSaveFileExist(string i_FileName)
    {
        // True for any file at that relative path, whatever its format; the hash frame is not
        // checked.
        string localPath = getPath() + i_FileName;
        return File.Exists(localPath);
    }

    /// <summary>
    /// 指定したディレクトリから、データをロードし、返す.
    /// </summary>
    /// <typeparam name="T">該当オブジェクトの型</typeparam>
    /// <param name="i_FolderName">フォルダーパス</param>
    /// <param name="i_FileName">ファイル名</param>
    /// <returns>該当ファイルに格納されたデータ</returns>
    public static T LoadBF<T>(string i_FolderName, string i_FileName)
    {
        string folderPath = i_FolderName;
        string fileName = i_FileName;

        //　共通文字処理
        if (i_FolderName[0] == '/')
        {
            folderPath = i_FolderName.Substring(1);
        }

        if (i_FileName[0] == '/')
        {
            fileName = i_FileName.Substring(1);
        }

        if (folderPath.Length > 0 && folderPath[folderPath.Length - 1] == '/')
        {
            folderPath = folderPath.Substring(0, folderPath.Length - 1);
        }

        var loadPath = getPath() + folderPath;

        // A missing folder returns default without touching the file; the test is the recursive
        // listing in IsFileExists.
        if (!IsFileExists(loadPath))
        {
            return default(T);
        }

        var loadSy = folderPath + "/" + fileName;
        return LoadBF<T>(loadSy);
    }

    public static T LoadBF<T>(string i_FileName)
    {
        var localPath = getPath() + i_FileName;
        object savedData_Serialized = null;

        FileStream FileStream = null;
        BinaryFormatter bf = null;

        // _decodeBytes reseeds the global UnityEngine.Random; the caller's seed is captured here
        // and restored in finally so a load leaves game randomness as it was.
        int seedVal = UnityEngine.Random.seed;
        int size = 0;

        try
        {
            byte[] savedData = null;

            {
                //--------------------------
                // デシリアライズしたものを返す
                if (File.Exists(localPath))
                {
                    savedData = File.ReadAllBytes(localPath);
                    size = savedData.Length;
                    // Files of one byte skip decoding; any file under 64 bytes then throws in the
                    // split below and is caught.
                    if (size > 1)
                    {
                        savedData = _decodeBytes(savedData);
                    }

                    // Splits at byte 64: the 32-character hex digest stored as UTF-16 takes 32 × 2
                    // = 64 bytes, and the rest is the serialized payload.
                    var savedData_Pair = SplitSaveData(savedData);

                    var md5_Save = Encoding.Unicode.GetString(savedData_Pair.Key);
                    var md5_Cal = GetMD5(savedData_Pair.Value);

                    // A mismatch, like every exception in this block, is swallowed and leaves the
                    // result null. Files written by SaveBytes have no frame and also end here.
                    if (md5_Save != md5_Cal)
                    {
                        throw new Exception("セーブデータの照合に失敗しました");
                    }

                    var memStream = new System.IO.MemoryStream(savedData_Pair.Value);
                    bf = new BinaryFormatter();
                    savedData_Serialized = bf.Deserialize(memStream);
                }
            }
        }
        catch (System.Exception)
        {
        }
        finally
        {
            if (FileStream != null)
            {
                FileStream.Close();
                FileStream = null;
            }
            UnityEngine.Random.seed = seedVal;
        }

        try
        {
            // A wrong type, or a null result when T is a value type, throws here and yields
            // default(T).
            return (T)savedData_Serialized;
        }
        catch
        {
            return default(T);
        }
    }

    /// <summary>
    /// Writes the bytes exactly as given, with no hash frame or scrambling, so LoadBF cannot read
    /// such files back. i_isDurablySave true keeps the name out of the list, so the list-based bulk
    /// deletes leave the file alone.
    /// </summary>
    public static bool SaveBytes(string i_FileName, byte[] io_SaveData, bool i_isBackup, bool i_isDurablySave = false)
    {
        try
        {
            var localPath = getPath() + i_FileName;
            // FileMode.Create truncates an existing file, so a failure after this point can leave
            // it empty or partial.
            System.IO.FileStream FileStream = new System.IO.FileStream(localPath, FileMode.Create, FileAccess.ReadWrite);
            System.IO.BinaryWriter bw = new System.IO.BinaryWriter(FileStream);

            bw.Write(io_SaveData);

            bw.Close();
            FileStream.Close();
        }
        catch (System.Exception)
        {
            return false;
        }

        if (i_isDurablySave == false)
        {
            // 保存したファイル名を登録
            if (IsSaveFileExist(SAVED_FILENAME_LIST))
            {
                m_filenameList = LoadBF<Dictionary<string, string>>(SAVED_FILENAME_LIST);
            }
            if (m_filenameList == null)
            {
                m_filenameList = new Dictionary<string, string>();
            }
            if (m_filenameList.ContainsKey(i_FileName) == false)
            {
                m_filenameList.Add(i_FileName, i_FileName);

                SaveBF(SAVED_FILENAME_LIST, m_filenameList);
            }
        }
        return true;
    }

    /// <summary>
    /// 指定したディレクトリにbyte配列を保存.
    /// </summary>
    public static bool SaveBF<T>(string i_FileName, T io_SaveData)
    {
        var localPath = getPath() + i_FileName;

        if (io_SaveData == null)
        {
            return false;
        }

        FileStream FileStream = null;
        BinaryFormatter binFormatter = null;
        BinaryWriter bw = null;

        bool result = true;
        // Seed captured for the same reason as in LoadBF: _encodeBytes reseeds UnityEngine.Random.
        int seedVal = UnityEngine.Random.seed;
        int size = 0;
        try
        {
            // ファイル生成
            FileStream = new System.IO.FileStream(localPath, FileMode.Create, FileAccess.ReadWrite);

            byte[] saveData;

            //　シリアライズする
            MemoryStream memStream = new MemoryStream();
            binFormatter = new BinaryFormatter();
            binFormatter.Serialize(memStream, io_SaveData);
            // The digest covers only the serialized payload; the result is the 64-byte UTF-16 hex
            // prefix followed by those bytes.
            saveData = CreateSavedata(memStream.ToArray());
            size = saveData.Length;
            if (size > 1)
            {
                saveData = _encodeBytes(saveData);
            }

            bw = new System.IO.BinaryWriter(FileStream);
            bw.Write(saveData);
        }
        catch (System.Exception)
        {
            result = false;
        }
        finally
        {
            if (bw != null)
            {
                bw.Close();
                bw = null;
            }
            if (FileStream != null)
            {
                FileStream.Close();
                FileStream = null;
            }
            binFormatter = null;
            // size stays 0 only when an exception came before the framed buffer existed, and then
            // the truncated file is deleted; a failure during the write itself keeps the partial
            // file and returns false.
            if (size == 0)
            {
                Delete(i_FileName);
            }
            UnityEngine.Random.seed = seedVal;
        }

        // 保存したファイル名を登録
        if (result)
        {
            // On the first save of "a.dat" the list is loaded or created, gains "a.dat" and is
            // saved by a nested SaveBF. That call reloads it, adds the list's own name and saves
            // once more, and the third call finds both names and stops, so nesting is at most two
            // levels.
            if (IsSaveFileExist(SAVED_FILENAME_LIST))
            {
                m_filenameList = LoadBF<Dictionary<string, string>>(SAVED_FILENAME_LIST);
            }
            if (m_filenameList == null)
            {
                m_filenameList = new Dictionary<string, string>();
            }
            if (m_filenameList.ContainsKey(i_FileName) == false)
            {
                m_filenameList.Add(i_FileName, i_FileName);

                SaveBF(SAVED_FILENAME_LIST, m_filenameList);
            }
        }

        return result;
    }

    /// <summary>
    /// 指定したディレクトリにbyte配列を保存.
    /// </summary>
    public static bool SaveBF<T>(string i_FolderName, string i_FileName, T io_SaveData)
    {
        string folderPath = i_FolderName;
        string fileName = i_FileName;

        //　共通文字処理
        if (i_FolderName[0] == '/')
        {
            folderPath = i_FolderName.Substring(1);
        }

        if (i_FileName[0] == '/')
        {
            fileName = i_FileName.Substring(1);
        }

        if (folderPath.Length > 0 && folderPath[folderPath.Length - 1] == '/')
        {
            folderPath = folderPath.Substring(0, folderPath.Length - 1);
        }

        var localPath = getPath() + folderPath;
        // Same normalization as the folder overload of LoadBF. A missing folder is created; a
        // failed creation is ignored, so the write below then fails and returns false.
        if (IsFileExists(localPath) == false)
        {
            CreateFolder(localPath);
        }

        var saveSy = folderPath + "/" + fileName;
        return SaveBF(saveSy, io_SaveData);
    }

    /// <summary>
    /// Json文字列の判定用MD5ハッシュを取得する
    /// </summary>
    /// <param name="i_Json">Jsonデータ</param>
    /// <returns>MD5で生成された文字列</returns>
    private static string GetMD5(string i_Json)
    {
        // Hashes the UTF-16 bytes of the string, matching how SaveJSON encodes JSON text.
        return GetMD5(Encoding.Unicode.GetBytes(i_Json));
    }
    /// <summary>
    /// MD5ハッシュを取得する
    /// </summary>
    /// <param name="memStream">変換対象byte配列</param>
    /// <returns>MD5で生成された文字列</returns>
    private static string GetMD5(MemoryStream memStream)
    {
        return GetMD5(memStream.ToArray());
    }
    /// <summary>
    /// MD5ハッシュを取得する
    /// </summary>
    /// <param name="i_Data">変換対象byte配列</param>
    /// <returns>MD5で生成された文字列</returns>
    private static string GetMD5(byte[] i_Data)
    {
        // Produces 32 lowercase hex characters: BitConverter gives pairs like "AB-CD", which
        // become "abcd".
        var md5 = System.Security.Cryptography.MD5.Create();
        byte[] hashMd5 = md5.ComputeHash(i_Data);
        md5.Clear();

        return BitConverter.ToString(hashMd5).ToLower().Replace("-", "");
    }
    /// <summary>
    /// 保存用フォーマットを作成する
    /// </summary>
    /// <param name="i_SaveData">保存対象データ</param>
    /// <returns>保存用に加工されたデータ</returns>
    private static byte[] CreateSavedata(byte[] i_SaveData)
    {
        var md5 = GetMD5(i_SaveData);

        // UTF-16 turns the 32 characters into exactly the 64-byte prefix that SplitSaveData
        // assumes; changing the encoding or hash algorithm would break that fixed split.
        var md5byte = Encoding.Unicode.GetBytes(md5);

        return MargeBytes(md5byte, i_SaveData);
    }
    /// <summary>
    /// 保存したセーブデータを分割する
    /// </summary>
    /// <param name="i_SaveData">保存セーブデータ</param>
    /// <returns>更新データ</returns>
    private static KeyValuePair<byte[], byte[]> SplitSaveData(byte[] i_SaveData)
    {
        // Throws when the buffer is shorter than 64 bytes; every caller catches it.
        return SplitBytes(i_SaveData, 64, i_SaveData.Length);
    }
    /// <summary>
    /// byte配列を整合する
    /// </summary>
    /// <param name="i_A">byte配列处頭</param>
    /// <param name="i_B">byte配列後</param>
    /// <returns>整合後byte配列</returns>
    private static byte[] MargeBytes(byte[] i_A, byte[] i_B)
    {
        // Copies A then B into a new array; neither input is changed.
        byte[] result = new byte[i_A.Length + i_B.Length];

        Array.Copy(i_A, 0, result, 0, i_A.Length);
        Array.Copy(i_B, 0, result, i_A.Length, i_B.Length);

        return result;
    }
    /// <summary>
    /// byte配列を分割する
    /// </summary>
    /// <param name="i_Root">分割対象配列</param>
    /// <param name="i_ALength">分割文字開始位置（Key）</param>
    /// <param name="i_BLength">分割文字開始位置（Value）</param>
    /// <returns></returns>
    private static KeyValuePair<byte[], byte[]> SplitBytes(byte[] i_Root, int i_ALength, int i_BLength)
    {
        // i_BLength is the end offset in i_Root, not the length of B, so B gets bytes from
        // i_ALength up to i_BLength. Example: a 100-byte input with (64, 100) gives parts of 64
        // and 36 bytes.
        var resultA = new byte[i_ALength];
        var resultB = new byte[i_BLength - i_ALength];

        Array.Copy(i_Root, 0, resultA, 0, i_ALength);
        Array.Copy(i_Root, i_ALength, resultB, 0, i_BLength - i_ALength);

        return new KeyValuePair<byte[], byte[]>(resultA, resultB);
    }
    /// <summary>
    /// 指定パスにフォルダーを作成
    /// </summary>
    /// <param name="io_CreatePath">作成したいフォルダーパス</param>
    /// <returns></returns>
    private static bool CreateFolder(string io_CreatePath)
    {
        // Returns false for an empty path without calling CreateDirectory, otherwise true unless
        // creation throws.
        if (String.Empty == io_CreatePath)
        {
            return false;
        }

        bool result = true;
        try
        {
            DirectoryInfo dInfo = Directory.CreateDirectory(io_CreatePath);
        }
        catch (System.Exception)
        {
            result = false;
        }
        finally
        {

        }
        return result;
    }

    /// <summary>
    /// 指定パスにフォルダーが存在するかをチェック
    /// </summary>
    /// <param name="i_FolderPath">作成したいフォルダーパス</param>
    /// <returns>true:存在する　false:存在しない</returns>
    private static bool IsFileExists(string i_FolderPath)
    {
        // Checks directories: it lists every subfolder under getPath() recursively, turns
        // backslashes into '/', and compares each with the argument by exact string equality, so
        // the argument must be spelled like the listed paths. Cost grows with the whole folder
        // tree.
        bool Result = true;
        string[] subDirectories = null;

        //　指定パス内のフォルダー名を取得
        try
        {
            // A listing failure makes this return false, so callers treat the folder as missing.
            subDirectories = Directory.GetDirectories(getPath(), "*", SearchOption.AllDirectories);
        }
        catch (System.Exception)
        {
            Result = false;
        }

        // 失敗してたらfalse
        if (Result == false)
        {
            return false;
        }
        var registeredNames = subDirectories.Select(path => { path = path.Replace("\\", "/"); return path; } ).ToList();

        bool bExists = false;

        //　検索パスと一致する文字列があったら true
        var targetPath = i_FolderPath;
        registeredNames.Do(name =>
        {
            if (targetPath == name)
            {
                bExists = true;
            }
        });

        return bExists;
    }

    public static T LoadJSON<T>(string i_FileName)
    {
        string jsonString = string.Empty;
        var localPath = getPath() + i_FileName;
        FileStream FileStream = null;

        // Seed captured and restored for the same reason as in LoadBF.
        int seedVal = UnityEngine.Random.seed;
        int size = 0;

        // Same frame and checks as LoadBF, but the payload is UTF-16 JSON text. On a missing file
        // or any failure jsonString stays empty, and an exception from ToObject below returns
        // default(T).
        try
        {
            byte[] savedData = null;
            {
                //--------------------------
                // デシリアライズしたものを返す
                if (File.Exists(localPath))
                {
                    savedData = File.ReadAllBytes(localPath);
                    size = savedData.Length;
                    if (size > 1)
                    {
                        savedData = _decodeBytes(savedData);
                    }

                    var savedData_Pair = SplitSaveData(savedData);

                    var md5_Save = Encoding.Unicode.GetString(savedData_Pair.Key);
                    var md5_Cal = GetMD5(savedData_Pair.Value);

                    if (md5_Save != md5_Cal)
                    {
                        throw new Exception("セーブデータの照合に失敗しました");
                    }

                    // Must use the same Encoding.Unicode as SaveJSON, or the text is garbled even
                    // though the hash matched.
                    jsonString = Encoding.Unicode.GetString(savedData_Pair.Value);
                }
            }
        }
        catch (System.Exception)
        {
        }
        finally
        {
            if (FileStream != null)
            {
                FileStream.Close();
                FileStream = null;
            }
            UnityEngine.Random.seed = seedVal;
        }

        try
        {
            return JsonMapper.ToObject<T>(jsonString);
        }
        catch
        {
            return default(T);
        }
    }

    public static bool SaveJSON<T>(string i_FileName, T io_SaveData)
    {
        // The name is never registered in the list file, so the list-based bulk deletes skip JSON
        // saves; ForceDeleteAllWithOutDeviceId scans the folder and can still remove them.
        var localPath = getPath() + i_FileName;

        FileStream FileStream = null;
        BinaryWriter bw = null;

        bool result = true;
        int seedVal = UnityEngine.Random.seed;
        int size = 0;
        try
        {
            // ファイル生成
            FileStream = new System.IO.FileStream(localPath, FileMode.Create, FileAccess.ReadWrite);

            byte[] saveData;

            //　シリアライズする
            MemoryStream memStream = new MemoryStream();
            // Uses the float exporter registered in Initialize.
            string jsonString = JsonMapper.ToJson(io_SaveData);
            byte[] jsonbyte = Encoding.Unicode.GetBytes(jsonString);
            saveData = CreateSavedata(jsonbyte);
            size = saveData.Length;
            if (size > 1)
            {
                saveData = _encodeBytes(saveData);
            }

            bw = new System.IO.BinaryWriter(FileStream);
            bw.Write(saveData);
        }
        catch (System.Exception)
        {
            result = false;
        }
        finally
        {
            if (bw != null)
            {
                bw.Close();
                bw = null;
            }
            if (FileStream != null)
            {
                FileStream.Close();
                FileStream = null;
            }

            // As in SaveBF, an exception before framing leaves size 0, and the truncated file is
            // deleted.
            if (size == 0)
            {
                Delete(i_FileName);
            }
            UnityEngine.Random.seed = seedVal;
        }

        return result;
    }

    /// <summary>
    /// 指定したディレクトリのセーブファイルを削除
    /// </summary>
    /// <param name="i_FolderName">フォルダー名</param>
    /// <param name="i_FileName">ファイル名</param>
    /// <returns></returns>
    public static bool Delete(string i_FolderName, string i_FileName)
    {
        string folderPath = i_FolderName;
        string fileName = i_FileName;

        //　共通文字処理
        if (i_FolderName[0] == '/')
        {
            folderPath = i_FolderName.Substring(1);
        }

        if (i_FileName[0] == '/')
        {
            fileName = i_FileName.Substring(1);
        }

        if (folderPath.Length > 0 && folderPath[folderPath.Length - 1] == '/')
        {
            folderPath = folderPath.Substring(0, folderPath.Length - 1);
        }

        var localPath = getPath() + folderPath;
        // A missing folder counts as success, since there is nothing to delete.
        if (IsFileExists(localPath) == false)
        {
            return true;
        }
        var loadPath = folderPath + "/" + fileName;
        return Delete(loadPath);
    }
    public static bool Delete(string i_FileName)
    {
        // Returns true when the file is absent or was deleted, false only when File.Exists or
        // File.Delete throws.
        bool ret = false;
        string localPath = getPath() + i_FileName;
        try
        {
            if (File.Exists(localPath))
            {
                System.IO.File.Delete(localPath);
            }
            ret = true;
        }
        catch (System.Exception)
        {

        }
        finally
        {
        }
        return ret;
    }

    public static bool Delete_FllPath(string i_FilePath)
    {
        bool ret = false;
        // The path is used as given; getPath() is not prepended.
        string localPath = i_FilePath;
        try
        {
            if (File.Exists(localPath))
            {
                File.Delete(localPath);
            }
            ret = true;
        }
        catch (System.Exception)
        {

        }
        finally
        {
        }
        return ret;
    }

    /**
 * 防改造対応　文字列を生成
 * @param	io_Bytes
 * @return
 */
    private static byte[] _encodeBytes(byte[] io_Bytes)
    {
        // Scrambles in place and returns the same array. The seed depends only on byte 0, which
        // the noise loop never changes, so _decodeBytes can rebuild the same random sequence from
        // the stored file. It overwrites the global Random seed, so callers restore it.
        int length = io_Bytes.Length;
        int i = 0;
        int j = 0;
        // インクリメント参照
        for (i = length - 1; i > 0; i--)
        {
            // Backward running sum mod 256: each byte becomes itself plus every later byte.
            // Example: [1, 2, 3] becomes [6, 5, 3].
            io_Bytes[i - 1] = (byte)(io_Bytes[i - 1] + io_Bytes[i]);
        }

        // ランダムシード設定
        UnityEngine.Random.seed = 31416 + io_Bytes[0];
        // The first 100 draws are discarded; _decodeBytes discards the same 100 to stay in step.
        for (i = 0; i < 100; i++)
        {
            j = UnityEngine.Random.Range(0, 256);
        }

        j = 0;
        for (i = 1; i < length; i++)
        {
            // The upper bound uses s, the summed value of byte i-1 before noise: subtracting the
            // previous j from that already-noised byte recovers s mod 256, and for i = 1, j is 0
            // and byte 0 is untouched. The decoder has already restored s when it reaches byte i,
            // so both sides pass the same bounds to Random.Range.
            j = UnityEngine.Random.Range(0, 256 + ((byte)(io_Bytes[i - 1] - j) & 0xff));
            io_Bytes[i] = (byte)(io_Bytes[i] + j);
        }

        return io_Bytes;
    }

    private static byte[] _encodeBytes2(byte[] io_Bytes)
    {
        // Same steps as _encodeBytes but without setting the seed, so its noise follows whatever
        // the global Random state is.
        int length = io_Bytes.Length;
        int i = 0;
        int j = 0;
        // インクリメント参照
        for (i = length - 1; i > 0; i--)
        {
            io_Bytes[i - 1] = (byte)(io_Bytes[i - 1] + io_Bytes[i]);
        }

        for (i = 0; i < 100; i++)
        {
            j = UnityEngine.Random.Range(0, 256);
        }

        j = 0;
        for (i = 1; i < length; i++)
        {
            j = UnityEngine.Random.Range(0, 256 + ((byte)(io_Bytes[i - 1] - j) & 0xff));
            io_Bytes[i] = (byte)(io_Bytes[i] + j);
        }

        return io_Bytes;
    }

    private static byte[] _decodeBytes(byte[] io_Bytes)
    {
        // Reverses _encodeBytes in reverse order, first removing noise front to back and then
        // undoing the running sum.
        int length = io_Bytes.Length;
        int i = 0;
        int j = 0;

        // Byte 0 still holds the value _encodeBytes used for its seed, since neither noise loop
        // changes it.
        UnityEngine.Random.seed = 31416 + io_Bytes[0];
        for (i = 0; i < 100; i++)
        {
            j = UnityEngine.Random.Range(0, 256);
        }

        j = 0;
        for (i = 1; i < length; i++)
        {
            // io_Bytes[i - 1] has already had its noise removed here, so it equals the summed
            // value the encoder used for this bound.
            j = UnityEngine.Random.Range(0, 256 + io_Bytes[i - 1]);
            io_Bytes[i] = (byte)(io_Bytes[i] - j);
        }

        // Going front to back, byte i still holds its summed value when byte i-1 is restored: [6,
        // 5, 3] gives 6-5 = 1, then 5-3 = 2, and the last byte is already original.
        for (i = 1; i < length; i++)
        {
            io_Bytes[i - 1] = (byte)(io_Bytes[i - 1] - io_Bytes[i]);
        }

        return io_Bytes;
    }

    public static void DeleteAllSavedFile()
    {
        // The list names itself, so the list file is deleted too, while m_filenameList keeps the
        // old in-memory copy. A list that fails its check loads as null and nothing is deleted.
        m_filenameList = LoadBF<Dictionary<string, string>>(SAVED_FILENAME_LIST);
        if (m_filenameList == null)
        {
            return;
        }

        foreach (var filename in m_filenameList.Keys)
        {
            Delete(m_filenameList[filename]);
        }
    }

    /// <summary>
    /// 保存されているデバイスｉｄ依存のデータの削除
    /// </summary>
    public static void DeleteAllSavedFileWithOutDeviceId()
    {
        // The list file is not rewritten here, so it keeps naming deleted files; Delete treats
        // already-missing files as success.
        m_filenameList = LoadBF<Dictionary<string, string>>(SAVED_FILENAME_LIST);
        if (m_filenameList == null)
        {
            return;
        }

        // The device id lives in a file whose name does not contain it; that file is kept.
        string deviceIdFile = ServerParam.APP_PARAMFOLDER + "/" + ServerParam.APP_PARAMFILE;
        foreach (var filename in m_filenameList.Keys)
        {
            if (filename != deviceIdFile && !filename.Contains(Global.param.GetDeviceId()))
            {
                Delete(m_filenameList[filename]);
            }
        }
    }

    /// <summary>
    /// 保存している古いデータの削除
    /// </summary>
    public static void ForceDeleteAllWithOutDeviceId()
    {
        // Lists only top-level files and ignores the list file, so JSON saves and durable
        // SaveBytes files go too unless their path contains the device id. Each path is stripped
        // of getPath() because Delete prepends it again, which relies on the listing using the
        // same prefix spelling.
        string[] saveFileName = Directory.GetFiles(getPath());

        var saveFileNameIndex = new StringBuilder();

        foreach (var filename in saveFileName)
        {
            if (!filename.Contains(Global.param.GetDeviceId()))
            {
                var delfilename = filename.Replace(getPath(), string.Empty);
                Delete(delfilename);
            }
        }
    }
    
    /// <summary>
    /// ロードしたオブジェクト
    /// </summary>
    public static object LoadObject
    {
        get
        {
            // Non-null only while a finished async load runs its callback; cleared right after.
            return m_LoadObject;
        }
    }

    /// <summary>
    /// オブジェクトをバイナリストリームにシリアライズする
    /// </summary>
    /// <param name="i_Ob"></param>
    /// <param name="i_EndCallBack"></param>
    public static void SerializeAsync(object i_Ob, Action<MemoryStream> i_EndCallBack)
    {
        // Serialization runs inside the coroutine given to StartAsync, and the callback is invoked
        // from there.
        Battle2Save.m_save.StartAsync(_serializeAsync(i_Ob, i_EndCallBack));
    }
    public static IEnumerator _serializeAsync(object i_Ob, Action<MemoryStream> i_EndCallBack)
    {
        MemoryStream memoryStream = new MemoryStream();
        BinaryFormatter bf = new BinaryFormatter();
        // The whole object is serialized before the first yield. The stream is handed over with
        // its position at the end, so readers must rewind or use ToArray as SaveAsync does.
        bf.Serialize(memoryStream, i_Ob);

        if (i_EndCallBack != null)
        {
            i_EndCallBack(memoryStream);
        }
        yield return null;
    }

    /// <summary>
    /// バイナリストリームをセーブファイルに書き込む
    /// </summary>
    /// <param name="i_FileName"></param>
    /// <param name="memoryStream"></param>
    /// <param name="i_EndCallBack"></param>
    public static void SaveAsync(string i_FileName, MemoryStream memoryStream, Action i_EndCallBack)
    {
        var localPath = getPath() + i_FileName;

        // A null stream returns without calling i_EndCallBack.
        if (memoryStream == null)
        {
            // エラー.
            return;
        }

        FileStream FileStream = null;
        BinaryWriter bw = null;
        BinaryFormatter binFormatter = null;

        bool result = true;
        int size = 0;
        try
        {
            byte[] saveData;
            // Framing, hashing and scrambling run here on the calling thread; only the file write
            // is deferred to a coroutine.
            saveData = CreateSavedata(memoryStream.ToArray());
            size = saveData.Length;
            if (size > 1)
            {
                int seedVal = UnityEngine.Random.seed;
                saveData = _encodeBytes(saveData);
                UnityEngine.Random.seed = seedVal;
            }
            // localPath is already absolute, and the coroutine overload of SaveBF writes to it as
            // given and calls i_EndCallBack when done.
            Battle2Save.m_save.StartAsync(SaveBF(localPath, saveData, i_EndCallBack));
        }
        catch (System.Exception)
        {
            // If framing throws, the callback is called here, since no coroutine was started.
            result = false;
            i_EndCallBack();
        }
        finally
        {
            if (bw != null)
            {
                bw.Close();
                bw = null;
            }
            if (FileStream != null)
            {
                FileStream.Close();
                FileStream = null;
            }
            binFormatter = null;
            if (size == 0)
            {
                Delete(i_FileName);
            }
        }

        // 保存したファイル名を登録
        if (result)
        {
            // Registration uses the relative name and runs at once, possibly before the coroutine
            // has written the file.
            if (IsSaveFileExist(SAVED_FILENAME_LIST))
            {
                m_filenameList = LoadBF<Dictionary<string, string>>(SAVED_FILENAME_LIST);
            }
            if (m_filenameList == null)
            {
                m_filenameList = new Dictionary<string, string>();
            }
            if (m_filenameList.ContainsKey(i_FileName) == false)
            {
                m_filenameList.Add(i_FileName, i_FileName);
                SaveBF(SAVED_FILENAME_LIST, m_filenameList);
            }
        }
    }

    static IEnumerator SaveBF(string i_FilePAth, byte[] v, Action collback)
    {
        // Writes before its only yield, and calls the callback in finally even when the write
        // threw, so the callback cannot tell success from failure.
        FileStream FileStream = null;
        BinaryWriter bw = null;
        try
        {
            // ファイル生成
            FileStream = new System.IO.FileStream(i_FilePAth, FileMode.Create, FileAccess.ReadWrite);
            bw = new System.IO.BinaryWriter(FileStream);

            bw.Write(v);
        }
        catch(System.Exception)
        {
        }
        finally
        {
            if (FileStream != null)
            {
                FileStream.Close();
                FileStream = null;
            }
            if (collback != null)
            {
                collback();
            }
        }
        yield return null;
    }

    /// <summary>
    /// ファイルをロード
    /// </summary>
    /// <param name="i_FileName"></param>
    /// <param name="i_EndCallBack"></param>
    public static void LoadAsync(string i_FileName, Action<object> i_EndCallBack=null)
    {
        // Path and callback are kept in statics so LoadBF() can rebuild the same load; a later
        // LoadAsync replaces them.
        m_Path = getPath() + i_FileName;
        m_LoadEndCallBack = i_EndCallBack;
        Battle2Save.m_save.StartAsync(LoadBF(m_Path, i_EndCallBack));
    }

    public static IEnumerator LoadBF()
    {
        // Meaningful only after LoadAsync has set m_Path; each call returns a new coroutine over
        // the stored path and callback.
        return LoadBF(m_Path, m_LoadEndCallBack);
    }

    private static IEnumerator LoadBF(string i_Path, Action<object> i_EndCallBack)
    {
        object savedData_Serialized = null;
        FileStream FileStream = null;
        BinaryFormatter binFormatter = null;

        // Ninja.JumpToUnity moves the work to Unity's main thread, where the UnityEngine.Random
        // calls in _decodeBytes can run.
        yield return Ninja.JumpToUnity;

        {
            //--------------------------
            // デシリアライズしたものを返す
            try
            {
                byte[] savedData = null;
                if (File.Exists(i_Path))
                {
                    savedData = File.ReadAllBytes(i_Path);
                    if (savedData.Length > 1)
                    {
                        // The seed is saved and restored around decoding only.
                        int seedVal = UnityEngine.Random.seed;
                        savedData = _decodeBytes(savedData);
                        UnityEngine.Random.seed = seedVal;
                    }
                    var savedData_Pair = SplitSaveData(savedData);
                    // A hash mismatch or any other exception is swallowed, so the callback below
                    // receives null.
                    if (Encoding.Unicode.GetString(savedData_Pair.Key) != GetMD5(savedData_Pair.Value))
                    {
                        throw new Exception("セーブデータの照合に失敗しました");
                    }
                    MemoryStream memStream = new MemoryStream(savedData_Pair.Value);
                    binFormatter = new BinaryFormatter();
                    savedData_Serialized = binFormatter.Deserialize(memStream);
                }
                else
                {
                    // A missing file ends the coroutine here: i_EndCallBack is never called and
                    // the statics stay set.
                    if (FileStream != null)
                    {
                        FileStream.Close();
                        FileStream = null;
                    }
                    yield break;
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                if (FileStream != null)
                {
                    FileStream.Close();
                    FileStream = null;
                }
            }
        }

        yield return null;

        // Set just before the callback so LoadObject can be read inside it; it and the stored
        // callback are cleared afterwards.
        m_LoadObject = savedData_Serialized;
        yield return Ninja.JumpToUnity;
        if (i_EndCallBack != null)
        {
            i_EndCallBack(savedData_Serialized);
        }
        m_LoadEndCallBack = null;
        m_LoadObject = null;
        // Ninja.JumpBack returns the coroutine's last step to its background thread.
        yield return Ninja.JumpBack;
    }
}
