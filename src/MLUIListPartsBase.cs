/*
 * Base for list rows, holding the list tool and row id; Delete detaches the row from its parent,
 * then destroys it.
 */
using UnityEngine;

public class MLUIListPartsBase : MonoBehaviour
{
	public MLUIListTool m_ListTool;
	public int m_ListId;

	public virtual void Delete()
	{
		transform.parent = null;
		GameObject.Destroy(gameObject);
	}
}
