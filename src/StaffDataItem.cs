/*
 * Fills whichever labels are assigned; an omitted argument clears its label, so header rows and
 * staff rows share this call.
 */
using UnityEngine;

public class StaffDataItem : MonoBehaviour {
	public UILabel classLabel;
	public UILabel nameLabel;

	public void SetData(string className = "", string staffName = "")
	{
		if(null != classLabel)
		{	classLabel.text = className;	}
		if(null != nameLabel)
		{	nameLabel.text = staffName;	}
	}
}
