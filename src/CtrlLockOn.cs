using UnityEngine;

public class CtrlLockOn : MonoBehaviour {
	
	public	float	m_angle;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable()
	{
	}
	
	// Update is called once per frame
	void Update () {
		
		// m_angle is in degrees per second; scaling by deltaTime keeps the spin speed the same at
		// any frame rate.
		float	angle	= m_angle*Time.deltaTime;
		
		transform.Rotate( Vector3.forward, angle );
		
	}
}
