/*
 * Empty marker component. Only its presence on an object matters.
 */
using UnityEngine;

public class UIDoNotAttachEnchantAnimation : MonoBehaviour {
}
