/*
 * Stores one ranking entry, a user with a rank and an employ count within a ranking term, filled
 * by initialize from a parsed dictionary and read through get-only public properties. Every value
 * is held only in its *_masked field and decoded on each read: the ids and counts by complement,
 * by XOR with a constant, or both, and the term id as Base64 of its UTF-8 bytes.
 * getCombinationData flattens the decoded values into one delimited string.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// データテーブル： NR_parts_ranking_employ
/// </summary>
[Serializable]
public class NR_parts_ranking_employ : NR_Base_parts
{
  /// <summary>
  /// Complement on write and on read; a stored 0 therefore reads as -1.
  /// </summary>
  private long _ranking_employ_id
  {
    get
    { return ~_ranking_employ_id_masked;
    }
    set
    { _ranking_employ_id_masked = ~value;
    }
  }

  /// <summary>
  /// Private alias that reads and writes the same encoded field as _ranking_employ_id.
  /// </summary>
  private long m_ranking_employ_id
  {
    get
    { return _ranking_employ_id;
    }
    set
    { _ranking_employ_id = value;
    }
  }

  public long ranking_employ_id
  {
    get { return _ranking_employ_id; }
  }

  /// <summary>
  /// Write stores constant ^ ~value and read applies ~(constant ^ stored), so the two steps cancel
  /// and return the written user id.
  /// </summary>
  private long _user_id
  {
    get
    { return ~(1598493066L ^ _user_id_masked);
    }
    set
    { _user_id_masked = 1598493066L ^ ~value;
    }
  }

  private long m_user_id
  {
    get
    { return _user_id;
    }
    set
    { _user_id = value;
    }
  }

  public long user_id
  {
    get { return _user_id; }
  }

  /// <summary>
  /// Text goes through UTF-8 then Base64 on write and back on read; null passes through as null.
  /// </summary>
  private string _employ_ranking_term_id
  {
    get
    { return _employ_ranking_term_id_masked != null ? Encoding.UTF8.GetString(Convert.FromBase64String(_employ_ranking_term_id_masked)) : null;
    }
    set
    { _employ_ranking_term_id_masked = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
    }
  }

  private string m_employ_ranking_term_id
  {
    get
    { return _employ_ranking_term_id;
    }
    set
    { _employ_ranking_term_id = value;
    }
  }

  public string employ_ranking_term_id
  {
    get { return _employ_ranking_term_id; }
  }

  /// <summary>
  /// Same complement scheme as _ranking_employ_id, applied to an int.
  /// </summary>
  private int _rank
  {
    get
    { return ~_rank_masked;
    }
    set
    { _rank_masked = ~value;
    }
  }

  private int m_rank
  {
    get
    { return _rank;
    }
    set
    { _rank = value;
    }
  }

  public int rank
  {
    get { return _rank; }
  }

  /// <summary>
  /// Same complement-plus-XOR scheme as _user_id, with its own int constant.
  /// </summary>
  private int _employ_count
  {
    get
    { return ~(-2132921178 ^ _employ_count_masked);
    }
    set
    { _employ_count_masked = -2132921178 ^ ~value;
    }
  }

  private int m_employ_count
  {
    get
    { return _employ_count;
    }
    set
    { _employ_count = value;
    }
  }

  public int employ_count
  {
    get { return _employ_count; }
  }

  /// <summary>
  /// Parserに格納されたデータを、自分に割当ます。
  /// リフレクションで設定したい所ですが・・。型変換ができず。
  /// </summary>
  public override bool initialize(Dictionary<object, object> i_Data)
  {
    if (i_Data == null)
      return false;
    // Keys are read in this fixed order, each through a local that starts from the current decoded
    // value. On the first false the method returns, so later fields keep whatever they held
    // before.
    long v_ranking_employ_id = this._ranking_employ_id;
    if (!this._parse( ref v_ranking_employ_id , i_Data , "ranking_employ_id" ))
      return false;
    this._ranking_employ_id = v_ranking_employ_id;
    long v_user_id = this._user_id;
    if (!this._parse( ref v_user_id , i_Data , "user_id" ))
      return false;
    this._user_id = v_user_id;
    string v_employ_ranking_term_id = this._employ_ranking_term_id;
    if (!this._parse( ref v_employ_ranking_term_id , i_Data , "employ_ranking_term_id" , true ))
      return false;
    this._employ_ranking_term_id = v_employ_ranking_term_id;
    int v_rank = this._rank;
    if (!this._parse( ref v_rank , i_Data , "rank" ))
      return false;
    this._rank = v_rank;
    int v_employ_count = this._employ_count;
    if (!this._parse( ref v_employ_count , i_Data , "employ_count" ))
      return false;
    this._employ_count = v_employ_count;
    return true;
  }

  /// <summary>
  /// 自分の状態を文字列に連結
  /// </summary>
  public string getCombinationData()
  {
    StringBuilder v_builder = new StringBuilder();
    // Yields the five decoded values in declaration order, comma separated and closed by ";", such
    // as "1,42,term,3,10;".
    return v_builder.Append( this._ranking_employ_id  + "," + this._user_id  + "," + this._employ_ranking_term_id  + "," + this._rank  + "," + this._employ_count  + ";" ).ToString();
  }

  /// <summary>
  /// Encoded backing values; the private properties are the only code that turns them into usable
  /// numbers and text.
  /// </summary>
  private long _ranking_employ_id_masked;
  private long _user_id_masked;
  private string _employ_ranking_term_id_masked;
  private int _rank_masked;
  private int _employ_count_masked;
}
