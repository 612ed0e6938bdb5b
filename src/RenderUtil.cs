/*
 * Adds or reuses a per-object helper component (SortingOrder, ScrollUV, ScrollUVMaterial) and
 * writes settings into it, doing nothing when the object has no renderer; each helper applies its
 * values in its own Update.
 */
using UnityEngine;

public static class RenderUtil
{
	/// <summary>
	/// レンダリング順を固定する
	/// </summary>
	/// <param name="go"></param>
	/// <param name="order">大きい数字ほど、描画が早くなるイメージでよかと思います</param>
	public static void SetSortingOrder(GameObject go, int order)
  {
    // A repeated call finds the existing component, so only its values change.
    if(go.renderer == null)
    {
      return;
    }
    SortingOrder so = go.GetComponent<SortingOrder>();
    if(so == null)
    {
      so = go.AddComponent<SortingOrder>();
    }
    so.m_order = order;
  }

	public static void SetScrollUV(GameObject go, float speedU, float speedV, string texnameInShader=null)
	{
		if(go.renderer==null)return;
		
		ScrollUV so = go.GetComponent<ScrollUV>();
		if(so == null)
		{
			so = go.AddComponent<ScrollUV>();
		}
		so.m_speedU = speedU;
		so.m_speedV = speedV;
		so.m_texnameInShader=texnameInShader;
	}

	public static void SetScrollUVMaterial(GameObject go, Material mat ,float speedU, float speedV, string texnameInShader=null)
	{
		if(go.renderer==null)
		{
			return;
		}
		
		ScrollUVMaterial so = go.GetComponent<ScrollUVMaterial>();
		if(so == null)
		{
			so = go.AddComponent<ScrollUVMaterial>();
		}
		so.Init(mat, speedU,speedV,texnameInShader);
	}
}
