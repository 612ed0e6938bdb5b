/*
 * Holds one serial code campaign row, with its id, series, title, limits, character and OS
 * filters, reward, count, enable flag and start and end dates. initialize copies each value from a
 * parsed dictionary into an encoded *_masked field, the private properties encode on write and
 * decode on read, and the public get-only properties expose the decoded values. Numbers use XOR
 * with a constant, complement, or both, and strings are Base64 of UTF-8. getCombinationData turns
 * the decoded row into one delimited string.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// データテーブル： NR_parts_serial_code_list
/// </summary>
[Serializable]
public class NR_parts_serial_code_list : NR_Base_parts
{
  /// <summary>
  /// Plain XOR with a fixed long constant both ways, so a written id reads back unchanged.
  /// </summary>
  private long _serial_code_list_id
  {
    get
    { return -1668202487L ^ _serial_code_list_id_masked;
    }
    set
    { _serial_code_list_id_masked = -1668202487L ^ value;
    }
  }

  /// <summary>
  /// Reads and writes through _serial_code_list_id, sharing its encoded field.
  /// </summary>
  private long m_serial_code_list_id
  {
    get
    { return _serial_code_list_id;
    }
    set
    { _serial_code_list_id = value;
    }
  }

  public long serial_code_list_id
  {
    get { return _serial_code_list_id; }
  }

  /// <summary>
  /// Same Base64 and null handling as the other string columns of this row.
  /// </summary>
  private string _serial_code_series
  {
    get
    { return _serial_code_series_masked != null ? Encoding.UTF8.GetString(Convert.FromBase64String(_serial_code_series_masked)) : null;
    }
    set
    { _serial_code_series_masked = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
    }
  }

  private string m_serial_code_series
  {
    get
    { return _serial_code_series;
    }
    set
    { _serial_code_series = value;
    }
  }

  public string serial_code_series
  {
    get { return _serial_code_series; }
  }

  private string _title
  {
    get
    { return _title_masked != null ? Encoding.UTF8.GetString(Convert.FromBase64String(_title_masked)) : null;
    }
    set
    { _title_masked = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
    }
  }

  private string m_title
  {
    get
    { return _title;
    }
    set
    { _title = value;
    }
  }

  public string title
  {
    get { return _title; }
  }

  /// <summary>
  /// XOR with a constant both ways; because the initializer sets the stored field to that same
  /// constant, limit_num reads as 0 until initialize assigns it.
  /// </summary>
  private int _limit_num
  {
    get
    { return 879906907 ^ _limit_num_masked;
    }
    set
    { _limit_num_masked = 879906907 ^ value;
    }
  }

  private int m_limit_num
  {
    get
    { return _limit_num;
    }
    set
    { _limit_num = value;
    }
  }

  public int limit_num
  {
    get { return _limit_num; }
  }

  /// <summary>
  /// Also a plain XOR whose initializer equals its constant, so is_share starts out reading 0.
  /// </summary>
  private int _is_share
  {
    get
    { return -731577049 ^ _is_share_masked;
    }
    set
    { _is_share_masked = -731577049 ^ value;
    }
  }

  private int m_is_share
  {
    get
    { return _is_share;
    }
    set
    { _is_share = value;
    }
  }

  public int is_share
  {
    get { return _is_share; }
  }

  /// <summary>
  /// Write stores constant ^ ~value and read applies ~(constant ^ stored), returning the original
  /// count.
  /// </summary>
  private int _char_num
  {
    get
    { return ~(-1850347935 ^ _char_num_masked);
    }
    set
    { _char_num_masked = -1850347935 ^ ~value;
    }
  }

  private int m_char_num
  {
    get
    { return _char_num;
    }
    set
    { _char_num = value;
    }
  }

  public int char_num
  {
    get { return _char_num; }
  }

  /// <summary>
  /// Complement only: 2 is held as -3 and turned back into 2 on read.
  /// </summary>
  private int _char_type
  {
    get
    { return ~_char_type_masked;
    }
    set
    { _char_type_masked = ~value;
    }
  }

  private int m_char_type
  {
    get
    { return _char_type;
    }
    set
    { _char_type = value;
    }
  }

  public int char_type
  {
    get { return _char_type; }
  }

  /// <summary>
  /// Complement-plus-XOR scheme like _char_num, with a different constant.
  /// </summary>
  private int _os_type
  {
    get
    { return ~(1831064334 ^ _os_type_masked);
    }
    set
    { _os_type_masked = 1831064334 ^ ~value;
    }
  }

  private int m_os_type
  {
    get
    { return _os_type;
    }
    set
    { _os_type = value;
    }
  }

  public int os_type
  {
    get { return _os_type; }
  }

  /// <summary>
  /// Complement only, the same as _char_type.
  /// </summary>
  private int _platform
  {
    get
    { return ~_platform_masked;
    }
    set
    { _platform_masked = ~value;
    }
  }

  private int m_platform
  {
    get
    { return _platform;
    }
    set
    { _platform = value;
    }
  }

  public int platform
  {
    get { return _platform; }
  }

  /// <summary>
  /// The reward text is Base64-encoded like the other strings and is returned as stored, without
  /// further parsing here.
  /// </summary>
  private string _reward
  {
    get
    { return _reward_masked != null ? Encoding.UTF8.GetString(Convert.FromBase64String(_reward_masked)) : null;
    }
    set
    { _reward_masked = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
    }
  }

  private string m_reward
  {
    get
    { return _reward;
    }
    set
    { _reward = value;
    }
  }

  public string reward
  {
    get { return _reward; }
  }

  /// <summary>
  /// Plain XOR with its own constant.
  /// </summary>
  private int _num
  {
    get
    { return 1801779842 ^ _num_masked;
    }
    set
    { _num_masked = 1801779842 ^ value;
    }
  }

  private int m_num
  {
    get
    { return _num;
    }
    set
    { _num = value;
    }
  }

  public int num
  {
    get { return _num; }
  }

  /// <summary>
  /// Plain XOR; its initializer differs from the constant so that is_enable reads as 1 before
  /// initialize, as traced at the field declarations.
  /// </summary>
  private int _is_enable
  {
    get
    { return -658245170 ^ _is_enable_masked;
    }
    set
    { _is_enable_masked = -658245170 ^ value;
    }
  }

  private int m_is_enable
  {
    get
    { return _is_enable;
    }
    set
    { _is_enable = value;
    }
  }

  public int is_enable
  {
    get { return _is_enable; }
  }

  /// <summary>
  /// Dates stay strings here; they are only Base64-encoded, never parsed into date values.
  /// </summary>
  private string _start_date
  {
    get
    { return _start_date_masked != null ? Encoding.UTF8.GetString(Convert.FromBase64String(_start_date_masked)) : null;
    }
    set
    { _start_date_masked = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
    }
  }

  private string m_start_date
  {
    get
    { return _start_date;
    }
    set
    { _start_date = value;
    }
  }

  public string start_date
  {
    get { return _start_date; }
  }

  private string _end_date
  {
    get
    { return _end_date_masked != null ? Encoding.UTF8.GetString(Convert.FromBase64String(_end_date_masked)) : null;
    }
    set
    { _end_date_masked = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
    }
  }

  private string m_end_date
  {
    get
    { return _end_date;
    }
    set
    { _end_date = value;
    }
  }

  public string end_date
  {
    get { return _end_date; }
  }

  /// <summary>
  /// Parserに格納されたデータを、自分に割当ます。
  /// リフレクションで設定したい所ですが・・。型変換ができず。
  /// </summary>
  public override bool initialize(Dictionary<object, object> i_Data)
  {
    if (i_Data == null)
      return false;
    // The fourteen keys are parsed in declaration order, each into a local seeded from the current
    // decoded value and written back through the encoding setter. The first missing or unparsable
    // key returns false, so a partly filled row keeps the values assigned up to that point.
    long v_serial_code_list_id = this._serial_code_list_id;
    if (!this._parse( ref v_serial_code_list_id , i_Data , "serial_code_list_id" ))
      return false;
    this._serial_code_list_id = v_serial_code_list_id;
    string v_serial_code_series = this._serial_code_series;
    // String keys pass an extra true argument to _parse that the numeric keys do not.
    if (!this._parse( ref v_serial_code_series , i_Data , "serial_code_series" , true ))
      return false;
    this._serial_code_series = v_serial_code_series;
    string v_title = this._title;
    if (!this._parse( ref v_title , i_Data , "title" , true ))
      return false;
    this._title = v_title;
    int v_limit_num = this._limit_num;
    if (!this._parse( ref v_limit_num , i_Data , "limit_num" ))
      return false;
    this._limit_num = v_limit_num;
    int v_is_share = this._is_share;
    if (!this._parse( ref v_is_share , i_Data , "is_share" ))
      return false;
    this._is_share = v_is_share;
    int v_char_num = this._char_num;
    if (!this._parse( ref v_char_num , i_Data , "char_num" ))
      return false;
    this._char_num = v_char_num;
    int v_char_type = this._char_type;
    if (!this._parse( ref v_char_type , i_Data , "char_type" ))
      return false;
    this._char_type = v_char_type;
    int v_os_type = this._os_type;
    if (!this._parse( ref v_os_type , i_Data , "os_type" ))
      return false;
    this._os_type = v_os_type;
    int v_platform = this._platform;
    if (!this._parse( ref v_platform , i_Data , "platform" ))
      return false;
    this._platform = v_platform;
    string v_reward = this._reward;
    if (!this._parse( ref v_reward , i_Data , "reward" , true ))
      return false;
    this._reward = v_reward;
    int v_num = this._num;
    if (!this._parse( ref v_num , i_Data , "num" ))
      return false;
    this._num = v_num;
    int v_is_enable = this._is_enable;
    if (!this._parse( ref v_is_enable , i_Data , "is_enable" ))
      return false;
    this._is_enable = v_is_enable;
    string v_start_date = this._start_date;
    if (!this._parse( ref v_start_date , i_Data , "start_date" , true ))
      return false;
    this._start_date = v_start_date;
    string v_end_date = this._end_date;
    if (!this._parse( ref v_end_date , i_Data , "end_date" , true ))
      return false;
    this._end_date = v_end_date;
    return true;
  }

  /// <summary>
  /// 自分の状態を文字列に連結
  /// </summary>
  public string getCombinationData()
  {
    StringBuilder v_builder = new StringBuilder();
    // Emits all fourteen decoded values in declaration order, comma separated and ended by ";"; a
    // null string such as an unset end_date leaves an empty slot between commas.
    return v_builder.Append( this._serial_code_list_id  + "," + this._serial_code_series  + "," + this._title  + "," + this._limit_num  + "," + this._is_share  + "," + this._char_num  + "," + this._char_type  + "," + this._os_type  + "," + this._platform  + "," + this._reward  + "," + this._num  + "," + this._is_enable  + "," + this._start_date  + "," + this._end_date  + ";" ).ToString();
  }

  private long _serial_code_list_id_masked;
  private string _serial_code_series_masked;
  private string _title_masked;
  private int _char_num_masked;
  private int _char_type_masked;
  private int _os_type_masked;
  private int _platform_masked;
  private string _reward_masked;
  private int _num_masked;
  private string _start_date_masked;
  private string _end_date_masked;
  /// <summary>
  /// These starting values set the defaults read before initialize: limit_num and is_share hold
  /// their own XOR constants and read 0. For is_enable, -658245170 is ~658245169 and -658245169 is
  /// ~658245168, so their XOR equals 658245169 ^ 658245168 = 1.
  /// </summary>
  private int _limit_num_masked = 879906907;
  private int _is_share_masked = -731577049;
  private int _is_enable_masked = -658245169;
}
