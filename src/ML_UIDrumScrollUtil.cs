/*
 * Treats a vertical list of NGUI buttons as a drum. Each frame the button whose world Y is closest
 * to m_Sprite becomes the centre, its UIToggle is checked and the others are unchecked, and a
 * sound effect plays on each change unless a tutorial is running. When m_OffFunction is set, which
 * Start does from TGSManager.IsTGS(), buttons in m_OffBtnList cannot become the centre, and
 * landing on one unchecks every toggle. RemoveBtnFromOffFinctionList makes a button selectable
 * again.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;

public class ML_UIDrumScrollUtil : MonoBehaviour {

    /// <summary>
    /// 他キャラボタンのリスト
    /// </summary>
    public List<UIButton> m_BtnList = new List<UIButton>();

    /// <summary>
    /// 無効だったトグルリスト
    /// </summary>
    public List<UIButton> m_OffBtnList = new List<UIButton>();
    
    /// <summary>
    /// TGS専用機能のチェック用
    /// </summary>
    public bool m_OffFunction = false;

    /// <summary>
    /// 変化スプライトのポインター
    /// </summary>
    public UISprite m_Sprite;
    
    /// <summary>
    /// バッファ変数
    /// </summary>
    private UIButton m_CenterBuff;

    private void Start() {
        m_BtnList.Where(e => e != null)
                      .Select(e => e.GetComponent<UIToggle>())
                      .Where(e => e != null)
                      .Do(e => e.instantTween = false);

        // TGSクソ仕様
        if (TGSManager.IsTGS()) {
            m_OffFunction = true;
        } else {
            m_OffFunction = false;
        }
    }

    private void Update() {
        // Null when the list has no live buttons, when the closest one is 9999 or more units away,
        // or when m_OffFunction is set and the closest one is in m_OffBtnList.
        UIButton center = this.GetActiveButton();
        if (center != null) {
            m_BtnList.Where(e => e != null)
                          .Select(e => e.GetComponent<UIToggle>())
                          .Where(e => e != null)
                          .Do(
                              toggle => {
                                  // The first frame with a centre only seeds the buffer, so no
                                  // sound plays at startup. The remaining toggles in that frame
                                  // then reach the else-if, which cannot fire because the buffer
                                  // already equals the centre.
                                  if (null == m_CenterBuff) m_CenterBuff = center;
                                  else if (center.gameObject.GetInstanceID() == toggle.gameObject.GetInstanceID() &&
                                      m_CenterBuff.gameObject.GetInstanceID() != toggle.gameObject.GetInstanceID()) {
                                      // チュートリアル中はSEを鳴らさない
                                      if (!MLTutorialManager.IsTutorial()) {
                                          AudioManager.PlaySE("se_056");
                                      }
                                      m_CenterBuff = center;
                                  }
                                  // This runs for every toggle. Buttons without a UIToggle are
                                  // filtered out above.
                                  toggle.value = (center.gameObject.GetInstanceID() == toggle.gameObject.GetInstanceID());
                              });
        } else {
            if (m_OffFunction == false) return;

            m_BtnList.Where(e => e != null)
                          .Select(e => e.GetComponent<UIToggle>())
                          .Where(e => e != null)
                          .Do(
                              toggle => {
                                  if (toggle.value) {
                                      // Entries are matched by GameObject instance ID, so a list
                                      // entry and a toggle match when they sit on the same object.
                                      m_OffBtnList.Do(
                                          btn => {
                                              if (btn.gameObject.GetInstanceID() == toggle.gameObject.GetInstanceID()) {
                                                  // トグルイベントを強制的に通すため、一度有効にしてからチェックオフ
                                                  toggle.enabled = true;
                                                  toggle.value = false;

                                                  // 一フレーム待ってからトグルを無効に戻す
                                                  MLDelayFunc.RunAfterFrame( () => toggle.enabled = false, 1);
                                              }
                                          });
                                  }
                                  toggle.value = false;
                              });
        }
    }
    
    /// <summary>
    /// 画像の中央にある物を返す
    /// </summary>
    /// <returns></returns>
    protected UIButton GetActiveButton() {
        UIButton maxButton = null;
        float maxNum = 9999f;
        foreach (var btn in m_BtnList.Where(e => e != null)) {
            float diff;
            // Only vertical distance counts: a sprite at y 0.1 with buttons at 0.3 and -0.05 gives
            // 0.2 and 0.15, so the second wins. The strict comparison below keeps the earlier
            // button on a tie.
            diff = System.Math.Abs(m_Sprite.transform.position.y - btn.transform.position.y);
            if (maxNum > diff) {
                maxNum = diff;
                maxButton = btn;
            }
        }
        
        // TGS用、一番はTGSチェック
        if (m_OffFunction && (m_OffBtnList != null) && (null != maxButton)) {
            this.m_OffBtnList.Do(
                btn => {
                    // 前でもう一回チェックしたのに関わらず、誤差があった場合ように再チェック
                    if (null == maxButton) return;

                    // A match nulls the result, which sends Update into its no-centre branch.
                    if (btn.gameObject.GetInstanceID() == maxButton.gameObject.GetInstanceID()) {
                        // スクロールさせるトグルボタンを消去
                        maxButton = null;
                    }
                });
        }
        return maxButton;
    }

    /// <summary>
    /// 無効になっったリストに入っているボタンは、リストから削除する
    /// </summary>
    /// <param name="i_RemoveBtn"></param>
    public void RemoveBtnFromOffFinctionList(UIButton i_RemoveBtn) {
        // Each match overwrites removeIndex, so with duplicates only the last matching entry is
        // removed per call. A button that is not in the list leaves the list untouched.
        int removeIndex = -1;
        this.m_OffBtnList.Do(
            (btn, index) => {
                if (btn.gameObject.GetInstanceID() == i_RemoveBtn.gameObject.GetInstanceID()) {
                    // 削除するボタンのインデックスを記録
                    removeIndex = index;
                }
            });

        // リストから消す
        if (removeIndex >= 0) {
            m_OffBtnList.RemoveAt(removeIndex);
        }
    }
}
