/*
 * Chooses the app and resource server base URLs. Outside debug (Global.isMetalDebug false), fixed
 * URLs are returned. In debug, a PlayerPrefs entry may hold the name of a field of
 * MLDebugHostList, which is resolved through reflection; otherwise the value comes from Global.dc.
 * Assigning CUR_APP_HOST_NAME or CUR_RESOURCE_HOST_NAME steps that saved name through the matching
 * fields.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Only the field names matter to the cycling code: any public static field whose name starts with
/// APP_HOST_ or RESOURCE_HOST_ joins that cycle, in the order reflection returns the fields.
/// </summary>
public static class MLDebugHostList
{
    public static readonly string APP_HOST_TEST_COMMON =            "http://203.0.113.45/";
    public static readonly string RESOURCE_HOST_TEST_COMMON =       "http://203.0.113.45/";

    public static readonly string APP_HOST_DEV_LOCAL =              "http://metal2.api.dev.studio.example/";
    public static readonly string RESOURCE_HOST_DEV_LOCAL =         "http://metal2.res.dev.studio.example/";

    public static readonly string APP_HOST_TEST_MEMBER_LOCAL =   "http://172.16.6.79:50080/";
    public static readonly string RESOURCE_HOST_TEST_MEMBER_LOCAL = "http://172.16.6.79:50082/";

    public static readonly string APP_HOST_TGS_PRIMARY =            "http://mssp-stg.api.apr.studio.example/";
    public static readonly string RESOURCE_HOST_TGS_PRIMARY =       "http://mssp-stg.res.apr.studio.example/";

    public static readonly string RESOURCE_HOST_DEV_ERROR =       "http://metal3.res.dev.studio.example/";
    public static readonly string APP_HOST_MEMBER2_LOCAL =                    "http://172.16.30.121:50080/";
}


public static class MLDebugHost
{
    /// <summary>
    /// Deleting both keys makes both properties fall back to the Global.dc values.
    /// </summary>
    public static void ClearSaveData()
    {
        PlayerPrefs.DeleteKey(SAVEKEY_APP_HOST);
        PlayerPrefs.DeleteKey(SAVEKEY_RESOURCE_HOST);
    }

    public static string APP_HOST
    {
        get
        {
            if (Global.isMetalDebug == false)
                return "http://mssp.api.apr.studio.example/";

            if (PlayerPrefs.HasKey(SAVEKEY_APP_HOST))
            {
                string result;
                string key;
                try
                {
                    key = PlayerPrefs.GetString(SAVEKEY_APP_HOST);
                    // A saved name that no longer matches a field makes GetValue throw; the key is
                    // then deleted so later reads go straight to the fallback.
                    result = GetValue(key);
                }
                catch
                {
                    PlayerPrefs.DeleteKey(SAVEKEY_APP_HOST);
                    result = Global.dc.GetValue_APP_HOST();
                }
                return result;
            }

            return Global.dc.GetValue_APP_HOST();
        }
    }

    public static string RESOURCE_HOST
    {
        get
        {
            if (Global.isMetalDebug == false)
                return "http://a248.e.akamai.net/f/248/414604/30d/mssp.res.apr.studio.example/";

            if (PlayerPrefs.HasKey(SAVEKEY_RESOURCE_HOST))
            {
                string result;
                string key;
                try
                {
                    key = PlayerPrefs.GetString(SAVEKEY_RESOURCE_HOST);
                    result = GetValue(key);
                }
                catch
                {
                    PlayerPrefs.DeleteKey(SAVEKEY_RESOURCE_HOST);
                    result = Global.dc.GetValue_RESOURCE_HOST();
                }
                return result;
            }
            return Global.dc.GetValue_RESOURCE_HOST();
        }
    }

    public static string CUR_APP_HOST_NAME{
        get{
            if (PlayerPrefs.HasKey (SAVEKEY_APP_HOST)) {
                return PlayerPrefs.GetString (SAVEKEY_APP_HOST);
            }

            // Shown when nothing is saved, which is also when APP_HOST uses Global.dc.
            return "APP_HOST from developer.txt";
        }
        // The assigned value is ignored, and each assignment advances one step. With members [A,
        // B, C], the saved name goes unset, then A, B, C, and then unset again. A saved name
        // missing from the list gives FindIndex -1, which becomes 0, so it restarts at A.
        set{
            try{
                var list = GetAPP_HOST_MEMBERS();

                if (PlayerPrefs.HasKey (SAVEKEY_APP_HOST)) {
                    string cur = PlayerPrefs.GetString (SAVEKEY_APP_HOST);
                    int index = Array.FindIndex (list, i => i == cur);
                    index++;
                    if (index == list.Length) {
                        // remove.
                        PlayerPrefs.DeleteKey (SAVEKEY_APP_HOST);
                    } else {
                        PlayerPrefs.SetString (SAVEKEY_APP_HOST, list [index]);
                    }
                } else {
                    PlayerPrefs.SetString (SAVEKEY_APP_HOST, list [0]);
                }
            }
            catch{
                // An empty member list makes list[0] throw, and the catch then leaves no key
                // saved.
                PlayerPrefs.DeleteKey (SAVEKEY_APP_HOST);
            }
        }
    }

    public static string CUR_RESOURCE_HOST_NAME{
        get{
            if (PlayerPrefs.HasKey (SAVEKEY_RESOURCE_HOST)) {
                return PlayerPrefs.GetString (SAVEKEY_RESOURCE_HOST);
            }

            return "RESOURCE_HOST from developer.txt";
        }
        // Same stepping as CUR_APP_HOST_NAME, over the RESOURCE_HOST_ fields and under
        // SAVEKEY_RESOURCE_HOST.
        set{
            try{
                var list = GetRESOURCE_HOST_MEMBERS();

                if (PlayerPrefs.HasKey (SAVEKEY_RESOURCE_HOST)) {
                    string cur = PlayerPrefs.GetString (SAVEKEY_RESOURCE_HOST);
                    int index = Array.FindIndex (list, i => i == cur);
                    index++;
                    if (index == list.Length) {
                        // remove.
                        PlayerPrefs.DeleteKey (SAVEKEY_RESOURCE_HOST);
                    } else {
                        PlayerPrefs.SetString (SAVEKEY_RESOURCE_HOST, list [index]);
                    }
                } else {
                    PlayerPrefs.SetString (SAVEKEY_RESOURCE_HOST, list [0]);
                }
            }
            catch{
                PlayerPrefs.DeleteKey (SAVEKEY_RESOURCE_HOST);
            }
        }
    }

    private static string[] GetAPP_HOST_MEMBERS(){
        Type type = typeof(MLDebugHostList);
        // The match on the name prefix puts fields such as RESOURCE_HOST_DEV_ERROR and
        // APP_HOST_MEMBER2_LOCAL in the cycle too.
        var members = type.GetFields(BindingFlags.Static | BindingFlags.Public);

        List<string> list = new List<string>();
        foreach(var member in members){
            if (StringUtil.CheckPrefix(member.Name, "APP_HOST_")) {
                list.Add(member.Name);
            }
        }

        return list.ToArray();
    }

    private static string[] GetRESOURCE_HOST_MEMBERS(){
        Type type = typeof(MLDebugHostList);
        var members = type.GetFields(BindingFlags.Static | BindingFlags.Public);

        List<string> list = new List<string>();
        foreach(var member in members){
            if (StringUtil.CheckPrefix(member.Name, "RESOURCE_HOST_")) {
                list.Add(member.Name);
            }
        }

        return list.ToArray();
    }

    private static string GetValue(string membername)
    {
        Type type = typeof(MLDebugHostList);
        // GetField returns null for an unknown name, so the GetValue call below throws and the
        // callers' catch blocks handle it.
        FieldInfo field = type.GetField(membername);
        var data = field.GetValue(null);
        return data.ToString();
    }

    /// <summary>
    /// The PlayerPrefs keys shared by the host getters, the name setters and ClearSaveData.
    /// </summary>
    private static string SAVEKEY_APP_HOST          = "KEY_APP_HOST";
    private static string SAVEKEY_RESOURCE_HOST     = "KEY_RESOURCE_HOST";
}
