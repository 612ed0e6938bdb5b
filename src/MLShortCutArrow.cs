/*
 * Each frame sets the arrows' alpha from the scroll view's local x: the right arrow is visible
 * above 200 and the left one below 620, so both show in between. At x = 100 only the left shows,
 * and at x = 700 only the right. An unassigned arrow is skipped.
 */
using UnityEngine;

public class MLShortCutArrow : MonoBehaviour 
{
    #region メンバ
    public UISprite m_Left;
    public UISprite m_Right;
    public UIScrollView m_ScrollView;
    #endregion

    private void Update() 
    {

        if (null != m_Right) 
        {
            if ((200.0f) < m_ScrollView.transform.localPosition.x)
            {
                m_Right.alpha = 1.0f;
            }
            else 
            {
                m_Right.alpha = 0.0f;
            }
        }
        if (null != m_Left) 
        {
            if ((620.0f) > m_ScrollView.transform.localPosition.x)
            {
                m_Left.alpha = 1.0f;
            }
            else
            {
                m_Left.alpha = 0.0f;
            }     
        }
    }
}
