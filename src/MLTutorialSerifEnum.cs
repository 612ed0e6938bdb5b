/*
 * Holds static lookup tables built around names such as oprtk_01157 and serif_01028. They are an
 * enum of group names, an enum of the names themselves, one int-to-name dictionary per group, a
 * list of those dictionaries, and a name-to-float table. GropeList gathers the group dictionaries
 * in Groupe's order so that a Groupe value works as a list index. YPosDict gives a float per name.
 * All tables are built by static initializers, and nothing in the class changes them afterward.
 */
using System.Collections.Generic;

public static class MLTutorialSerifEnum
{
	/// <summary>
	/// Members take the default values 0 through 30 in declaration order, and each name matches a
	/// dictionary field below. This order, not alphabetical or quest order, sets the numbers, so
	/// quest0105 is 9 while quest0101 is 26.
	/// </summary>
	public enum Groupe
	{
		INTRO01,
		INTRO02,
		Status,
		Equip1,
		Equip2,
		Equip3,
		Equip4,
		Equip5,
		Equip6,
		/// <summary>
		/// Inserting a member anywhere shifts the value of every member after it, which would break
		/// the match with GropeList's positions.
		/// </summary>
		quest0105,
		quest0106,
		quest0107,
		quest0108,
		quest0109,
		quest0110,
		quest0111,
		quest0112,
		quest0201,
		quest0202,
		quest0203,
		quest0204,
		quest0205,
		quest0301,
		quest0302,
		quest0304,
		opr,
		/// <summary>
		/// From quest0101 onward, the groups hold serif_ names instead of oprtk_ names.
		/// </summary>
		quest0101,
		quest0102,
		quest0103,
		quest0104,
		quest0113
	}

	/// <summary>
	/// Values start at 1 and rise by one per member in declaration order, so a member's number
	/// comes from its position, not the digits in its name. For example, oprtk_01157 is 1,
	/// oprtk_01199 is 43, and the last member, oprtk_01326, is 197.
	/// </summary>
	public enum Serial
	{
		oprtk_01157 = 1,
		oprtk_01158,
		oprtk_01159,
		oprtk_01160,
		oprtk_01161,
		oprtk_01162,
		oprtk_01163,
		oprtk_01164,
		oprtk_01165,
		oprtk_01166,
		oprtk_01167,
		oprtk_01168,
		oprtk_01169,
		oprtk_01170,
		oprtk_01171,
		oprtk_01172,
		oprtk_01173,
		oprtk_01174,
		oprtk_01175,
		oprtk_01176,
		oprtk_01177,
		oprtk_01178,
		oprtk_01179,
		oprtk_01180,
		oprtk_01181,
		oprtk_01182,
		oprtk_01183,
		oprtk_01184,
		oprtk_01185,
		oprtk_01186,
		oprtk_01187,
		oprtk_01188,
		oprtk_01189,
		oprtk_01190,
		oprtk_01191,
		oprtk_01192,
		oprtk_01193,
		oprtk_01194,
		oprtk_01195,
		oprtk_01196,
		oprtk_01197,
		oprtk_01198,
		oprtk_01199,
		/// <summary>
		/// oprtk_01201 is declared before oprtk_01200, so it takes 44 and oprtk_01200 takes 45;
		/// YPosDict lists the two in the same order.
		/// </summary>
		oprtk_01201,
		oprtk_01200,
		oprtk_01202,
		oprtk_01203,
		oprtk_01204,
		oprtk_01205,
		oprtk_01206,
		oprtk_01207,
		oprtk_01208,
		oprtk_01209,
		oprtk_01210,
		oprtk_01211,
		oprtk_01212,
		oprtk_01213,
		oprtk_01214,
		oprtk_01215,
		oprtk_01216,
		oprtk_01217,
		oprtk_01218,
		oprtk_01219,
		oprtk_01220,
		/// <summary>
		/// serif_ members are interleaved with oprtk_ ones: serif_01028 follows oprtk_01220 and
		/// takes 65, serif_01041 takes 78, and oprtk_01221 resumes at 79.
		/// </summary>
		serif_01028,
		serif_01029,
		serif_01030,
		serif_01031,
		serif_01032,
		serif_01033,
		serif_01034,
		serif_01035,
		serif_01036,
		serif_01037,
		serif_01038,
		serif_01039,
		serif_01040,
		serif_01041,
		oprtk_01221,
		oprtk_01222,
		oprtk_01223,
		oprtk_01224,
		oprtk_01225,
		oprtk_01226,
		oprtk_01227,
		oprtk_01228,
		oprtk_01229,
		oprtk_01230,
		oprtk_01231,
		oprtk_01232,
		oprtk_01233,
		oprtk_01234,
		oprtk_01235,
		oprtk_01236,
		oprtk_01237,
		oprtk_01238,
		oprtk_01239,
		oprtk_01240,
		oprtk_01241,
		oprtk_01242,
		oprtk_01243,
		oprtk_01244,
		oprtk_01245,
		oprtk_01246,
		oprtk_01247,
		oprtk_01248,
		oprtk_01249,
		oprtk_01250,
		/// <summary>
		/// oprtk_01252 directly follows oprtk_01250 here, so oprtk_01250 is 108 and oprtk_01252 is
		/// 109.
		/// </summary>
		oprtk_01252,
		oprtk_01253,
		oprtk_01254,
		serif_01042,
		serif_01043,
		serif_01044,
		serif_01045,
		serif_01046,
		oprtk_01255,
		oprtk_01256,
		oprtk_01257,
		serif_01047,
		serif_01048,
		oprtk_01258,
		oprtk_01259,
		oprtk_01260,
		oprtk_01261,
		oprtk_01262,
		oprtk_01263,
		oprtk_01264,
		oprtk_01265,
		oprtk_01266,
		oprtk_01267,
		oprtk_01268,
		oprtk_01269,
		oprtk_01270,
		oprtk_01271,
		oprtk_01272,
		oprtk_01273,
		oprtk_01274,
		oprtk_01275,
		oprtk_01276,
		oprtk_01277,
		oprtk_01278,
		oprtk_01279,
		oprtk_01280,
		serif_01049,
		serif_01050,
		oprtk_01281,
		oprtk_01282,
		oprtk_01283,
		serif_01051,
		serif_01052,
		serif_01053,
		oprtk_01284,
		oprtk_01285,
		oprtk_01286,
		oprtk_01287,
		oprtk_01288,
		oprtk_01289,
		oprtk_01290,
		oprtk_01291,
		oprtk_01292,
		oprtk_01293,
		oprtk_01294,
		oprtk_01295,
		oprtk_01296,
		oprtk_01297,
		oprtk_01298,
		oprtk_01299,
		oprtk_01300,
		oprtk_01301,
		oprtk_01302,
		oprtk_01303,
		oprtk_01304,
		oprtk_01305,
		oprtk_01306,
		oprtk_01307,
		oprtk_01308,
		oprtk_01309,
		oprtk_01310,
		oprtk_01311,
		oprtk_01312,
		oprtk_01313,
		oprtk_01314,
		oprtk_01315,
		oprtk_01316,
		oprtk_01317,
		oprtk_01318,
		oprtk_01319,
		serif_01054,
		serif_01055,
		oprtk_01320,
		oprtk_01321,
		oprtk_01322,
		oprtk_01323,
		oprtk_01324,
		oprtk_01325,
		/// <summary>
		/// Appending a member after oprtk_01326 gives it 198 and leaves every existing value
		/// unchanged.
		/// </summary>
		oprtk_01326
	}

	/// <summary>
	/// Each group dictionary maps an int key to a Serial member name stored as text. Reaching the
	/// enum value takes Enum.Parse, and reaching the float takes a YPosDict lookup with the same
	/// string.
	/// </summary>
	public static Dictionary<int, string> INTRO01 = new Dictionary<int, string>
	{
		{ 100, "oprtk_01157" },
		{ 200, "oprtk_01158" },
		{ 300, "oprtk_01159" },
		{ 400, "oprtk_01160" },
		{ 500, "oprtk_01161" },
		{ 600, "oprtk_01162" }
	};

	public static Dictionary<int, string> INTRO02 = new Dictionary<int, string>
	{
		{ 700, "oprtk_01163" },
		{ 800, "oprtk_01164" },
		{ 900, "oprtk_01165" }
	};

	/// <summary>
	/// Keys jump from 900 to 3500 here, and oprtk_01166 through oprtk_01190 belong to no group,
	/// though each still has a Serial value and a YPosDict entry.
	/// </summary>
	public static Dictionary<int, string> Status = new Dictionary<int, string>
	{
		{ 3500, "oprtk_01191" },
		{ 3600, "oprtk_01192" }
	};

	public static Dictionary<int, string> Equip1 = new Dictionary<int, string>
	{
		{ 3800, "oprtk_01194" },
		{ 3900, "oprtk_01195" }
	};

	/// <summary>
	/// Keys are written out, not computed from Serial. INTRO01's 300 equals 100 times
	/// Serial.oprtk_01159 (value 3), but Equip2's 4600 maps to oprtk_01203, whose value is 47.
	/// </summary>
	public static Dictionary<int, string> Equip2 = new Dictionary<int, string>
	{
		{ 4600, "oprtk_01203" },
		{ 4700, "oprtk_01204" }
	};

	public static Dictionary<int, string> Equip3 = new Dictionary<int, string>
	{
		{ 4800, "oprtk_01205" },
		{ 4900, "oprtk_01206" }
	};

	public static Dictionary<int, string> Equip4 = new Dictionary<int, string>
	{
		{ 5000, "oprtk_01207" },
		{ 5100, "oprtk_01208" },
		{ 5200, "oprtk_01209" }
	};

	public static Dictionary<int, string> Equip5 = new Dictionary<int, string>
	{
		{ 5300, "oprtk_01210" },
		{ 5400, "oprtk_01211" },
		{ 5500, "oprtk_01212" }
	};

	public static Dictionary<int, string> Equip6 = new Dictionary<int, string>
	{
		{ 5600, "oprtk_01213" },
		{ 5700, "oprtk_01214" },
		{ 5800, "oprtk_01215" }
	};

	public static Dictionary<int, string> quest0105 = new Dictionary<int, string>
	{
		{ 8000, "oprtk_01223" },
		{ 8100, "oprtk_01224" },
		{ 8200, "oprtk_01225" }
	};

	public static Dictionary<int, string> quest0106 = new Dictionary<int, string>
	{
		{ 8300, "oprtk_01226" },
		{ 8400, "oprtk_01227" }
	};

	/// <summary>
	/// Key 8500 and oprtk_01228 are skipped between quest0106 and quest0107, so group keys are not
	/// contiguous; the Dictionary indexer throws KeyNotFoundException for a key that is not
	/// present.
	/// </summary>
	public static Dictionary<int, string> quest0107 = new Dictionary<int, string>
	{
		{ 8600, "oprtk_01229" },
		{ 8700, "oprtk_01230" },
		{ 8800, "oprtk_01231" }
	};

	public static Dictionary<int, string> quest0108 = new Dictionary<int, string>
	{
		{ 8900, "oprtk_01232" },
		{ 9000, "oprtk_01233" }
	};

	public static Dictionary<int, string> quest0109 = new Dictionary<int, string>
	{
		{ 9200, "oprtk_01235" },
		{ 9300, "oprtk_01236" }
	};

	public static Dictionary<int, string> quest0110 = new Dictionary<int, string>
	{
		{ 9500, "oprtk_01238" },
		{ 9600, "oprtk_01239" },
		{ 9700, "oprtk_01240" },
		{ 9800, "oprtk_01241" }
	};

	/// <summary>
	/// quest0111 starts at 10200 after quest0110 ends at 9800, skipping keys 9900 to 10100 and the
	/// names oprtk_01242 through oprtk_01244.
	/// </summary>
	public static Dictionary<int, string> quest0111 = new Dictionary<int, string>
	{
		{ 10200, "oprtk_01245" },
		{ 10300, "oprtk_01246" },
		{ 10400, "oprtk_01247" }
	};

	public static Dictionary<int, string> quest0112 = new Dictionary<int, string>
	{
		{ 10500, "oprtk_01248" },
		{ 10600, "oprtk_01249" }
	};

	/// <summary>
	/// Between quest0112 and quest0201, the names oprtk_01250 and oprtk_01252 through oprtk_01262
	/// sit in no group.
	/// </summary>
	public static Dictionary<int, string> quest0201 = new Dictionary<int, string>
	{
		{ 12600, "oprtk_01263" },
		{ 12700, "oprtk_01264" },
		{ 12800, "oprtk_01265" }
	};

	public static Dictionary<int, string> quest0202 = new Dictionary<int, string>
	{
		{ 12900, "oprtk_01266" },
		{ 13000, "oprtk_01267" },
		{ 13100, "oprtk_01268" },
		{ 13200, "oprtk_01269" },
		{ 13300, "oprtk_01270" }
	};

	public static Dictionary<int, string> quest0203 = new Dictionary<int, string>
	{
		{ 13400, "oprtk_01271" },
		{ 13500, "oprtk_01272" },
		{ 13600, "oprtk_01273" }
	};

	public static Dictionary<int, string> quest0204 = new Dictionary<int, string>
	{
		{ 13800, "oprtk_01275" },
		{ 13900, "oprtk_01276" }
	};

	public static Dictionary<int, string> quest0205 = new Dictionary<int, string>
	{
		{ 14100, "oprtk_01278" },
		{ 14200, "oprtk_01279" }
	};

	public static Dictionary<int, string> quest0301 = new Dictionary<int, string>
	{
		{ 15700, "oprtk_01289" },
		{ 15800, "oprtk_01290" },
		{ 15900, "oprtk_01291" },
		{ 16000, "oprtk_01292" }
	};

	public static Dictionary<int, string> quest0302 = new Dictionary<int, string>
	{
		{ 16600, "oprtk_01298" },
		{ 16700, "oprtk_01299" },
		{ 16800, "oprtk_01300" }
	};

	public static Dictionary<int, string> quest0304 = new Dictionary<int, string>
	{
		{ 17400, "oprtk_01306" },
		{ 17500, "oprtk_01307" },
		{ 17600, "oprtk_01308" },
		{ 17700, "oprtk_01309" }
	};

	/// <summary>
	/// opr holds the highest keys, 19100 to 19500, yet sits before the serif groups in Groupe and
	/// GropeList, so key order and list order differ.
	/// </summary>
	public static Dictionary<int, string> opr = new Dictionary<int, string>
	{
		{ 19100, "oprtk_01321" },
		{ 19200, "oprtk_01322" },
		{ 19300, "oprtk_01323" },
		{ 19400, "oprtk_01324" },
		{ 19500, "oprtk_01325" }
	};

	/// <summary>
	/// The serif groups use keys 6400 to 7600 and 11300 to 11400, which fall between oprtk group
	/// keys; for example, 6400 lies between Equip6's 5800 and quest0105's 8000.
	/// </summary>
	public static Dictionary<int, string> quest0101 = new Dictionary<int, string>
	{
		{ 6400, "serif_01028" },
		{ 6500, "serif_01029" },
		{ 6600, "serif_01030" }
	};

	public static Dictionary<int, string> quest0102 = new Dictionary<int, string>
	{
		{ 7000, "serif_01034" },
		{ 7100, "serif_01035" }
	};

	public static Dictionary<int, string> quest0103 = new Dictionary<int, string>
	{
		{ 7300, "serif_01037" },
		{ 7400, "serif_01038" }
	};

	public static Dictionary<int, string> quest0104 = new Dictionary<int, string>
	{
		{ 7500, "serif_01039" },
		{ 7600, "serif_01040" }
	};

	public static Dictionary<int, string> quest0113 = new Dictionary<int, string>
	{
		{ 11300, "serif_01044" },
		{ 11400, "serif_01045" }
	};

	/// <summary>
	/// C# runs static field initializers in textual order, so this list must stay below every
	/// dictionary it names, or it would capture null entries. It holds the same dictionary objects,
	/// so changes to their contents show through the list, but assigning a new dictionary to a
	/// field does not. For example, GropeList[(int)Groupe.opr] is GropeList[25], the opr
	/// dictionary.
	/// </summary>
	public static List<Dictionary<int, string>> GropeList = new List<Dictionary<int, string>>
	{
		INTRO01, INTRO02, Status, Equip1, Equip2, Equip3, Equip4, Equip5, Equip6, quest0105,
		quest0106, quest0107, quest0108, quest0109, quest0110, quest0111, quest0112, quest0201, quest0202, quest0203,
		quest0204, quest0205, quest0301, quest0302, quest0304, opr, quest0101, quest0102, quest0103, quest0104,
		quest0113
	};

	/// <summary>
	/// Maps Serial member names, as strings, to one of five floats: 0, 154, -154, 374 or -374. For
	/// example, Serial.oprtk_01168.ToString() gives the key for -374. A name absent from the table
	/// makes the indexer throw KeyNotFoundException, while TryGetValue returns false. Adding a name
	/// to a group does not add it here.
	/// </summary>
	public static Dictionary<string, float> YPosDict = new Dictionary<string, float>
	{
		{ "oprtk_01157", 0f },
		{ "oprtk_01158", 0f },
		{ "oprtk_01159", 0f },
		{ "oprtk_01160", 0f },
		{ "oprtk_01161", 0f },
		{ "oprtk_01162", 0f },
		{ "oprtk_01163", 0f },
		{ "oprtk_01164", 0f },
		{ "oprtk_01165", 0f },
		{ "oprtk_01166", 0f },
		{ "oprtk_01167", 374f },
		{ "oprtk_01168", -374f },
		{ "oprtk_01169", 374f },
		{ "oprtk_01170", 374f },
		{ "oprtk_01171", 374f },
		{ "oprtk_01172", 374f },
		{ "oprtk_01173", 374f },
		{ "oprtk_01174", 374f },
		{ "oprtk_01175", 374f },
		{ "oprtk_01176", 374f },
		{ "oprtk_01177", 374f },
		{ "oprtk_01178", 374f },
		{ "oprtk_01179", 374f },
		{ "oprtk_01180", 374f },
		{ "oprtk_01181", 374f },
		{ "oprtk_01182", 0f },
		{ "oprtk_01183", 0f },
		{ "oprtk_01184", 0f },
		{ "oprtk_01185", -154f },
		{ "oprtk_01186", -154f },
		{ "oprtk_01187", -154f },
		{ "oprtk_01188", -154f },
		{ "oprtk_01189", -154f },
		{ "oprtk_01190", -154f },
		{ "oprtk_01191", -154f },
		{ "oprtk_01192", -154f },
		{ "oprtk_01193", -154f },
		{ "oprtk_01194", -154f },
		{ "oprtk_01195", -154f },
		{ "oprtk_01196", -154f },
		{ "oprtk_01197", -154f },
		{ "oprtk_01198", -154f },
		{ "oprtk_01199", -154f },
		{ "oprtk_01201", -154f },
		{ "oprtk_01200", -154f },
		{ "oprtk_01202", -154f },
		{ "oprtk_01203", -154f },
		{ "oprtk_01204", -154f },
		{ "oprtk_01205", -374f },
		{ "oprtk_01206", -374f },
		{ "oprtk_01207", -374f },
		{ "oprtk_01208", -374f },
		{ "oprtk_01209", 0f },
		{ "oprtk_01210", 154f },
		{ "oprtk_01211", 154f },
		{ "oprtk_01212", 154f },
		{ "oprtk_01213", 154f },
		{ "oprtk_01214", 154f },
		{ "oprtk_01215", 154f },
		{ "oprtk_01216", 0f },
		{ "oprtk_01217", 0f },
		{ "oprtk_01218", 0f },
		{ "oprtk_01219", 0f },
		{ "oprtk_01220", 0f },
		{ "serif_01028", 0f },
		{ "serif_01029", 0f },
		{ "serif_01030", 0f },
		{ "serif_01031", 0f },
		{ "serif_01032", -154f },
		{ "serif_01033", -154f },
		{ "serif_01034", -154f },
		{ "serif_01035", -154f },
		{ "serif_01036", -374f },
		{ "serif_01037", -374f },
		{ "serif_01038", -374f },
		{ "serif_01039", 0f },
		{ "serif_01040", 0f },
		{ "serif_01041", 0f },
		{ "oprtk_01221", 0f },
		{ "oprtk_01222", 0f },
		{ "oprtk_01223", -154f },
		{ "oprtk_01224", -154f },
		{ "oprtk_01225", -154f },
		{ "oprtk_01226", -374f },
		{ "oprtk_01227", -374f },
		{ "oprtk_01228", -374f },
		{ "oprtk_01229", -374f },
		{ "oprtk_01230", -374f },
		{ "oprtk_01231", -374f },
		{ "oprtk_01232", -374f },
		{ "oprtk_01233", -374f },
		{ "oprtk_01234", -374f },
		{ "oprtk_01235", -374f },
		{ "oprtk_01236", -374f },
		{ "oprtk_01237", -374f },
		{ "oprtk_01238", -374f },
		{ "oprtk_01239", -374f },
		{ "oprtk_01240", -374f },
		{ "oprtk_01241", -374f },
		{ "oprtk_01242", -374f },
		{ "oprtk_01243", -374f },
		{ "oprtk_01244", -374f },
		{ "oprtk_01245", -374f },
		{ "oprtk_01246", -374f },
		{ "oprtk_01247", -374f },
		{ "oprtk_01248", -374f },
		{ "oprtk_01249", -374f },
		{ "oprtk_01250", -374f },
		{ "oprtk_01252", 0f },
		{ "oprtk_01253", 0f },
		{ "oprtk_01254", 0f },
		{ "serif_01042", 0f },
		{ "serif_01043", 0f },
		{ "serif_01044", 374f },
		{ "serif_01045", 0f },
		{ "serif_01046", 0f },
		{ "oprtk_01255", 0f },
		{ "oprtk_01256", 0f },
		{ "oprtk_01257", 0f },
		{ "serif_01047", 0f },
		{ "serif_01048", 0f },
		{ "oprtk_01258", 0f },
		{ "oprtk_01259", 0f },
		{ "oprtk_01260", -374f },
		{ "oprtk_01261", -374f },
		{ "oprtk_01262", -374f },
		{ "oprtk_01263", -374f },
		{ "oprtk_01264", -374f },
		{ "oprtk_01265", -374f },
		{ "oprtk_01266", -374f },
		{ "oprtk_01267", -374f },
		{ "oprtk_01268", -374f },
		{ "oprtk_01269", -374f },
		{ "oprtk_01270", -374f },
		{ "oprtk_01271", -374f },
		{ "oprtk_01272", -374f },
		{ "oprtk_01273", -374f },
		{ "oprtk_01274", -374f },
		{ "oprtk_01275", -374f },
		{ "oprtk_01276", -374f },
		{ "oprtk_01277", -374f },
		{ "oprtk_01278", -374f },
		{ "oprtk_01279", -374f },
		{ "oprtk_01280", 0f },
		{ "serif_01049", 0f },
		{ "serif_01050", 0f },
		{ "oprtk_01281", 0f },
		{ "oprtk_01282", 0f },
		{ "oprtk_01283", 0f },
		{ "serif_01051", 0f },
		{ "serif_01052", 0f },
		{ "serif_01053", 0f },
		{ "oprtk_01284", 0f },
		{ "oprtk_01285", 0f },
		{ "oprtk_01286", -154f },
		{ "oprtk_01287", -374f },
		{ "oprtk_01288", -374f },
		{ "oprtk_01289", -374f },
		{ "oprtk_01290", -374f },
		{ "oprtk_01291", -374f },
		{ "oprtk_01292", -374f },
		{ "oprtk_01293", 374f },
		{ "oprtk_01294", 374f },
		{ "oprtk_01295", 374f },
		{ "oprtk_01296", 374f },
		{ "oprtk_01297", 374f },
		{ "oprtk_01298", -374f },
		{ "oprtk_01299", -374f },
		{ "oprtk_01300", -374f },
		{ "oprtk_01301", 374f },
		{ "oprtk_01302", 374f },
		{ "oprtk_01303", 374f },
		{ "oprtk_01304", 374f },
		{ "oprtk_01305", 374f },
		{ "oprtk_01306", 374f },
		{ "oprtk_01307", 374f },
		{ "oprtk_01308", 374f },
		{ "oprtk_01309", 374f },
		{ "oprtk_01310", 374f },
		{ "oprtk_01311", 374f },
		{ "oprtk_01312", 374f },
		{ "oprtk_01313", -374f },
		{ "oprtk_01314", -374f },
		{ "oprtk_01315", -374f },
		{ "oprtk_01316", -374f },
		{ "oprtk_01317", 0f },
		{ "oprtk_01318", 0f },
		{ "oprtk_01319", 0f },
		{ "serif_01054", 0f },
		{ "serif_01055", 0f },
		{ "oprtk_01320", 0f },
		{ "oprtk_01321", 0f },
		{ "oprtk_01322", 0f },
		{ "oprtk_01323", 0f },
		{ "oprtk_01324", 374f },
		{ "oprtk_01325", 374f },
		{ "oprtk_01326", 0f }
	};
}
