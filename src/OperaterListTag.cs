/*
 * Per-item data holding an index, a loaded flag and an operator id.
 */
using UnityEngine;

public class OperaterListTag : MonoBehaviour {

	public int Index = 0;
	public bool IsLoad = false;
	public string OperatorId = string.Empty;
	
}
