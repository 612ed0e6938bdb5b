/*
 * Runs ClickCallBack on a click and then clears it, so it fires once until it is set again.
 */
using UnityEngine;
using System;

public class MLSimpleAction : MonoBehaviour
{
    public UIPanel Panel;
    public Action ClickCallBack { set; get; }
    private void OnClick()
    {
        if(null != ClickCallBack)
        {
            ClickCallBack();
            ClickCallBack = null;
        }
    }
}
