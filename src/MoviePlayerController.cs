/*
 * Static entry point for movie playback. LoadDatas downloads the movies through MovieDownloader.
 * Play instantiates the MovieCamera prefab under a UI root, sets up its MLMoviePlayer and keeps it
 * in mst_Mp. Pause, Finish and IsPause then act on that movie; they need a prior Play and a movie
 * that has not yet ended, because MLMoviePlayer calls Destroy to clear the reference when it
 * finishes.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoviePlayerController
{
	public enum MovieType : int
	{
		Opning = 0
	}

    private static GameObject __movieObj;
    /// <summary>
    /// The prefab is loaded once and cached; Play instantiates a copy each time.
    /// </summary>
    private static GameObject m_movieObj
    {
        get {
            if(null == __movieObj) {
				__movieObj = Resources.Load("Prefabs/Common/Movie/MovieCamera") as GameObject;
            }
            return __movieObj;
        }
    }

    /// <summary>
    /// 再生に必要なデータをロードする
    /// </summary>
    /// <param name="collback"></param>
    public static void LoadDatas(System.Action collback)
    {
		MovieDownloader sound = MovieDownloader.Instance;

        sound.GetFiles((i_retrys) =>
        {
            // A null or empty result counts as success. Otherwise an exception is thrown listing
            // each entry as "[key:value]".
            if (null == i_retrys || 0 >= i_retrys.Count)
            {
				collback();
                return;
            }
            var txt = string.Empty;
            List<string> keys = new List<string>(i_retrys.Keys);

            var keyMax = keys.Count;
            for (var i = 0; i < keyMax; ++i)
            {
                txt += "[" + keys[i] + ":" + i_retrys[keys[i]] + "] ";
            }
            throw new System.Exception("リトライ失敗" + txt);
        });

    }

    public static void Play(Transform UiRoot, System.Action collback = null,System.Action i_ClickCallBack = null, MovieType type = MovieType.Opning, bool horizontal = true)
    {
        GameObject eff = MonoBehaviour.Instantiate(m_movieObj) as GameObject;
        eff.transform.parent = UiRoot;
        eff.transform.position = Vector3.zero;
        eff.transform.localScale = new Vector3(1, 1, 1);
        MLMoviePlayer mp = eff.GetComponent<MLMoviePlayer>();
        if (horizontal)
        {
            mp.Horizontal();
        }
        // The movie plays at the current BGM volume.
        float volume = AudioManager.BGM.volume;

		// Clicks never end this movie by themselves; they only reach i_ClickCallBack when one is
		// given.
		mp.SetClickFinish( false );
        // MovieType values line up with MovieName: Opning (0) plays MetalSagaPv.
        mp.Init((int)type, collback, volume, i_ClickCallBack );
		mst_Mp = mp;
    }

	private static MLMoviePlayer mst_Mp;
	public static void Pause( bool i_Bool )
	{
		mst_Mp.Pause( i_Bool );
	}
	public static void Finish()
	{
		mst_Mp.Finish();
	}

	public static bool IsPause() {
		return mst_Mp.IsPause();
	}
	public static void Destroy()
	{
		// Only the reference is cleared; the player object destroys itself.
		mst_Mp = null;
	}

}
