/*
 * Declares an empty MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;

using System.Xml.Serialization;


public class Battle2Tool : MonoBehaviour {


}
