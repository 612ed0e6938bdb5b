using UnityEngine;


public class ZendadexNGUISlider : MLMonoBehaviour
{
	UISlider _slider;

	// Use this for initialization
	void Start ()
	{
		_slider = this.GetComponent<UISlider>();
		// Needs a UISlider on the same object, since Start registers on its onChange.
		NGUIEventDelegate.Add(_slider.onChange, onChange);
	}
	
	// Update is called once per frame
	void Update ()
	{
	 
	}

	void onChange()
	{

	}
}
