/*
 * Waits m_time seconds after Start, then asks the battle camera manager to vibrate at LOW or HIGH
 * strength, stepping its coroutine by hand each frame.
 */
using UnityEngine;
using System.Collections;
using System;


public class VibrationEffect : MonoBehaviour
{
	enum Vibration
	{
		HIGH,
		LOW,
	}

	[SerializeField]
	private Vibration vibrationType;
	[SerializeField]
	private float m_time;

	IEnumerator updater;

	void Start()
	{
		this.updater = _play();
	}

	void Update()
	{
		if(updater != null)
		{
			// Once the wait and vibration finish, MoveNext returns false and nothing runs again.
			this.updater.MoveNext();
		}
	}

	private IEnumerator _play()
	{
		float time = this.m_time;
		while(0 < time)
		{
			time -= Time.deltaTime;
			yield return null;
		}

		// With no coordinator or camera manager, the vibration is skipped.
		if( null != Battle2Coordinator.V &&
			null != Battle2Coordinator.V.m_camMan )
		{
			if(vibrationType.Equals(Vibration.LOW))
			{
				Battle2Coordinator.V.m_camMan.VibrateEnemyExprosion_LOW();
			}
			else
			{
				Battle2Coordinator.V.m_camMan.VibrateEnemyExposion_HIGH();
			}
		}

	}
}
