/*
 * Represents one serial code record: its id, the series it belongs to, the code text and an enable
 * flag, filled by initialize from a parsed dictionary. Values are held only in encoded *_masked
 * fields and decoded on each read; the id is complemented, is_enable is complemented and XORed
 * with a constant, and both strings are Base64 of their UTF-8 bytes. getCombinationData
 * concatenates the decoded values.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// データテーブル： NR_parts_serial_code
/// </summary>
[Serializable]
public class NR_parts_serial_code : NR_Base_parts
{
  /// <summary>
  /// Stores ~value; reading applies ~ again to recover it.
  /// </summary>
  private long _serial_code_id
  {
    get
    { return ~_serial_code_id_masked;
    }
    set
    { _serial_code_id_masked = ~value;
    }
  }

  private long m_serial_code_id
  {
    get
    { return _serial_code_id;
    }
    set
    { _serial_code_id = value;
    }
  }

  public long serial_code_id
  {
    get { return _serial_code_id; }
  }

  /// <summary>
  /// Base64 over UTF-8 keeps any characters of the series name; null is stored as null.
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

  /// <summary>
  /// Same Base64 scheme as the series, applied to the code text itself.
  /// </summary>
  private string _serial_code
  {
    get
    { return _serial_code_masked != null ? Encoding.UTF8.GetString(Convert.FromBase64String(_serial_code_masked)) : null;
    }
    set
    { _serial_code_masked = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
    }
  }

  private string m_serial_code
  {
    get
    { return _serial_code;
    }
    set
    { _serial_code = value;
    }
  }

  public string serial_code
  {
    get { return _serial_code; }
  }

  /// <summary>
  /// Write stores constant ^ ~value and read returns ~(constant ^ stored), giving back the written
  /// flag.
  /// </summary>
  private int _is_enable
  {
    get
    { return ~(-1716155198 ^ _is_enable_masked);
    }
    set
    { _is_enable_masked = -1716155198 ^ ~value;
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
  /// Parserに格納されたデータを、自分に割当ます。
  /// リフレクションで設定したい所ですが・・。型変換ができず。
  /// </summary>
  public override bool initialize(Dictionary<object, object> i_Data)
  {
    if (i_Data == null)
      return false;
    // Fields are parsed in declaration order through locals seeded with the current values; a
    // failed key stops here with false and earlier fields already updated.
    long v_serial_code_id = this._serial_code_id;
    if (!this._parse( ref v_serial_code_id , i_Data , "serial_code_id" ))
      return false;
    this._serial_code_id = v_serial_code_id;
    string v_serial_code_series = this._serial_code_series;
    if (!this._parse( ref v_serial_code_series , i_Data , "serial_code_series" , true ))
      return false;
    this._serial_code_series = v_serial_code_series;
    string v_serial_code = this._serial_code;
    if (!this._parse( ref v_serial_code , i_Data , "serial_code" , true ))
      return false;
    this._serial_code = v_serial_code;
    int v_is_enable = this._is_enable;
    if (!this._parse( ref v_is_enable , i_Data , "is_enable" ))
      return false;
    this._is_enable = v_is_enable;
    return true;
  }

  /// <summary>
  /// 自分の状態を文字列に連結
  /// </summary>
  public string getCombinationData()
  {
    StringBuilder v_builder = new StringBuilder();
    // Produces "id,series,code,enable;" from decoded values; null strings appear as empty slots.
    return v_builder.Append( this._serial_code_id  + "," + this._serial_code_series  + "," + this._serial_code  + "," + this._is_enable  + ";" ).ToString();
  }

  private long _serial_code_id_masked;
  private string _serial_code_series_masked;
  private string _serial_code_masked;
  /// <summary>
  /// This starting value makes is_enable read as 1 before initialize runs: -1716155198 is
  /// ~1716155197, which differs from 1716155196 only in the lowest bit, so the XOR gives ~1 and the
  /// getter's ~ turns it into 1.
  /// </summary>
  private int _is_enable_masked = 1716155196;
}
