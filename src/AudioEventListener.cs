using UnityEngine;

public class AudioEventListener : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	/// <summary>
	/// Unity calls OnApplicationPause with a capital O; this lowercase name is only reached if
	/// called directly.
	/// </summary>
	void onApplicationPause(bool pauseStatus)
	{
		AudioManager.ApplicationPause(pauseStatus);
	}

	void OnApplicationPause(bool pauseStatus)
	{
		onApplicationPause(pauseStatus);
	}
}
