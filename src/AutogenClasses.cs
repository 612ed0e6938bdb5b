/// <summary>
/// Defines three record classes that keep each field only in an encoded backing field and expose it
/// through a read-only public property. Each field has four layers: the enc_ field holds the stored
/// form, a private dec_ property decodes on read and encodes on write, and m_ and the public
/// property forward to dec_. Integers are stored as a bitwise complement, an XOR with a constant,
/// or both, and strings as Base64 of their UTF-8 bytes. initialize fills the fields in declaration
/// order from a dictionary through the inherited _parse and stops at the first failure.
/// getCombinationData joins the decoded values with commas and ends the record with a semicolon.
/// </summary>
[System.Serializable]
public class NR_parts_user_login_hourly : NR_Base_parts {
	// ===================================================hourly_stat_id ===================================================
	long enc_hourly_stat_id;
	/// <summary>
	/// Stored as the bitwise complement, and ~ undoes itself, so the getter returns exactly what
	/// the setter received: setting 3 stores -4 and reading gives ~(-4) = 3. enc_hourly_stat_id has
	/// no initializer, so until initialize assigns it this reads ~0 = -1, not 0.
	/// </summary>
	private long dec_hourly_stat_id {
		get { return ~enc_hourly_stat_id; }
		set { enc_hourly_stat_id = ~value; }
	}
	/// <summary>
	/// m_ adds nothing and forwards to dec_, so m_, dec_ and the public getter always read the same
	/// decoded value.
	/// </summary>
	private long m_hourly_stat_id {
		get { return dec_hourly_stat_id; }
		set { dec_hourly_stat_id = value; }
	}
	public long hourly_stat_id { get { return dec_hourly_stat_id; } }

	// ===================================================date ===================================================
	string enc_date;
	/// <summary>
	/// The setter stores the Base64 text of the value's UTF-8 bytes, and the getter reverses both
	/// steps, so any string round-trips unchanged and null stays null both ways. Every read decodes
	/// again and allocates a new string, so callers that read the value in a loop should hold it in
	/// a local.
	/// </summary>
	private string dec_date {
		get { return enc_date != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(enc_date)) : null; }
		set { enc_date = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_date {
		get { return dec_date; }
		set { dec_date = value; }
	}
	public string date { get { return dec_date; } }

	// ===================================================user_id ===================================================
	int enc_user_id;
	/// <summary>
	/// Complement then XOR with a constant. Setting 5 stores 1466197032 ^ ~5, and reading computes
	/// ~(1466197032 ^ 1466197032 ^ ~5) = ~~5 = 5. With enc_user_id at its default 0, this reads
	/// ~1466197032 = -1466197033 until initialize assigns it.
	/// </summary>
	private int dec_user_id {
		get { return ~(1466197032 ^ enc_user_id); }
		set { enc_user_id = 1466197032 ^ ~value; }
	}
	private int m_user_id {
		get { return dec_user_id; }
		set { dec_user_id = value; }
	}
	/// <summary>
	/// ユーザーID
	/// </summary>
	public int user_id { get { return dec_user_id; } }

	// ===================================================comeback ===================================================
	int enc_comeback = -216757903;
	/// <summary>
	/// The initializer -216757903 equals ~216757902, so the XOR gives all one bits and the getter
	/// returns ~(-1) = 0. The field therefore starts at 0 without any explicit assignment.
	/// </summary>
	private int dec_comeback {
		get { return ~(216757902 ^ enc_comeback); }
		set { enc_comeback = 216757902 ^ ~value; }
	}
	private int m_comeback {
		get { return dec_comeback; }
		set { dec_comeback = value; }
	}
	public int comeback { get { return dec_comeback; } }

	// ===================================================registered_at ===================================================
	string enc_registered_at;
	private string dec_registered_at {
		get { return enc_registered_at != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(enc_registered_at)) : null; }
		set { enc_registered_at = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_registered_at {
		get { return dec_registered_at; }
		set { dec_registered_at = value; }
	}
	public string registered_at { get { return dec_registered_at; } }

	// ===================================================zero ===================================================
	int enc_zero = -599749813;
	/// <summary>
	/// XOR only, with the same constant the field is initialized to, so the default decodes to
	/// -599749813 ^ -599749813 = 0. Changing the constant or the initializer alone breaks this zero
	/// default.
	/// </summary>
	private int dec_zero {
		get { return -599749813 ^ enc_zero; }
		set { enc_zero = -599749813 ^ value; }
	}
	private int m_zero {
		get { return dec_zero; }
		set { dec_zero = value; }
	}
	public int zero { get { return dec_zero; } }

	// ===================================================one ===================================================
	int enc_one = -846367797;
	private int dec_one {
		get { return -846367797 ^ enc_one; }
		set { enc_one = -846367797 ^ value; }
	}
	private int m_one {
		get { return dec_one; }
		set { dec_one = value; }
	}
	public int one { get { return dec_one; } }

	// ===================================================two ===================================================
	int enc_two = -1;
	/// <summary>
	/// enc_two starts at -1, whose complement is 0, so two reads 0 by default. Every field in this
	/// class from comeback to twentythree starts at 0, either this way or through an initializer
	/// that matches its XOR constant.
	/// </summary>
	private int dec_two {
		get { return ~enc_two; }
		set { enc_two = ~value; }
	}
	private int m_two {
		get { return dec_two; }
		set { dec_two = value; }
	}
	public int two { get { return dec_two; } }

	// ===================================================three ===================================================
	int enc_three = 1708082474;
	private int dec_three {
		get { return 1708082474 ^ enc_three; }
		set { enc_three = 1708082474 ^ value; }
	}
	private int m_three {
		get { return dec_three; }
		set { dec_three = value; }
	}
	public int three { get { return dec_three; } }

	// ===================================================four ===================================================
	int enc_four = 1715336330;
	/// <summary>
	/// The XOR constant -1715336331 is the complement of the initializer 1715336330. Their XOR is
	/// all ones, and complementing that gives 0 again.
	/// </summary>
	private int dec_four {
		get { return ~(-1715336331 ^ enc_four); }
		set { enc_four = -1715336331 ^ ~value; }
	}
	private int m_four {
		get { return dec_four; }
		set { dec_four = value; }
	}
	public int four { get { return dec_four; } }

	// ===================================================five ===================================================
	int enc_five = -1;
	private int dec_five {
		get { return ~enc_five; }
		set { enc_five = ~value; }
	}
	private int m_five {
		get { return dec_five; }
		set { dec_five = value; }
	}
	public int five { get { return dec_five; } }

	// ===================================================six ===================================================
	int enc_six = 673632923;
	private int dec_six {
		get { return 673632923 ^ enc_six; }
		set { enc_six = 673632923 ^ value; }
	}
	private int m_six {
		get { return dec_six; }
		set { dec_six = value; }
	}
	public int six { get { return dec_six; } }

	// ===================================================seven ===================================================
	int enc_seven = -1;
	private int dec_seven {
		get { return ~enc_seven; }
		set { enc_seven = ~value; }
	}
	private int m_seven {
		get { return dec_seven; }
		set { dec_seven = value; }
	}
	public int seven { get { return dec_seven; } }

	// ===================================================eight ===================================================
	int enc_eight = 1989017540;
	private int dec_eight {
		get { return ~(-1989017541 ^ enc_eight); }
		set { enc_eight = -1989017541 ^ ~value; }
	}
	private int m_eight {
		get { return dec_eight; }
		set { dec_eight = value; }
	}
	public int eight { get { return dec_eight; } }

	// ===================================================nine ===================================================
	int enc_nine = -1165085234;
	/// <summary>
	/// Same complement-then-XOR scheme as four, with the signs swapped. The initializer -1165085234
	/// equals ~1165085233, so the default decodes to 0.
	/// </summary>
	private int dec_nine {
		get { return ~(1165085233 ^ enc_nine); }
		set { enc_nine = 1165085233 ^ ~value; }
	}
	private int m_nine {
		get { return dec_nine; }
		set { dec_nine = value; }
	}
	public int nine { get { return dec_nine; } }

	// ===================================================ten ===================================================
	int enc_ten = -1745529045;
	private int dec_ten {
		get { return ~(1745529044 ^ enc_ten); }
		set { enc_ten = 1745529044 ^ ~value; }
	}
	private int m_ten {
		get { return dec_ten; }
		set { dec_ten = value; }
	}
	public int ten { get { return dec_ten; } }

	// ===================================================eleven ===================================================
	int enc_eleven = -284071287;
	private int dec_eleven {
		get { return -284071287 ^ enc_eleven; }
		set { enc_eleven = -284071287 ^ value; }
	}
	private int m_eleven {
		get { return dec_eleven; }
		set { dec_eleven = value; }
	}
	public int eleven { get { return dec_eleven; } }

	// ===================================================twelve ===================================================
	int enc_twelve = -1;
	private int dec_twelve {
		get { return ~enc_twelve; }
		set { enc_twelve = ~value; }
	}
	private int m_twelve {
		get { return dec_twelve; }
		set { dec_twelve = value; }
	}
	public int twelve { get { return dec_twelve; } }

	// ===================================================thirteen ===================================================
	int enc_thirteen = -1353589579;
	private int dec_thirteen {
		get { return -1353589579 ^ enc_thirteen; }
		set { enc_thirteen = -1353589579 ^ value; }
	}
	private int m_thirteen {
		get { return dec_thirteen; }
		set { dec_thirteen = value; }
	}
	public int thirteen { get { return dec_thirteen; } }

	// ===================================================fourteen ===================================================
	int enc_fourteen = -1573019882;
	private int dec_fourteen {
		get { return -1573019882 ^ enc_fourteen; }
		set { enc_fourteen = -1573019882 ^ value; }
	}
	private int m_fourteen {
		get { return dec_fourteen; }
		set { dec_fourteen = value; }
	}
	public int fourteen { get { return dec_fourteen; } }

	// ===================================================fithteen ===================================================
	int enc_fithteen = -1;
	/// <summary>
	/// The property name fithteen matches the dictionary key used for it in initialize. If one of
	/// the two is renamed, the other must be renamed with it.
	/// </summary>
	private int dec_fithteen {
		get { return ~enc_fithteen; }
		set { enc_fithteen = ~value; }
	}
	private int m_fithteen {
		get { return dec_fithteen; }
		set { dec_fithteen = value; }
	}
	public int fithteen { get { return dec_fithteen; } }

	// ===================================================sixteen ===================================================
	int enc_sixteen = -1;
	private int dec_sixteen {
		get { return ~enc_sixteen; }
		set { enc_sixteen = ~value; }
	}
	private int m_sixteen {
		get { return dec_sixteen; }
		set { dec_sixteen = value; }
	}
	public int sixteen { get { return dec_sixteen; } }

	// ===================================================seventeen ===================================================
	int enc_seventeen = -1;
	private int dec_seventeen {
		get { return ~enc_seventeen; }
		set { enc_seventeen = ~value; }
	}
	private int m_seventeen {
		get { return dec_seventeen; }
		set { dec_seventeen = value; }
	}
	public int seventeen { get { return dec_seventeen; } }

	// ===================================================eighteen ===================================================
	int enc_eighteen = -1;
	private int dec_eighteen {
		get { return ~enc_eighteen; }
		set { enc_eighteen = ~value; }
	}
	private int m_eighteen {
		get { return dec_eighteen; }
		set { dec_eighteen = value; }
	}
	public int eighteen { get { return dec_eighteen; } }

	// ===================================================nineteen ===================================================
	int enc_nineteen = -945836237;
	private int dec_nineteen {
		get { return -945836237 ^ enc_nineteen; }
		set { enc_nineteen = -945836237 ^ value; }
	}
	private int m_nineteen {
		get { return dec_nineteen; }
		set { dec_nineteen = value; }
	}
	public int nineteen { get { return dec_nineteen; } }

	// ===================================================twenty ===================================================
	int enc_twenty = 1891185867;
	private int dec_twenty {
		get { return 1891185867 ^ enc_twenty; }
		set { enc_twenty = 1891185867 ^ value; }
	}
	private int m_twenty {
		get { return dec_twenty; }
		set { dec_twenty = value; }
	}
	public int twenty { get { return dec_twenty; } }

	// ===================================================twentyone ===================================================
	int enc_twentyone = -1;
	private int dec_twentyone {
		get { return ~enc_twentyone; }
		set { enc_twentyone = ~value; }
	}
	private int m_twentyone {
		get { return dec_twentyone; }
		set { dec_twentyone = value; }
	}
	public int twentyone { get { return dec_twentyone; } }

	// ===================================================twentytwo ===================================================
	int enc_twentytwo = -102665687;
	private int dec_twentytwo {
		get { return -102665687 ^ enc_twentytwo; }
		set { enc_twentytwo = -102665687 ^ value; }
	}
	private int m_twentytwo {
		get { return dec_twentytwo; }
		set { dec_twentytwo = value; }
	}
	public int twentytwo { get { return dec_twentytwo; } }

	// ===================================================twentythree ===================================================
	int enc_twentythree = 1947619975;
	/// <summary>
	/// Same scheme as four and eight: the initializer 1947619975 is ~(-1947619976), so the last
	/// field also starts at 0.
	/// </summary>
	private int dec_twentythree {
		get { return ~(-1947619976 ^ enc_twentythree); }
		set { enc_twentythree = -1947619976 ^ ~value; }
	}
	private int m_twentythree {
		get { return dec_twentythree; }
		set { dec_twentythree = value; }
	}
	public int twentythree { get { return dec_twentythree; } }

	/// <summary>
	/// Returns false for a null dictionary. Otherwise it parses the fields in declaration order and
	/// returns false at the first failing _parse. Fields before the failure keep their new values
	/// and later fields keep their old ones, so a false result can leave the object partly updated.
	/// </summary>
	public override bool initialize(System.Collections.Generic.Dictionary<object, object> i_Data) {
		if (i_Data == null) return false;

		// A property cannot be passed by ref, so each value is copied to a local, handed to _parse
		// and written back through the dec_ setter, which encodes it again. If _parse leaves the
		// ref untouched, the write-back stores the current value unchanged.
		long tHourlyStatId = dec_hourly_stat_id;
		if (! _parse(ref tHourlyStatId, i_Data, "hourly_stat_id")) return false;
		dec_hourly_stat_id = tHourlyStatId;
		string tDate = dec_date;
		// Strings pass an extra flag to _parse. It is true for date and registered_at, while body
		// and item_json in the mail class pass false.
		if (! _parse(ref tDate, i_Data, "date", true)) return false;
		dec_date = tDate;
		int tUserId = dec_user_id;
		if (! _parse(ref tUserId, i_Data, "user_id")) return false;
		dec_user_id = tUserId;
		int tComeback = dec_comeback;
		if (! _parse(ref tComeback, i_Data, "comeback")) return false;
		dec_comeback = tComeback;
		string tRegisteredAt = dec_registered_at;
		// registered_at gets the same flag and write-back as date. Its result is stored before
		// comeback and the other integers are overwritten in this sequence.
		if (! _parse(ref tRegisteredAt, i_Data, "registered_at", true)) return false;
		dec_registered_at = tRegisteredAt;
		int tZero = dec_zero;
		if (! _parse(ref tZero, i_Data, "zero")) return false;
		dec_zero = tZero;
		int tOne = dec_one;
		if (! _parse(ref tOne, i_Data, "one")) return false;
		dec_one = tOne;
		int tTwo = dec_two;
		if (! _parse(ref tTwo, i_Data, "two")) return false;
		dec_two = tTwo;
		int tThree = dec_three;
		if (! _parse(ref tThree, i_Data, "three")) return false;
		dec_three = tThree;
		int tFour = dec_four;
		if (! _parse(ref tFour, i_Data, "four")) return false;
		dec_four = tFour;
		int tFive = dec_five;
		if (! _parse(ref tFive, i_Data, "five")) return false;
		dec_five = tFive;
		int tSix = dec_six;
		if (! _parse(ref tSix, i_Data, "six")) return false;
		dec_six = tSix;
		int tSeven = dec_seven;
		if (! _parse(ref tSeven, i_Data, "seven")) return false;
		dec_seven = tSeven;
		int tEight = dec_eight;
		if (! _parse(ref tEight, i_Data, "eight")) return false;
		dec_eight = tEight;
		int tNine = dec_nine;
		if (! _parse(ref tNine, i_Data, "nine")) return false;
		dec_nine = tNine;
		int tTen = dec_ten;
		if (! _parse(ref tTen, i_Data, "ten")) return false;
		dec_ten = tTen;
		int tEleven = dec_eleven;
		if (! _parse(ref tEleven, i_Data, "eleven")) return false;
		dec_eleven = tEleven;
		int tTwelve = dec_twelve;
		if (! _parse(ref tTwelve, i_Data, "twelve")) return false;
		dec_twelve = tTwelve;
		int tThirteen = dec_thirteen;
		if (! _parse(ref tThirteen, i_Data, "thirteen")) return false;
		dec_thirteen = tThirteen;
		int tFourteen = dec_fourteen;
		if (! _parse(ref tFourteen, i_Data, "fourteen")) return false;
		dec_fourteen = tFourteen;
		int tFithteen = dec_fithteen;
		// The dictionary key is the literal "fithteen", so the incoming data has to use that
		// spelling for this field to be found.
		if (! _parse(ref tFithteen, i_Data, "fithteen")) return false;
		dec_fithteen = tFithteen;
		int tSixteen = dec_sixteen;
		if (! _parse(ref tSixteen, i_Data, "sixteen")) return false;
		dec_sixteen = tSixteen;
		int tSeventeen = dec_seventeen;
		if (! _parse(ref tSeventeen, i_Data, "seventeen")) return false;
		dec_seventeen = tSeventeen;
		int tEighteen = dec_eighteen;
		if (! _parse(ref tEighteen, i_Data, "eighteen")) return false;
		dec_eighteen = tEighteen;
		int tNineteen = dec_nineteen;
		if (! _parse(ref tNineteen, i_Data, "nineteen")) return false;
		dec_nineteen = tNineteen;
		int tTwenty = dec_twenty;
		if (! _parse(ref tTwenty, i_Data, "twenty")) return false;
		dec_twenty = tTwenty;
		int tTwentyone = dec_twentyone;
		if (! _parse(ref tTwentyone, i_Data, "twentyone")) return false;
		dec_twentyone = tTwentyone;
		int tTwentytwo = dec_twentytwo;
		if (! _parse(ref tTwentytwo, i_Data, "twentytwo")) return false;
		dec_twentytwo = tTwentytwo;
		int tTwentythree = dec_twentythree;
		if (! _parse(ref tTwentythree, i_Data, "twentythree")) return false;
		dec_twentythree = tTwentythree;
		// Reached only when every _parse call succeeded, so true means all 29 fields went through
		// _parse.
		return true;
	}

	/// <summary>
	/// Writes the decoded values in declaration order, separated by commas and closed with ';'.
	/// StringBuilder.Append with a null string adds nothing, so a record with hourly_stat_id 12, a
	/// null date and user_id 3 begins "12,,3,". Fields never set by initialize show their decoded
	/// defaults, for example -1 for hourly_stat_id.
	/// </summary>
	public string getCombinationData() {
		var tSb = new System.Text.StringBuilder ();
		return tSb.Append (this.dec_hourly_stat_id)
			.Append (",").Append (dec_date)
			.Append (",").Append (this.dec_user_id)
			.Append (",").Append (this.dec_comeback)
			.Append (",").Append (dec_registered_at)
			.Append (",").Append (this.dec_zero)
			.Append (",").Append (this.dec_one)
			.Append (",").Append (this.dec_two)
			.Append (",").Append (this.dec_three)
			.Append (",").Append (this.dec_four)
			.Append (",").Append (this.dec_five)
			.Append (",").Append (this.dec_six)
			.Append (",").Append (this.dec_seven)
			.Append (",").Append (this.dec_eight)
			.Append (",").Append (this.dec_nine)
			.Append (",").Append (this.dec_ten)
			.Append (",").Append (this.dec_eleven)
			.Append (",").Append (this.dec_twelve)
			.Append (",").Append (this.dec_thirteen)
			.Append (",").Append (this.dec_fourteen)
			.Append (",").Append (this.dec_fithteen)
			.Append (",").Append (this.dec_sixteen)
			.Append (",").Append (this.dec_seventeen)
			.Append (",").Append (this.dec_eighteen)
			.Append (",").Append (this.dec_nineteen)
			.Append (",").Append (this.dec_twenty)
			.Append (",").Append (this.dec_twentyone)
			.Append (",").Append (this.dec_twentytwo)
			.Append (",").Append (this.dec_twentythree)
			.Append(";").ToString();
	}
}


/// <summary>
/// Nine-field record: three longs, four Base64-held strings and two ints, using the same stored,
/// decoded and forwarded layering as the class above. As before, values are changed through
/// initialize and read through getters with no setters.
/// </summary>
[System.Serializable]
public class NR_parts_user_mail : NR_Base_parts {
	// ===================================================user_mail_id ===================================================
	long enc_user_mail_id;
	/// <summary>
	/// Complement only. With no initializer, user_mail_id reads ~0 = -1 until initialize sets it.
	/// </summary>
	private long dec_user_mail_id {
		get { return ~enc_user_mail_id; }
		set { enc_user_mail_id = ~value; }
	}
	private long m_user_mail_id {
		get { return dec_user_mail_id; }
		set { dec_user_mail_id = value; }
	}
	public long user_mail_id { get { return dec_user_mail_id; } }

	// ===================================================user_id ===================================================
	long enc_user_id;
	/// <summary>
	/// A long XORed with a positive constant below 2^31. Only low bits change, and the upper 32
	/// bits are stored as they are. Setting 10 stores 720180318 ^ 10, and XOR again returns 10. At
	/// the default enc of 0 this reads 720180318.
	/// </summary>
	private long dec_user_id {
		get { return 720180318L ^ enc_user_id; }
		set { enc_user_id = 720180318L ^ value; }
	}
	private long m_user_id {
		get { return dec_user_id; }
		set { dec_user_id = value; }
	}
	/// <summary>
	/// ユーザーID
	/// </summary>
	public long user_id { get { return dec_user_id; } }

	// ===================================================send_date ===================================================
	string enc_send_date;
	/// <summary>
	/// UTF-8 plus Base64 like the other string fields. A null value stays null, and any other
	/// string round-trips exactly.
	/// </summary>
	private string dec_send_date {
		get { return enc_send_date != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(enc_send_date)) : null; }
		set { enc_send_date = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_send_date {
		get { return dec_send_date; }
		set { dec_send_date = value; }
	}
	public string send_date { get { return dec_send_date; } }

	// ===================================================title ===================================================
	string enc_title;
	private string dec_title {
		get { return enc_title != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(enc_title)) : null; }
		set { enc_title = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_title {
		get { return dec_title; }
		set { dec_title = value; }
	}
	public string title { get { return dec_title; } }

	// ===================================================body ===================================================
	string enc_body;
	private string dec_body {
		get { return enc_body != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(enc_body)) : null; }
		set { enc_body = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_body {
		get { return dec_body; }
		set { dec_body = value; }
	}
	public string body { get { return dec_body; } }

	// ===================================================mail_id ===================================================
	long enc_mail_id = -1L;
	/// <summary>
	/// Initialized to -1L, so mail_id decodes to 0 by default. status and is_protect start at 0 the
	/// same way.
	/// </summary>
	private long dec_mail_id {
		get { return ~enc_mail_id; }
		set { enc_mail_id = ~value; }
	}
	private long m_mail_id {
		get { return dec_mail_id; }
		set { dec_mail_id = value; }
	}
	public long mail_id { get { return dec_mail_id; } }

	// ===================================================status ===================================================
	int enc_status = -1;
	private int dec_status {
		get { return ~enc_status; }
		set { enc_status = ~value; }
	}
	private int m_status {
		get { return dec_status; }
		set { dec_status = value; }
	}
	public int status { get { return dec_status; } }

	// ===================================================is_protect ===================================================
	int enc_is_protect = -1;
	private int dec_is_protect {
		get { return ~enc_is_protect; }
		set { enc_is_protect = ~value; }
	}
	private int m_is_protect {
		get { return dec_is_protect; }
		set { dec_is_protect = value; }
	}
	public int is_protect { get { return dec_is_protect; } }

	// ===================================================item_json ===================================================
	string enc_item_json;
	private string dec_item_json {
		get { return enc_item_json != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(enc_item_json)) : null; }
		set { enc_item_json = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_item_json {
		get { return dec_item_json; }
		set { dec_item_json = value; }
	}
	public string item_json { get { return dec_item_json; } }

	/// <summary>
	/// Parses user_mail_id, user_id, send_date, title, body, mail_id, status, is_protect and
	/// item_json in that order. It returns false for a null dictionary or at the first failing
	/// _parse, keeping any values already written.
	/// </summary>
	public override bool initialize(System.Collections.Generic.Dictionary<object, object> i_Data) {
		if (i_Data == null) return false;

		// Copying to a local, parsing by ref and writing back is the pattern for every field. The
		// write-back is what encodes the parsed value into the enc_ field.
		long tUserMailId = dec_user_mail_id;
		if (! _parse(ref tUserMailId, i_Data, "user_mail_id")) return false;
		dec_user_mail_id = tUserMailId;
		long tUserId = dec_user_id;
		if (! _parse(ref tUserId, i_Data, "user_id")) return false;
		dec_user_id = tUserId;
		string tSendDate = dec_send_date;
		if (! _parse(ref tSendDate, i_Data, "send_date", true)) return false;
		dec_send_date = tSendDate;
		string tTitle = dec_title;
		if (! _parse(ref tTitle, i_Data, "title", true)) return false;
		dec_title = tTitle;
		string tBody = dec_body;
		// body and item_json pass false as the last _parse argument, while send_date and title
		// pass true.
		if (! _parse(ref tBody, i_Data, "body", false)) return false;
		dec_body = tBody;
		long tMailId = dec_mail_id;
		if (! _parse(ref tMailId, i_Data, "mail_id")) return false;
		dec_mail_id = tMailId;
		int tStatus = dec_status;
		if (! _parse(ref tStatus, i_Data, "status")) return false;
		dec_status = tStatus;
		int tIsProtect = dec_is_protect;
		if (! _parse(ref tIsProtect, i_Data, "is_protect")) return false;
		dec_is_protect = tIsProtect;
		string tItemJson = dec_item_json;
		if (! _parse(ref tItemJson, i_Data, "item_json", false)) return false;
		dec_item_json = tItemJson;
		// True only after all nine fields have been parsed and stored.
		return true;
	}

	/// <summary>
	/// Same comma-and-semicolon layout as the class above. title, body and item_json are appended
	/// unescaped, so a comma or ';' inside them appears in the output as extra separators. Null
	/// strings leave empty slots.
	/// </summary>
	public string getCombinationData() {
		var tSb = new System.Text.StringBuilder ();
		return tSb.Append (this.dec_user_mail_id)
			.Append (",").Append (this.dec_user_id)
			.Append (",").Append (dec_send_date)
			.Append (",").Append (dec_title)
			.Append (",").Append (dec_body)
			.Append (",").Append (this.dec_mail_id)
			.Append (",").Append (this.dec_status)
			.Append (",").Append (this.dec_is_protect)
			.Append (",").Append (this.dec_item_json)
			.Append(";").ToString();
	}
}


/// <summary>
/// Four-field record. Its two long ids are XORed with different constants from each other and from
/// the mail class. Because the class is serializable and the enc_ fields hold the stored form,
/// changing a constant changes how earlier stored values decode.
/// </summary>
[System.Serializable]
public class NR_parts_user_map : NR_Base_parts {
	// ===================================================user_map_id ===================================================
	long enc_user_map_id;
	/// <summary>
	/// XOR only. Setting 100 stores 954823950 ^ 100, and reading XORs again to get 100. With
	/// enc_user_map_id at its default 0, the id reads 954823950 until initialize assigns it.
	/// </summary>
	private long dec_user_map_id {
		get { return 954823950L ^ enc_user_map_id; }
		set { enc_user_map_id = 954823950L ^ value; }
	}
	private long m_user_map_id {
		get { return dec_user_map_id; }
		set { dec_user_map_id = value; }
	}
	public long user_map_id { get { return dec_user_map_id; } }

	// ===================================================user_id ===================================================
	long enc_user_id;
	/// <summary>
	/// Same scheme as user_map_id with another constant. Before initialize, this reads 1296648255.
	/// </summary>
	private long dec_user_id {
		get { return 1296648255L ^ enc_user_id; }
		set { enc_user_id = 1296648255L ^ value; }
	}
	private long m_user_id {
		get { return dec_user_id; }
		set { dec_user_id = value; }
	}
	/// <summary>
	/// ユーザーID
	/// </summary>
	public long user_id { get { return dec_user_id; } }

	// ===================================================map_id ===================================================
	string enc_map_id;
	/// <summary>
	/// map_id is stored as Base64 of its UTF-8 bytes, and null stays null.
	/// </summary>
	private string dec_map_id {
		get { return enc_map_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(enc_map_id)) : null; }
		set { enc_map_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_map_id {
		get { return dec_map_id; }
		set { dec_map_id = value; }
	}
	public string map_id { get { return dec_map_id; } }

	// ===================================================is_check ===================================================
	int enc_is_check = -1;
	/// <summary>
	/// Initialized to -1, so is_check decodes to ~(-1) = 0 by default. Setting 1 stores -2.
	/// </summary>
	private int dec_is_check {
		get { return ~enc_is_check; }
		set { enc_is_check = ~value; }
	}
	private int m_is_check {
		get { return dec_is_check; }
		set { dec_is_check = value; }
	}
	public int is_check { get { return dec_is_check; } }

	/// <summary>
	/// Parses user_map_id, user_id, map_id and is_check in that order. It returns false for a null
	/// dictionary or at the first failing _parse, keeping the fields already written.
	/// </summary>
	public override bool initialize(System.Collections.Generic.Dictionary<object, object> i_Data) {
		if (i_Data == null) return false;

		long tUserMapId = dec_user_map_id;
		if (! _parse(ref tUserMapId, i_Data, "user_map_id")) return false;
		dec_user_map_id = tUserMapId;
		long tUserId = dec_user_id;
		if (! _parse(ref tUserId, i_Data, "user_id")) return false;
		dec_user_id = tUserId;
		string tMapId = dec_map_id;
		// map_id passes true as the last _parse argument, like date, send_date and title.
		if (! _parse(ref tMapId, i_Data, "map_id", true)) return false;
		dec_map_id = tMapId;
		int tIsCheck = dec_is_check;
		if (! _parse(ref tIsCheck, i_Data, "is_check")) return false;
		dec_is_check = tIsCheck;
		// True only when all four fields were parsed and stored.
		return true;
	}

	/// <summary>
	/// With user_map_id 7, user_id 3, map_id "m1" and is_check 1, the result is "7,3,m1,1;". A null
	/// map_id gives "7,3,,1;".
	/// </summary>
	public string getCombinationData() {
		var tSb = new System.Text.StringBuilder ();
		return tSb.Append (this.dec_user_map_id)
			.Append (",").Append (this.dec_user_id)
			.Append (",").Append (dec_map_id)
			.Append (",").Append (this.dec_is_check)
			.Append(";").ToString();
	}
}
