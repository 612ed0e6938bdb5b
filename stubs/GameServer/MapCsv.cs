// Stand-in for the resource host's field map files (Data/Model/MAP/<map>_csv_crypt.txt): the map's points as CSV, in the form MapSetup4 reads them (MLCryption.DecodeWithCompress with the map key);
// and the map's model bundles (<map>_ALL.unity3d, <map>_only.unity3d) as the blank nodes MapSetup4 looks up by part of their name.
using System.Security.Cryptography;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;

static class MapCsv
{
    // The password MapSetup4 passes and the salt MLCryption adds to it: the AES key is their first 16 UTF-8 bytes (zero-padded).
    const string Password = "MAP_CSV_KEY_PLACEHOLDER", Salt = "KEY_SALT_PLACEHOLDER";
    const string Dir = "Data/Model/MAP/", Tail = "_csv_crypt.txt";

    // index,guid,x,y,z,type,name,next (';'),property (';'),comment,append_id,area_id. The points match data.json's masters:
    // the areas of mst_map_encount (the gate and what lies behind it are area 2), the camp and the dungeon at their position_id
    // (append_id = camp_id / dungeon_id), and a gate (BLOCK) at mst_map_flag's position_id that only the flag's holders pass.
    // afe584 is the dungeon icon the tutorial's map step looks up.
    static readonly Dictionary<string, string> Maps = new()
    {
        ["map00_ground"] = """
            0,5d2a10,0,0,0,UNIQUEPOINT,Landship,5d2a11,LANDSHIP,,,1
            1,5d2a11,100,0,0,POINT,,5d2a10;5d2a12;afe584;5d2a13,,,,1
            2,5d2a12,200,0,-80,UNIQUEPOINT,Town shop,5d2a11,,,TC_00001,1
            3,afe584,200,0,80,UNIQUEPOINT,Cave,5d2a11,,,DG_00001,1
            4,5d2a13,100,0,150,POINT,,5d2a11;5d2a14,BLOCK,,,2
            5,5d2a14,100,0,300,POINT,,5d2a13,,,,2
            """,
    };

    // The encoded file for a path ending in Dir + map + Tail, or null (404) for a map the stand-in has no points for.
    public static byte[]? File(string path)
    {
        int i = path.IndexOf(Dir);
        if (i >= 0 && Model(path[(i + Dir.Length)..]) is string model) return Encoding.UTF8.GetBytes(model);
        if (i < 0 || !path.EndsWith(Tail) || !Maps.TryGetValue(path[(i + Dir.Length)..^Tail.Length], out var csv)) return null;
        return Zip(Encrypt(Encoding.UTF8.GetBytes(csv + "\n")));
    }

    // A map model bundle, no art: its object in the engine stand-in's prefab form (the bundle's main asset). The full model
    // (_ALL) has the ground the collision model takes the place of, the camera fog, the clouds (one per MapCloud setting) and
    // the camera root; the collision model (_only) the ground its textures go on and the collision mesh, with their renderers.
    static string? Model(string file)
    {
        string? map = Maps.Keys.FirstOrDefault(m => file == m + "_ALL.unity3d" || file == m + "_only.unity3d");
        if (map == null) return null;
        string Node(string part, bool drawn) => $"{{\"name\":\"{map}{part}\"" + (drawn ? ",\"components\":[{\"type\":\"MeshRenderer\"}]}" : "}");
        string[] nodes = file.EndsWith("_ALL.unity3d")
            ? [Node("_00", false), Node("_camfog", false), Node("_cloud00", true), Node("_cloud01", true), Node("_cloud02", true), Node("_root", false)]
            : [Node("_00", true), Node("_col", true)];
        return $"{{\"name\":\"{file[..^".unity3d".Length]}\",\"children\":[{string.Join(",", nodes)}]}}";
    }

    // AES-128-CBC, PKCS7: the 16-byte IV, the plain length (4 bytes, as BitConverter writes an int), then the cipher text.
    static byte[] Encrypt(byte[] data)
    {
        var key = new byte[16];
        var pass = Encoding.UTF8.GetBytes(Password + Salt);
        Array.Copy(pass, key, Math.Min(16, pass.Length));
        using var aes = Aes.Create();
        aes.Key = key;
        var iv = RandomNumberGenerator.GetBytes(16);
        var ms = new MemoryStream();
        ms.Write(iv);
        ms.Write(BitConverter.GetBytes(data.Length));
        ms.Write(aes.EncryptCbc(data, iv, PaddingMode.PKCS7));
        return ms.ToArray();
    }

    // A zip of one entry, encrypted with the same password (the client reads only the first entry).
    static byte[] Zip(byte[] data)
    {
        var ms = new MemoryStream();
        using (var z = new ZipOutputStream(ms) { IsStreamOwner = false, Password = Password })
        {
            z.PutNextEntry(new ZipEntry("csv") { DateTime = DateTime.Now });
            z.Write(data);
        }
        return ms.ToArray();
    }
}
