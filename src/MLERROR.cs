/*
 * Builds a single negative error code from the scene where a failure happened and an ERROR value.
 * SETERROR multiplies the scene's ERRORSCENE value by 10000, adds the error value and negates the
 * sum. When the current scene is itself an error scene, the previous scene is used instead, so the
 * code points at where the failure began.
 */
using System;
using UnityEngine;

public class MLERROR {
    /// <summary>
    /// Stays 0 until SETERROR runs; MLSceneBase.ErrorProcess reads 0 as meaning no code has been
    /// set yet.
    /// </summary>
    public static int ERRORCODE;

    public static void SETERROR(ERROR ec)
    {
        var iscene = Application.loadedLevelName;
        if (iscene.ToLower().StartsWith("error"))
        {
            iscene = MLSceneManager.GetPreviousScene();
        }
        // If the scene maps to value 3 and ec is 25, this gives 30000 and ERRORCODE becomes
        // -30025; the two parts stay separable only while (int)ec is below 10000.
        var iscene_code = (int)ConvertScene(iscene) * 10000;
        ERRORCODE      = -1 * (iscene_code + (int)ec);
    }

    /// <summary>
    /// Matching ignores case and tests prefixes in the order listed, and the first match wins, so
    /// "Battle01" gives BATTLE; null or empty input gives UNKNOWN and an unmatched name gives
    /// OTHERS.
    /// </summary>
    public static ERRORSCENE ConvertScene(string iscene)
    {
        if (String.IsNullOrEmpty(iscene))
        {
            return ERRORSCENE.UNKNOWN;
        }

        {
            var scene = iscene.ToLower();
            if (scene.StartsWith("boot"))
            {
                return ERRORSCENE.BOOT;
            }
            if (scene.StartsWith("title"))
            {
                return ERRORSCENE.TITLE;
            }
            if (scene.StartsWith("mypage"))
            {
                return ERRORSCENE.MYPAGE;
            }
            if (scene.StartsWith("atavar_tank"))
            {
                return ERRORSCENE.PARTY;
            }
            if (scene.StartsWith("hunteroffice"))
            {
                return ERRORSCENE.HUNTEROFFICE;
            }
            if (scene.StartsWith("map"))
            {
                return ERRORSCENE.MAP;
            }
            if (scene.StartsWith("dungeon"))
            {
                return ERRORSCENE.DUNGEON;
            }
            if (scene.StartsWith("battle"))
            {
                return ERRORSCENE.BATTLE;
            }
            if (scene.StartsWith("labo"))
            {
                return ERRORSCENE.LABO;
            }
            if (scene.StartsWith("garage"))
            {
                return ERRORSCENE.GARAGE;
            }
            if (scene.StartsWith("bar"))
            {
                return ERRORSCENE.BAR;
            }
            if (scene.StartsWith("salon"))
            {
                return ERRORSCENE.SALON;
            }
            if (scene.StartsWith("shop"))
            {
                return ERRORSCENE.SHOP;
            }
            if (scene.StartsWith("warehouse"))
            {
                return ERRORSCENE.WAREHOUSE;
            }
            if (scene.StartsWith("metalshop"))
            {
                return ERRORSCENE.METALSHOP;
            }
            if (scene.StartsWith("comrade"))
            {
                return ERRORSCENE.COMDADE;
            }
            if (scene.StartsWith("menu"))
            {
                return ERRORSCENE.MENU;
            }
            return ERRORSCENE.OTHERS;
        }
    }
}
