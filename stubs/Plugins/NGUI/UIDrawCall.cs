// Stand-in for the NGUI UI plug-in (UIDrawCall): the plug-in can't be had here; nothing is drawn, so widgets have no draw call (null) and this only carries the render-queue value.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public int renderQueue = 3000;

	public int finalRenderQueue { get { return renderQueue; } }
}
