/*
 * Turns CSV text into a two-level Hashtable keyed by the first column, reads single cells back out
 * of it, and splits a comma list into trimmed strings. ConvertHashtable builds the table that
 * GetData reads: outer keys are row keys and inner keys are header names. Fields are split on
 * every comma, with no quoting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class CsvUtil {
    // key == 1列目全て
	public static Hashtable ConvertHashtable(string i_csv_str)
    {
        Hashtable res = new Hashtable();
        List<string> keys = new List<string>();

        // Splitting on both separators accepts LF and CRLF line endings. Empty lines are kept here
        // and dropped by the field-count check below.
        string[] buf1 = i_csv_str.Split(new string[] { "\n", "\r\n" }, System.StringSplitOptions.None);

        foreach (string line in buf1)
        {
            string[] buf2 = null;

            // 最初の一行を読みクラス名リストを作る
            if(keys.Count<=0){
                buf2 = line.Split(',');
                for (int i = 0; i < buf2.Length; i++)
                {
                    keys.Add(buf2[i]);
                }
            }else{
                Hashtable col = new Hashtable(); // カラムのクラスを作る

                // 2行目以降は、データ
                buf2 = line.Split(',');
                // Rows with at most one field, such as blank lines, are skipped. Example: header
                // "id,name,hp" and row "7,slime,12" give res["7"] = {name: "slime", hp: "12"}.
                if (buf2.Length <= 1) continue;
                for (int i = 1; i < buf2.Length; i++)
                {
                    col.Add(keys[i], buf2[i]);
                }

                // レコードに追加
                if(!res.ContainsKey(buf2[0])){
                    // When two rows share a key, the first one is kept and later ones are dropped.
                    res.Add(buf2[0], col);
                }
            }
        }

        return res;
    }
	
	public static string GetData(Hashtable i_ht, string i_key, string i_column,bool bAssert = true)
    {
        // With bAssert false, a missing row or column returns null instead of going through
        // AppUtility.Assert.
        if (bAssert)
        {
            AppUtility.Assert(i_ht.ContainsKey(i_key), "キー[" + i_key + "]のデータがない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
            AppUtility.Assert(((Hashtable)i_ht[i_key]).ContainsKey(i_column), "キー[" + i_key + "]のカラム[" + i_column + "]データがない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
        }
        else
        {
            if (!i_ht.ContainsKey(i_key))
            {
                return null;
            }
            if (!((Hashtable)i_ht[i_key]).ContainsKey(i_column))
            {
                return null;
            }
        }

		return (string)((Hashtable)i_ht[i_key])[i_column];
	}
	
	public static List<string> SplitNoamal(string s) {
		if(s == null) {
			return null;
		}
		
		string[] x = s.Split(',');
		if(x == null || x.Length == 0) {
			return null;
		}
		
		List<string> ret = new List<string>();
		// Each piece is trimmed, so " a, ,b" gives ["a", "", "b"]. A null input returns null.
		foreach(string y in x) {
			string z = y.Trim();
			if(string.IsNullOrEmpty(z)) {
				ret.Add(string.Empty);
			}
			else {
				ret.Add(z);
			}
		}
		return ret;
	}
}
