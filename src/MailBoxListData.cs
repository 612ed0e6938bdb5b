/*
 * Empty data holder with only a parameterless constructor and no members.
 */
using UnityEngine;

public class MailBoxListData
{
	public MailBoxListData()
	{
	}
}
