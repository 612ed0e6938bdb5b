/*
 * Builds TextMesh objects from the Prefabs/Common/Text3D resource, optionally with a Billboard
 * component, and places them under a parent; both parent variants build through CreateTextObj and
 * then set transform and text settings.
 */
using UnityEngine;

//! 3Dテキスト関連処理をまとめたクラスです.
/*!
 各シーンでTextMeshのプレハブを生成するコードが散在していたので,
 ここにまとめました.
*/
public static class Text3dUtility
{
	//! 2D用のCreateTextObjです. 
	/*!
	 BillboardコンポーネントをアタッチしたTextをシーンに作るためのスタティックメソッドです.
	*/
    public static GameObject CreateTextObj( string s, bool bBillboard = true ) {
        // The prefab is loaded by path on each call and must carry a TextMesh.
        GameObject go = (GameObject)GameObject.Instantiate( Resources.Load( "Prefabs/Common/Text3D", typeof(GameObject) ) );
        if( bBillboard ) {
            Billboard billboard = go.AddComponent<Billboard>();
            billboard.m_reverse = true;
        }
        TextMesh tm = go.GetComponent<TextMesh>();
        tm.text = s;
        // The object is named after its text, so it can be found by that text in the hierarchy.
        go.name = s;
        return go;
    }
    
	//! 親GameObjectをもたせることができるCreateTextObjです. 
    public static GameObject CreateTextObjAddParent( string s, GameObject parent, float scale=1.0f, bool bBillboard = true ) {
        GameObject go = CreateTextObj( s, true );
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        // The local scale is the length of forward*scale in the parent's space: with a parent
        // uniformly scaled by 2 and scale 1 this is 0.5, giving a world scale of 1.
        go.transform.localScale = Vector3.one*parent.transform.InverseTransformVector( Vector3.forward*scale ).magnitude;
        return go;
    }
    
	//! 3Dモーダルを表示する時に使われているメソッドです.
	/*!
	  カメラを指定できます.
	  characterSizeやsortingOrder
	*/
    public static GameObject CreateTextObjAddParent2( string s, GameObject parent, int characterSize, Camera i_cam, int i_sorting_order, bool bBillboard = true ) {
        GameObject go = CreateTextObj( s, true );
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale  = Vector3.one;
        // The Billboard read below exists because CreateTextObj was called with true.
        go.GetComponent<TextMesh>().characterSize = characterSize;
        go.GetComponent<Billboard>().m_camera = i_cam;
        go.GetComponent<Billboard>().m_sortingOrder = i_sorting_order;
        return go;
    }
}
