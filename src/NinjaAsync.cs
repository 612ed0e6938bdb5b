/*
 * Declares an empty obsolete MonoBehaviour with no members.
 */
using UnityEngine;

[System.Obsolete()]
public class NinjaAsync : MonoBehaviour
{
}
