/*
 * Sets the renderer's main texture to repeat wrapping when the object starts.
 */
using UnityEngine;

/// <summary>
/// 動作確認用プレハブのスクリプトです.
/// </summary>
public class Frame : MonoBehaviour {	
	void Start () {
		renderer.material.GetTexture("_MainTex").wrapMode = TextureWrapMode.Repeat;
	}

	void Update () {

	}
}
