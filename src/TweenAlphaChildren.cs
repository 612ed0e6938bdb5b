/*
 * A UITweener that fades this object's UIRect and every UIRect under it together. OnUpdate lerps
 * from `from` to `to` by the tween factor and writes the result through value to every cached
 * rect. The rect list is filled once, on the first read or write of value, so rects added after
 * that are not faded.
 */
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class TweenAlphaChildren : UITweener
{
    private bool mCached;
    [Range(0f, 1f)]
    public float from = 1f;
    [Range(0f, 1f)]
    public float to = 1f;
    List<UIRect> mRect = new List<UIRect>();

    [System.Obsolete("Use 'value' instead")]
    public float alpha
    {
        get
        {
            return this.value;
        }
        set
        {
            this.value = value;
        }
    }

    private void Cache()
    {
        mCached = true;
		UIRect rect = base.GetComponent<UIRect>();
		if (rect != null)
		{
			mRect.Add(rect);
		}
		mRect.AddRange(GetComponentsInChildren<UIRect>().NotNull().ToArray());
      
    }


    public float value
    {
        get
        {
            if (!mCached)
            {
                Cache();
            }
            // Reads only the first cached rect, which is this object's own rect when it has one.
            return mRect.FirstOrDefault().alpha;
        }
        set
        {
            if (!mCached)
            {
                Cache();
            }
            mRect.NotNull().Do(e => e.alpha = value);
        }
    }
    

    protected override void OnUpdate(float factor, bool isFinished)
    {
        this.value = Mathf.Lerp(this.from, this.to, factor);
    }

    /// <summary>
    /// You can easily start this tween like this: TweenAlphaChildren.Begin(GameObject, Duration, Alpha).
    /// </summary>
    public static TweenAlphaChildren Begin(GameObject go, float duration, float alpha)
    {
        // The new tween starts from whatever alpha the rects show now.
        TweenAlphaChildren alpha2 = UITweener.Begin<TweenAlphaChildren>(go, duration);
        alpha2.from = alpha2.value;
        alpha2.to = alpha;
        // A zero or negative duration jumps straight to the end and disables the tween. For
        // example, Begin(go, 0, 0.5f) leaves every rect at 0.5 at once.
        if (duration <= 0f)
        {
            alpha2.Sample(1f, true);
            alpha2.enabled = false;
        }
        return alpha2;
    }

    public override void SetStartToCurrentValue()
    {
        this.from = this.value;
    }

    public override void SetEndToCurrentValue()
    {
        this.to = this.value;
    }
}
