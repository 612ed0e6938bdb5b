/*
 * Builds num copies of prefab under this object's UIGrid, activates them and adds each item's
 * index to its name.
 */
using UniLinq;
using UnityEngine;

public class AddScrollItem : MonoBehaviour {
	public GameObject prefab;
	public int num = 10;	
	
	// Use this for initialization
	void Start ()
	{
		if (prefab == null) return;
		
		GameObject[] list = ML_NguiUtility.CreateScrollItem(gameObject.GetComponent<UIGrid>(), prefab, num);
		list.Do((e, i) => {
			e.SetActive(true);
			// With the D2 format, an item named Row at index 3 becomes Row(03).
			e.name = string.Format("{0}({1:D2})", e.name, i);
		});
	}
}
