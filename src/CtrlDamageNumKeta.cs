/*
 * Writes alpha into the material's _Alpha every frame, in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CtrlDamageNumKeta : MonoBehaviour {
 
	public int		num;
	public float	alpha;
	
	void Start() {
	}
	
	void LateUpdate() {
		renderer.material.SetFloat( "_Alpha", alpha );

	}
}
