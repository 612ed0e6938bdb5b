/*
 * Runs the assigned delegate when this object is clicked, if one is set.
 */
using UnityEngine;

public class LotteryMovieClick : MonoBehaviour
{
	public NGUIEventDelegate action;

	private void OnClick()
	{
		if (this.action != null)
		{
			this.action.Execute();
		}
	}
}
