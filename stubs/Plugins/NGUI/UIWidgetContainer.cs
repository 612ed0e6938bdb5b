// Stand-in for the NGUI UI plug-in (UIWidgetContainer): the plug-in can't be had here; empty base of the NGUI controls, as in NGUI.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour { }
