/*
 * Easing curves map progress t from 0 to 1 onto eased progress, and ease01 picks one by
 * EasingType. Small rounding, clamping, percent and random helpers sit alongside them. The curves
 * do no clamping of their own, so t outside 0..1 extrapolates each formula. In-out variants run
 * the in curve over the first half, scaled to 0..0.5, and a mirrored out curve over the second
 * half.
 */
using UnityEngine;

public static class MathUtil
{
    //アニメーションの数式モデル
    // t は 0~1
	public static float linear01(float t)
	{
		return t;
	}

	public static float easeInQuad01(float t)
	{
		return Mathf.Pow(t, 2.0f);
	}

	public static float easeOutQuad01(float t)
	{
		// This equals 1 - (1 - t)^2, so t = 0.5 gives 0.75.
		return -t * (t - 2.0f);
	}

	public static float easeInOutQuad01(float i)
	{
		// t = 2i covers the first half at half height, so i = 0.25 gives 0.125. In the second
		// half, t - 1 drives a flipped parabola, and i = 0.75 gives 0.875.
		float t = i * 2.0f;
		if (t < 1.0f) return 0.5f * Mathf.Pow(t, 2.0f);
		t--;
		return -0.5f * (t * (t - 2.0f) - 1.0f);
	}

	public static float easeInCubic01(float t)
	{
		return t * t * t;
	}

	public static float easeOutCubic01(float i)
	{
		float t = i - 1.0f;
		// t is negative for inputs in 0..1, which Mathf.Pow accepts because the exponent is a
		// whole number. i = 0.5 gives -0.125 + 1 = 0.875.
		return Mathf.Pow(t, 3.0f) + 1.0f;
	}

	public static float easeInOutCubic01(float i)
	{
		float t = i * 2;
		if (t < 1.0f) return 0.5f * Mathf.Pow(t, 3.0f);
		// Shifting t by 2 makes the second half a cubic that ends at 1. i = 0.75 gives t = -0.5,
		// and 0.5 * (-0.125 + 2) = 0.9375.
		t -= 2.0f;
		return 0.5f * (Mathf.Pow(t, 3.0f) + 2.0f);
	}

	public static float easeInQuart01(float t)
	{
		return Mathf.Pow(t, 4.0f);
	}

	public static float easeOutQuart01(float i)
	{
		var t = i - 1.0f;
		return -(Mathf.Pow(t, 4.0f) - 1.0f);
	}

	/// <summary>
	/// Private, yet still reachable through ease01.
	/// </summary>
	private static float easeInOutQuart01(float i)
	{
		float t = i * 2.0f;
		if (t < 1.0f) return 0.5f * Mathf.Pow(t, 4.0f);
		t -= 2.0f;
		return -0.5f * (Mathf.Pow(t, 4.0f) - 2.0f);
	}

	public static float easeInQuint01(float t)
	{
		return Mathf.Pow(t, 5.0f);
	}

	public static float easeOutQuint01(float i)
	{
		float t = i - 1;
		return Mathf.Pow(t, 5.0f) + 1.0f;
	}

	public static float easeInOutQuint01(float i)
	{
		float t = i * 2.0f;
		if (t < 1) return 0.5f * Mathf.Pow(t, 5.0f);
		t -= 2.0f;
		return 0.5f * (Mathf.Pow(t, 5.0f) + 2.0f);
	}


	public static float easeInSine01(float t)
	{
		return -Mathf.Cos(t * (Mathf.PI / 2.0f)) + 1.0f;
	}

	public static float easeOutSine01(float t)
	{
		return Mathf.Sin(t * (Mathf.PI / 2.0f));
	}

	public static float easeInOutSine01(float t)
	{
		return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1.0f);
	}


	public static float easeInExpo01(float t)
	{
		// The result is not exactly 0 at t = 0, since 2^-10 is about 0.001. Likewise, easeOutExpo
		// reaches about 0.999 at t = 1.
		return Mathf.Pow(2.0f, 10.0f * (t - 1.0f));
	}

	public static float easeOutExpo01(float t)
	{
		return -Mathf.Pow(2.0f, -10.0f * t) + 1.0f;
	}

	public static float easeInOutExpo01(float i)
	{
		float t = i * 2.0f;
		if (t < 1) return 0.5f * Mathf.Pow(2.0f, 10.0f * (t - 1.0f));
		t--;
		return 0.5f * (-Mathf.Pow(2.0f, -10.0f * t) + 2);
	}


	public static float easeInCirc01(float t)
	{
		// This is 1 - sqrt(1 - t^2), a quarter circle, so t = 0.6 gives 1 - 0.8 = 0.2.
		return -(Mathf.Sqrt(1.0f - (t * t)) - 1.0f);
	}

	public static float easeOutCirc01(float i)
	{
		var t = i - 1.0f;
		return Mathf.Sqrt(1.0f - Mathf.Pow(t, 2.0f));
	}

	public static float easeInOutCirc01(float i)
	{
		float t = i * 2.0f;
		if (t < 1.0f) return -0.5f * (Mathf.Sqrt(1.0f - Mathf.Pow(t, 2.0f)) - 1.0f);
		t -= 2.0f;
		return 0.5f * (Mathf.Sqrt(1.0f - Mathf.Pow(t, 2.0f)) + 1.0f);
	}
	
	public static float easeInBounce01(float t)
	{
		float start = 0.0f;
		float diff = 1.0f;
		float d = 1.0f;

		// Mirrors the out bounce in both time and value, returning 1 - easeOutBounce01(1 - t).
		return diff - easeOutBounce01(d - t) + start;
	}

	public static float easeOutBounce01(float t)
	{
		float start = 0.0f;
		float diff = 1.0f;
		float d = 1.0f;

		// Four parabolic arcs touch 1 at the breakpoints 1/2.75, 2/2.75 and 2.5/2.75. The factor
		// 7.5625 is 2.75 squared, and each later arc is re-centred and lifted to 0.75, 0.9375 and
		// 0.984375. At t = 1 the last arc gives 7.5625 * (0.125/2.75)^2 + 0.984375 = 1. Because
		// start is 0, diff is 1 and d is 1, the curve is left unscaled.
		if ((t /= d) < (1.0f / 2.75f))
		{
			return diff * (7.5625f * t * t) + start;
		}
		else if (t < (2.0f / 2.75f))
		{
			return diff * (7.5625f * (t -= (1.5f / 2.75f)) * t + 0.75f) + start;
		}
		else if (t < (2.5f / 2.75f))
		{
			return diff * (7.5625f * (t -= (2.25f / 2.75f)) * t + 0.9375f) + start;
		}
		else
		{
			return diff * (7.5625f * (t -= (2.625f / 2.75f)) * t + 0.984375f) + start;
		}
	}

	public static float easeInOutBounce01(float t)
	{
		float start = 0.0f;
		float diff = 1.0f;
		float d = 1.0f;

		// Each half squeezes a full bounce curve into half the time and half the height, with the
		// second half lifted by 0.5.
		if (t < d / 2) return easeInBounce01(t * 2.0f) * 0.5f + start;
		return easeOutBounce01(t * 2.0f - d) * 0.5f + diff * 0.5f + start;
	}

    // 種類から実行
    public static float ease01(float t, EasingType type)
    {
        switch (type)
        {
            // UNKNOWN throws a plain Exception, and any value without a case throws
            // NotImplementedException.
            case EasingType.UNKNOWN:
                throw new System.Exception();
            case EasingType.LINEAR:
                return MathUtil.linear01(t);
            case EasingType.EASEINQUAD:
                return MathUtil.easeInQuad01(t);
            case EasingType.EASEOUTQUAD:
                return MathUtil.easeOutQuad01(t);
            case EasingType.EASEINOUTQUAD:
                return MathUtil.easeInOutQuad01(t);
            case EasingType.EASEINCUBIC:
                return MathUtil.easeInCubic01(t);
            case EasingType.EASEOUTCUBIC:
                return MathUtil.easeOutCubic01(t);
            case EasingType.EASEINOUTCUBIC:
                return MathUtil.easeInOutCubic01(t);
            case EasingType.EASEINQUART:
                return MathUtil.easeInQuart01(t);
            case EasingType.EASEOUTQUART:
                return MathUtil.easeOutQuart01(t);
            case EasingType.EASEINOUTQUART:
                return MathUtil.easeInOutQuart01(t);
            case EasingType.EASEINQUINT:
                return MathUtil.easeInQuint01(t);
            case EasingType.EASEOUTQUINT:
                return MathUtil.easeOutQuint01(t);
            case EasingType.EASEINOUTQUINT:
                return MathUtil.easeInOutQuint01(t);
            case EasingType.EASEINEXPO:
                return MathUtil.easeInExpo01(t);
            case EasingType.EASEOUTEXPO:
                return MathUtil.easeOutExpo01(t);
            case EasingType.EASEINOUTEXPO:
                return MathUtil.easeInOutExpo01(t);
            case EasingType.EASEINSINE:
                return MathUtil.easeInSine01(t);
            case EasingType.EASEOUTSINE:
                return MathUtil.easeOutSine01(t);
            case EasingType.EASEINOUTSINE:
                return MathUtil.easeInOutSine01(t);
            case EasingType.EASEINCIRC:
                return MathUtil.easeInCirc01(t);
            case EasingType.EASEOUTCIRC:
                return MathUtil.easeOutCirc01(t);
            case EasingType.EASEINOUTCIRC:
                return MathUtil.easeInOutCirc01(t);
            case EasingType.EASEINBOUNCE:
                return MathUtil.easeInBounce01(t);
            case EasingType.EASEOUTBOUNCE:
                return MathUtil.easeOutBounce01(t);
            case EasingType.EASEINOUTBOUNCE:
                return MathUtil.easeInOutBounce01(t);
            default:
                throw new System.NotImplementedException();
        }
    }
    
    // 範囲の中央を0とした相対位置
	public static float Calc01(float min, float max, float x)
	{
		// Gives the position relative to the range's midpoint as a fraction of its width. Min 0,
		// max 10 and x 10 give (10 - 5) / 10 = 0.5, so the range maps onto -0.5..0.5.
		float h = max - min;
		float m = (max + min) / 2f;
		return (x - m) / h;
	}
	
	// 四捨五入
	public static int Round(float i_val)
	{
		// Mathf.RoundToInt sends .5 to the even integer, so 2.5 gives 2 and 3.5 gives 4.
		return Mathf.RoundToInt(i_val);
	}
	
	// パーセントでボーナス
	public static int AddPercent(int i_src, int i_add_per)
	{
		// Combines two percentages multiplicatively and returns the total as a percent of the
		// base. Inputs 20 and 10 give 1.2 * 1.1 = 1.32, returned as 132.
		float a = (1+((float)i_src)/100f)*(1+((float)i_add_per)/100f);
		return Round(a*100);
	}
	
	// 最小,最大値を含むランダム値を返す。
	public static int RandomRange(int i_min, int i_max)
	{
		// Unity's int Random.Range excludes its maximum, so adding 1 makes i_max reachable. For
		// example, (1, 3) returns 1, 2 or 3.
		return Random.Range(i_min, i_max+1);
	}

	// 最大最小で制限
	public static int MinMax(int i_val, int i_min, int i_max)
	{
		// The lower bound is applied first, so if i_min exceeds i_max the result is i_max.
		if(i_val < i_min){
			i_val = i_min;
		}
		if(i_val > i_max){
			i_val = i_max;
		}
		return i_val;
	}
	
	public static float MinMax(float i_val, float i_min, float i_max)
	{
		if(i_val < i_min){
			i_val = i_min;
		}
		if(i_val > i_max){
			i_val = i_max;
		}
		return i_val;
	}
	
	// 値を加算し制限する
	public static void Clamp(double s, double e, double add, ref double a)
	{
		// The sum and the bounds pass through float, so the stored double keeps only float
		// precision.
		a = Mathf.Clamp((float)(a+add), (float)s, (float)e);
	}

	public static int RoundUp(double x)
	{
		// Rounds toward positive infinity after narrowing to float, so 1.2 gives 2 and -1.2 gives
		// -1.
		return Mathf.CeilToInt((float)x);
	}
	
}
