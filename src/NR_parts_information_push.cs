/*
 * Holds one row of information-push data: initialize fills it from a parsed dictionary, the public
 * read-only properties decode the stored values, and getCombinationData joins them into one
 * string. No value is kept in plain form: each lives in a *_masked field, with numbers XORed with
 * a constant, bitwise complemented or both, and send_date kept as Base64 of its UTF-8 bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// データテーブル： NR_parts_information_push
/// </summary>
[Serializable]
public class NR_parts_information_push : NR_Base_parts
{
  /// <summary>
  /// XOR with the same constant on write and read; because XOR undoes itself, reading returns
  /// exactly the value written.
  /// </summary>
  private long _information_push_id
  {
    get
    { return -420153525L ^ _information_push_id_masked;
    }
    set
    { _information_push_id_masked = -420153525L ^ value;
    }
  }

  /// <summary>
  /// Forwards to the same encoded storage, so it holds no second copy of the value.
  /// </summary>
  private long m_information_push_id
  {
    get
    { return _information_push_id;
    }
    set
    { _information_push_id = value;
    }
  }

  public long information_push_id
  {
    get { return _information_push_id; }
  }

  /// <summary>
  /// Stores the bitwise complement and complements again on read, for example 5 is held as -6.
  /// </summary>
  private long _information_id
  {
    get
    { return ~_information_id_masked;
    }
    set
    { _information_id_masked = ~value;
    }
  }

  private long m_information_id
  {
    get
    { return _information_id;
    }
    set
    { _information_id = value;
    }
  }

  public long information_id
  {
    get { return _information_id; }
  }

  /// <summary>
  /// Combines both transforms: write stores constant ^ ~value and read returns ~(constant ^
  /// stored), which yields the original value.
  /// </summary>
  private int _os_type
  {
    get
    { return ~(1984767751 ^ _os_type_masked);
    }
    set
    { _os_type_masked = 1984767751 ^ ~value;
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
  /// Null is kept as null rather than encoded, so a missing date reads back as null.
  /// </summary>
  private string _send_date
  {
    get
    { return _send_date_masked != null ? Encoding.UTF8.GetString(Convert.FromBase64String(_send_date_masked)) : null;
    }
    set
    { _send_date_masked = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
    }
  }

  private string m_send_date
  {
    get
    { return _send_date;
    }
    set
    { _send_date = value;
    }
  }

  public string send_date
  {
    get { return _send_date; }
  }

  /// <summary>
  /// Parserに格納されたデータを、自分に割当ます。
  /// リフレクションで設定したい所ですが・・。型変換ができず。
  /// </summary>
  public override bool initialize(Dictionary<object, object> i_Data)
  {
    if (i_Data == null)
      return false;
    // Each key is parsed into a local seeded with the current decoded value and stored back
    // through the encoding setter. A failing key returns false at once, leaving fields before it
    // already assigned.
    long v_information_push_id = this._information_push_id;
    if (!this._parse( ref v_information_push_id , i_Data , "information_push_id" ))
      return false;
    this._information_push_id = v_information_push_id;
    long v_information_id = this._information_id;
    if (!this._parse( ref v_information_id , i_Data , "information_id" ))
      return false;
    this._information_id = v_information_id;
    int v_os_type = this._os_type;
    if (!this._parse( ref v_os_type , i_Data , "os_type" ))
      return false;
    this._os_type = v_os_type;
    string v_send_date = this._send_date;
    if (!this._parse( ref v_send_date , i_Data , "send_date" , true ))
      return false;
    this._send_date = v_send_date;
    return true;
  }

  /// <summary>
  /// 自分の状態を文字列に連結
  /// </summary>
  public string getCombinationData()
  {
    StringBuilder v_builder = new StringBuilder();
    // Gives values in field order, comma separated and ending in ";", for example
    // "7,3,1,2020-01-01;"; a null send_date becomes an empty slot.
    return v_builder.Append( this._information_push_id  + "," + this._information_id  + "," + this._os_type  + "," + this._send_date  + ";" ).ToString();
  }

  private long _information_push_id_masked;
  private long _information_id_masked;
  private int _os_type_masked;
  private string _send_date_masked;
}
