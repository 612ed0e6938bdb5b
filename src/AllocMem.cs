using UnityEngine;

/// <summary>
/// Debug overlay with the managed memory in use. One persistent instance; shown when the
/// developer config's SHOW_ALLOC_MEM is on, and scenes may switch it off through show.
/// </summary>
public class AllocMem : MonoBehaviour
{
	private static AllocMem smInstance = null;

	public static AllocMem instance
	{
		get { return smInstance; }
	}

	public bool show = false;

	public static void CreateInstance()
	{
		if (smInstance != null)
		{
			return;
		}
		GameObject obj = new GameObject("AllocMem");
		obj.AddComponent<AllocMem>();
	}

	void Awake()
	{
		if (smInstance != null && smInstance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		smInstance = this;
		DontDestroyOnLoad(this.gameObject);
		show = (Global.dc != null) && Global.dc.IsON_SHOW_ALLOC_MEM();
	}

	void OnDestroy()
	{
		if (smInstance == this)
		{
			smInstance = null;
		}
	}

	void OnGUI()
	{
		if (!show)
		{
			return;
		}
		long total = System.GC.GetTotalMemory(false);
		GUI.Label(new Rect(5, 5, 300, 24), "Alloc: " + (total / 1024) + " KB");
	}
}
