using UnityEngine;

/// <summary>
/// The component on the "StaticObject" root made at boot (Global.staticObject); keeps that
/// object, and what other managers hang on it, alive across scene loads.
/// </summary>
public class StaticGameObject : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad( this.gameObject );
	}
}
