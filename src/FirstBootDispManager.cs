/*
 * Static front end that loads the boot progress prefab, keeps its FirstBootDisp in a static field
 * and forwards calls to it. Initialize has to run before SetProgress, Finish or End, since those
 * use the field directly. End clears the callback and destroys the object.
 */
using UnityEngine;
using System;

public class FirstBootDispManager : MonoBehaviour
{
    /// <summary>
    /// Set by Initialize and read by every other method here.
    /// </summary>
    public static FirstBootDisp mst_FirstBootDisp;

    public static void Initialize(Action i_FinishCallBack = null)
    {
        var go = Resources.Load("Prefabs/Common/NGUI/FirstBootDisp") as GameObject;
        var transform = (Instantiate(go) as GameObject).GetComponent<FirstBootDisp>();
        mst_FirstBootDisp = transform.GetComponent<FirstBootDisp>();
        UIStaticRoot.AddChildStaticUIRoot(mst_FirstBootDisp.gameObject);
        mst_FirstBootDisp.gameObject.layer = 9;
        // Places the display at its parent's origin after attaching it to the static UI root.
        mst_FirstBootDisp.gameObject.transform.localPosition = new Vector3(0,0,0);
        mst_FirstBootDisp.Initalize(i_FinishCallBack);
    }
    public static void SetProgress(float i_Progress)
    {
        mst_FirstBootDisp.SetProgress(i_Progress);
    }
    public static void Finish()
    {
        mst_FirstBootDisp.Finish();
    }
    public static void End()
    {
        mst_FirstBootDisp.End();
        UnityEngine.Object.Destroy(mst_FirstBootDisp.gameObject);
    }
}
