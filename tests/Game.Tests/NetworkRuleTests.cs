// The rules under the network requests and saved files: reply records (NRequestUtil), the request transport, the server clock,
// MLCryption's zip+cipher and LocalFileManager's save-file check.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Xunit;

/// <summary>
/// Every test class marked with the "game" collection shares one GameSession, and xUnit runs the
/// tests of one collection one after another, so the changes these tests make to the server clock
/// and saved files do not overlap.
/// </summary>
[Collection("game")]
public class NetworkRuleTests
{
    readonly GameSession g;
    /// <summary>
    /// The session comes from the collection's shared fixture, and FacilityLogin.Wait uses it to
    /// keep the game running until a condition holds.
    /// </summary>
    public NetworkRuleTests(GameSession g) { this.g = g; }

    /// <summary>
    /// Builds a header map that parses, with time set to the given value; the tests read the time
    /// back to tell which records were kept.
    /// </summary>
    static Dictionary<object, object> Header(long time) => new Dictionary<object, object> { { "time", time }, { "status", "ok" }, { "error_code", 0 } };

    [Fact]
    public void RecordsMissingKeyGivesNullEmptyListEmptyArrayAndFailingRecordsAreSkipped()
    {
        var bad = new Dictionary<object, object> { { "status", "ok" }, { "error_code", 0 } };   // no time
        // Each key covers one case of the record readers: a good map, a map that fails to parse, a
        // value that is not a map, an empty list, a mixed list and an object array.
        var reply = new Dictionary<object, object>
        {
            { "one", Header(5) },
            { "broken", bad },
            { "text", "not a map" },
            { "none", new List<object>() },
            { "list", new List<object> { Header(1), bad, "x", Header(3) } },
            { "packed", new object[] { Header(7) } },
        };

        NR_parts_header one, missing, broken, text;
        // A present map is parsed into a new record, so one.time reads 5.
        NRequestUtil<NR_parts_header>.createAndInitParts(out one, reply, "one");
        // With false as the last argument, a missing key leaves the output null.
        NRequestUtil<NR_parts_header>.createAndInitParts(out missing, reply, "absent", false);
        // A map whose parse fails, here because it has no time, also leaves the output null rather
        // than a half-filled record.
        NRequestUtil<NR_parts_header>.createAndInitParts(out broken, reply, "broken");
        NRequestUtil<NR_parts_header>.createAndInitParts(out text, reply, "text");
        Assert.Equal(5, one.time);
        Assert.Null(missing);
        Assert.Null(broken);
        Assert.Null(text);

        NR_parts_header[] none, list, packed, absent;
        // An empty list gives an empty array, not null.
        NRequestUtil<NR_parts_header>.createAndInitPartsArray(out none, reply, "none");
        // The list keeps only the entries that parse, in their order: Header(1) and Header(3)
        // stay, while bad and the string "x" are dropped, so the times read 1 and 3.
        NRequestUtil<NR_parts_header>.createAndInitPartsArray(out list, reply, "list");
        // An object array is read just as a list is.
        NRequestUtil<NR_parts_header>.createAndInitPartsArray(out packed, reply, "packed");
        NRequestUtil<NR_parts_header>.createAndInitPartsArray(out absent, reply, "absent", false);
        Assert.NotNull(none);
        Assert.Empty(none);
        Assert.Equal(new long[] { 1, 3 }, list.Select(h => h.time));
        Assert.Equal(7, Assert.Single(packed).time);
        Assert.Null(absent);
    }

    // The request side of NRequestBase: its own pack and unpack, as Boot set them up.
    class Transport : NRequestBase
    {
        /// <summary>
        /// Exposes the protected pack and unpack so the test can call them directly; the overrides
        /// below are left empty because no request is ever sent from this object.
        /// </summary>
        public string Pack(Hashtable t) => _serialize(t);
        public Dictionary<object, object> Unpack(string s) => _deserialize(s);
        protected override void _parseResponse(uint id, Dictionary<object, object> d) { }
        protected override void _parseResponseHeader(uint id, Dictionary<object, object> d) { }
        protected override void _isDoneFunction() { }
    }

    [Fact]
    public void TransportPacksZipsAndUrlSafeEncodesBothWays()
    {
        // Both flags must be on, or the wire text would not be a zlib stream and the checks that
        // follow would not apply.
        Assert.True(NRequestBase.isRequestBinaryCompress() && NRequestBase.isResponseBinaryCompress());
        var rnd = new Random(7);
        // A fixed seed makes the 400 characters repeatable; Next's upper bound is exclusive, so
        // they run from 0x21 to 0x7d, which gives the zip data enough variety for + and / to turn
        // up in plain base64.
        string noise = new string(Enumerable.Range(0, 400).Select(_ => (char)rnd.Next(0x21, 0x7e)).ToArray());
        var table = new Hashtable
        {
            { "comment", "名前 + / ?" }, { "noise", noise }, { "id", 1234567890123L }, { "neg", -5 }, { "none", null },
            { "list", new ArrayList { 1, "a" } }, { "map", new Hashtable { { "k", "v" } } },
        };

        string wire = new Transport().Pack(table);
        Assert.DoesNotContain("+", wire);
        Assert.DoesNotContain("/", wire);
        // Undoes the URL-safe alphabet (- back to +, _ back to /) so the standard decoder accepts
        // the text.
        byte[] zipped = Convert.FromBase64String(wire.Replace('-', '+').Replace('_', '/'));
        // Re-encoding gives different text, which shows at least one character was swapped.
        Assert.NotEqual(wire, Convert.ToBase64String(zipped));
        Assert.Equal(0x78, zipped[0]);   // a zlib stream with its header

        var back = new Transport().Unpack(wire);
        Assert.Equal("名前 + / ?", back["comment"]);
        Assert.Equal(noise, back["noise"]);
        // Numbers come back as an integer type that is not fixed, so they are widened with
        // Convert.ToInt64 before comparing.
        Assert.Equal(1234567890123L, Convert.ToInt64(back["id"]));
        Assert.Equal(-5L, Convert.ToInt64(back["neg"]));
        Assert.Null(back["none"]);
        // The list comes back only as something enumerable, while nested maps come back as
        // Dictionary<object, object>.
        var list = ((IEnumerable)back["list"]).Cast<object>().ToList();
        Assert.Equal(1L, Convert.ToInt64(list[0]));
        Assert.Equal("a", list[1]);
        Assert.Equal("v", ((Dictionary<object, object>)back["map"])["k"]);
    }

    // The JSON form of the transport (RaJsonUtil, then RaObjectUtil as _deserialize_json reads it): a comment with an emoji,
    // which encode writes as a surrogate pair, and a list holding a null.
    [Fact]
    public void JsonReadsBackAnEmojiAndAListWithANull()
    {
        string wire = RaJsonUtil.encode(new Hashtable { { "comment", "よろしく😀" }, { "list", new ArrayList { "a", null } } });
        // Takes the same path as the JSON reader: decode with false, then turn the Hashtable into
        // a dictionary, which turns the nested list into List<object>.
        var back = RaObjectUtil.hashtableToDictionary((Hashtable)RaJsonUtil.decode(wire, false), false);
        Assert.Equal("よろしく😀", back["comment"]);
        Assert.Equal(new object[] { "a", null }, (List<object>)back["list"]);
    }

    [Fact]
    public void ServerClockOffsetsNowAndRemainingTimes()
    {
        long deviceNow = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        try
        {
            // Sets server time one hour ahead of the device, so the stored offset becomes 3600
            // seconds.
            NRequestTimeUtil.setServerTime(deviceNow + 3600);
            NRequestTimeUtil.setServerTime(0);   // a failed request's header keeps the offset
            DateTime serverNow = NRequestTimeUtil.getNowTimeDateTime();
            // The window of 59.9 to 60.1 minutes allows for the seconds that pass between the
            // calls.
            Assert.InRange((serverNow - DateTime.Now).TotalMinutes, 59.9, 60.1);

            // A garage job that ends two hours after the server's now, as the server writes dates and the panels read them.
            DateTime end = NRequestTimeUtil.getDateTimeFromString(serverNow.AddHours(2).ToString("yyyy-MM-dd HH:mm:ss"));
            // The end date, read back from server text and turned into milliseconds, lies about
            // 120 minutes from the server's now.
            Assert.InRange(NRequestTimeUtil.getTimeSpanFromNow(NRequestTimeUtil.convertUnixTimeMinutesFromDate(end)).TotalMinutes, 119.9, 120.1);
            DateTime withMs = new DateTime(2016, 2, 15, 10, 0, 0, 750, DateTimeKind.Utc);
            Assert.Equal(1455530400000L, NRequestTimeUtil.convertUnixTimeFromDate(withMs));
            // For withMs, the first method drops the 750 ms and the result ends in 000, while this
            // one keeps them.
            Assert.Equal(1455530400750L, NRequestTimeUtil.convertUnixTimeMinutesFromDate(withMs));
            Assert.Equal(DateTime.MinValue, NRequestTimeUtil.getDateTimeFromString(null));
            Assert.Equal(DateTime.MinValue, NRequestTimeUtil.getDateTimeFromString("soon"));
        }
        finally
        {
            // Puts the offset back to zero so later tests in the collection see device time.
            NRequestTimeUtil.setServerTime(deviceNow);
        }
    }

    [Fact]
    public void CryptionRoundTripsOnlyWithItsPassword()
    {
        byte[] data = Encoding.UTF8.GetBytes("D,Data/Swf/a\nF,Data/NGUI/b,12345\n" + new string('z', 100));
        // Encodes the same bytes twice with the same password.
        byte[] once = MLCryption.EncodeWithCompress(data, "tnet-key");
        byte[] twice = MLCryption.EncodeWithCompress(data, "tnet-key");
        Assert.NotEqual(once, twice);   // a fresh IV each time
        Assert.Equal(data, MLCryption.DecodeWithCompress(once, "tnet-key"));
        Assert.Equal(data, MLCryption.DecodeWithCompress(twice, "tnet-key"));
        // A wrong password throws some exception rather than giving back wrong bytes.
        Assert.ThrowsAny<Exception>(() => MLCryption.DecodeWithCompress(once, "other-key"));
    }

    [Fact]
    public void SavedFileWhoseContentNoLongerMatchesItsMd5IsNotLoaded()
    {
        const string name = "tnet_md5_check";
        Assert.True(LocalFileManager.SaveBF(name, new MapRestore.FORMAT("MP_AAAA", "P_1")));
        Assert.Equal("MP_AAAA", LocalFileManager.LoadBF<MapRestore.FORMAT>(name).map_id);

        // Through the file's own masking: change one letter of the record, keeping the stored MD5 text (first 64 bytes).
        string path = LocalFileManager.getPath() + name;
        // Reaches the private masking methods so the file can be changed under its own masking,
        // not bypassed.
        MethodInfo decode = typeof(LocalFileManager).GetMethod("_decodeBytes", BindingFlags.NonPublic | BindingFlags.Static);
        MethodInfo encode = typeof(LocalFileManager).GetMethod("_encodeBytes", BindingFlags.NonPublic | BindingFlags.Static);
        // The seed is read here and set back before each load, so each load starts from the seed
        // the file was read and written under.
        int seed = UnityEngine.Random.seed;
        byte[] plain = (byte[])decode.Invoke(null, new object[] { File.ReadAllBytes(path) });
        int at = IndexOf(plain, Encoding.UTF8.GetBytes("MP_AAAA"));
        // at + 6 is the last letter of "MP_AAAA", which turns the id into "MP_AAAB".
        plain[at + 6] = (byte)'B';
        // The clone keeps plain as it was, since the MD5 is worked out from it again below.
        File.WriteAllBytes(path, (byte[])encode.Invoke(null, new object[] { (byte[])plain.Clone() }));
        UnityEngine.Random.seed = seed;
        Assert.Null(LocalFileManager.LoadBF<MapRestore.FORMAT>(name));

        // The same changed record with its MD5 written again loads: only the check refused it.
        byte[] md5 = Encoding.Unicode.GetBytes(BitConverter.ToString(MD5.HashData(plain.Skip(64).ToArray())).Replace("-", "").ToLower());
        // 32 lowercase hex characters in UTF-16 take 64 bytes, exactly the header area this
        // overwrites.
        Array.Copy(md5, plain, 64);
        File.WriteAllBytes(path, (byte[])encode.Invoke(null, new object[] { plain }));
        UnityEngine.Random.seed = seed;
        Assert.Equal("MP_AAAB", LocalFileManager.LoadBF<MapRestore.FORMAT>(name).map_id);
        LocalFileManager.Delete(name);
    }

    // Battle2Save's way of writing (SerializeAsync's stream, then SaveAsync), read back with LoadAsync.
    [Fact]
    public void AFileWrittenBySaveAsyncIsReadBackByLoadAsync()
    {
        const string name = "tnet_async_file";
        MemoryStream stream = null;
        // One MoveNext is enough for the callback to receive the stream that SaveAsync is given
        // next.
        LocalFileManager._serializeAsync(new MapRestore.FORMAT("MP_AAAA", "P_1"), m => stream = m).MoveNext();
        bool saved = false;
        LocalFileManager.SaveAsync(name, stream, () => saved = true);
        // The game session is run until the save's callback fires; the load below waits in the
        // same way.
        FacilityLogin.Wait(g, () => saved);
        object loaded = null;
        LocalFileManager.LoadAsync(name, o => loaded = o);
        FacilityLogin.Wait(g, () => loaded != null);
        Assert.Equal("MP_AAAA", ((MapRestore.FORMAT)loaded).map_id);
        LocalFileManager.Delete(name);
    }

    [Fact]
    public void ARequestAddedWithoutAFormIsSentAndAnswered()
    {
        // Stays null until the callback runs, so the wait can tell "not yet answered" from a
        // failure.
        bool? ok = null;
        // The callback's first argument is the success flag; the false argument and the bare URL
        // send the request without a form.
        AppHttpRequestManagerUniWeb.getInstance().addRequest((s, id, r, p) => ok = s, false, NRequestBase.GetAppHost() + "base/start");
        FacilityLogin.Wait(g, () => ok != null);
        Assert.True(ok);
    }

    /// <summary>
    /// Returns the first offset where part occurs, checking every start whose window still fits; it
    /// throws if part is not found, so a changed record layout fails the test at this point.
    /// </summary>
    static int IndexOf(byte[] data, byte[] part)
    {
        for (int i = 0; i + part.Length <= data.Length; i++)
            if (data.Skip(i).Take(part.Length).SequenceEqual(part))
                return i;
        throw new InvalidOperationException("not found");
    }
}
