// Stand-in for the NGUI UI plug-in (UIInput): the plug-in can't be had here; no keyboard, so code or a test sets value (onChange fires, the label shows it) and calls Submit (onSubmit fires), with UIInput.current set.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public static UIInput current;
	public static UIInput selection;

	public UILabel label;
	public string defaultText = "";
	public int characterLimit = 0;
	public List<NGUIEventDelegate> onSubmit = new List<NGUIEventDelegate>();
	public List<NGUIEventDelegate> onChange = new List<NGUIEventDelegate>();

	[SerializeField] protected string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			string v = value ?? "";
			if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
			if (mValue == v) return;
			mValue = v;
			if (label != null) label.text = v;
			ExecuteOnChange();
		}
	}

	public bool isSelected
	{
		get { return selection == this; }
		set
		{
			if (!value) { if (selection == this) selection = null; }
			else selection = this;
		}
	}

	void ExecuteOnChange()
	{
		if (current != null) return;
		current = this;
		try
		{
			NGUIEventDelegate.Execute(onChange);
		}
		finally
		{
			current = null;
		}
	}

	public void Submit()
	{
		if (current != null) return;
		current = this;
		try
		{
			NGUIEventDelegate.Execute(onSubmit);
		}
		finally
		{
			current = null;
		}
	}

	public void RemoveFocus() { isSelected = false; }

	protected virtual void OnSelect(bool isSelected) { this.isSelected = isSelected; }

	protected virtual void OnDisable() { if (selection == this) selection = null; }
}
