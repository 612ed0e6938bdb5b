/*
 * CRATEMISTCAM copies this camera's GameObject as a sibling that renders only the FOG layer, then
 * removes that layer from the original camera's mask.
 */
using UnityEngine;


public class DungeonCamera_CloneMain : MonoBehaviour {

	/// <summary>
	/// メインカメラを複製し靄（オブジェクト）だけ写すカメラを作る
	/// </summary>
	public void	CRATEMISTCAM() {
		GameObject go = this.gameObject;
		GameObject	go2 = Instantiate(go) as GameObject;
		go2.name = "MISTCamera";
		go2.transform.parent = go.transform.parent;
		go2.transform.localPosition = Vector3.zero;
		go2.transform.localEulerAngles = Vector3.zero;
		go2.camera.cullingMask = 1 << LayerMask.NameToLayer("FOG");
		go2.camera.depth = go.camera.depth + 1;
		// Clearing only depth lets the higher-depth clone draw fog over what the original camera
		// already rendered.
		go2.camera.clearFlags = CameraClearFlags.Depth;
		go.camera.cullingMask &= ~(1 << (LayerMask.NameToLayer("FOG") & 31));		// 靄だけ写さない
	}



}
