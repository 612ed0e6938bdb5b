/*
 * Pairs a sprite with a child label. Both lookups are cached and redone once the cached object is
 * destroyed, and visible toggles the whole object.
 */
using UnityEngine;

[RequireComponent (typeof(UISprite))] 
public class SpriteInLabel : MonoBehaviour 
{
	UILabel _label;
	public UILabel label {
		get {
			return _label ? _label : _label = gameObject.GetComponentInChildren<UILabel>();
		}
	}

	UISprite _sprite;
	public UISprite sprite {
		get {
			return _sprite ? _sprite : _sprite = gameObject.GetComponent<UISprite>();
		}
	}

	public bool visible {
		get {
			return gameObject.activeSelf;
		}
		set {
			gameObject.SetActive(value);
		}
	}
}
