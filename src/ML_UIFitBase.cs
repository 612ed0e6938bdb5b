/*
 * Moves a UI element vertically at startup to use the extra height of taller screens. GetOffset
 * maps the height-to-width ratio, clamped to 1.5–1.775, linearly onto 0–88 units. Start scales
 * that for character or half layouts, adds it to Y (subtracts it for footers), and shifts every
 * TweenPosition's endpoints by the same amount. The subclasses only set the flags in Awake, which
 * Unity runs before Start.
 */
using UnityEngine;

public class ML_UIFitBase : MonoBehaviour {

    const int LENGTH_MAX = 88;
    const int LENGTH_HALF = 60;
    const int LENGTH_CHARA = 40;

    protected bool m_is_footer;
    protected bool m_is_chara;
    
    [SerializeField]
    protected bool m_is_half = true;

    void Start() {
        int offset = GetOffset();
        Vector3 pos = this.gameObject.transform.localPosition;

        if (m_is_chara) {
            // Integer math with the multiply first: offset 88 becomes 88*40/88 = 40, and 45
            // becomes 1800/88 = 20 after truncation. The character case wins over m_is_half.
            offset *= LENGTH_CHARA;
            offset /= LENGTH_MAX;
        } else if (m_is_half) {
            offset *= LENGTH_HALF;
            offset /= LENGTH_MAX;
        }
        int diff = (m_is_footer ? -offset : offset);
        pos.y += diff;
        this.gameObject.transform.localPosition = pos;

        //アニメーション挙動の変更
        TweenPosition[] tweens = this.gameObject.GetComponents<TweenPosition>();
        foreach (TweenPosition tw in tweens) {
            tw.from = new Vector3(tw.from.x, tw.from.y + diff, tw.from.z);
            tw.to = new Vector3(tw.to.x, tw.to.y + diff, tw.to.z);
        }

        //ボタンを押した際の挙動の変更
        UIButtonOffset bfk = this.gameObject.GetComponent<UIButtonOffset>();
        if (bfk != null) {
            UIButtonOffset nbfk = this.gameObject.AddComponent<UIButtonOffset>();
            nbfk.tweenTarget = bfk.tweenTarget;
            nbfk.hover = bfk.hover;
            nbfk.pressed = bfk.pressed;
            nbfk.duration = bfk.duration;
            Destroy(bfk);
        }
    }

    public static int GetOffset() {
        double screen_width = Screen.width;
        double screen_height = Screen.height;
        // A taller screen gives a larger ratio: 1080x1800 gives 1.667, so (1.667-1.5)/0.275*88 =
        // 53.3, rounded up to 54. Ratios at or below 1.5 return 0, and ratios at or above 1.775
        // return 88.
        double screen_wh_rate = screen_height / screen_width;
        
        if (screen_wh_rate < 1.5) screen_wh_rate = 1.5;
        if (screen_wh_rate > 1.775f) screen_wh_rate = 1.775f;

        double diff = screen_wh_rate - 1.5;
        double div_sum = 1.775f - 1.5;
        double diff_rate = diff / div_sum;

        double height = LENGTH_MAX * diff_rate;
        return (int)System.Math.Ceiling(height);
    }
}

public class ML_UIFitHeader : ML_UIFitBase {
    void Awake() {
        m_is_footer = false;
    }
}
public class ML_UIFitFooter : ML_UIFitBase {
    void Awake() {
        m_is_footer = true;
    }
}
public class ML_UIFitChara : ML_UIFitBase {
    void Awake() {
        m_is_footer = false;
        m_is_chara = true;
    }
}
