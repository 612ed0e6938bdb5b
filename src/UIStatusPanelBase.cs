/*
 * Base for status tabs; Initialize takes optional init data derived from TabInitDataBase.
 */
using UnityEngine;

public abstract class UIStatusPanelBase : MonoBehaviour
{
	public class TabInitDataBase
	{
	}
	
	// Use this for initialization
	public abstract void Initialize<T>(T i_InitData = null) where T : TabInitDataBase;
}
