/*
 * Singleton that plays the closing shutter after a battle result. PLAY_CLOSE queues steps on a
 * SimpleSequencer that Update ticks. The steps hide the scene mask, wait, show it, wait, start the
 * fade to black, wait for the mask animation to finish and hide it, hide it again, then invoke the
 * callback. PLAY_IS_DONE reports when the queue is empty.
 */
using UnityEngine;

public class Battle2SkipShutter : MonoBehaviour
{
    public static Battle2SkipShutter V;

    private SimpleSequencer m_seq;

    public static void Create()
    {
        // 複数発生しないように
        if (Battle2SkipShutter.V == null)
        {
            GameObject obj = new GameObject("Battle2SkipShutter");
            Battle2SkipShutter.V = obj.AddComponent<Battle2SkipShutter>();
        }
    }

	/*==========================================================================*/
	/* Unity Event                                                              */
	/*==========================================================================*/
	private void Awake()
	{
        // Awake runs during AddComponent, so the sequencer exists as soon as Create returns and
        // PLAY_CLOSE can be called at once.
        this.m_seq = new SimpleSequencer();
	}

    private void Update()
    {
        this.m_seq.Update();
    }

    /// <summary>
    /// 勝ち負けの結果をみせるシャッター
    /// </summary>
    public void PLAY_CLOSE( System.Action callback )
    {
        this.m_seq.OrderI(this.S_SCN_MASK_RESET);
        this.m_seq.OrderWait(1f / 30f); // マスクビューを隠して１フレだけ待つ
        this.m_seq.OrderI(this.S_WINLOSE_SCN_MASK);
        this.m_seq.OrderWait( 2f / 30f ); // マスクビューを表示して２フレだけ待つ
        this.m_seq.OrderI(this.S_TOBLACK);
        this.m_seq.OrderW(this.S_SCN_MASK_DONE);

        this.m_seq.OrderI(this.S_SCN_MASK_RESET);
        if ( callback != null )
        {
            this.m_seq.OrderI( (t) =>
            {
                // The callback runs on the step's first tick, where t is 0.
                if ( t == 0f ) { callback(); }
            });
        }
    }

    public bool PLAY_IS_DONE()
    {
        return this.m_seq.IsDone();
    }

    private void S_WINLOSE_SCN_MASK( float t ) {
        if ( t == 0f ) {
            Battle2Coordinator.V.m_uiMan.ShowScnPlay();
        }
    }

    private void S_SCN_MASK_DONE( float t )
    {
        // Polled every tick: it hides the mask as soon as its animation stops and ends the wait
        // step at the same point.
        if ( !Battle2Coordinator.V.m_uiMan.IsPlayingScnPlay() )
        {
            Battle2Coordinator.V.m_uiMan.HideScnPlay();
        }
        this.m_seq.SetTerminate(!Battle2Coordinator.V.m_uiMan.IsPlayingScnPlay());
    }

    private void S_SCN_MASK_RESET(float t)
    {
        if (t == 0f)
        {
            Battle2Coordinator.V.m_uiMan.HideScnPlay();
        }
    }

    private void S_TOBLACK(float t)
    {
        if (t == 0f)
        {
            FadeObject.FadeOutReset();
        }
    }

    private void S_TOTRANSPARENT( float t)
    {
        if (t == 0f)
        {
            FadeObject.FadeInReset();
        }
    }
}
