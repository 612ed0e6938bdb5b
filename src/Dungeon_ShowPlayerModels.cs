/*
 * Mounts a loaded character model onto a freshly instantiated controller prefab. Both methods
 * scale the model by prof.scale, zero both transforms and measure the model's renderer bounds.
 * They then parent the model under the controller's m_model, lowered by half a tire, and place the
 * controller at newPos or prof.position. Finally they enable every MonoBehaviour under it.
 * ShowUpModel also sizes and places the four wheels, hides them and adds a box collider;
 * ShowUpModelSimple does none of that.
 */
using System;
using UnityEngine;

/// <summary>
/// これやったら負け感ｗ
/// </summary>
public static class Dungeon_ShowPlayerModels
{
	/// <summary>
	/// ホビット用(?)
	/// </summary>
	public static DgTTankControl ShowUpModel(
		GameObject templatePrefab,
		DungeonModelProfile prof,
		GameObject o,
		GameObject tank,
		Vector3? newPos,
		GameObject addShadowObj
	)
	{
		// AI移動制御周りを追加する
		GameObject tankGo = (GameObject)UnityEngine.Object.Instantiate(templatePrefab);
		DgTTankControl tankControl = tankGo.GetComponent<DgTTankControl>();
		
		o.transform.localScale *= prof.scale;

		// Transforms are zeroed first, so the bounds read below are measured around the origin and
		// unrotated.
		o.transform.position = Vector3.zero;
		o.transform.localRotation = Quaternion.Euler( Vector3.zero ) ;
		tankControl.transform.position = Vector3.zero;
		tankControl.transform.rotation = Quaternion.Euler( Vector3.zero );

		Renderer model = ModelUtility.GetModelRendererBoundsAtLowestPosition(o);
		Bounds bounds = model.bounds;

		// タイヤの設定とか
		tankControl.m_leftFront.transform.localScale = tankControl.m_leftBack.transform.localScale
		= tankControl.m_rightFront.transform.localScale = tankControl.m_rightBack.transform.localScale
		= Vector3.one * prof.tireSize;

		float yPosTire = prof.tireSize / 2f;
		// Wheels sit half a tire inside the bounds: with tireSize 2, bounds center 0 and extents x
		// 1.5 and z 3, they go to x ±0.5, z ±2 and y 1.
		float zPosTire = bounds.center.z + bounds.extents.z - yPosTire;
		float xPosTire = bounds.center.x + bounds.extents.x - yPosTire;

		tankControl.m_leftFront.transform.position = Vector3.left * xPosTire + Vector3.forward * zPosTire + Vector3.up * yPosTire;
		tankControl.m_leftBack.transform.position = Vector3.left * xPosTire + Vector3.back * zPosTire + Vector3.up * yPosTire;

		tankControl.m_rightFront.transform.position = Vector3.right * xPosTire + Vector3.forward * zPosTire + Vector3.up * yPosTire;
		tankControl.m_rightBack.transform.position = Vector3.right * xPosTire + Vector3.back * zPosTire + Vector3.up * yPosTire;


		// 移動モデルの高さを必ず車輪以上の高さにする
		o.transform.parent = tankControl.m_model.transform;
		// With the wheels at height yPosTire, once Calc moves m_model to the wheel center, the
		// model's origin sits at the wheels' base.
		o.transform.localPosition = Vector3.down*yPosTire;
		o.transform.localRotation = Quaternion.Euler( Vector3.zero );


		// コライダ設定
		BoxCollider bc = tankControl.m_model.gameObject.AddComponent<BoxCollider>();
		bc.size = bounds.size;
		// gLocalCenter is the bottom of the bounds. A bottom below zero raises the collider by the
		// tire size plus that depth: bottom -0.5 with tireSize 2 raises it by 2.5. Otherwise it is
		// raised by the tire size alone.
		float gLocalCenter = bounds.center.y - bounds.extents.y;
		if( gLocalCenter < 0 )
		{
			bc.center = bounds.center + Vector3.up * ( prof.tireSize - gLocalCenter );
		}else
		{
			bc.center = bounds.center + Vector3.up * prof.tireSize;
		}

		tankControl.transform.position = newPos ?? prof.position;

		// Turns off the first wheel's renderer, then copies that flag to the other three.
		Renderer rendi = tankControl.m_leftFront.renderer;
		rendi.enabled = false;
		tankControl.m_rightBack.renderer.enabled = rendi.enabled;
		tankControl.m_rightFront.renderer.enabled = rendi.enabled;
		tankControl.m_leftBack.renderer.enabled = rendi.enabled;

		// Scripts left disabled in the prefab start only now, after all sizing and positioning is
		// done.
		MonoBehaviour[] ms = tankControl.GetComponentsInChildren<MonoBehaviour>();
		foreach( MonoBehaviour m in ms )
		{
			m.enabled = true;
		}
		
		return tankControl;
	}



	// SERVER PLAYER用
	public static DgTTankControlSimple ShowUpModelSimple(
		GameObject templatePrefab,
		DungeonModelProfile prof,
		GameObject o,
		GameObject tank,
		Vector3? newPos,
		GameObject addShadowObj
	)
	{
		// AI移動制御周りを追加する
		GameObject tankGo = (GameObject)UnityEngine.Object.Instantiate(templatePrefab);
		// The prefab must carry DgTTankControlSimple with m_model assigned; otherwise the m_model
		// access below throws NullReferenceException.
		DgTTankControlSimple tankControl = tankGo.GetComponent<DgTTankControlSimple>();
		
		o.transform.localScale *= prof.scale;

		o.transform.position = Vector3.zero;
		o.transform.localRotation = Quaternion.Euler( Vector3.zero ) ;
		tankControl.transform.position = Vector3.zero;
		tankControl.transform.rotation = Quaternion.Euler( Vector3.zero );

		Renderer model = ModelUtility.GetModelRendererBoundsAtLowestPosition(o);
		Bounds bounds = model.bounds;

		// タイヤの設定とか
		float yPosTire = prof.tireSize / 2f;
		float zPosTire = bounds.center.z + bounds.extents.z - yPosTire;
		float xPosTire = bounds.center.x + bounds.extents.x - yPosTire;

		// 移動モデルの高さを必ず車輪以上の高さにする
		o.transform.parent = tankControl.m_model.transform;
		// Same lowering as ShowUpModel, so the model sits at the same height with or without
		// wheels.
		o.transform.localPosition = Vector3.down*yPosTire;
		o.transform.localRotation = Quaternion.Euler( Vector3.zero );

		tankControl.transform.position = newPos ?? prof.position;
		MonoBehaviour[] ms = tankControl.GetComponentsInChildren<MonoBehaviour>();
		foreach( MonoBehaviour m in ms )
		{
			m.enabled = true;
		}
		
		return tankControl;
	}
}
