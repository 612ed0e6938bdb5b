/*
 * Lab panel kinds, used as panel indexes: Top 0, Recovery 9, Revive 10, Repair 11.
 */
using UnityEngine;

public class MLLaboPanelManager : ML_PanelManager
{
	public enum Panel_Kind
	{
		Top,
		Recovery = 9,
		Revive,
		Repair,
	}
}
