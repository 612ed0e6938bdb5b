/*
 * Holds per-user records (map flags, object details, presents, shop counts and user state), each
 * filled from a key/value dictionary by initialize. No value is stored in plain form: integers are
 * kept XORed with a per-field constant, bit-inverted, or both, and strings are kept as Base64 of
 * their UTF-8 bytes. Each public read-only property forwards to a private m_ property whose getter
 * decodes and whose setter encodes, so the encoded_ fields are the only storage. initialize reads
 * the keys in a fixed order through the inherited _parse and writes each result back through the
 * encoding setter. getCombinationData joins the decoded values into one comma-separated record
 * ending in a semicolon.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// User map flag record with two long ids and two string ids. Only initialize can change it,
/// because every setter is private.
/// </summary>
[Serializable]
public class NR_parts_user_map_flag : NR_Base_parts {
	/// <summary>
	/// Holds ~(K ^ ~v) form: the setter stores the constant XOR the inverted value, and the getter
	/// undoes both steps.
	/// </summary>
	private long encoded_user_map_flag_id;
	private long encoded_user_id;
	/// <summary>
	/// Base64 text of the UTF-8 bytes, or null when the decoded value is null.
	/// </summary>
	private string encoded_map_id;
	private string encoded_map_flag_id;

	/// <summary>
	///	constructor
	/// </summary>
	public NR_parts_user_map_flag(){}

	/// <summary>
	/// Read-only view; the decoded value comes from m_user_map_flag_id on every read.
	/// </summary>
	public long user_map_flag_id {
		get {
			return this.m_user_map_flag_id;
		}
	}
	private long m_user_map_flag_id {
		get {
			// Both operations are their own inverse, so they cancel. For example, setting 10
			// stores K ^ ~10 = K ^ -11; reading gives K ^ (K ^ -11) = -11, and ~(-11) = 10.
			return ~(-1548019501L ^ this.encoded_user_map_flag_id);
		}
		set {
			this.encoded_user_map_flag_id = (-1548019501L ^ ~value);
		}
	}
	
	public long user_id {
		get {
			return this.m_user_id;
		}
	}
	/// <summary>
	/// The same two-step scheme as m_user_map_flag_id, with a different constant.
	/// </summary>
	private long m_user_id {
		get {
			return ~(1893906805L ^ this.encoded_user_id);
		}
		set {
			this.encoded_user_id = (1893906805L ^ ~value);
		}
	}
	
	public string map_id {
		get {
			return this.m_map_id;
		}
	}
	private string m_map_id {
		get {
			// Decoding reverses the setter. For example, "ab" is stored as "YWI=" and read back as
			// "ab". Null stays null, and an empty string stays empty in both directions.
			return (encoded_map_id != null) ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.encoded_map_id)) : null;
		}
		set {
			// Null is kept as null rather than encoded, so the getter can tell null apart from an
			// empty string.
			this.encoded_map_id = (value != null) ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	
	public string map_flag_id {
		get {
			return this.m_map_flag_id;
		}
	}
	/// <summary>
	/// The same Base64 scheme as m_map_id; every string property in these classes repeats it.
	/// </summary>
	private string m_map_flag_id {
		get {
			return (encoded_map_flag_id != null) ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.encoded_map_flag_id)) : null;
		}
		set {
			this.encoded_map_flag_id = (value != null) ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	
	/// <summary>
	/// Fills the four fields in declaration order and returns true only if every key parses. A null
	/// dictionary returns false before any field is touched.
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data){
		if (i_Data == null) {
			return false;
		}
		// The ref local starts from the current decoded value. The field is re-encoded only after
		// _parse returns true.
		long userMapFlagId = this.m_user_map_flag_id;
		if (!_parse(ref userMapFlagId, i_Data, "user_map_flag_id")) {
			// Returning on the first failure means fields parsed earlier keep their new values and
			// the remaining fields keep their old ones.
			return false;
		}
		this.m_user_map_flag_id = userMapFlagId;
		long userId = this.m_user_id;
		if (!_parse(ref userId, i_Data, "user_id")) {
			return false;
		}
		this.m_user_id = userId;
		string mapId = this.m_map_id;
		// String keys in this class pass true as the fourth _parse argument; NR_parts_user_state
		// passes false for its strings.
		if (!_parse(ref mapId, i_Data, "map_id", true)) {
			return false;
		}
		this.m_map_id = mapId;
		string mapFlagId = this.m_map_flag_id;
		if (!_parse(ref mapFlagId, i_Data, "map_flag_id", true)) {
			return false;
		}
		this.m_map_flag_id = mapFlagId;
		return true;
	}

	/// <summary>
	/// Builds "user_map_flag_id,user_id,map_id,map_flag_id;" from decoded values. For example, 5,
	/// 7, "m1" and null give "5,7,m1,;". String concatenation turns a null into empty text.
	/// </summary>
	public string getCombinationData(){
		System.Text.StringBuilder topString = new System.Text.StringBuilder();		return topString.Append(this.m_user_map_flag_id + "," +
			this.m_user_id + "," +
			this.m_map_id + "," +
			this.m_map_flag_id + ";").
			ToString();
	}
}

/// <summary>
/// Object detail record: two long ids, a string id and an int count, each encoded differently.
/// </summary>
[Serializable]
public class NR_parts_user_object_detail : NR_Base_parts {
	/// <summary>
	/// Stored only bit-inverted, with no XOR constant. For example, 42 is held as -43.
	/// </summary>
	private long encoded_user_object_detail_id;
	private long encoded_user_id;
	private string encoded_object_detail_id;
	/// <summary>
	/// The initializer equals the XOR constant used by m_get_count, so a new object reads get_count
	/// as 1759644267 ^ 1759644267 = 0.
	/// </summary>
	private int encoded_get_count = 1759644267;

	/// <summary>
	///	constructor
	/// </summary>
	public NR_parts_user_object_detail(){}

	public long user_object_detail_id {
		get {
			return this.m_user_object_detail_id;
		}
	}
	private long m_user_object_detail_id {
		get {
			return ~this.encoded_user_object_detail_id;
		}
		set {
			this.encoded_user_object_detail_id = ~value;
		}
	}
	
	public long user_id {
		get {
			return this.m_user_id;
		}
	}
	/// <summary>
	/// XOR alone with the constant; applying it twice returns the original value.
	/// </summary>
	private long m_user_id {
		get {
			return (-213280220L ^ this.encoded_user_id);
		}
		set {
			this.encoded_user_id = (-213280220L ^ value);
		}
	}
	
	public string object_detail_id {
		get {
			return this.m_object_detail_id;
		}
	}
	private string m_object_detail_id {
		get {
			return (encoded_object_detail_id != null) ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.encoded_object_detail_id)) : null;
		}
		set {
			this.encoded_object_detail_id = (value != null) ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	
	public int get_count {
		get {
			return this.m_get_count;
		}
	}
	private int m_get_count {
		get {
			// XOR with the same constant on both get and set, so the value round-trips. With the
			// field's initializer this decodes to 0.
			return (1759644267 ^ this.encoded_get_count);
		}
		set {
			this.encoded_get_count = (1759644267 ^ value);
		}
	}
	
	/// <summary>
	/// Same order and failure rule as the other initialize methods: ids, then the string, then
	/// get_count, stopping at the first false.
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data){
		if (i_Data == null) {
			return false;
		}
		long userObjectDetailId = this.m_user_object_detail_id;
		if (!_parse(ref userObjectDetailId, i_Data, "user_object_detail_id")) {
			return false;
		}
		this.m_user_object_detail_id = userObjectDetailId;
		long userId = this.m_user_id;
		if (!_parse(ref userId, i_Data, "user_id")) {
			return false;
		}
		this.m_user_id = userId;
		string objectDetailId = this.m_object_detail_id;
		if (!_parse(ref objectDetailId, i_Data, "object_detail_id", true)) {
			return false;
		}
		this.m_object_detail_id = objectDetailId;
		// get_count goes through the int overload of _parse, seeded with the current decoded count
		// (0 on a fresh object).
		int getCount = this.m_get_count;
		if (!_parse(ref getCount, i_Data, "get_count")) {
			return false;
		}
		this.m_get_count = getCount;
		return true;
	}

	/// <summary>
	/// Produces "user_object_detail_id,user_id,object_detail_id,get_count;". For example, 1, 2,
	/// "d9" and 3 give "1,2,d9,3;".
	/// </summary>
	public string getCombinationData(){
		System.Text.StringBuilder topString = new System.Text.StringBuilder();		return topString.Append(this.m_user_object_detail_id + "," +
			this.m_user_id + "," +
			this.m_object_detail_id + "," +
			this.m_get_count + ";").
			ToString();
	}
}

/// <summary>
/// Present record with nine fields: two long ids, four strings, a nullable mail id and three ints.
/// </summary>
[Serializable]
public class NR_parts_user_present : NR_Base_parts {
	private long encoded_user_present_id;
	private long encoded_user_id;
	private string encoded_send_date;
	private string encoded_title;
	/// <summary>
	/// Nullable storage: null stays null, and any other value is held bit-inverted.
	/// </summary>
	private long? encoded_mail_id;
	private int encoded_type;
	private string encoded_item_id;
	private int encoded_num;
	/// <summary>
	/// Matches the XOR constant in m_status, so a new object reads status as 0.
	/// </summary>
	private int encoded_status = 675377134;

	/// <summary>
	///	constructor
	/// </summary>
	public NR_parts_user_present(){}

	public long user_present_id {
		get {
			return this.m_user_present_id;
		}
	}
	/// <summary>
	/// Pure bit inversion, as in NR_parts_user_object_detail.
	/// </summary>
	private long m_user_present_id {
		get {
			return ~this.encoded_user_present_id;
		}
		set {
			this.encoded_user_present_id = ~value;
		}
	}
	
	public long user_id {
		get {
			return this.m_user_id;
		}
	}
	/// <summary>
	/// XOR-only scheme; the constant is specific to this class's user_id.
	/// </summary>
	private long m_user_id {
		get {
			return (-1026178622L ^ this.encoded_user_id);
		}
		set {
			this.encoded_user_id = (-1026178622L ^ value);
		}
	}
	
	public string send_date {
		get {
			return this.m_send_date;
		}
	}
	private string m_send_date {
		get {
			return (encoded_send_date != null) ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.encoded_send_date)) : null;
		}
		set {
			this.encoded_send_date = (value != null) ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	
	public string title {
		get {
			return this.m_title;
		}
	}
	private string m_title {
		get {
			return (encoded_title != null) ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.encoded_title)) : null;
		}
		set {
			this.encoded_title = (value != null) ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	
	public long? mail_id {
		get {
			return this.m_mail_id;
		}
	}
	private long? m_mail_id {
		get {
			// A missing value returns null. Otherwise the stored value is inverted back, e.g. a
			// stored -8 reads as 7.
			return (!this.encoded_mail_id.HasValue) ? null : ((this.encoded_mail_id != null) ? new long?(~this.encoded_mail_id.Value) : null);
		}
		set {
			// Setting null clears the field, so mail_id can later read back as null.
			this.encoded_mail_id = (!value.HasValue) ? null : ((value != null) ? new long?(~value.Value) : null);
		}
	}
	
	public int status {
		get {
			return this.m_status;
		}
	}
	/// <summary>
	/// 675377134 ^ encoded_status; since the field starts at the same constant, the initial status
	/// is 0.
	/// </summary>
	private int m_status {
		get {
			return (675377134 ^ this.encoded_status);
		}
		set {
			this.encoded_status = (675377134 ^ value);
		}
	}
	
	public int type {
		get {
			return this.m_type;
		}
	}
	/// <summary>
	/// The encoded_type field has no initializer, so a fresh object reads type as the constant
	/// itself (232960454 ^ 0).
	/// </summary>
	private int m_type {
		get {
			return (232960454 ^ this.encoded_type);
		}
		set {
			this.encoded_type = (232960454 ^ value);
		}
	}
	
	public string item_id {
		get {
			return this.m_item_id;
		}
	}
	private string m_item_id {
		get {
			return (encoded_item_id != null) ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.encoded_item_id)) : null;
		}
		set {
			this.encoded_item_id = (value != null) ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	
	public int num {
		get {
			return this.m_num;
		}
	}
	/// <summary>
	/// XOR with a negative constant; the round trip works the same, since XOR operates on all 32
	/// bits.
	/// </summary>
	private int m_num {
		get {
			return (-351073794 ^ this.encoded_num);
		}
		set {
			this.encoded_num = (-351073794 ^ value);
		}
	}
	
	/// <summary>
	/// Parses nine keys in the order user_present_id, user_id, send_date, title, mail_id, status,
	/// type, item_id, num. This is not the field declaration order: status comes before type.
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data){
		if (i_Data == null) {
			return false;
		}
		long userPresentId = this.m_user_present_id;
		if (!_parse(ref userPresentId, i_Data, "user_present_id")) {
			return false;
		}
		this.m_user_present_id = userPresentId;
		long userId = this.m_user_id;
		if (!_parse(ref userId, i_Data, "user_id")) {
			return false;
		}
		this.m_user_id = userId;
		string sendDate = this.m_send_date;
		if (!_parse(ref sendDate, i_Data, "send_date", true)) {
			return false;
		}
		this.m_send_date = sendDate;
		string presentTitle = this.m_title;
		if (!_parse(ref presentTitle, i_Data, "title", true)) {
			return false;
		}
		this.m_title = presentTitle;
		// The nullable local selects the long? overload of _parse, which lets mail_id be null
		// after parsing.
		long? mailId = this.m_mail_id;
		if (!_parse(ref mailId, i_Data, "mail_id")) {
			return false;
		}
		this.m_mail_id = mailId;
		int presentStatus = this.m_status;
		if (!_parse(ref presentStatus, i_Data, "status")) {
			return false;
		}
		this.m_status = presentStatus;
		int presentType = this.m_type;
		if (!_parse(ref presentType, i_Data, "type")) {
			return false;
		}
		this.m_type = presentType;
		string itemId = this.m_item_id;
		if (!_parse(ref itemId, i_Data, "item_id", true)) {
			return false;
		}
		this.m_item_id = itemId;
		// num is parsed last; if it fails, every earlier field has already been overwritten.
		int itemNum = this.m_num;
		if (!_parse(ref itemNum, i_Data, "num")) {
			return false;
		}
		this.m_num = itemNum;
		// Reached only when all nine keys parsed successfully.
		return true;
	}

	/// <summary>
	/// Joins the nine decoded values in the same order initialize parses them, ending with ';'.
	/// </summary>
	public string getCombinationData(){
		// A null mail_id or null string adds nothing, leaving two adjacent commas. For example,
		// user_present_id 1, user_id 2, send_date "d", title "t", mail_id null, status 0, type 3,
		// item_id "i" and num 4 give "1,2,d,t,,0,3,i,4;".
		System.Text.StringBuilder topString = new System.Text.StringBuilder();		return topString.Append(this.m_user_present_id + "," +
			this.m_user_id + "," +
			this.m_send_date + "," +
			this.m_title + "," +
			this.m_mail_id + "," +
			this.m_status + "," +
			this.m_type + "," +
			this.m_item_id + "," +
			this.m_num + ";").
			ToString();
	}
}

/// <summary>
/// Shop purchase count record: two long ids, two strings and two ints.
/// </summary>
[Serializable]
public class NR_parts_user_shop_count : NR_Base_parts {
	private long encoded_user_shop_count_id;
	private long encoded_user_id;
	private string encoded_count_date;
	private int encoded_shop_type;
	private string encoded_shop_item_id;
	/// <summary>
	/// -1 is the bit inversion of 0, so purchase_count starts at 0 through m_purchase_count's ~
	/// decoding.
	/// </summary>
	private int encoded_purchase_count = -1;

	/// <summary>
	///	constructor
	/// </summary>
	public NR_parts_user_shop_count(){}

	public long user_shop_count_id {
		get {
			return this.m_user_shop_count_id;
		}
	}
	/// <summary>
	/// Invert-then-XOR scheme, as in NR_parts_user_map_flag, with its own constant.
	/// </summary>
	private long m_user_shop_count_id {
		get {
			return ~(-2102271910L ^ this.encoded_user_shop_count_id);
		}
		set {
			this.encoded_user_shop_count_id = (-2102271910L ^ ~value);
		}
	}
	
	public long user_id {
		get {
			return this.m_user_id;
		}
	}
	/// <summary>
	/// Here user_id is only inverted, unlike the XOR-based user_id in the other classes.
	/// </summary>
	private long m_user_id {
		get {
			return ~this.encoded_user_id;
		}
		set {
			this.encoded_user_id = ~value;
		}
	}
	
	public string count_date {
		get {
			return this.m_count_date;
		}
	}
	private string m_count_date {
		get {
			return (encoded_count_date != null) ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.encoded_count_date)) : null;
		}
		set {
			this.encoded_count_date = (value != null) ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	
	public int shop_type {
		get {
			return this.m_shop_type;
		}
	}
	private int m_shop_type {
		get {
			return (1903816919 ^ this.encoded_shop_type);
		}
		set {
			this.encoded_shop_type = (1903816919 ^ value);
		}
	}
	
	public string shop_item_id {
		get {
			return this.m_shop_item_id;
		}
	}
	private string m_shop_item_id {
		get {
			return (encoded_shop_item_id != null) ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.encoded_shop_item_id)) : null;
		}
		set {
			this.encoded_shop_item_id = (value != null) ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	
	public int purchase_count {
		get {
			return this.m_purchase_count;
		}
	}
	private int m_purchase_count {
		get {
			// ~(-1) = 0, so a fresh object reports zero purchases until initialize sets a value.
			return ~this.encoded_purchase_count;
		}
		set {
			this.encoded_purchase_count = ~value;
		}
	}
	
	/// <summary>
	/// Reads six keys in declaration order, with the same stop-at-first-failure rule.
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data){
		if (i_Data == null) {
			return false;
		}
		long userShopCountId = this.m_user_shop_count_id;
		if (!_parse(ref userShopCountId, i_Data, "user_shop_count_id")) {
			return false;
		}
		this.m_user_shop_count_id = userShopCountId;
		long userId = this.m_user_id;
		if (!_parse(ref userId, i_Data, "user_id")) {
			return false;
		}
		this.m_user_id = userId;
		string countDate = this.m_count_date;
		if (!_parse(ref countDate, i_Data, "count_date", true)) {
			return false;
		}
		this.m_count_date = countDate;
		int shopType = this.m_shop_type;
		if (!_parse(ref shopType, i_Data, "shop_type")) {
			return false;
		}
		this.m_shop_type = shopType;
		string shopItemId = this.m_shop_item_id;
		if (!_parse(ref shopItemId, i_Data, "shop_item_id", true)) {
			return false;
		}
		this.m_shop_item_id = shopItemId;
		// Seeded with the current decoded purchase count before _parse may replace it.
		int purchaseCount = this.m_purchase_count;
		if (!_parse(ref purchaseCount, i_Data, "purchase_count")) {
			return false;
		}
		this.m_purchase_count = purchaseCount;
		return true;
	}

	/// <summary>
	/// Produces "user_shop_count_id,user_id,count_date,shop_type,shop_item_id,purchase_count;".
	/// </summary>
	public string getCombinationData(){
		System.Text.StringBuilder topString = new System.Text.StringBuilder();		return topString.Append(this.m_user_shop_count_id + "," +
			this.m_user_id + "," +
			this.m_count_date + "," +
			this.m_shop_type + "," +
			this.m_shop_item_id + "," +
			this.m_purchase_count + ";").
			ToString();
	}
}

/// <summary>
/// User state record with one long id, one int flag and thirteen strings covering map, dungeon and
/// battle data.
/// </summary>
[Serializable]
public class NR_parts_user_state : NR_Base_parts {
	private long encoded_user_id;
	private string encoded_map_id;
	private string encoded_map_start_date;
	private string encoded_map_end_date;
	private string encoded_dungeon_detail_id;
	private string encoded_dungeon_start_date;
	private string encoded_dungeon_end_date;
	private string encoded_battle_token;
	private string encoded_battle_start_date;
	private string encoded_battle_end_date;
	private string encoded_battle_wanted_id;
	private string encoded_encount_id;
	private string encoded_enemy_json;
	private string encoded_middle_json;
	/// <summary>
	/// This is the bit inversion of 1647696904, the XOR constant in m_is_battle. The two combine to
	/// all bits set, so a new object reads is_battle as 0.
	/// </summary>
	private int encoded_is_battle = -1647696905;

	/// <summary>
	///	constructor
	/// </summary>
	public NR_parts_user_state(){}

	public long user_id {
		get {
			return this.m_user_id;
		}
	}
	/// <summary>
	/// Invert-then-XOR scheme with a constant specific to this class.
	/// </summary>
	private long m_user_id {
		get {
			return ~(-1851384380L ^ this.encoded_user_id);
		}
		set {
			this.encoded_user_id = (-1851384380L ^ ~value);
		}
	}
	
	public int is_battle {
		get {
			return this.m_is_battle;
		}
	}
	private int m_is_battle {
		get {
			// With the initializer, 1647696904 ^ -1647696905 = -1, and ~(-1) = 0. Setting 0 stores
			// 1647696904 ^ -1 = -1647696905, which is the initializer again.
			return ~(1647696904 ^ this.encoded_is_battle);
		}
		set {
			this.encoded_is_battle = (1647696904 ^ ~value);
		}
	}
	
	public string map_id {
		get {
			return this.m_map_id;
		}
	}
	private string m_map_id {
		get {
			return (encoded_map_id != null) ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.encoded_map_id)) : null;
		}
		set {
			this.encoded_map_id = (value != null) ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	
	public string map_start_date {
		get {
			return this.m_map_start_date;
		}
	}
	private string m_map_start_date {
		get {
			return (encoded_map_start_date != null) ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.encoded_map_start_date)) : null;
		}
		set {
			this.encoded_map_start_date = (value != null) ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	
	public string map_end_date {
		get {
			return this.m_map_end_date;
		}
	}
	private string m_map_end_date {
		get {
			return (encoded_map_end_date != null) ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.encoded_map_end_date)) : null;
		}
		set {
			this.encoded_map_end_date = (value != null) ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	
	public string dungeon_detail_id {
		get {
			return this.m_dungeon_detail_id;
		}
	}
	private string m_dungeon_detail_id {
		get {
			return (encoded_dungeon_detail_id != null) ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.encoded_dungeon_detail_id)) : null;
		}
		set {
			this.encoded_dungeon_detail_id = (value != null) ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	
	public string dungeon_start_date {
		get {
			return this.m_dungeon_start_date;
		}
	}
	private string m_dungeon_start_date {
		get {
			return (encoded_dungeon_start_date != null) ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.encoded_dungeon_start_date)) : null;
		}
		set {
			this.encoded_dungeon_start_date = (value != null) ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	
	public string dungeon_end_date {
		get {
			return this.m_dungeon_end_date;
		}
	}
	private string m_dungeon_end_date {
		get {
			return (encoded_dungeon_end_date != null) ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.encoded_dungeon_end_date)) : null;
		}
		set {
			this.encoded_dungeon_end_date = (value != null) ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	
	public string battle_token {
		get {
			return this.m_battle_token;
		}
	}
	private string m_battle_token {
		get {
			return (encoded_battle_token != null) ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.encoded_battle_token)) : null;
		}
		set {
			this.encoded_battle_token = (value != null) ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	
	public string battle_start_date {
		get {
			return this.m_battle_start_date;
		}
	}
	private string m_battle_start_date {
		get {
			return (encoded_battle_start_date != null) ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.encoded_battle_start_date)) : null;
		}
		set {
			this.encoded_battle_start_date = (value != null) ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	
	public string battle_end_date {
		get {
			return this.m_battle_end_date;
		}
	}
	private string m_battle_end_date {
		get {
			return (encoded_battle_end_date != null) ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.encoded_battle_end_date)) : null;
		}
		set {
			this.encoded_battle_end_date = (value != null) ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	
	public string battle_wanted_id {
		get {
			return this.m_battle_wanted_id;
		}
	}
	private string m_battle_wanted_id {
		get {
			return (encoded_battle_wanted_id != null) ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.encoded_battle_wanted_id)) : null;
		}
		set {
			this.encoded_battle_wanted_id = (value != null) ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	
	public string encount_id {
		get {
			return this.m_encount_id;
		}
	}
	private string m_encount_id {
		get {
			return (encoded_encount_id != null) ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.encoded_encount_id)) : null;
		}
		set {
			this.encoded_encount_id = (value != null) ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	
	public string enemy_json {
		get {
			return this.m_enemy_json;
		}
	}
	private string m_enemy_json {
		get {
			return (encoded_enemy_json != null) ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.encoded_enemy_json)) : null;
		}
		set {
			this.encoded_enemy_json = (value != null) ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	
	public string middle_json {
		get {
			return this.m_middle_json;
		}
	}
	private string m_middle_json {
		get {
			return (encoded_middle_json != null) ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.encoded_middle_json)) : null;
		}
		set {
			this.encoded_middle_json = (value != null) ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	
	/// <summary>
	/// Parses user_id and is_battle first, then the thirteen strings in declaration order,
	/// returning false at the first failure.
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data){
		if (i_Data == null) {
			return false;
		}
		long userId = this.m_user_id;
		if (!_parse(ref userId, i_Data, "user_id")) {
			return false;
		}
		this.m_user_id = userId;
		// is_battle is declared last but parsed second; getCombinationData uses the same position.
		int isBattle = this.m_is_battle;
		if (!_parse(ref isBattle, i_Data, "is_battle")) {
			return false;
		}
		this.m_is_battle = isBattle;
		string mapId = this.m_map_id;
		// Every string key in this class passes false as the fourth _parse argument, where the
		// other classes pass true.
		if (!_parse(ref mapId, i_Data, "map_id", false)) {
			return false;
		}
		this.m_map_id = mapId;
		string mapStartDate = this.m_map_start_date;
		if (!_parse(ref mapStartDate, i_Data, "map_start_date", false)) {
			return false;
		}
		this.m_map_start_date = mapStartDate;
		string mapEndDate = this.m_map_end_date;
		if (!_parse(ref mapEndDate, i_Data, "map_end_date", false)) {
			return false;
		}
		this.m_map_end_date = mapEndDate;
		string dungeonDetailId = this.m_dungeon_detail_id;
		if (!_parse(ref dungeonDetailId, i_Data, "dungeon_detail_id", false)) {
			return false;
		}
		this.m_dungeon_detail_id = dungeonDetailId;
		string dungeonStartDate = this.m_dungeon_start_date;
		if (!_parse(ref dungeonStartDate, i_Data, "dungeon_start_date", false)) {
			return false;
		}
		this.m_dungeon_start_date = dungeonStartDate;
		string dungeonEndDate = this.m_dungeon_end_date;
		if (!_parse(ref dungeonEndDate, i_Data, "dungeon_end_date", false)) {
			return false;
		}
		this.m_dungeon_end_date = dungeonEndDate;
		string battleToken = this.m_battle_token;
		if (!_parse(ref battleToken, i_Data, "battle_token", false)) {
			return false;
		}
		this.m_battle_token = battleToken;
		string battleStartDate = this.m_battle_start_date;
		if (!_parse(ref battleStartDate, i_Data, "battle_start_date", false)) {
			return false;
		}
		this.m_battle_start_date = battleStartDate;
		string battleEndDate = this.m_battle_end_date;
		if (!_parse(ref battleEndDate, i_Data, "battle_end_date", false)) {
			return false;
		}
		this.m_battle_end_date = battleEndDate;
		string battleWantedId = this.m_battle_wanted_id;
		if (!_parse(ref battleWantedId, i_Data, "battle_wanted_id", false)) {
			return false;
		}
		this.m_battle_wanted_id = battleWantedId;
		string encountId = this.m_encount_id;
		if (!_parse(ref encountId, i_Data, "encount_id", false)) {
			return false;
		}
		this.m_encount_id = encountId;
		string enemyJson = this.m_enemy_json;
		if (!_parse(ref enemyJson, i_Data, "enemy_json", false)) {
			return false;
		}
		this.m_enemy_json = enemyJson;
		string middleJson = this.m_middle_json;
		// middle_json is the last key; a failure here leaves all fourteen earlier fields already
		// updated.
		if (!_parse(ref middleJson, i_Data, "middle_json", false)) {
			return false;
		}
		this.m_middle_json = middleJson;
		return true;
	}

	/// <summary>
	/// Outputs fifteen comma-separated values, user_id first and middle_json last, ending in ';'.
	/// </summary>
	public string getCombinationData(){
		// JSON strings are appended as-is, so any commas or semicolons inside enemy_json or
		// middle_json appear in the output unchanged. Null strings add nothing between their
		// commas.
		System.Text.StringBuilder topString = new System.Text.StringBuilder();		return topString.Append(this.m_user_id + "," +
			this.m_is_battle + "," +
			this.m_map_id + "," +
			this.m_map_start_date + "," +
			this.m_map_end_date + "," +
			this.m_dungeon_detail_id + "," +
			this.m_dungeon_start_date + "," +
			this.m_dungeon_end_date + "," +
			this.m_battle_token + "," +
			this.m_battle_start_date + "," +
			this.m_battle_end_date + "," +
			this.m_battle_wanted_id + "," +
			this.m_encount_id + "," +
			this.m_enemy_json + "," +
			this.m_middle_json + ";").
			ToString();
	}
}
