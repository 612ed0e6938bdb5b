/*
 * Forwards string animation events to a callback given through Init.
 */
using UnityEngine;

public class MLAnimationEvent : MonoBehaviour
{
	System.Action<string> m_anim_event_func;

    public void Init(System.Action<string> i_anim_event_func)
    {
		// Passing null keeps the previously set callback.
		if (i_anim_event_func != null)
		{
			m_anim_event_func = i_anim_event_func;
		}
    }
	
	void _AnimationEventHandler(string i_param)
	{
		if (m_anim_event_func != null)
		{
			m_anim_event_func(i_param);
		}
	}
}
