/*
 * Gives battle animation events a receiver method that accepts a string and does nothing.
 */
using UnityEngine;

public class Battle2CameraAnimationEvent : MonoBehaviour
{
	void OnAnimationEventBattle( string i_param )
	{
	}
}
