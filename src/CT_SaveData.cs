/*
 * Attaches a CT_FILEDATA to a GameObject; CT_RuntimeSetup and CT_RuntimeSimpleServce read it from
 * there.
 */
using UnityEngine;

public class CT_SaveData : MonoBehaviour
{
    public CT_FILEDATA data;
}
