/*
 * Picks and plays voice clips by id. PlayLogoVoice first tries a rare lottery, which needs both
 * rare clips cached. If it wins, it plays the rare logo and sets mst_bRare, so the next
 * PlayTitleCall plays the matching rare title call and clears the flag. Otherwise both methods
 * pick at random among their downloaded ids that are cached, and fall back to a built-in clip when
 * none are. Every other public method picks one of two fixed ids with equal odds, with no cache
 * check and no fallback. For the rare pairing to hold, PlayLogoVoice must run before
 * PlayTitleCall.
 */
using System;
using System.Linq;
using UniLinq;
using UnityEngine;
using System.Collections.Generic;

public class VoiceUtility
{
    //ロゴボイスをレアボイスで再生するかどうか
    static bool mst_bRare = false;
    
    //内蔵ボイス
    static string mst_BuildInLogo = "10002_8139";
    /// <summary>
    /// Built-in ids played through BuildInPlay_Voice when no downloaded logo or title call is
    /// cached.
    /// </summary>
    static string mst_BuildInTitleCall = "10002_7136";
                 
    /// <summary>
    /// The rare pair. The lottery is entered only when both of these ids are cached.
    /// </summary>
    static string mst_RareLogo =     "10001_8138";
    static string mst_RareTitleCall = "10001_7135";


    // ダウンロードしたタイトルコールグループ
    // タイトルコール1-3 ソーニャ、イリヤ、カナンで存在する
    static string[] DonwLoadTitleCall =
    {
        // つみき
        "10004_7026",

        // ビンゴ
        "10009_7040",

        // カレンダー
        "10010_7047",

        // おもちゃばこ
        "10007_7040",

        // バー
        "10005_7024",

        // 広場
        "10006_7024",

        // 通常 1ステージ目
        "10001_7134",
        "10001_7136",　// レア

        // 通常 2ステージ目
        "10002_7134",
        "10002_7135",　// レア

        // 通常 3ステージ目
        "10003_7134",
        "10003_7135", // レア
        "10003_7136", // レア2
    };

    // ダウンロードしたロゴグループ
    static string[] DonwLoadLogoVoice =
    {
        // つみき
        "10004_8027", 
        // ビンゴ
        "10009_8041", 
        // カレンダー
        "10010_8048",

        // おもちゃばこ
        "10007_8041",

        // バー
        "10005_8025",

        // 広場
        "10006_8025",

        // 通常 1ステージ目
        "10001_8137",
        "10001_8139", // レア
         
        // 通常 2ステージ目
        "10002_8137", 
        "10002_8138", // レア

        // 通常 3ステージ目
        "10003_8137",
        "10003_8138", // レア
        "10003_8139", // レア２
    };


    /* ロゴ ロゴ酒場 */
    public static void PlayLogoVoice()
    {
        if (AudioManager.loader == null)
        {
            // If no loader exists yet, one is requested. A null result ends the call without
            // playing anything.
            var loader = AudioManager.GetLoader();
            if (loader == null)
            {
                return;
            }
        }

        // ロゴボイスを再生
        if (_isRareLottely() && _rareLottely())
        {
            // The cache check runs first, so the 2-in-100 draw happens only when both rare clips
            // are present.
            mst_bRare = true;
            AudioManager.PlayVoice(mst_RareLogo, true);

        }
        else
        {
            // Only cached ids enter the pool. For example, with 3 of the 13 logo ids cached, each
            // one has a 1-in-3 chance.
            List<string> playList = new List<string>();

            DonwLoadLogoVoice.Do( logo=>{ 
                if (AudioManager.loader.IsVersionCached(logo, AudioManager.AUDIO_TYPE.Voice))
                {
                    playList.Add(logo);
                }
            });

            // A false return means the pool was empty, so the built-in logo clip plays instead.
            if (!_playVoiceRandom(playList))
            {
                // 端末内から音声を再生
                AudioManager.BuildInPlay_Voice(mst_BuildInLogo);
            }
        }

    }

    /* タイトルコール */
    public static void PlayTitleCall()
    {

        // A pending rare logo forces the rare title call and uses up the flag. The cache check for
        // it already happened in PlayLogoVoice.
        if (mst_bRare)
        {
            AudioManager.PlayVoice(mst_RareTitleCall, true);
            mst_bRare = false;
        }
        else
        {
            if (AudioManager.loader == null)
            {
                var loader = AudioManager.GetLoader();
            }

            List<string> playList = new List<string>();

            // The same cache filter as in PlayLogoVoice, applied to the 13 title call ids.
            DonwLoadTitleCall.Do(titleCall =>
            {
                if (AudioManager.loader.IsVersionCached(titleCall, AudioManager.AUDIO_TYPE.Voice))
                {
                    playList.Add(titleCall);
                }
            });

            // An empty pool leads to the built-in title call.
            if (!_playVoiceRandom(playList))
            {
                // 端末内から音声を再生
                AudioManager.BuildInPlay_Voice(mst_BuildInTitleCall);
            }
        }

    }

    /* 指定された再生リストから再生 */

    private static bool _playVoiceRandom(List<string> i_PlayList)
    {
        // A null list and an empty list both return false, which is the signal PlayLogoVoice and
        // PlayTitleCall use to switch to their built-in clips.
        if (i_PlayList == null)
        {
            return false;
        }

        if (0 >= i_PlayList.Count)
        {
            return false;
        }

        int length = i_PlayList.Count;
        // The integer overload of Range excludes the upper bound, so a list of 2 gives index 0 or
        // 1.
        int rnd = UnityEngine.Random.Range(0, length);

        if (rnd < i_PlayList.Count)
        {
            // ダウンロードした音声を再生
            AudioManager.PlayVoice(i_PlayList[rnd], true);
        }
        // True is returned once PlayVoice has been called; whether the clip actually played is not
        // checked.
        return true;
    }

    // ロゴ、タイトルコールのレアを抽選
    private static bool _isRareLottely()
    {
        // Requiring both clips means the rare logo is never chosen without its matching title call
        // being cached.
        if (AudioManager.loader.IsVersionCached(mst_RareLogo, AudioManager.AUDIO_TYPE.Voice) &&
            AudioManager.loader.IsVersionCached(mst_RareTitleCall, AudioManager.AUDIO_TYPE.Voice))
        {
            return true;
        }
        return false;
    }
    private static bool _rareLottely()
    {
        bool bRareLottery = false;
        // Draws 0 to 99 inclusive. Only 77 and 80 win, which is a 2% chance per logo play.
        int randNum = UnityEngine.Random.Range(0, 100);
        switch (randNum)
        {
            case 77:
            case 80:
                bRareLottery = true;
                break;
        }

        return bRareLottery;
    }

    //　バーボイス　酒場
    public static void PlayBarOderVoice()
    {
        // Each screen voice below builds a fixed two-id list and plays one of the two with even
        // odds. There is no cache check and no built-in fallback, and the bool result is ignored.
        List<string> playList = new List<string>();
        playList.Add("10005_0005");
        playList.Add("10005_0006");

        _playVoiceRandom(playList);
    }

    public static void PlayBarOdaijinVoice()
    {
        List<string> playList = new List<string>();
        playList.Add("10005_0018");
        playList.Add("10005_0019");

        _playVoiceRandom(playList);
    }


    //　雇用完了ボイス　広場
    public static void PlayEmployCompVoice()
    {
        List<string> playList = new List<string>();
        playList.Add("10006_0005");
        playList.Add("10006_0006");

        _playVoiceRandom(playList);
    }

    //　交換完了ボイス　広場
    public static void PlayExchangeCompVoice()
    {
        List<string> playList = new List<string>();
        playList.Add("10006_0011");
        playList.Add("10006_0012");

        _playVoiceRandom(playList);
    }

    //　ランキング報酬ボイス　広場
    public static void PlayRankingRewardVoice()
    {
        List<string> playList = new List<string>();
        playList.Add("10006_0015");
        playList.Add("10006_0016");

        _playVoiceRandom(playList);
    }

    //　情報ボイス　広場
    public static void PlayInfoVoice()
    {
        List<string> playList = new List<string>();

        // The user's operator id chooses the pair. An id matching none of the three leaves the
        // list empty, so _playVoiceRandom returns false and nothing plays.
        if ("oprid_00000" ==  Global.param.user.user_detail.operator_id) {
            playList.Add("10001_0066");
            playList.Add("10001_0067");
        }else if ("oprid_00001" ==  Global.param.user.user_detail.operator_id) {
            playList.Add("10002_0066");
            playList.Add("10002_0067");
        } else if ("oprid_00002" ==  Global.param.user.user_detail.operator_id) {
            playList.Add("10003_0066");
            playList.Add("10003_0067");
        }

        _playVoiceRandom(playList);
    }

    // 購入ボイス　ショップ
    public static void PlayShopBuyVoice()
    {
        // Same two-choice pattern, here for the shop screens that follow.
        List<string> playList = new List<string>();
        playList.Add("10008_0017");
        playList.Add("10008_0018");

        _playVoiceRandom(playList);
    }

    // レンタル購入ボイス　ショップ
    public static void PlayRentalTankVoice()
    {
        List<string> playList = new List<string>();
        playList.Add("10008_0021");
        playList.Add("10008_0022");

        _playVoiceRandom(playList);
    }

    // 売却ボイス　ショップ
    public static void PlayShopSellVoice()
    {
        List<string> playList = new List<string>();
        playList.Add("10008_0025");
        playList.Add("10008_0026");

        _playVoiceRandom(playList);
    }
    
    // 満室ボイス　ショップ
    public static void PlayShopFullVoice()
    {
        List<string> playList = new List<string>();
        playList.Add("10008_0029");
        playList.Add("10008_0030");

        _playVoiceRandom(playList);
    }

    // 補給ボイス　ショップ
    public static void PlayShopSupplyVoice()
    {
        List<string> playList = new List<string>();
        playList.Add("10008_0031");
        playList.Add("10008_0032");

        _playVoiceRandom(playList);
    }

    // 人間装備画面ボイス　ショップ
    public static void PlayShopEquipHumanVoice()
    {
        List<string> playList = new List<string>();
        playList.Add("10008_0005");
        playList.Add("10008_0006");

        _playVoiceRandom(playList);
    }
    
    // 戦車装備画面ボイス　ショップ
    public static void PlayShopEquipTankVoice()
    {
        List<string> playList = new List<string>();
        playList.Add("10008_0007");
        playList.Add("10008_0008");

        _playVoiceRandom(playList);
    }

    // 生物装備画面ボイス　ショップ
    public static void PlayShopEquipAnimalVoice()
    {
        List<string> playList = new List<string>();
        playList.Add("10008_0009");
        playList.Add("10008_0010");

        _playVoiceRandom(playList);
    }
    
    // 人間用アイテム画面ボイス　ショップ
    public static void PlayShopHumanToolVoice()
    {
        List<string> playList = new List<string>();
        playList.Add("10008_0011");
        playList.Add("10008_0012");

        _playVoiceRandom(playList);
    }

    // 戦車用アイテム画面ボイス　ショップ
    public static void PlayShopTankToolVoice()
    {
        List<string> playList = new List<string>();
        playList.Add("10008_0013");
        playList.Add("10008_0014");

        _playVoiceRandom(playList);
    }

    // 素材アイテム画面ボイス　ショップ
    public static void PlayShopMaterialVoice()
    {
        List<string> playList = new List<string>();
        playList.Add("10008_0015");
        playList.Add("10008_0016");

        _playVoiceRandom(playList);
    }

    // チケットボイス　メタルショップ
    public static void PlayMetalShopTicketVoice()
    {
        // The metal shop group uses the same pattern through to the end of the class.
        List<string> playList = new List<string>();
        playList.Add("10009_0005");
        playList.Add("10009_0006");

        _playVoiceRandom(playList);
    }

    // 抽選ボイス　メタルショップ
    public static void PlayMetalShopLotteryVoice()
    {
        List<string> playList = new List<string>();
        playList.Add("10009_0009");
        playList.Add("10009_0010");

        _playVoiceRandom(playList);
    }

    // 交換履歴ボイス　メタルショップ
    public static void PlayMetalShopLotteryHistoryVoice()
    {
        List<string> playList = new List<string>();
        playList.Add("10009_0013");
        playList.Add("10009_0014");

        _playVoiceRandom(playList);
    }
    
    // 購入ボイス　メタルショップ
    public static void PlayMetalShopItemBuyVoice()
    {
        List<string> playList = new List<string>();
        playList.Add("10009_0029");
        playList.Add("10009_0030");

        _playVoiceRandom(playList);
    }
   
    // MT短縮券ボイス　メタルショップ
    public static void PlayMetalShopMTShortVoice()
    {
        List<string> playList = new List<string>();
        playList.Add("10009_0031");
        playList.Add("10009_0032");

        _playVoiceRandom(playList);
    }

    // 人間装備画面ボイス　メタルショップ
    public static void PlayMetalShopEquipHumanVoice()
    {
        List<string> playList = new List<string>();
        playList.Add("10009_0017");
        playList.Add("10009_0018");

        _playVoiceRandom(playList);
    }

    // 戦車装備画面ボイス　メタルショップ
    public static void PlayMetalShopEquipTankVoice()
    {
        List<string> playList = new List<string>();
        playList.Add("10009_0019");
        playList.Add("10009_0020");

        _playVoiceRandom(playList);
    }
    // 生物装備画面ボイス　メタルショップ
    public static void PlayMetalShopEquipAnimalVoice()
    {
        List<string> playList = new List<string>();
        playList.Add("10009_0021");
        playList.Add("10009_0022");

        _playVoiceRandom(playList);
    }

    // 人間用アイテム画面ボイス　メタルショップ
    public static void PlayMetalShopHumanToolVoice()
    {
        List<string> playList = new List<string>();
        playList.Add("10009_0023");
        playList.Add("10009_0024");

        _playVoiceRandom(playList);
    }
    
    // 戦車用アイテム画面ボイス　メタルショップ
    public static void PlayMetalShopTankToolVoice()
    {
        List<string> playList = new List<string>();
        playList.Add("10009_0025");
        playList.Add("10009_0026");

        _playVoiceRandom(playList);
    }

    // 素材アイテム画面ボイス　メタルショップ
    public static void PlayMetalShopMaterialVoice()
    {
        // As in every method of this group, the return value of _playVoiceRandom is dropped, so a
        // failed pick makes no sound and raises no error.
        List<string> playList = new List<string>();
        playList.Add("10009_0027");
        playList.Add("10009_0028");

        _playVoiceRandom(playList);
    }

}
